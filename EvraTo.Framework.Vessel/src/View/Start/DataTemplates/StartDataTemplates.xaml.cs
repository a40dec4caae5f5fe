/*
 * Handles hyperlink navigation requests from the start-screen data templates. It casts the sender
 * to a Hyperlink and hands it to a shared helper, and the event arguments are never read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Vessel.View.Start.DataTemplates
{
    public partial class StartDataTemplates
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
    }
}
