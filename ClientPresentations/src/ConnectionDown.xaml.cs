/*
 * Error panel whose button only sets a flag. The owner polls IsButtonClicked, and nothing here
 * clears the flag once it is true.
 */
using System.Windows;
using System.Windows.Controls;

namespace ClientPresentations
{
    /// <summary>
    /// ConnectionDown.xaml の相互作用ロジック
    /// </summary>
    public partial class ConnectionDown : UserControl
    {
        private bool isButtonClicked = false;

        public ConnectionDown()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            isButtonClicked = true;
        }


        //PUBLIC
        public bool IsButtonClicked()
        {
            return isButtonClicked;
        }

    }
}
