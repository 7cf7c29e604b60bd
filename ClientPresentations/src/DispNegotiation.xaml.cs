/*
 * Panel shown while a connection is being negotiated: its Status and Details text bind to a
 * DispNegotiationData, and a submit button appears once StartSubmitWait is called. Pressing the
 * button reports the click and hides the button. It then offers a troubleshooting page if a URL
 * was given, and sets a flag that the owner reads through IsPushedSubmitButton. SetStatus takes a
 * resource key, not the text itself.
 */
using ClientPresentations.Properties;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ClientPresentations
{
    /// <summary>
    /// DispNegotiation.xaml の相互作用ロジック
    /// </summary>
    public partial class DispNegotiation : UserControl
    {
        public DispNegotiationData GetData()
        {
            return _data;
        }

        private DispNegotiationData _data = new DispNegotiationData();

        private bool pushed = false;
        private string troubleShootingURL = "";

        public DispNegotiation()
        {
            // DataContext is set before InitializeComponent so the bindings in the markup find
            // their source.
            this.DataContext = _data;

            pushed = false;

            InitializeComponent();
        }

        public void SetStatus(string strKey)
        {
            string readStr = Properties.Resources.ResourceManager.GetString(strKey);
            // An unknown key or an empty resource leaves the previous status in place.
            if (!String.IsNullOrEmpty(readStr))
                _data.Status = readStr;
        }
        public void SetDetails(string str)
        {
            _data.Details = str;
        }

        public void SetDebugDetails(string str)
        {
        }

        public void SetTroubleShootingURL(string url)
        {
            troubleShootingURL = url;
        }

        public void StartSubmitWait()
        {
            //canvasConnectionを消して通信中を消す
            //ButtonEnableにして表示
            canvasConnection.Visibility = Visibility.Hidden;
            btnSubmit.Visibility = Visibility.Visible;
        }

        public bool IsPushedSubmitButton()
        {
            return pushed;
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_NEGOTIATION_BUTTON_CLICK);
            btnSubmit.Visibility = Visibility.Hidden;

            // An empty URL skips the dialog; the flag is still set below.
            if (troubleShootingURL != "")
            {
                // ブラウザで対応するページを開く
                TroubleShootingDialog.Start(troubleShootingURL);
            }
            pushed = true;
        }
    }

    /// <summary>
    /// Raises PropertyChanged only when a value actually changes, so setting the same text again
    /// causes no update.
    /// </summary>
    public class DispNegotiationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _strStatus = string.Empty;
        private string _strDetails = string.Empty;


        public DispNegotiationData()
        {
            // Status shows this placeholder until SetStatus finds a resource.
            _strStatus = "Now Loading...";
            _strDetails = "";
        }

        public string Status
        {
            get { return _strStatus; }
            set
            {
                if (value != _strStatus)
                {
                    _strStatus = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        public string Details
        {
            get { return _strDetails; }
            set
            {
                if (value != _strDetails)
                {
                    _strDetails = value;
                    NotifyPropertyChanged("Details");
                }
            }
        }

    }
}
