/*
 * Code-behind for a WPF user control that scrolls to a section of itself when a bookmark is
 * selected in a Telerik tree view. The selected BookmarkItem's ControlNameToNavigate is looked up
 * by name in this control, and a found GroupBox, RadExpander or ContentControl is brought into
 * view.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Common.Module.Bookmark;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PlanCOWDialogView.xaml
    /// </summary>
    public partial class PlanCOWDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlanCOWDialogView"/> class.
        /// </summary>
        public PlanCOWDialogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless the sender is a RadTreeView whose selected item is a BookmarkItem
        /// with a non-blank ControlNameToNavigate.
        /// </summary>
        private void TreeViewBookmarks_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender is RadTreeView && ((RadTreeView)sender).SelectedItem != null && ((RadTreeView)sender).SelectedItem is BookmarkItem)
            {
                BookmarkItem treeViewBookmarkSelectedItem = ((RadTreeView)sender).SelectedItem as BookmarkItem;
                if (treeViewBookmarkSelectedItem != null && !string.IsNullOrWhiteSpace(treeViewBookmarkSelectedItem.ControlNameToNavigate))
                {
                    // FindName searches this control's XAML namescope, and an unknown name returns
                    // null, so nothing scrolls.
                    object elementToNavigate = this.FindName(treeViewBookmarkSelectedItem.ControlNameToNavigate);
                    // A found element of any type other than these three is not scrolled into
                    // view.
                    if (elementToNavigate != null && elementToNavigate is GroupBox)
                    {
                        ((GroupBox)elementToNavigate).BringIntoView();
                    }
                    else if (elementToNavigate != null && elementToNavigate is RadExpander)
                    {
                        ((RadExpander)elementToNavigate).BringIntoView();
                    }
                    else if (elementToNavigate != null && elementToNavigate is ContentControl)
                    {
                        ((ContentControl)elementToNavigate).BringIntoView();
                    }
                }
            }
        }
    }
}
