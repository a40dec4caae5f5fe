namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    using System.Windows.Controls;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for WorkHistoryView.xaml
    /// </summary>
    public partial class WorkHistoryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkHistoryView"/> class.
        /// </summary>
        public WorkHistoryView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles a load-on-demand request from the tree by selecting the node that is being
        /// expanded.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            // Expects the original source to be a RadTreeViewItem.
            item.IsSelected = true;
        }
    }
}
