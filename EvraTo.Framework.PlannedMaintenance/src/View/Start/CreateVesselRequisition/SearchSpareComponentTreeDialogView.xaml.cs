using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SearchSpareComponentTreeDialogView.xaml
    /// </summary>
    public partial class SearchSpareComponentTreeDialogView : UserControl
    {
        /// <summary>
        /// The default constructor, Used for initializing the view components
        /// using the InitializeComponent() method
        /// </summary>
        public SearchSpareComponentTreeDialogView()
        {
            // The tree and its LoadOnDemand handler are wired up by the XAML during this call.
            InitializeComponent();
        }

        /// <summary>
        /// Selects the tree item whose children are loaded on demand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // LoadOnDemand is handled here, so the event's original source is taken to be the tree
            // item whose children are being requested.
            RadTreeViewItem parentItem = eventArgs.OriginalSource as RadTreeViewItem;
            // Selecting the item that is loading its children makes that node the current
            // selection in the tree.
            parentItem.IsSelected = true;
        }
    }
}
