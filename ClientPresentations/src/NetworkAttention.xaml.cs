/*
 * Notice control with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace ClientPresentations
{
    /// <summary>
    /// NetworkAttention.xaml の相互作用ロジック
    /// </summary>
    public partial class NetworkAttention : UserControl
    {
        public NetworkAttention()
        {
            InitializeComponent();
        }
    }
}
