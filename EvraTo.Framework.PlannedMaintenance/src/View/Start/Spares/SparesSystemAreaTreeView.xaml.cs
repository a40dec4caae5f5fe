/*
 * Code-behind for a Telerik tree view. It selects each node as that node loads its children on
 * demand. It sends the full path of a newly selected node through the MvvmLight messenger under
 * the system-area token.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows;
using Telerik.Windows.Controls;

using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesSystemAreaTreeView.xaml
    /// </summary>
    public partial class SparesSystemAreaTreeView : UserControl
    {
        public SparesSystemAreaTreeView()
        {
            this.InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            // Loading a node's children therefore also makes that node the selected one.
            item.IsSelected = true;
        }

        private void TreeViewVesselFilter_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            RadTreeView radTreeView = (RadTreeView)sender;

            // Only the first added item is used. If it has no container, or the selection was only
            // cleared, nothing is sent.
            if (eventArgs.AddedItems.Count > 0 && radTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]) != null)
            {
                string fullPath = radTreeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]).FullPath;
                Messenger.Default.Send(fullPath, Constant.NewSystemAreaToken);
            }
        }
    }
}
