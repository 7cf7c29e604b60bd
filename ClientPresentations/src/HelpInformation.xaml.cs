/*
 * Help window that reports its opening, its closing, close-button clicks and link clicks as report
 * events. The link opens a fixed inquiry page in the default browser; a failure to start it is
 * dropped after the click has already been reported.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace ClientPresentations
{
    /// <summary>
    /// HelpInfomation.xaml の相互作用ロジック
    /// </summary>
    public partial class HelpInfomation : Window
    {
        public HelpInfomation()
        {
            InitializeComponent();
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_HELP_BUTTON_CLICK);
            Close();
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_HELP_LINK_CLICK);
                // Process.Start with a web address hands it to the shell, which opens the default
                // browser.
                System.Diagnostics.Process.Start("https://www.garvetra.example/games/inquiry/jp/");
            }
            catch { }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_HELP_OPEN);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_HELP_CLOSE);
        }
    }
}
