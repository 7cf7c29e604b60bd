/*
 * Error panel that shows the message passed to SetErrorMessage. Its button reports an error-button
 * event and sets a flag that the owner polls with IsButtonClicked; the flag is never cleared here.
 */
using ClientPresentations.Properties;
using System.Windows;
using System.Windows.Controls;

namespace ClientPresentations
{
    /// <summary>
    /// DispError.xaml の相互作用ロジック
    /// </summary>
    public partial class DispError : UserControl
    {
        private bool isButtonClicked = false;

        public DispError()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //notify
            ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_ERROR_BUTTON_CLICK);
            isButtonClicked = true;
        }

        public bool IsButtonClicked()
        {
            return isButtonClicked;
        }

        public void SetErrorMessage(string error_message)
        {
            ErrorMessage.Text = error_message;
        }
    }
}
