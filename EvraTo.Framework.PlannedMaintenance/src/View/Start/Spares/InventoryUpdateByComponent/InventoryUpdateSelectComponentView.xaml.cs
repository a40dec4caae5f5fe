/*
 * Code-behind for a tree view that selects an item whenever the tree loads that item's children on
 * demand. It also auto-expands only the first item the tree prepares, using a one-shot flag shared
 * between the handlers.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdateByComponent
{
    /// <summary>
    /// Interaction logic for InventoryUpdateSelectComponentView.xaml
    /// </summary>
    public partial class InventoryUpdateSelectComponentView : UserControl
    {
        /// <summary>
        /// One-shot flag: it starts true and is cleared after the first prepared item is expanded,
        /// so later items are left as they are.
        /// </summary>
        private bool _isInitialized = true;
        public InventoryUpdateSelectComponentView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The item that raised the load-on-demand event is marked selected.
            RadTreeViewItem parentItem = eventArgs.OriginalSource as RadTreeViewItem;
            parentItem.IsSelected = true;
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs eventArgs)
        {
            if (_isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;
                _isInitialized = false;
            }
        }
    }
}
