/*
 * Code-behind for a tree view that selects a node whenever that node asks to load its children on
 * demand.
 */
namespace EvraTo.Framework.Common.Module.View.LinkWorkOrderHistory
{
    /// <summary>
    /// Interaction logic for LinkWorkOrderHistoryNavigationView.xaml
    /// </summary>
    public partial class LinkWorkOrderHistoryNavigationView : System.Windows.Controls.UserControl
    {
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            Telerik.Windows.Controls.RadTreeViewItem objRadTRadTreeViewItem = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            // Selecting the node that raised the load request makes that node the tree's current
            // selection.
            objRadTRadTreeViewItem.IsSelected = true;
        }
    }
}
