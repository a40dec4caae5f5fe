/*
 * Selects the Telerik tree view item whose children are being loaded on demand, so the expanded
 * node becomes the current selection.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for SystemAreaComponentTreeView.xaml
    /// </summary>
    public partial class SystemAreaComponentTreeView : UserControl
    {
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            var radTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            // When the event did not originate from a tree view item, the cast yields null and
            // nothing is selected.
            if (radTreeViewItem != null)
            {
                radTreeViewItem.IsSelected = true;
            }
        }
    }
}
