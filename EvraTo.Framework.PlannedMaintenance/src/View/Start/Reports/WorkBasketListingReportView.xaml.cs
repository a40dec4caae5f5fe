/*
 * Code-behind for a WPF report view with a Telerik RadTreeView filter. The load-on-demand handler
 * selects the node that raised it. The selection handler finds the container of the first added
 * item and reads its FullPath.
 */
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for WorkBasketListingReportView.xaml
    /// </summary>
    public partial class WorkBasketListingReportView : UserControl
    {
        public WorkBasketListingReportView()
        {
            this.InitializeComponent();
        }

        void TreeViewVesselFilter_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem objItem = eventArgs.OriginalSource as RadTreeViewItem;
            // The node is taken from OriginalSource, the element that raised the event.
            objItem.IsSelected = true;
        }

        void TreeViewVesselFilter_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            RadTreeView objTreeView = (RadTreeView)sender;
            // Only the first added item is used, and only when it has a realized container
            // anywhere in the tree.
            if (eventArgs.AddedItems.Count > 0 && objTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]) != null)
            {
                string Strpath = objTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]).FullPath;
            }
        }

    }
}
