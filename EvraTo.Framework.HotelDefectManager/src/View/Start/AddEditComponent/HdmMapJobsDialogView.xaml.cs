/*
 * Code-behind for a dialog built around a Telerik tree view, whose two handlers only change which
 * tree item is selected. One selects an item when it loads its children on demand. The other
 * selects and focuses the item under a right-click.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{

    /// <summary>
    /// Interaction logic for HdmMapJobsDialogView.xaml
    /// </summary>
    public partial class HdmMapJobsDialogView
    {
        #region Constructor

        public HdmMapJobsDialogView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handler/s

        /// <summary>
        /// Treeview Load On Demand event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The original source is the item that is loading its children, so selecting it makes
            // that item the current one.
            var radTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            radTreeViewItem.IsSelected = true;
        }

        /// <summary>
        /// Treeview Mouse Right Button Down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            var treeViewItem = new RadTreeViewItem();
            // A click lands on an element inside the item's template, so the walk climbs the
            // visual tree until it meets the containing RadTreeViewItem or runs out of parents.
            var dependencyParent = VisualTreeHelper.GetParent(eventArgs.OriginalSource as UIElement) as UIElement;
            while (dependencyParent != null && !(dependencyParent is RadTreeViewItem))
            {
                dependencyParent = VisualTreeHelper.GetParent(dependencyParent) as UIElement;
            }
            treeViewItem = dependencyParent as RadTreeViewItem;
            // A right-click on empty space below the items finds no item, and the selection is
            // left unchanged.
            if (treeViewItem == null)
            {
                return;
            }

            treeViewItem.IsSelected = true;
            treeViewItem.Focus();
        }

        #endregion
    }
}
