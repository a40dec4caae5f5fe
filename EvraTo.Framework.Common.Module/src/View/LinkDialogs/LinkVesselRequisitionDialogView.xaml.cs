/*
 * Marks the RadTreeViewItem behind a load-on-demand event as selected, so the item whose children
 * are being loaded becomes the selection.
 */
using System.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkVesselRequisitionDialogView.xaml
    /// </summary>
    public partial class LinkVesselRequisitionDialogView : UserControl
    {
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // A source that is not a tree view item leaves the current selection unchanged.
            if (eventArgs.OriginalSource is Telerik.Windows.Controls.RadTreeViewItem treeViewItem)
            {
                treeViewItem.IsSelected = true;
            }
        }
    }
}
