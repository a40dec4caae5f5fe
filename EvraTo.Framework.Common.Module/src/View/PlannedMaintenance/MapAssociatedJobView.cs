/*
 * Code-behind for a WPF control holding a Telerik tree view; besides loading its XAML, it selects
 * tree items as they load children.
 */
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for MapAssociatedJobView.xaml
    /// </summary>
    public partial class MapAssociatedJobView : UserControl
    {
        public MapAssociatedJobView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the tree asks an item for its children on demand, and selects that item.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem originalSource = eventArgs.OriginalSource as RadTreeViewItem;
            // If the source is not a tree item, the cast yields null and nothing changes.
            if (originalSource != null)
            {
                originalSource.IsSelected = true;
            }
        }
    }
}
