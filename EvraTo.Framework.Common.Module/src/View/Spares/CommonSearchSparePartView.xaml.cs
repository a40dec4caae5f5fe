/*
 * Code-behind for a spare-part search view that builds itself from markup and selects a tree node
 * when the tree raises its load-on-demand event.
 */
namespace EvraTo.Framework.Common.Module.View.Spares
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    public partial class CommonSearchSparePartView : UserControl
    {
        #region CommonSearchSparePartView

        public CommonSearchSparePartView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private Method

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The as-cast gives null for sources that are not tree items, so those events are
            // ignored.
            RadTreeViewItem node = eventArgs.OriginalSource as RadTreeViewItem;
            if (node != null)
            {
                node.IsSelected = true;
            }
        }

        #endregion
    }
}
