/*
 * Code-behind for the maker details navigation control: it binds the XAML to its view model and
 * opens hyperlinks the user clicks. Link text containing an at sign goes to the mail handler, and
 * other text gets an http prefix when needed and is opened on a background task.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource.NotificationLog;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MakerDetailsNavigationView.xaml
    /// </summary>
    public partial class MakerDetailsNavigationView : UserControl
    {
        public MakerDetailsNavigationView()
        {
            InitializeComponent();
            DataContext = MakerDetailsNavigationViewModel.Instance;
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var link = (Hyperlink)sender;
            if (link != null)
            {
                try
                {
                    Uri url = link.NavigateUri;
                    // Uses OriginalString rather than the resolved Uri, so the text from the data
                    // is passed on as written.
                    if (url != null && !string.IsNullOrWhiteSpace(url.OriginalString))
                    {
                        if (url.OriginalString.Contains("@"))
                        {
                            string email = "mailto:" + url.OriginalString;
                            Process.Start(email);
                        }
                        else
                        {
                            string weblink = url.OriginalString;
                            if (!weblink.StartsWith("http") && !weblink.StartsWith("\\"))
                            {
                                weblink = "http://" + weblink;
                            }
                            var task = StartProcessInBackground(weblink);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Runs Process.Start on a thread-pool task so the UI thread does not wait while the shell
        /// opens the link, and a Win32Exception gives a null process.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task<Process>.Factory.StartNew(() =>
            {
                Process proc = null;
                try { proc = Process.Start(weblink); }
                catch (Win32Exception) { }
                return proc;
            });
        }
    }
}
