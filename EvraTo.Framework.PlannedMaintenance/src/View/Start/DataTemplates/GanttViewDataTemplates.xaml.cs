/*
 * Code-behind handlers for a Gantt view resource dictionary: navigation requests from a hyperlink
 * go to a shared helper, and the tree item that raises load-on-demand is selected.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DataTemplates
{
    public partial class GanttViewDataTemplates : ResourceDictionary
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The item being loaded is taken from the event's original source, not from the
            // sender.
            var childItem = eventArgs.OriginalSource as RadTreeViewItem;
            childItem.IsSelected = true;
        }
    }
}
