/*
 * Code-behind for the vessel orders view, holding two tree view event handlers: an item loading
 * its children on demand becomes selected, and a right-click selects and focuses the tree item
 * under the pointer.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls.Primitives;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class VesselOrdersView : UserControl
    {
        #region Constructor
        public VesselOrdersView()
        {
            InitializeComponent();
        }
        #endregion

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem editItem = e.OriginalSource as RadTreeViewItem;
            editItem.IsSelected = true;
        }

        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadTreeViewItem item = null;
            // Starts one level above the clicked visual and climbs the visual tree until the first
            // enclosing RadTreeViewItem is found.
            UIElement element = VisualTreeHelper.GetParent(e.OriginalSource as UIElement) as UIElement;
            while (element != null)
            {
                if (element is RadTreeViewItem)
                {
                    item = element as RadTreeViewItem;
                    break;
                }
                else
                {
                    element = VisualTreeHelper.GetParent(element) as UIElement; ;
                }
            }
            // Item stays null when the click lands outside any tree item, and then the selection
            // is left unchanged.
            if (item != null)
            {
                item.IsSelected = true;
                item.Focus();
            }
        }
    }
}
