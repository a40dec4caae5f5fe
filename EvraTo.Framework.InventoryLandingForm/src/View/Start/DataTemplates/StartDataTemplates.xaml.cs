/*
 * Code-behind for a dictionary of data templates, forwarding hyperlink navigation requests to a
 * shared helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        #region Methods
        /// <summary>
        /// Handles a templated hyperlink's RequestNavigate event.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The direct cast throws if the sender is not a Hyperlink, and the event arguments go
            // unused.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
        #endregion
    }
}
