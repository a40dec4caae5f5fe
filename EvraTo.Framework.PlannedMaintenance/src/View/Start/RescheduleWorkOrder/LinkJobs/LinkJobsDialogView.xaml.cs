namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.LinkJobs
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using System.Windows.Media;
    using System.Windows;

    /// <summary>
    /// Interaction logic for LinkJobsDialogView.xaml
    /// </summary>
    public partial class LinkJobsDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkJobsDialogView" /> class
        /// </summary>
        public LinkJobsDialogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the LoadOnDemand event of the TreeView control
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="eventArgs">Event Arguments</param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // OriginalSource is the tree item whose children are being loaded, rather than the
            // tree view that raised the event.
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            // Selecting the expanding item keeps the selection on the node whose children are
            // arriving.
            item.IsSelected = true;
        }

        /// <summary>
        /// Handles the RightTap event on TreeView items
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="eventArgs">Event Arguments</param>
        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            var item = new RadTreeViewItem();

            // Getting the RadTreeViewItem concerned with the event
            UIElement source = eventArgs.OriginalSource as UIElement;
            // The click lands on a visual part inside an item's template, so the search starts
            // from that part's parent.
            UIElement element = VisualTreeHelper.GetParent(source) as UIElement;
            // Climbs the visual tree to the nearest RadTreeViewItem ancestor and stops at the root
            // if none is found.
            while (element != null && !(element is RadTreeViewItem))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
            }

            item = element as RadTreeViewItem;
            if (item == null)
            {
                return;
            }

            // A right-click does not select a tree item by itself, so it is selected here to make
            // later actions apply to the clicked node.
            item.IsSelected = true;
            // Moves keyboard focus to the clicked item so that focus matches the new selection.
            item.Focus();
        }
    }
}
