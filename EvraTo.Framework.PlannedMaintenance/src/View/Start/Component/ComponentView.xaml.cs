using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component
{
    /// <summary>
    /// Interaction logic for ComponentView.xaml
    /// </summary>
    public partial class ComponentView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the view
        /// </summary>
        public ComponentView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Selects the tree view item that is loaded on demand
        /// </summary>
        /// <param name="sender">defines the type of sender</param>
        /// <param name="eventArgs">defines the type of eventArgs</param>
        void TreeViewVesselFilter_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The node whose children are being loaded becomes the selected node, so the selection
            // follows the branch the user opened.
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }

        /// <summary>
        /// Method is used to select the context menu of the node that is right clicked on MouseRightButton Event
        /// </summary>
        /// <param name="sender">defines the type of sender</param>
        /// <param name="e">defines the type of e</param>
        void TreeViewVesselFilter_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadTreeViewItem treeViewItem = new RadTreeViewItem();
            // The click source is usually a text block or border inside the node, so the search
            // climbs the visual tree until it reaches a tree view item or runs out of parents.
            UIElement currentVisualParent = VisualTreeHelper.GetParent(e.OriginalSource as UIElement) as UIElement;
            while (currentVisualParent != null && !(currentVisualParent is RadTreeViewItem))
                currentVisualParent = VisualTreeHelper.GetParent(currentVisualParent) as UIElement;
            // This is null when the click lands outside any node, such as on empty tree space; the
            // selection then stays as it was.
            treeViewItem = currentVisualParent as RadTreeViewItem;
            if (treeViewItem != null)
            {
                // The node is selected before the context menu opens, so menu commands act on the
                // node that was right-clicked; focus moves with it.
                treeViewItem.IsSelected = true;
                treeViewItem.Focus();
            }
        }
    }
}
