/*
 * Code-behind for a WPF report view with a Telerik RadTreeView filter. One handler selects a node
 * when it loads on demand. The other looks up the selected node's container and reads its
 * FullPath.
 */
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for ComponentListingReportView.xaml
    /// </summary>
    public partial class ComponentListingReportView : UserControl
    {
        public ComponentListingReportView()
        {
            this.InitializeComponent();
        }

        void TreeViewVesselFilter_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem objItem = eventArgs.OriginalSource as RadTreeViewItem;
            // Selecting the node that raised load-on-demand moves the selection to it.
            objItem.IsSelected = true;
        }

        void TreeViewVesselFilter_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            RadTreeView objTreeView = (RadTreeView)sender;
            // ContainerFromItemRecursive searches nested levels; a null result means no container
            // exists yet, so the path is skipped.
            if (eventArgs.AddedItems.Count > 0 && objTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]) != null)
            {
                string Strpath = objTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]).FullPath;
            }
        }

    }
}
