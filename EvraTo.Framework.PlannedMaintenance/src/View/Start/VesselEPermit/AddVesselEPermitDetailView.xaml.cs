/*
 * Code-behind for a user control that scrolls a named RadExpander into view when a bookmark is
 * selected in a RadTreeView. The selection handler accepts only BookmarkItem selections with a
 * non-blank target name and passes that name to NavigateToExpander. NavigateToExpander first
 * resolves the name through FindName, and falls back to searching the generated item containers of
 * the element named ItemsControl.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Bookmark;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    /// <summary>
    /// Interaction logic for AddVesselEPermitDetailView.xaml
    /// </summary>
    public partial class AddVesselEPermitDetailView : UserControl
    {
        public AddVesselEPermitDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting a non-bookmark node, or a bookmark with a blank ControlNameToNavigate, does
        /// nothing.
        /// </summary>
        private void TreeViewBookmarks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var TViewBookmarks = sender as RadTreeView;
            if (TViewBookmarks != null && TViewBookmarks.SelectedItem != null && TViewBookmarks.SelectedItem is BookmarkItem)
            {
                var selectedItem = TViewBookmarks.SelectedItem as BookmarkItem;
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.ControlNameToNavigate))
                {
                    NavigateToExpander(selectedItem.ControlNameToNavigate);
                }
            }
        }

        private void NavigateToExpander(string controlName)
        {
            if (!string.IsNullOrWhiteSpace(controlName))
            {
                var nameEnpReg = FindName(controlName);

                if (nameEnpReg != null && nameEnpReg is RadExpander)
                {
                    ((RadExpander)nameEnpReg).BringIntoView();
                }
                else
                {
                    // FindName resolves only names in this control's own namescope, so an expander
                    // defined inside an item template is found by inspecting each item's container
                    // instead.
                    foreach (var item in ItemsControl.Items)
                    {
                        // Containers not yet generated, for example virtualized items, come back
                        // null and are skipped.
                        var container = ItemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                        if (container != null)
                        {
                            var rExpander = container.FindChildByType<RadExpander>();
                            if (rExpander != null)
                            {
                                if (rExpander.Name == controlName)
                                {
                                    rExpander.BringIntoView();
                                    // Stops at the first matching expander, so later expanders
                                    // with the same name are ignored.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
