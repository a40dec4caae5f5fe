/*
 * Builds the status filter menu for the start list and keeps it in sync with the start parameters.
 * The menu has one checkbox per inspection status except All and Delete, plus a select-all item
 * and a deleted-inspections item. CreateStatusFilter sets each checkbox from _startParameters,
 * then writes the checked boxes back into _startParameters.InspectionFilter and
 * _selectedStatusList. It does this once at build time and again each time the menu's selection
 * callback fires. Checking the deleted item runs SelectDeletedAction, which clears every status
 * box and the select-all item; unchecking it restores all statuses through SetStatusDefaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel.Menu;
using InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// Start items view model.
    /// </summary>
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Create status filter.
        /// </summary>
        /// <returns>
        /// The <see cref="MenuItemMultiSelection"/>.
        /// </returns>
        private MenuItemMultiSelection CreateStatusFilter()
        {
            // Cleans up an earlier menu before rebuilding, so calling this method again replaces
            // the menu and its callbacks rather than leaving the old ones attached.
            if (_statusFilterList != null)
            {
                _statusFilterList.Cleanup();
                _statusFilterList = null;
            }

            // StatusFilter holds every enum value except All and Delete. All is represented by the
            // select-all item and Delete by its own checkbox, so neither gets a status box.
            StatusFilter = new List<InspectionsFilter>();
            foreach (var val in Enum.GetValues(typeof(InspectionsFilter)).OfType<InspectionsFilter>())
            {
                if (val == InspectionsFilter.All || val == InspectionsFilter.Delete)
                {
                    continue;
                }

                var status = val;
                StatusFilter.Add(status);
            }

            // If no status values remain, no menu is built and the method returns
            // _statusFilterList, which is null after the cleanup above.
            if (StatusFilter != null && StatusFilter.Any())
            {
                // The select-all item has to exist before the menu is constructed, because it is
                // passed to the constructor and is also read by SelectDeletedAction.
                _selectAllCbItem = CreateInspectionStatus();
                _statusFilterList = new MenuItemMultiSelection(
                    "Status",
                    item =>
                    {
                        // Runs on every selection change. Start parameters are created lazily so
                        // the filter always has somewhere to be written.
                        if (_startParameters == null)
                        {
                            _startParameters = new InspectionsStartParameters();
                        }
                        
                        // When every box is checked, the selected list starts with the All
                        // description followed by every label, and InspectionFilter becomes All
                        // only if no explicit filter list is set. Otherwise InspectionFilter is
                        // the enum value whose description matches the first checked label. For
                        // example, with Overdue and Verified checked in that order it becomes
                        // Overdue, and Verified is kept only in _selectedStatusList.
                        if (StatusFilterList != null && StatusFilterList.Items != null && StatusFilterList.Items.Any(x => x.IsChecked))
                        {
                            if (StatusFilterList.Items.All(x => x.IsChecked))
                            {
                                _selectedStatusList = new List<string>() { InspectionsFilter.All.GetDescription() };
                                _selectedStatusList.AddRange(StatusFilterList.Items.Where(x => x.IsChecked).Select(y => y.Label).ToList());
                                if (_startParameters.InspectionFilterList == null)
                                {
                                    _startParameters.InspectionFilter = InspectionsFilter.All;
                                }
                            }
                            else
                            {
                                _selectedStatusList = StatusFilterList.Items.Where(x => x.IsChecked).Select(y => y.Label).ToList();
                                string statusFilterLabel = _selectedStatusList.FirstOrDefault();
                                _startParameters.InspectionFilter = StatusFilter.Where(y => y.GetDescription() == statusFilterLabel).Select(x => x).FirstOrDefault();
                            }
                        }
                        else
                        {
                            // When nothing is checked, the selected labels are emptied and
                            // InspectionFilter is cleared to null rather than set to All.
                            if (_selectedStatusList != null)
                            {
                                _selectedStatusList.Clear();
                            }

                            if (_startParameters != null)
                            {
                                _startParameters.InspectionFilter = null;
                            }
                        }

                        if (_statusFilterList != null)
                        {
                            // IsZeroItemsSelected is true only when there are status boxes and
                            // multi-select items and none of either is checked, so a checked
                            // deleted or select-all item keeps it false.
                            StatusFilterList.IsZeroItemsSelected = _statusFilterList.Items.Any() &&
                                !_statusFilterList.Items.Any(x => x.IsChecked) &&
                                _statusFilterList.MultiSelectItems.Any() &&
                                !_statusFilterList.MultiSelectItems.Any(x => x.IsChecked);
                        }

                        // If any COC filter box is checked, the COC filter is cleared and the
                        // inspection type filter is reset to COC instead of refreshing here.
                        // Refresh is called directly only in the other case.
                        if (_cocFilter != null && _cocFilter.Items.Any(x => x.IsChecked))
                        {
                            UnCheckCOCFilter();
                            SetSelectedInspectionTypeFilter(InspectionType.COC, true);
                            SetInspectionTypeIdList();
                        }
                        else
                        {
                            Refresh();
                        }
                    },
                    _selectAllCbItem,
                    CreateDeletedCheckboxItem(SelectDeletedAction))
                {
                    DisplaySize = DisplaySize.Collapsed,
                    Icon = "FilterGeometry"
                };

                // Boxes are added from _statusFilter, not from the StatusFilter list built above.
                // If that field is null, the menu keeps only its select-all and deleted items.
                if (_statusFilter != null)
                {
                    foreach (var value in _statusFilter)
                    {
                        // By default a box is checked when there are no start parameters, or when
                        // neither a single InspectionFilter nor a non-empty InspectionFilterList
                        // is set. Because && binds tighter than ||, the filter tests only apply
                        // once parameters exist.
                        bool isChecked = _startParameters == null || _startParameters.InspectionFilter == null && (_startParameters.InspectionFilterList == null || !_startParameters.InspectionFilterList.Any());
                        // A single filter takes precedence over the list: the box is checked if it
                        // matches the filter or the filter is All. Otherwise membership in
                        // InspectionFilterList checks it, so a list of [Overdue] with no single
                        // filter leaves only Overdue checked.
                        if (_startParameters != null && _startParameters.InspectionFilter != null)
                        {
                            if (value == _startParameters.InspectionFilter ||
                           _startParameters.InspectionFilter == InspectionsFilter.All)
                            {
                                isChecked = true;
                            }
                        }
                        else if (_startParameters != null && _startParameters.InspectionFilterList != null && _startParameters.InspectionFilterList.Any(x => x == value))
                        {
                            isChecked = true;
                        }

                        // A vessel click overrides all of the above, checking exactly Overdue,
                        // DueForAttendance and Verified and unchecking every other status.
                        if (_startParameters != null && _startParameters.IsVesselClicked)
                        {
                            isChecked = (value == InspectionsFilter.Overdue || value == InspectionsFilter.DueForAttendance || value == InspectionsFilter.Verified) ? true : false;
                        }

                        _statusFilterList.Items.Add(new MenuItemCheckbox<InspectionsFilter>(
                            value.GetDescription(),
                            null,
                            (item, b) =>
                            {
                                // Keeps the first multi-select item in step with the boxes.
                                // Checking the last unchecked box checks that item, unless the
                                // deleted item, found by its label, is checked. Unchecking any box
                                // unchecks it.
                                if (_statusFilterList != null)
                                {
                                    if (b)
                                    {
                                        if (!_statusFilterList.Items.Any(x => !x.IsChecked))
                                        {
                                            var deletedItem = _statusFilterList.MultiSelectItems.FirstOrDefault(x => x.Label == _showDeletedIdentifier);
                                            if (deletedItem == null || !deletedItem.IsChecked)
                                            {
                                                _statusFilterList.MultiSelectItems.FirstOrDefault()?.Check();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _statusFilterList.MultiSelectItems.FirstOrDefault()?.UnCheck();
                                    }
                                }
                            })
                        {
                            Entity = value,
                            IsChecked = isChecked
                        });
                    }

                    // After the boxes are set, the same mapping as the selection callback writes
                    // the initial state into _startParameters and _selectedStatusList. Unlike the
                    // callback, it does not refresh or touch the COC filter.
                    if (_startParameters == null)
                    {
                        _startParameters = new InspectionsStartParameters();
                    }

                    if (StatusFilterList != null && StatusFilterList.Items != null && StatusFilterList.Items.Any(x => x.IsChecked))
                    {
                        if (StatusFilterList.Items.All(x => x.IsChecked))
                        {
                            _selectedStatusList = new List<string>() { InspectionsFilter.All.GetDescription() };
                            _selectedStatusList.AddRange(StatusFilterList.Items.Where(x => x.IsChecked).Select(y => y.Label).ToList());
                            if (_startParameters.InspectionFilterList == null)
                            {
                                _startParameters.InspectionFilter = InspectionsFilter.All;
                            }
                        }
                        else
                        {
                            _selectedStatusList = StatusFilterList.Items.Where(x => x.IsChecked).Select(y => y.Label).ToList();
                            string statusFilterLabel = _selectedStatusList.FirstOrDefault();
                            _startParameters.InspectionFilter = StatusFilter.Where(y => y.GetDescription() == statusFilterLabel).Select(x => x).FirstOrDefault();
                        }
                    }
                    else
                    {
                        if (_selectedStatusList != null)
                        {
                            _selectedStatusList.Clear();
                        }

                        if (_startParameters != null)
                        {
                            _startParameters.InspectionFilter = null;
                        }
                    }
                }
            }

            // Recomputed here as well, so a menu built with nothing checked shows the
            // zero-selection state before any user change.
            if (_statusFilterList != null)
            {
                StatusFilterList.IsZeroItemsSelected = _statusFilterList.Items.Any() &&
                    !_statusFilterList.Items.Any(x => x.IsChecked) &&
                    _statusFilterList.MultiSelectItems.Any() &&
                    !_statusFilterList.MultiSelectItems.Any(x => x.IsChecked);
            }

            // When the parameters request deleted inspections, the deleted action is replayed so
            // the status boxes and select-all item end up unchecked to match.
            if (_startParameters != null && _startParameters.IsInspectionDeleted != null && _startParameters.IsInspectionDeleted.Value)
            {
                SelectDeletedAction(_deletedCbItem, _startParameters.IsInspectionDeleted.Value);
            }

            return _statusFilterList;
        }

        /// <summary>
        /// Create deleted checkbox item.
        /// </summary>
        /// <param name="action">The action<see cref="Action{MenuItem, bool}"/>.</param>
        /// <returns>
        /// The <see cref="MenuItemCheckbox"/>.
        /// </returns>
        private MenuItemCheckbox CreateDeletedCheckboxItem(Action<MenuItem, bool> action)
        {
            // The item is kept in _deletedCbItem so CreateStatusFilter can pass it to
            // SelectDeletedAction later. Its checked state follows IsInspectionDeleted, and null
            // counts as unchecked.
            _deletedCbItem = new MenuItemCheckbox(InspectionsFilter.Delete.GetDescription(), null, action);
            if (_startParameters!=null && _startParameters.IsInspectionDeleted!=null && _startParameters.IsInspectionDeleted.Value)
            {
                _deletedCbItem.Check();
            }
            else
            {
                _deletedCbItem.UnCheck();
            }
            return _deletedCbItem;
        }

        /// <summary>
        /// Select deleted action.
        /// </summary>
        /// <param name="menuItem">The menu item<see cref="MenuItem"/>.</param>
        /// <param name="isChecked">The is checked<see cref="bool"/>.</param>
        private void SelectDeletedAction(MenuItem menuItem, bool isChecked)
        {
            if (StatusFilterList != null)
            {
                // Only items that are MenuItemCheckbox instances are affected. With no such items
                // nothing happens at all, not even the restore of defaults when unchecking.
                List<MenuItemCheckbox> statusCbItems = StatusFilterList.Items.OfType<MenuItemCheckbox>().ToList();

                foreach (MenuItemCheckbox statusCbItem in statusCbItems)
                {
                    // Checking deleted unchecks select-all and every status box. Unchecking
                    // re-checks all status boxes and select-all; that work repeats once per item
                    // but gives the same result.
                    if (isChecked)
                    {
                        if (_selectAllCbItem != null)
                        {
                            _selectAllCbItem.UnCheck();
                        }

                        statusCbItem.UnCheck();
                    }
                    else if (!isChecked)
                    {
                        SetStatusDefaults();

                        if (_selectAllCbItem != null)
                        {
                            _selectAllCbItem.Check();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets status defaults.
        /// </summary>
        private void SetStatusDefaults()
        {
            // Checks every checkbox item except the one labelled _showDeletedIdentifier.
            // StatusFilterList must not be null; the caller above checks it first.
            List<MenuItemCheckbox> statusCbItems = StatusFilterList.Items.OfType<MenuItemCheckbox>().ToList();
            foreach (MenuItemCheckbox statusCbItem in statusCbItems)
            {
                if (statusCbItem.Label != _showDeletedIdentifier)
                {
                    statusCbItem.Check();
                }
            }
        }

        /// <summary>
        /// Create inspection status.
        /// </summary>
        /// <returns>
        /// The <see cref="MenuItemCheckbox"/>.
        /// </returns>
        private MenuItemCheckbox CreateInspectionStatus()
        {
            // The select-all item is built over every value in StatusFilter, so that list must be
            // filled first. It is checked when InspectionFilter is All or null. With a single
            // status such as Overdue, or with no start parameters, it is left as created.
            MenuItemCheckbox status = CreateTypeMultiCheckBoxItemStatusFilter("All", StatusFilter.ToArray());
            if (_startParameters != null && _startParameters.InspectionFilter != null && _startParameters.InspectionFilter == InspectionsFilter.All)
            {
                status.Check();
            }
            else if (_startParameters != null && _startParameters.InspectionFilter == null)
            {
                status.Check();
            }

            return status;
        }
    }
}
