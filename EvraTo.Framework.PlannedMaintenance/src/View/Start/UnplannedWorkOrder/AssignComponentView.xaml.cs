/*
 * Code-behind for a WPF user control with handlers for a Telerik tree view. When items load on
 * demand, the item that raised the event is selected. Only the first item prepared after
 * construction is expanded.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    /// <summary>
    /// AssignComponentView
    /// </summary>
    public partial class AssignComponentView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Starts true and is cleared by the first ItemPrepared call, so later prepared items are
        /// left collapsed.
        /// </summary>
        private bool _isInitialized = true;

        public AssignComponentView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            // Selects the item that raised the load-on-demand event.
            item.IsSelected = true;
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
