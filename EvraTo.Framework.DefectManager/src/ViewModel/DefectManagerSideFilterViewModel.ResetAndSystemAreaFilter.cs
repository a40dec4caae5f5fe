/*
 * Resets and builds the defect manager's multi-select side filters, with the system area filter
 * wired so that its "All" entry and the individual area checkboxes keep each other in step.
 * SetupSystemAreaFilterFilter creates the system area list, with "All" from CreateAllSystemArea
 * and one checkbox per entry in _systemAreaDetail. It then applies any saved DefectSystemAreaIds
 * from _filter. Changes in the list raise RaiseFilterChange. ResetAllFilter puts the category,
 * status, system area and VOI rating lists back to fully checked and clears the two boolean
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Each list is touched only when it exists and has items, so an empty or unbuilt filter is
        /// left as it is.
        /// </summary>
        private void ResetAllFilter()
        {
            if (_categoryList != null && _categoryList.Items != null && _categoryList.Items.Any())
            {
                // ToList takes a snapshot of the items first, so the item check callbacks run
                // against a stable sequence.
                _categoryList.Items.ToList().ForEach(x => x.Check());
                _categoryList.Check();
                //To set IsZeroItemsSelected to display the label "None" in Multiselect Combobox if nothing is selected
                if (_categoryList != null)
                {
                    _categoryList.IsZeroItemsSelected = !_categoryList.Items.Any(x => x.IsChecked);
                }
                // The first MultiSelectItems entry is checked last so that a combined entry such
                // as "All" ends up selected after every single item is. The list's Check is then
                // repeated so the list reflects that entry.
                if (_categoryList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _categoryList.MultiSelectItems.FirstOrDefault().Check();
                    _categoryList.Check();
                }
            }
            if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
            {
                _statusList.Items.ToList().ForEach(x => x.Check());
                _statusList.Check();
                //To set IsZeroItemsSelected to display the label "None" in Multiselect Combobox if nothing is selected
                if (_statusList != null)
                {
                    _statusList.IsZeroItemsSelected = !_statusList.Items.Any(x => x.IsChecked);
                }
                if (_statusList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _statusList.MultiSelectItems.FirstOrDefault().Check();
                    _statusList.Check();
                }
            }
            if (_systemAreaList != null && _systemAreaList.Items != null && _systemAreaList.Items.Any())
            {
                _systemAreaList.Items.ToList().ForEach(x => x.Check());
                _systemAreaList.Check();
                //To set IsZeroItemsSelected to display the label "None" in Multiselect Combobox if nothing is selected
                if (_systemAreaList != null)
                {
                    _systemAreaList.IsZeroItemsSelected = !_systemAreaList.Items.Any(x => x.IsChecked);
                }
                if (_systemAreaList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _systemAreaList.MultiSelectItems.FirstOrDefault().Check();
                    _systemAreaList.Check();
                }
            }
            // The VOI rating list follows the same reset but sets no IsZeroItemsSelected. It also
            // calls the list's Check only once, after the first multi-select entry.
            if (_voiRatingList != null && _voiRatingList.Items != null && _voiRatingList.Items.Any())
            {
                _voiRatingList.Items.ToList().ForEach(x => x.Check());
                if (_voiRatingList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _voiRatingList.MultiSelectItems.FirstOrDefault().Check();
                }
                _voiRatingList.Check();
            }

            // The two boolean filters are unconditionally cleared on reset, unlike the lists,
            // which are re-checked.
            _isOffHire.IsChecked = false;
            _addeddInDamageForm.IsChecked = false;
        }

        private void SetupSystemAreaFilterFilter()
        {
            // Any change in the list, whether from "All" or from a single area, triggers one
            // filter change notification through this callback.
            _systemAreaList = new MenuItemMultiSelection(Constant.SystemAreaFilterName,
                (item) =>
                {
                    RaiseFilterChange();
                },
                    CreateAllSystemArea())
            { DisplaySize = DisplaySize.SizeToContent, Icon = "FilterGeometry" };
            if (_systemAreaDetail != null)
            {
                foreach (var system in _systemAreaDetail)
                {
                    // Each area starts checked. Its callback keeps "All" consistent. For example,
                    // with areas A, B and C all checked, unchecking B unselects the multi-select
                    // entry, and checking B again leaves none unchecked, so "All" is checked
                    // again.
                    _systemAreaList.Items.Add(
                        new MenuItemCheckbox<Lookup>(system.Description, null, (item, boolValue) =>
                        {
                            if (_systemAreaList != null)
                            {
                                if (boolValue)
                                {
                                    if (!_systemAreaList.Items.Any(x => !x.IsChecked))
                                    {
                                        var varSystemArea = _systemAreaList.MultiSelectItems.FirstOrDefault();
                                        if (varSystemArea != null)
                                        {
                                            varSystemArea.Check();
                                        }
                                    }
                                }
                                else
                                {
                                    _systemAreaList.UnSelectMulti();
                                }
                            }
                        })
                        { Entity = system, IsChecked = true });
                }
            }
            // Saved area ids override the all-checked default. With ids [2], only the area whose
            // Entity.Identifier is 2 stays checked.
            if (_filter != null && _filter.DefectSystemAreaIds != null && _filter.DefectSystemAreaIds.Any())
            {
                foreach (var item in _systemAreaList.Items)
                {
                   var selected = item as MenuItemCheckbox<Lookup>;                   
                    // Items that are not Lookup checkboxes end up checked here. Lookup checkboxes
                    // are set again on the next lines from the saved ids alone.
                    item.IsChecked = selected == null || _filter.DefectSystemAreaIds.Any(x => selected.Entity != null && x == selected.Entity.Identifier);
                    if (selected != null)
                    {
                        item.IsChecked = _filter.DefectSystemAreaIds.Any(x => x == selected.Entity.Identifier);
                    }
                }
            }
        }
        private MenuItemCheckbox CreateAllSystemArea()
        {
            var system = CreateTypeMultiCheckBoxItemSystemAreaFilter(Constant.All, _systemAreaDetail.ToArray());
            // "All" starts checked only when no saved area ids exist. This matches the saved-id
            // pass in SetupSystemAreaFilterFilter, which unchecks areas absent from the ids.
            if (_filter == null || _filter.DefectSystemAreaIds == null || !_filter.DefectSystemAreaIds.Any())
            {
                system.Check();
            }
            return system;
        }
        /// <summary>
        /// The returned entry carries the given areas as its Entity. Its callback reads
        /// _systemAreaList when it fires, so it depends on that field being assigned by then.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemSystemAreaFilter(string name, Lookup[] systeamAreas)
        {
            var allSystemArea = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var lstVesselType = _systemAreaList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                // These are the other multi-select entries, excluding this one. Checking this
                // entry unchecks them, so only one such combined selection stays active.
                var lstfleetCheckBox = _systemAreaList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var entity = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                if (isChecked)
                {
                    if (lstfleetCheckBox != null && lstfleetCheckBox.Any())
                    {
                        foreach (var fleet in lstfleetCheckBox)
                        {
                            fleet.UnCheck();
                        }
                    }

                    if (entity != null)
                    {
                        if (lstVesselType != null && lstVesselType.Any())
                        {
                            foreach (var vessel in lstVesselType)
                            {
                                // An area is checked only if this entry's list contains its
                                // Lookup, as compared by List.Contains. Every other area is
                                // unchecked.
                                if (entity.Contains(vessel.Entity)==true)
                                {
                                    vessel.Check();
                                }
                                else
                                {
                                    vessel.UnCheck();
                                }
                            }
                        }
                    }
                }
            else
            {
                // Unchecking the entry unchecks every single area, leaving the filter with nothing
                // selected.
                if(lstVesselType != null && lstVesselType.Any())
                {
                    foreach (var vessel in lstVesselType)
                    {
                        vessel.UnCheck();
                    }
                }
            }
        })
            { Entity = systeamAreas.ToList() };

            return allSystemArea;
        }
        
    }
}
