/*
 * A WPF control that shows a network measurement as one text line of throughput in Mbps and delay
 * in milliseconds.
 */
using System.Windows.Controls;

namespace ClientPresentations
{
    public partial class NetworkCheck : UserControl
    {
        public NetworkCheck()
        {
            InitializeComponent();
        }

        public void SetNetworkValue(double speed, double elapsed, double delay)
        {
            // The delay is multiplied by 1000, so 0.0123 displays as 12.300msec; both numbers keep
            // three decimals.
            NetworkValue.Text = "通信量：" + speed.ToString("0.000") + "Mbps   遅延：" + (delay * 1000.0).ToString("0.000") + "msec";
        }
    }
}
