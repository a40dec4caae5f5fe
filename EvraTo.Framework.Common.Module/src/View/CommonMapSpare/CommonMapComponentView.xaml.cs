/*
 * Code-behind for a user control hosting a Telerik RadTreeView: one handler expands the first item
 * the tree prepares, another selects an item whenever it loads children on demand.
 */
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonMapComponentView.xaml
    /// </summary>
    public partial class CommonMapComponentView : UserControl
    {
        /// <summary>
        /// Starts true so that only the first ItemPrepared call expands its item, after which later
        /// items are left as they are.
        /// </summary>
        bool _isInitialized = true;
        public CommonMapComponentView()
        {
            this.InitializeComponent();
        }


        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The original source is treated as the tree item whose children are being requested.
            RadTreeViewItem treeViewItem = (eventArgs.OriginalSource) as RadTreeViewItem;
            treeViewItem.IsSelected = true;
        }

        void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs eventArgs)
        {
            if (_isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;
                _isInitialized = false;
            }
        }
    }
}
