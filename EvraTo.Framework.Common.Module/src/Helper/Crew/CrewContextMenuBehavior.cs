/*
 * Links a RadContextMenu to grid rows so that opening the menu asks the grid's target collection
 * to rebuild its items for the clicked column. Setting the ContextMenu attached property creates a
 * behavior that handles the menu's Opened event. Columns carry a CrewContextMenuType and the grid
 * carries an IContextMenuTargetCollection, both as attached properties. The collection's
 * CurrentSate records the type last built, and the behavior's _previousSelectedRow records the row
 * last used, so a rebuild runs only when the column type changes or the earlier row has lost its
 * selection. Selecting several rows clears the state and builds the menu with a null type.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.ContextMenu;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.Helper.Crew
{
    public partial class CrewContextMenuBehavior
    {
        #region Attached Properties
        /// <summary>
        /// Each new RadContextMenu value creates its own behavior through OnContextMenuChanged;
        /// setting the property to null creates none.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(CrewContextMenuBehavior), new PropertyMetadata(null, OnContextMenuChanged));
        public static void OnContextMenuChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            if (eventArg.NewValue is RadContextMenu contextMenu)
            {
                // The instance is kept in no field; it stays reachable through the handler its
                // constructor adds to the menu's Opened event.
                CrewContextMenuBehavior menuBehavior = new CrewContextMenuBehavior(contextMenu);
            }
        }
        /// <summary>
        /// Read from the clicked cell's column, after a cast to GridViewDataColumn, to choose which
        /// menu the collection builds; null is a valid value and compares equal to a null
        /// CurrentSate.
        /// </summary>
        public static readonly DependencyProperty CrewContextMenuTypeProperty = DependencyProperty.RegisterAttached("CrewContextMenuType", typeof(CrewContextMenuType?), typeof(GridViewDataColumn), new PropertyMetadata(null));
        /// <summary>
        /// Read from the grid after a cast to VGridView, so it must be set on a grid of that type;
        /// a grid of any other type makes that cast throw.
        /// </summary>
        public static readonly DependencyProperty ContextMenuTargetCollectionProperty = DependencyProperty.RegisterAttached("ContextMenuTargetCollection", typeof(IContextMenuTargetCollection), typeof(CrewContextMenuBehavior), new PropertyMetadata(null, OnItemsSourcePropertyChanged));
        public static RadContextMenu GetContextMenu(DependencyObject obj)
        {
            return (RadContextMenu)obj.GetValue(ContextMenuProperty);
        }
        public static void SetContextMenu(DependencyObject obj, RadContextMenu value)
        {
            obj.SetValue(ContextMenuProperty, value);
        }
        public static CrewContextMenuType? GetCrewContextMenuType(DependencyObject obj)
        {
            return (CrewContextMenuType?)obj.GetValue(CrewContextMenuTypeProperty);
        }
        public static void SetCrewContextMenuType(DependencyObject obj, CrewContextMenuType? value)
        {
            obj.SetValue(CrewContextMenuTypeProperty, value);
        }
        public static IContextMenuTargetCollection GetContextMenuTargetCollection(DependencyObject obj)
        {
            return (IContextMenuTargetCollection)obj.GetValue(ContextMenuTargetCollectionProperty);
        }
        public static void SetContextMenuTargetCollection(DependencyObject obj, IContextMenuTargetCollection value)
        {
            obj.SetValue(ContextMenuTargetCollectionProperty, value);
        }
        /// <summary>
        /// A collection newly set on a grid starts with no menu state, so the first open builds its menu.
        /// </summary>
        private static void OnItemsSourcePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            if (eventArg.NewValue is IContextMenuTargetCollection targetCollection)
            {
                targetCollection.CurrentSate = null;
            }
        }
        #endregion
        #region Constructor
        public CrewContextMenuBehavior(RadContextMenu contextMenu)
        {
            this._contextMenu = contextMenu;
            this._contextMenu.Opened += this.OnOpened;
        }
        #endregion
        #region Fields
        private readonly RadContextMenu _contextMenu = null;
        /// <summary>
        /// Row from the previous single-row open; null before the first one and after any multi-row
        /// open.
        /// </summary>
        private GridViewRow _previousSelectedRow = null;
        #endregion
        #region Methods
        private void OnOpened(object sender, RoutedEventArgs e)
        {
            var menu = ((RadContextMenu)sender);
            if (menu != null)
            {
                CrewContextMenuType? _crewContextMenuType = null;
                var gridViewRow = menu.GetClickedElement<GridViewRow>();
                IContextMenuTargetCollection targetCollection;

                // Single-row branch: exactly one item is selected in the grid that owns the
                // clicked row.
                if (gridViewRow != null && gridViewRow.GridViewDataControl != null && gridViewRow.GridViewDataControl.SelectedItems != null && gridViewRow.GridViewDataControl.SelectedItems.Count() == 1)
                {
                    // Seeds the field on the first open so the IsSelected test below always has a
                    // row to check.
                    if (_previousSelectedRow == null)
                    {
                        _previousSelectedRow = gridViewRow;
                    }

                    targetCollection = GetContextMenuTargetCollection((VGridView)gridViewRow.GridViewDataControl);
                    var gridViewCell = menu.GetClickedElement<GridViewCell>();
                    if (gridViewCell != null && gridViewCell.DataContext != null && gridViewCell.DataContext is IContextMenuTarget)
                    {
                        if (targetCollection != null && targetCollection != null)
                        {
                            _crewContextMenuType = targetCollection.CurrentSate;
                            // Rebuilds when the column's type differs from CurrentSate or the
                            // earlier row is no longer selected. Example: CurrentSate null and a
                            // column of type A gives a rebuild with A; opening again on an A
                            // column of the same selected row skips it, while an A column on a
                            // newly selected row rebuilds because the old row lost its selection.
                            if (_crewContextMenuType != GetCrewContextMenuType((GridViewDataColumn)gridViewCell.DataColumn) || !_previousSelectedRow.IsSelected)
                            {
                                targetCollection.CurrentSate = GetCrewContextMenuType((GridViewDataColumn)gridViewCell.DataColumn);
                                var target = gridViewCell.DataContext as IContextMenuTarget;

                                // CurrentSate is assigned first, so the collection already holds
                                // the new type when it builds the items.
                                targetCollection.OnContextMenuOpen(targetCollection.CurrentSate);
                            }
                        }
                    }
                    // Recorded after the check so the next open compares against this row.
                    _previousSelectedRow = gridViewRow;
                }
                else if (gridViewRow != null && gridViewRow.GridViewDataControl != null && gridViewRow.GridViewDataControl.SelectedItems != null && gridViewRow.GridViewDataControl.SelectedItems.Count() > 1)
                {
                    targetCollection = GetContextMenuTargetCollection((VGridView)gridViewRow.GridViewDataControl);

                    if (targetCollection != null && targetCollection != null)
                    {
                        // A null type stands for the several-row menu; clearing
                        // _previousSelectedRow makes the next single-row open seed the field from
                        // its own row.
                        targetCollection.CurrentSate = null;
                        targetCollection.OnContextMenuOpen(targetCollection.CurrentSate);
                        _previousSelectedRow = null;
                    }
                }
                // Runs on every path, including clicks outside any row or with nothing selected,
                // where no rebuild happens.
                menu.IsOpen = true;
            }
        }
        #endregion
    }
}
