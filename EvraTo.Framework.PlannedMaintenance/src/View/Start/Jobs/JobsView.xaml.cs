using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for JobsView.xaml
    /// </summary>
    public partial class JobsView
    {
        public JobsView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // Sets tree view item as selected that caused the expand event
            RadTreeViewItem clickedTreeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            // Load-on-demand fires when a node expands, so selecting it here makes the expanded
            // node the current one. OriginalSource is cast with "as" and not checked, so this
            // assumes the event always comes from a RadTreeViewItem.
            clickedTreeViewItem.IsSelected = true;

        }

        private void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            // Sets tree view item as selected that caused the mouse right click event
            RadTreeViewItem clickedTreeViewItem = new RadTreeViewItem();

            // A right click originates on an inner visual such as a text block, so walk up the
            // visual tree to the enclosing RadTreeViewItem.
            UIElement guiItem = VisualTreeHelper.GetParent(eventArgs.OriginalSource as UIElement) as UIElement;
            while (guiItem != null && !(guiItem is RadTreeViewItem))
                guiItem = VisualTreeHelper.GetParent(guiItem) as UIElement;

            clickedTreeViewItem = guiItem as RadTreeViewItem;
            // Clicks on empty tree space have no item ancestor; leave the selection unchanged.
            if (clickedTreeViewItem == null)
                return;

						clickedTreeViewItem.IsSelected = true;
						// Focus follows selection so the context menu acts on the clicked node.
						clickedTreeViewItem.Focus();

		}


	}

}
