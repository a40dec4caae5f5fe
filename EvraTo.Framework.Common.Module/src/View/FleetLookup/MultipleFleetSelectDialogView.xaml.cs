/*
 * Keeps parent checkboxes in a tree of checkable items consistent with their children. The Checked
 * and Click handlers take the item bound to the source checkbox and pass its parent to
 * SetParentCheckState. That method derives the parent's state from its children, then repeats for
 * each ancestor.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.View.FleetLookup
{
    public partial class MultipleFleetSelectDialogView : UserControl
    {
        #region (-) Members        

        /// <summary>
        /// Set once any parent with children has been updated, and never cleared here. After that,
        /// the Checked handler stops propagating and only Click does.
        /// </summary>
        private bool _isParentItemChecked = false;
        #endregion

        public MultipleFleetSelectDialogView()
        {
            InitializeComponent();
        }

        private void CheckboxSelect_Checked(object sender, RoutedEventArgs eventArgs)
        {
            if (!_isParentItemChecked)
            {
                var checkbox = eventArgs.OriginalSource as CheckBox;
                var item = checkbox?.DataContext as CommonCheckableUserMenuItem;
                if (item?.ParentRef != null)
                {
                    SetParentCheckState(item.ParentRef);
                }
            }
        }

        private void CheckboxSelect_Click(object sender, RoutedEventArgs eventArgs)
        {
            var checkbox = eventArgs.OriginalSource as CheckBox;
            if (checkbox != null)
            {
                var item = checkbox.DataContext as CommonCheckableUserMenuItem;
                if (item?.ParentRef != null)
                {
                    SetParentCheckState(item.ParentRef);
                }
            }
        }

        private void SetParentCheckState(CommonCheckableUserMenuItem parentRef)
        {
            if (parentRef != null)
            {
                if (parentRef.ChildItems != null)
                {
                    // Example: children false, false give false; true, true give true; true, false
                    // give null, the indeterminate state. An empty ChildItems makes the first All
                    // check true, so the parent becomes false.
                    if (parentRef.ChildItems.All(x => x.IsChecked == false))
                    {
                        parentRef.UpdateIsCheckedInternally(false);
                    }
                    else if (parentRef.ChildItems.All(x => x.IsChecked == true))
                    {
                        parentRef.UpdateIsCheckedInternally(true);
                    }
                    else
                    {
                        parentRef.UpdateIsCheckedInternally(null);
                    }
                    _isParentItemChecked = true;
                }
                // Recursing to the root lets grandparents reflect the parent's new state.
                if (parentRef.ParentRef != null)
                {
                    SetParentCheckState(parentRef.ParentRef);
                }
            }
        }
    }
}
