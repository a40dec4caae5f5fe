/*
 * Sets the agent details group caption and opens hyperlinks from this tab in an external process.
 * The link text is lowercased and given an http scheme when needed, and only http or https targets
 * are launched.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View.Voyage.PortCall
{
    /// <summary>
    /// Interaction logic for PortCallAgentsDetailsTabView.xaml
    /// </summary>
    public partial class PortCallAgentsDetailsTabView : UserControl
    {
        public PortCallAgentsDetailsTabView()
        {
            InitializeComponent();

            this.GroupBoxAgentDetails.Header = LocalStrings.lbl_AGENT_ADDRESS;
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Relative URIs have no AbsoluteUri, so their raw text is used instead.
            string uri = (e.Uri.IsAbsoluteUri ? e.Uri.AbsoluteUri : e.Uri.OriginalString).ToLower();
            if (!uri.Contains("www") && !uri.Contains("http"))
                uri = "http://" + uri;

            Uri target;
            if (!Uri.TryCreate(uri, UriKind.Absolute, out target))
                Uri.TryCreate("http://" + uri, UriKind.Absolute, out target);

            if (target != null && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
                System.Diagnostics.Process.Start(target.AbsoluteUri);

            // The event is marked handled whether or not anything was launched, so the hyperlink
            // does no further navigation of its own.
            e.Handled = true;
        }
    }
}
