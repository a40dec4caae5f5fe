/*
 * Code-behind for the job details tab that reacts to its tree views. Selecting a node publishes
 * that node's full path through the MVVM Light messenger, so listeners registered with the add-job
 * system area token get the chosen system area as a string.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Common;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobDetailsTabView.xaml
    /// </summary>
    public partial class JobDetailsTabView : UserControl
    {
        public JobDetailsTabView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs when a tree item asks for its children on demand and marks that item as selected.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem analyticsItem = eventArgs.OriginalSource as RadTreeViewItem;
            analyticsItem.IsSelected = true;
        }

        private void TreeViewVesselFilter_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            var RadTreeViewControl = (RadTreeView)sender;

            // The path is only sent if something was added and a container for it can be found;
            // ContainerFromItemRecursive also searches nested levels.
            if (eventArgs.AddedItems.Count > 0 && RadTreeViewControl.ContainerFromItemRecursive(eventArgs.AddedItems[0]) != null)
            {
                // FullPath joins the header texts from the root down to this node.
                var selectedSystemArea = RadTreeViewControl.ContainerFromItemRecursive(eventArgs.AddedItems[0]).FullPath;
                Messenger.Default.Send(selectedSystemArea, Constant.AddJobSystemAreaToken);
            }
        }
    }
}
