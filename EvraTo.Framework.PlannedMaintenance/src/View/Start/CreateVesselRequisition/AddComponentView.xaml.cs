using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddComponentView.xaml
    /// </summary>
    public partial class AddComponentView : UserControl
    {
        /// <summary>
        /// Whether the first prepared tree item is still to be expanded
        /// </summary>
        private bool _isInitialized = true;

        /// <summary>
        /// Initializes the new instance of the AddComponentView class
        /// </summary>
        public AddComponentView()
        {
            // Wires up the component tree and its handlers from the XAML.
            InitializeComponent();
        }

        /// <summary>
        /// Selects the tree item whose children are loaded on demand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The original source is taken to be the tree item that is loading its children.
            RadTreeViewItem parentItem = eventArgs.OriginalSource as RadTreeViewItem;
            parentItem.IsSelected = true;
        }

        /// <summary>
        /// Manage the Component tree Expandstate in condition based
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs eventArgs)
        {
            // The flag starts true and is cleared on first use, so this runs only for the first
            // item the tree prepares.
            if (_isInitialized)
            {
                // Only that first prepared item opens expanded. Every item prepared after it keeps
                // the tree's default expand state.
                eventArgs.PreparedItem.IsExpanded = true;
                // Clearing the flag here means later item preparations never force expansion, even
                // as the user scrolls or expands nodes.
                _isInitialized = false;
            }
        }

    }
}
