using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Defines Map job dialog view
    /// </summary>
    public partial class MapJobsDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MapJobsDialogView"/> class.
        /// </summary>
        public MapJobsDialogView()
        {
            this.InitializeComponent();
        }

        #endregion Constructor

        /// <summary>
        /// Handles the Load on Demand event of tree View Vessel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // LoadOnDemand is raised for the item being expanded, so selecting it here makes the
            // expanded node the current selection before its children are fetched.
            RadTreeViewItem selectedTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            selectedTreeViewItem.IsSelected = true;
        }

        /// <summary>
        /// Handles the Mouse Right Button Down event of the TreeViewVesselFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            // This instance is discarded; the loop below replaces it with the ancestor found from
            // the click target.
            RadTreeViewItem treeViewItem = new RadTreeViewItem();
            UIElement incrementalElement = VisualTreeHelper.GetParent(eventArgs.OriginalSource as UIElement) as UIElement;
            // The click usually lands on a text or border element inside the item template, so the
            // walk climbs the visual tree until it reaches the enclosing RadTreeViewItem, or runs
            // out of parents and ends at null.
            while (incrementalElement != null && incrementalElement is RadTreeViewItem == false)
            {
                incrementalElement = VisualTreeHelper.GetParent(incrementalElement) as UIElement;
            }

            // A right click on empty tree space finds no item, so the value here is null and
            // there is nothing to select.
            treeViewItem = incrementalElement as RadTreeViewItem;
            if (treeViewItem == null)
            {
                return;
            }

            // Selecting and focusing the clicked node before any context menu opens makes menu
            // commands act on that node, not on the earlier selection.
            treeViewItem.IsSelected = true;
            treeViewItem.Focus();
        }
    }
}
