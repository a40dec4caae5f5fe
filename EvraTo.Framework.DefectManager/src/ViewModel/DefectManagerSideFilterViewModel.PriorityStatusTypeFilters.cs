/*
 * Builds four side-panel multi-select filter menus for defects: priority, status, type and VOI
 * rating. Each menu has one checkbox per attribute plus an "All" composite checkbox whose entity
 * is the whole attribute list. Each menu is stored in its own field and raises RaiseFilterChange
 * through its item callback. The single boxes and the composite keep each other in step. The
 * composite clears other composites and sets each single box by list membership, while a single
 * box either re-checks the first composite once every box is checked or calls UnSelectMulti when
 * cleared. The status and type setups read _filter when they run, so saved selections are restored
 * only if _filter is set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using Unity;
using Constant = EvraTo.Framework.Common.Constant;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        #region Methods
        /// <summary>
        /// Each priority from _filterPriorityList gets a checkbox that starts checked, so with no
        /// further input every priority passes the filter; the group's All composite from
        /// CreateAllPriority also starts checked.
        /// </summary>
        private void SetupPriorityFilter()
        {
            // The group callback raises RaiseFilterChange for any item change; the third argument
            // supplies the All composite, and the single-box callbacks below reach composites
            // through MultiSelectItems.
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item => { RaiseFilterChange(); },CreateAllPriority())
            {

                DisplaySize = DisplaySize.Condensed,
                Icon = "FilterGeometry"
            };
            foreach (var priority in _filterPriorityList)
            {
                // Example with four priorities: unchecking one calls UnSelectMulti on the group;
                // checking it again leaves no unchecked entry in Items, so the first item of
                // MultiSelectItems is checked again. The callback does nothing if _priorityList is
                // null.
                _priorityList.Items.Add(new MenuItemCheckbox<DefectWorkOrderAttribute>(priority.AttributeName, null,
                    (item, boolValue) =>
                    {
                        if (_priorityList != null)
                        {
                            if (boolValue)
                            {
                                // The first composite is re-checked only when every entry in Items
                                // is checked; a partial selection leaves composites as they are.
                                if (!_priorityList.Items.Any(x => !x.IsChecked))
                                {
                                    var foo = _priorityList.MultiSelectItems.FirstOrDefault();
                                    if (foo != null) foo.Check();
                                }
                            }
                            else
                            {
                                // Clearing any single box calls UnSelectMulti on the group,
                                // whatever composite is currently checked.
                                _priorityList.UnSelectMulti();
                            }
                        }
                    })
                { Entity = priority, IsChecked = true });
            }

        }
        /// <summary>
        /// The composite covers every priority in _filterPriorityList at call time and is checked
        /// before it is handed to the group.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var allPriority = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All, _filterPriorityList.ToArray());
            allPriority.Check();
            return allPriority;
        }
        /// <summary>
        /// Builds a composite checkbox whose Entity is the given attributes as a list; it serves as
        /// the All item but works for any subset. When checked, it unchecks every other composite
        /// in MultiSelectItems, then checks each single box whose Entity is in its list and
        /// unchecks the rest. When unchecked, it unchecks every single box. Example: a composite
        /// listing A and B over boxes A, B and C leaves A and B checked and C unchecked.
        /// </summary>
        private MenuItemCheckbox<List<DefectWorkOrderAttribute>> CreateTypeMultiCheckBoxItemPriorityFilter(string name, params DefectWorkOrderAttribute[] priorities)
        {
            var defectTypeList = new MenuItemCheckbox<List<DefectWorkOrderAttribute>>(name, null, (menuItem, isChecked) =>
            {
                // Only entries typed as MenuItemCheckbox<DefectWorkOrderAttribute> are set by
                // entity; other entries in Items are left alone.
                var selectableItems = _priorityList.Items.OfType<MenuItemCheckbox<DefectWorkOrderAttribute>>().ToList();
                // Equals excludes the composite that fired, so it doesn't uncheck itself while
                // clearing the others.
                var multiSelectItems = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();

                // The cast expects menuItem to be this composite; its Entity list decides which
                // single boxes end up checked.
                var selectedCompositeItem = ((MenuItemCheckbox<List<DefectWorkOrderAttribute>>)menuItem).Entity;

                if (isChecked)
                {
                    if (multiSelectItems != null && multiSelectItems.Any())
                    {
                        foreach (var multiSelectItem in multiSelectItems)
                        {
                            multiSelectItem.UnCheck();
                        }
                    }

                    if (selectedCompositeItem != null && selectableItems != null && selectableItems.Any())
                    {
                        foreach (var selectableItem in selectableItems)
                        {
                            // Membership uses List.Contains, so matching relies on
                            // DefectWorkOrderAttribute equality, such as the same instances from
                            // _filterPriorityList when the composite came from CreateAllPriority.
                            if (selectedCompositeItem.Contains(selectableItem.Entity))
                            {
                                selectableItem.Check();
                            }
                            else
                            {
                                selectableItem.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    // Unchecking the composite clears every single box, giving an empty selection
                    // rather than restoring an earlier one.
                    if (selectableItems != null && selectableItems.Any())
                    {
                        foreach (var item2 in selectableItems)
                        {
                            item2.UnCheck();
                        }
                    }
                }
            })
            {
                // ToList builds a new list from the params array, so the composite keeps its own
                // copy of the attribute set.
                Entity = priorities.ToList()
            };
            return defectTypeList;
        }

        /// <summary>
        /// Status boxes are labelled "Name (ShortCode)". If _filter.IsSelectAllStatus is true,
        /// every box starts checked; otherwise only NotStarted and CompletedAndAwaitingApproval do,
        /// matched by DalId against EnumsHelper.GetKeyValue. A non-empty DefectStatuses list then
        /// overrides both.
        /// </summary>
        private void SetupStatusFilter()
        {
            _statusList = new MenuItemMultiSelection(Constant.StatusFilterName, item => { RaiseFilterChange(); }, CreateAllStatus())
            {
                DisplaySize = DisplaySize.Condensed,
                Icon = "FilterGeometry"
            };
            if (_filterStatusList != null)
            {
                foreach (var status in _filterStatusList)
                {
                    // Example: with statuses NotStarted, CompletedAndAwaitingApproval and one
                    // other, and IsSelectAllStatus null or false, the first two start checked and
                    // the third unchecked; with IsSelectAllStatus true, all three start checked.
                    _statusList.Items.Add(new MenuItemCheckbox<DefectWorkOrderAttribute>(status.AttributeName + " (" + status.AttributeShortCode + ")", null,
                        (item, boolValue) =>
                        {
                            if (_statusList != null)
                            {
                                if (boolValue)
                                {
                                    if (!_statusList.Items.Any(x => !x.IsChecked))
                                    {
                                        var foo = _statusList.MultiSelectItems.FirstOrDefault();
                                        if (foo != null) foo.Check();
                                    }
                                }
                                else
                                {
                                    _statusList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = status, IsChecked = _filter != null && _filter.IsSelectAllStatus != null && (bool)_filter.IsSelectAllStatus ? true : status.DalId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.NotStarted) || status.DalId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.CompletedAndAwaitingApproval) });
                }
            }

            // Saved status ids take precedence over the defaults set above; a null or empty
            // DefectStatuses keeps those defaults.
            if (_filter != null && _filter.DefectStatuses != null && _filter.DefectStatuses.Any())
            {
                foreach (var item in _statusList.Items)
                {
                    var selected = item as MenuItemCheckbox<DefectWorkOrderAttribute>;

                    // This first assignment decides only entries that aren't attribute checkboxes,
                    // which stay checked; attribute checkboxes are reassigned just below.
                    item.IsChecked = selected == null || (_filter.DefectStatuses.Any(x => selected.Entity != null && x == selected.Entity.DalId));

                    if (selected != null)
                    {
                        // An attribute checkbox ends up checked exactly when its DalId appears in
                        // DefectStatuses. For example, DefectStatuses {3} with boxes of DalId 3
                        // and 5 leaves 3 checked and 5 unchecked.
                        item.IsChecked = _filter.DefectStatuses.Any(x => x == selected.Entity.DalId);
                    }
                }
            }
        }

        /// <summary>
        /// Create "All" menu checkbox item for DefectStatus 
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            // Unlike priority and type, the status All item is checked only when
            // _filter.IsSelectAllStatus is true, the same case in which every single status box
            // starts checked.
            var allStatus = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, _filterStatusList.ToArray());

            if (_filter != null && _filter.IsSelectAllStatus != null && (bool)_filter.IsSelectAllStatus)
            {
                allStatus.Check();
            }
            return allStatus;
        }
        /// <summary>
        /// Create Defect Status menu checkbox item
        /// </summary>
        private MenuItemCheckbox<List<DefectWorkOrderAttribute>> CreateTypeMultiCheckBoxItemStatusFilter(string name, params DefectWorkOrderAttribute[] statuses)
        {
            // Same checking rules as the priority composite, applied to _statusList and its status
            // boxes.
            var defectTypeList = new MenuItemCheckbox<List<DefectWorkOrderAttribute>>(name, null, (menuItem, isChecked) =>
                    {
                        var selectableItems = _statusList.Items.OfType<MenuItemCheckbox<DefectWorkOrderAttribute>>().ToList();
                        var multiSelectItems = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();

                        var selectedCompositeItem = ((MenuItemCheckbox<List<DefectWorkOrderAttribute>>)menuItem).Entity;

                        if (isChecked)
                        {
                            if (multiSelectItems != null && multiSelectItems.Any())
                            {
                                foreach (var multiSelectItem in multiSelectItems)
                                {
                                    multiSelectItem.UnCheck();
                                }
                            }

                            if (selectedCompositeItem != null && selectableItems != null && selectableItems.Any())
                            {
                                foreach (var selectableItem in selectableItems)
                                {
                                    if (selectedCompositeItem.Contains(selectableItem.Entity))
                                    {
                                        selectableItem.Check();
                                    }
                                    else
                                    {
                                        selectableItem.UnCheck();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (selectableItems != null && selectableItems.Any())
                            {
                                foreach (var item2 in selectableItems)
                                {
                                    item2.UnCheck();
                                }
                            }
                        }
                    })
            {
                Entity = statuses.ToList()
            };
            return defectTypeList;
        }

        /// <summary>
        /// Type boxes are labelled "Name (ShortCode)" and start checked. When
        /// _filter.DefectPlannedFor holds ids, each box is checked only if its DalId is among them.
        /// This override runs only inside the null check on _filterTypeList.
        /// </summary>
        private void SetupTypeFilter()
        {
            _typeList = new MenuItemMultiSelection(Constant.TypeFilterName, item => { RaiseFilterChange(); }, CreateAllType())
            {
                DisplaySize = DisplaySize.Condensed,
                Icon = "FilterGeometry"
            };
            
            if (_filterTypeList != null)
            {
                foreach (var type in _filterTypeList)
                {
                    _typeList.Items.Add(new MenuItemCheckbox<DefectWorkOrderAttribute>(type.AttributeName + " (" + type.AttributeShortCode + ")", null,
                        (item, boolValue) =>
                        {
                            if (_typeList != null)
                            {
                                if (boolValue)
                                {
                                    if (!_typeList.Items.Any(x => !x.IsChecked))
                                    {
                                        var foo = _typeList.MultiSelectItems.FirstOrDefault();
                                        if (foo != null) foo.Check();
                                    }
                                }
                                else
                                {
                                    _typeList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = type, IsChecked = true });
                }

                // A null or empty DefectPlannedFor leaves every type box checked.
                if (_filter != null && _filter.DefectPlannedFor != null && _filter.DefectPlannedFor.Any())
                {
                    foreach (var item in _typeList.Items)
                    {
                        var selected = item as MenuItemCheckbox<DefectWorkOrderAttribute>;

                        if (selected != null)
                        {
                            // Entries that aren't attribute checkboxes keep their current state
                            // here.
                            item.IsChecked = _filter.DefectPlannedFor.Any(x => x == selected.Entity.DalId);
                        }
                    }
                }
            }            
        }
        private MenuItemCheckbox CreateAllType()
        {
            // The type All item is checked here regardless of _filter; DefectPlannedFor affects
            // only the single boxes set in SetupTypeFilter.
            var allType = CreateTypeMultiCheckBoxItemTypeFilter(Constant.All, _filterTypeList.ToArray());
            allType.Check();
            return allType;
        }

        private MenuItemCheckbox<List<DefectWorkOrderAttribute>> CreateTypeMultiCheckBoxItemTypeFilter(string name, params DefectWorkOrderAttribute[] types)
        {
            // Same checking rules as the priority composite, applied to _typeList and its type
            // boxes.
            var defectTypeList = new MenuItemCheckbox<List<DefectWorkOrderAttribute>>(name, null, (menuItem, isChecked) =>
            {
                var selectableItems = _typeList.Items.OfType<MenuItemCheckbox<DefectWorkOrderAttribute>>().ToList();
                var multiSelectItems = _typeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();

                var selectedCompositeItem = ((MenuItemCheckbox<List<DefectWorkOrderAttribute>>)menuItem).Entity;

                if (isChecked)
                {
                    if (multiSelectItems != null && multiSelectItems.Any())
                    {
                        foreach (var multiSelectItem in multiSelectItems)
                        {
                            multiSelectItem.UnCheck();
                        }
                    }

                    if (selectedCompositeItem != null && selectableItems != null && selectableItems.Any())
                    {
                        foreach (var selectableItem in selectableItems)
                        {
                            if (selectedCompositeItem.Contains(selectableItem.Entity))
                            {
                                selectableItem.Check();
                            }
                            else
                            {
                                selectableItem.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (selectableItems != null && selectableItems.Any())
                    {
                        foreach (var item2 in selectableItems)
                        {
                            item2.UnCheck();
                        }
                    }
                }
            })
            {
                Entity = types.ToList()
            };
            return defectTypeList;
        }
        /// <summary>
        /// VOI boxes wrap VoiRatingResponse entries, are labelled "VOI " plus the rating value, and
        /// all start checked. The All item comes from CreateAllVOI, and no _filter state is applied
        /// here.
        /// </summary>
        private void SetupVOIFilter()
        {
            _voiRatingList = new MenuItemMultiSelection(Constant.VOIFilterName, item => { RaiseFilterChange(); }, CreateAllVOI())
            {

                DisplaySize = DisplaySize.Condensed,
                Icon = "FilterGeometry"
            };
            if (_filterVOIList != null)
            {
                foreach (var voi in _filterVOIList)
                {
                    _voiRatingList.Items.Add(new MenuItemCheckbox<VoiRatingResponse>("VOI " + voi.RatingValue.ToString(), null,
                        (item, boolValue) =>
                        {
                            if (_voiRatingList != null)
                            {
                                if (boolValue)
                                {
                                    // Same rule as the other groups: the first composite is
                                    // re-checked once every VOI box is checked, and UnSelectMulti
                                    // is called when one is cleared.
                                    if (!_voiRatingList.Items.Any(x => !x.IsChecked))
                                    {
                                        var foo = _voiRatingList.MultiSelectItems.FirstOrDefault();
                                        if (foo != null) foo.Check();
                                    }
                                }
                                else
                                {
                                    _voiRatingList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = voi, IsChecked = true });

                }
            }

        }
        #endregion

    }
}
