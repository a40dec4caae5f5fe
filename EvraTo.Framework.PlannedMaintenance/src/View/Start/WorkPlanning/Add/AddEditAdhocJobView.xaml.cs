/*
 * Code-behind for a WPF user control that loads its XAML and scrolls one of its sections into view
 * when the user picks an entry in a Telerik bookmark tree. The chosen BookmarkItem gives a control
 * name, which is looked up among the named elements of this control. A GroupBox, RadExpander or
 * other ContentControl found under that name is brought into view; any other result is ignored.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Bookmark;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobView : UserControl
    {
        public AddEditAdhocJobView()
        {
            // Registers the XAML element names that FindName resolves later.
            this.InitializeComponent();
        }

        #region Events

        // Handle Book Mark Navigation
        private void TreeViewBookmarks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Telerik.Windows.Controls.RadTreeView treeviewSender = sender as Telerik.Windows.Controls.RadTreeView;

            // A null or non-BookmarkItem selection does nothing.
            if (treeviewSender != null && treeviewSender.SelectedItem != null && treeviewSender.SelectedItem is BookmarkItem)
            {
                BookmarkItem selectedBookmarkItem = treeviewSender.SelectedItem as BookmarkItem;
                if (selectedBookmarkItem != null && !string.IsNullOrWhiteSpace(selectedBookmarkItem.ControlNameToNavigate))
                {
                      // Returns null when no element has this name, so nothing scrolls.
                      object bookMarkNavigatedControl = this.FindName(selectedBookmarkItem.ControlNameToNavigate);

                    if (bookMarkNavigatedControl != null && bookMarkNavigatedControl is GroupBox)
                    {
                        (bookMarkNavigatedControl as GroupBox).BringIntoView();
                    }
                    else if (bookMarkNavigatedControl != null && bookMarkNavigatedControl is Telerik.Windows.Controls.RadExpander)
                    {
                        (bookMarkNavigatedControl as Telerik.Windows.Controls.RadExpander).BringIntoView();
                    }
                    else if (bookMarkNavigatedControl != null && bookMarkNavigatedControl is ContentControl)
                    {
                        (bookMarkNavigatedControl as ContentControl).BringIntoView();
                    }
                }
            }
        }
        #endregion
    }
}
