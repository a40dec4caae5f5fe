using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for MapAdditionalJobNavigationView.
    /// </summary>
    public partial class MapAdditionalJobNavigationView
    {
        /// <summary>
        /// Constructs a MapAdditionalJobNavigationView Instance.
        /// </summary>
        public MapAdditionalJobNavigationView()
        {
            // InitializeComponent wires TreeView_LoadOnDemand to the tree's LoadOnDemand event, so
            // it must run before the tree expands.
            this.InitializeComponent();
        }

        /// <summary>
        /// Selects the tree view node that is being loaded on demand.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // OriginalSource is the item whose children are being loaded; any other source is
            // ignored and leaves the selection unchanged.
            if (eventArgs.OriginalSource is RadTreeViewItem item)
            {
                // Selecting the expanded node keeps the selection on the branch whose children are
                // being loaded.
                item.IsSelected = true;
            }
        }
    }
}
