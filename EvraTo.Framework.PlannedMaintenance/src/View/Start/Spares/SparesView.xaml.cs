/*
 * Code-behind for a WPF user control holding Telerik tree views, with two handlers that select
 * tree items. When an item raises load-on-demand, it becomes selected. A right mouse button press
 * selects and focuses the tree item under the pointer, so it is the current item before any later
 * action.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesView.xaml
    /// </summary>
    public partial class SparesView : UserControl
    {
        public SparesView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem treeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            treeViewItem.IsSelected = true;
        }

        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RadTreeViewItem treeViewItem = new RadTreeViewItem();

            // Starts at the parent of the clicked element and walks up the visual tree until it
            // reaches a RadTreeViewItem or the top of the tree.
            UIElement UIElement = System.Windows.Media.VisualTreeHelper.GetParent(e.OriginalSource as UIElement) as UIElement;

            while (UIElement != null)
            {
                if (UIElement is RadTreeViewItem)
                {
                    break;
                }
                UIElement = System.Windows.Media.VisualTreeHelper.GetParent(UIElement) as UIElement;
            }
            treeViewItem = UIElement as RadTreeViewItem;
            // A click outside any tree item ends the walk with null, so nothing is selected or
            // focused.
            if (treeViewItem == null)
            {
                return;
            }
            treeViewItem.IsSelected = true;
            treeViewItem.Focus();
        }
    }
}
