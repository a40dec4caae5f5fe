/*
 * Code-behind for a user control that loads its XAML layout and, when a tree item asks for its
 * children, selects that item.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class MapAssociatedJobView : UserControl
    {
        public MapAssociatedJobView()
        {
            InitializeComponent();
        }

        #region Event

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The `as` cast gives null when the event source is not a tree item, and that case is
            // ignored.
            RadTreeViewItem radTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            if (radTreeViewItem != null)
            {
                radTreeViewItem.IsSelected = true;
            }
        }
        #endregion
    }
}
