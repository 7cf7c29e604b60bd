/*
 * Asks the user whether to open a troubleshooting page and, on OK, opens the given URL through the
 * shell. An empty URL shows no dialog, and any failure to launch the page is ignored.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace ClientPresentations
{
    public class TroubleShootingDialog
    {
        static public void Start(string url)
        {
            if (url == "")
            {
                return;
            }
            DialogResult result = System.Windows.Forms.MessageBox.Show(
                                "トラブルシューティングのページを表示しますか？",
                                "トラブルシューティング",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information);
            try
            {
                if (result == DialogResult.OK)
                {
                    Process.Start(url);
                }
            }
            catch { }
        }
    }
}
