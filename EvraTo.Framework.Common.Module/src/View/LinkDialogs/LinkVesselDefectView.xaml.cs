/*
 * Selects the tree view item that raised a load-on-demand routed event, so loading an item's
 * children also selects that item.
 */
using System.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkVesselDefectView.xaml
    /// </summary>
    public partial class LinkVesselDefectView : UserControl
    {
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // Any source other than a RadTreeViewItem is ignored and selection stays unchanged.
            if (eventArgs.OriginalSource is Telerik.Windows.Controls.RadTreeViewItem treeViewItem)
            {
                treeViewItem.IsSelected = true;
            }
        }
    }
}
