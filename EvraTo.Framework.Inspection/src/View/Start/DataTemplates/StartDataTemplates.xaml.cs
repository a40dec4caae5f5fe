using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Inspection.View.Start.DataTemplates
{
    /// <summary>
    /// Data templates used by the start views.
    /// </summary>
    public partial class StartDataTemplates
    {
        /// <summary>
        /// Handles navigation for hyperlinks in the item templates, and the cast assumes the sender
        /// is always a Hyperlink.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Every template link goes through the shared helper, so all of them open the same
            // way.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
    }
}
