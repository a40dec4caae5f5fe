/*
 * Code-behind for a Telerik tree view control that selects nodes as they load on demand and, when
 * the selection changes, sends the selected node's full path as a string through the default MVVM
 * Light messenger under the new-system-area token, so that registered listeners can react.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.SystemArea
{
    using System.Windows.Controls;

    using GalaSoft.MvvmLight.Messaging;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ComponentCategorySystemAreaTreeView.xaml
    /// </summary>
    public partial class ComponentCategorySystemAreaTreeView : UserControl
    {
        public ComponentCategorySystemAreaTreeView()
        {
            this.InitializeComponent();
        }

        #region Event Handlers

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The OriginalSource is the RadTreeViewItem being loaded on demand; select it.
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }

        private void TreeViewVesselFilter_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            var treeView = (RadTreeView)sender;
            // Nothing is sent when the change only removes a selection (no added items) or when no
            // visual container exists yet for the newly selected item.
            if (eventArgs.AddedItems.Count > 0 && treeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]) != null)
            {
                string vSectionId = treeView.ContainerFromItemRecursive(eventArgs.AddedItems[0]).FullPath;

                Messenger.Default.Send(vSectionId, Constant.NewSystemAreaToken);
            }
        }

        #endregion
    }
}
