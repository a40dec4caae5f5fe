/*
 * Code-behind for a WPF dialog whose Telerik tree view gets two handlers: one selects any item
 * that loads its children on demand, and one expands only the first item the tree prepares.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for SearchAndLinkJobsDialogView.xaml
    /// </summary>
    public partial class SearchAndLinkJobsDialogView : UserControl
    {
        /// <summary>
        /// Starts true and is cleared in the first ItemPrepared call, so automatic expansion
        /// happens only once for each instance of this view.
        /// </summary>
        private bool _isInitialized = true;

        public SearchAndLinkJobsDialogView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem newItem = eventArgs.OriginalSource as RadTreeViewItem;

            newItem.IsSelected = true;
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
