/*
 * Code-behind handlers for the start view resource dictionary: hyperlink navigation requests are
 * passed to a shared helper, and a tree item that raises load-on-demand becomes selected.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DataTemplates
{
    public partial class StartDataTemplates : ResourceDictionary
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The original source is the tree item that asked for its children, which may differ
            // from the sender.
            var childItem = eventArgs.OriginalSource as RadTreeViewItem;
            childItem.IsSelected = true;
        }
    }
}
