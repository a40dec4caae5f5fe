/*
 * When a tree item raises a load-on-demand event, that item is set as selected, tying selection to
 * the node being loaded.
 */
using System.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkWorkOrdersDialogView.xaml
    /// </summary>
    public partial class LinkWorkOrdersDialogView : UserControl
    {
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The pattern match lets any other original source fall through without changing
            // selection.
            if (eventArgs.OriginalSource is Telerik.Windows.Controls.RadTreeViewItem treeViewItem)
            {
                treeViewItem.IsSelected = true;
            }
        }
    }
}
