/*
 * Code-behind for a tab view holding tree views, whose handlers make the tree item the user is
 * acting on the selected one. The load-on-demand handlers select the item being loaded. The
 * right-button handler climbs the visual tree from the clicked element to the enclosing item, then
 * selects and focuses it. No state is kept here beyond the items' own selection.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics.CodeAnalysis;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DockingView;
using Telerik.Windows.Controls.GanttView;
using EvraTo.Framework.Resource.Localization;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource.Manager;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component.LandingBasket
{
    /// <summary>
    /// Interaction logic for LandingBasketComponentDetailsTabView.xaml
    /// </summary>
    public partial class LandingBasketComponentDetailsTabView : UserControl
    {
        public LandingBasketComponentDetailsTabView()
        {
            this.InitializeComponent();
        }


        private void TreeViewVesselFilter_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The cast treats the event's original source as the tree item whose children are
            // being loaded.
            RadTreeViewItem radTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            radTreeViewItem.IsSelected = true;

        }

        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadTreeViewItem radTreeViewItem = new RadTreeViewItem();
            // The click usually lands on an element inside the item's template, so the search
            // starts at its parent and climbs until it reaches a RadTreeViewItem or runs out of
            // parents.
            System.Windows.UIElement UIElement = System.Windows.Media.VisualTreeHelper.GetParent(e.OriginalSource as System.Windows.UIElement) as System.Windows.UIElement;
            while (UIElement != null)
            {
                if (UIElement is RadTreeViewItem)
                {
                    break;
                }
                UIElement = System.Windows.Media.VisualTreeHelper.GetParent(UIElement) as System.Windows.UIElement;
            }
            radTreeViewItem = UIElement as RadTreeViewItem;
            // A click outside any item leaves this null, and nothing is selected.
            if (radTreeViewItem != null)
            {
                radTreeViewItem.IsSelected = true;
                radTreeViewItem.Focus();
            }
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // Same handling as the vessel filter's load-on-demand handler.
            RadTreeViewItem radTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            radTreeViewItem.IsSelected = true;
        }

    }
}
