/*
 * Scrolls this control's XAML content so the section linked to a selected bookmark tree item
 * becomes visible. Selecting a BookmarkItem in the RadTreeView looks up the element named by its
 * ControlNameToNavigate and asks that element to bring itself into view.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Animation;
using EvraTo.Framework.Common.Module.Bookmark;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AddEditAdhocJobNavigationView.xaml
    /// </summary>
    public partial class AddEditAdhocJobNavigationView : UserControl
    {
        public AddEditAdhocJobNavigationView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Handles a selection change in the bookmark tree. The selected item must be a
        /// BookmarkItem with a non-blank target name; otherwise nothing happens.
        /// </summary>
        private void TreeViewBookmarks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RadTreeView tree = sender as RadTreeView;

            if (tree != null && tree.SelectedItem != null && tree.SelectedItem is BookmarkItem)
            {
                BookmarkItem item = tree.SelectedItem as BookmarkItem;

                if (item != null && !string.IsNullOrWhiteSpace(item.ControlNameToNavigate))
                {
                    // FindName searches this control's XAML namescope, so the target must be named
                    // in this view's markup.
                    var targetControl = this.FindName(item.ControlNameToNavigate);
                    // A GroupBox is tried first, then a RadExpander, then any other
                    // ContentControl; an unmatched name or an element of another type is ignored.
                    if (targetControl != null && targetControl is GroupBox)
                    {
                        (targetControl as GroupBox).BringIntoView();
                    }
                    else if (targetControl != null && targetControl is RadExpander)
                    {
                        (targetControl as RadExpander).BringIntoView();
                    }
                    else if (targetControl != null && targetControl is ContentControl)
                    {
                        (targetControl as ContentControl).BringIntoView();
                    }
                }
            }
        }
    }
}
