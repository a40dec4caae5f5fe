/*
 * Builds the detention-filter menu for the inspection start list. It holds at-sea and at-port
 * toggles, a vessel-inspection-report toggle shown only when that inspection type is available, a
 * COC multi-selection, and status and detention filters. Location toggles set private flags and
 * call Refresh. The report toggle and the COC filter instead change the inspection type filter and
 * then call SetInspectionTypeIdList. The two clear each other, so only one of them is active at a
 * time. COC checkbox state is copied into _startParameters through SetCOCFilters, and each menu
 * rebuild restores the checkboxes from those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Data;
using InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// ViewModel for the list of inspections.
    /// </summary>
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        #region Collection
        /// <summary>
        /// Filters for detention menus
        /// </summary>
        private MenuItem GetDetentionFiltersMenus()
        {
            // Each rebuild starts with both location toggles unchecked, whatever was selected
            // before.
            _showAtPort = _showAtSea = false;
            // Detained vessels are shown only when start parameters exist and ask for them; with
            // no parameters the flag is false.
            _showDetainedVessels = _startParameters != null && _startParameters.IsShowDetained;
            var atSeaButton = new MenuItemToggleButton("At Sea", "AtSeaGeometry", (menuItem, isChecked) =>
            {
                _showAtSea = isChecked;
                Refresh();
            })
            {
                DisplaySize = DisplaySize.Compact,
                IsChecked = _showAtSea
            };

            var portButton = new MenuItemToggleButton("At Port", "AtPortGeometry",
                (menuItem, isChecked) =>
                {
                    _showAtPort = isChecked;
                    Refresh();
                })
            {
                DisplaySize = DisplaySize.Compact,
                IsChecked = _showAtPort
            };

            _showVirTogg = new MenuItemToggleButton("Vessel Inspection Report", "InspectionGeometry",
                (menuItem, isChecked) =>
                {
                    // Turning the report filter on clears the detention status filter first.
                    // Turning it off leaves the detention filter as it is.
                    if (isChecked)
                    {
                        UnCheckDetentionStatusFilter();
                    }
                    _showVirOnly = isChecked;
                    // The COC filter is cleared in both states, so it and the report-only view
                    // never stay active together.
                    UnCheckCOCFilter();
                    // The flag passed is the inverse of isChecked. The COC callback below follows
                    // the same convention, passing false while its filter is active.
                    SetSelectedInspectionTypeFilter(InspectionType.VesselCompanyInspectionReport, !isChecked);
                    SetInspectionTypeIdList();
                })
            {
                DisplaySize = DisplaySize.Compact,
                IsChecked = _showVirOnly
            };

            var statusFilter = CreateStatusFilter();
            var cocFilter = CreateCOCFilter();
            var detentionFilter = CreateDetentionStatusFilter();

            List<MenuItem> items;

            // The report toggle is added only when the available inspection types include the
            // report type, matched by its key value.
            if (_inspectionTypeFilterList != null && _inspectionTypeFilterList.Any(x => string.Equals(x.InspectionTypeId, InspectionType.VesselCompanyInspectionReport.GetKeyValue())))
            {
                items = new List<MenuItem>
                {
                    detentionFilter,
                    _showVirTogg,
                    cocFilter,
                    statusFilter,
                    atSeaButton,
                    portButton
                };
            }
            else
            {
                // Without the report toggle in the row, the detention filter takes full width
                // instead of compact size.
                detentionFilter.DisplaySize = DisplaySize.Full;

                items = new List<MenuItem>
                {
                    detentionFilter,
                    cocFilter,
                    statusFilter,
                    atSeaButton,
                    portButton
                };
            }

            // This runs in both branches, because _showVirTogg is created even when it is not
            // placed in the menu.
            SetVirToggleFilter();

            var root = new MenuItem();
            root.Items.AddRange(items);

            return root;
        }

        private MenuItemMultiSelection CreateCOCFilter()
        {
            // The previous COC menu is cleaned up and dropped before a new one is built, so
            // repeated rebuilds don't leave an old instance behind.
            if (_cocFilter != null)
            {
                _cocFilter.Cleanup();
                _cocFilter = null;
            }

            _cocFilterList = new List<COCFilter>();

            // Every COC value except None becomes a checkbox, in the order returned by
            // EnumsHelper.GetValues.
            foreach (COCFilter item in EnumsHelper.GetValues<COCFilter>())
            {
                if (item == COCFilter.None)
                    continue;

                _cocFilterList.Add(item);
            }

            if (_cocFilterList != null)
            {
                _cocFilter = new MenuItemMultiSelection("COC", item =>
                {
                    // Start parameters are created on demand so that SetCOCFilters always has an
                    // object to write the flags into.
                    if (_startParameters == null)
                    {
                        _startParameters = new InspectionsStartParameters();
                    }
                    SetCOCFilters();

                    // Once any COC state is selected, the view switches to a COC-focused set.
                    // Report-only is cleared, all statuses are selected, deleted items are
                    // excluded, the filter is set to Active, and detention is unchecked.
                    if (_cocFilter != null && _cocFilter.Items != null && _cocFilter.Items.Any(x => x.IsChecked))
                    {
                        _showVirTogg.IsChecked = false;
                        _showVirOnly = false;
                        _statusFilterList.Items.ForEach(x => x.IsChecked = true);
                        _selectAllCbItem.IsChecked = true;
                        _deletedCbItem.IsChecked = false;
                        _startParameters.InspectionFilter = InspectionsFilter.Active;
                        SetSelectedInspectionTypeFilter(InspectionType.CocRenewalSurvey, false);
                        UnCheckDetentionStatusFilter();
                    }
                    else
                    {
                        // With no COC item checked, the COC renewal survey type filter is restored
                        // using the opposite flag.
                        SetSelectedInspectionTypeFilter(InspectionType.CocRenewalSurvey, true);
                    }

                    SetInspectionTypeIdList();
                }, CreateAllCOC())
                {
                    DisplaySize = DisplaySize.Compact,
                    Icon = "CircleCocGeometry"
                };

                foreach (var coc in _cocFilterList)
                {
                    // Each checkbox is labelled with the value's description, and the label is
                    // later used to map it back to a start-parameter flag.
                    _cocFilter.Items.Add(new MenuItemCheckbox<COCFilter>(coc.GetDescription(), null,
                        (item, boolValue) =>
                        {
                            if (_cocFilter != null)
                            {
                                if (boolValue)
                                {
                                    // For example, with Open and Expired checked, checking Closed
                                    // leaves no unchecked item, so the All entry is checked as
                                    // well.
                                    if (!_cocFilter.Items.Any(x => !x.IsChecked))
                                    {
                                        var all = _cocFilter.MultiSelectItems.FirstOrDefault();

                                        if (all != null)
                                        {
                                            all.Check();
                                        }
                                    }
                                }
                                else
                                {
                                    // Unchecking any single item clears the multi-select entries,
                                    // so All no longer shows as selected.
                                    _cocFilter.UnSelectMulti();
                                }
                            }
                        })
                    {
                        Entity = coc,
                        IsChecked = false
                    });
                }
            }

            if (_startParameters != null && _cocFilter != null)
            {
                // Checkbox state is restored from the saved Open, Expired and Closed flags by
                // matching each label against the enum description.
                _cocFilter.Items.FirstOrDefault(x => x.Label.Equals(COCFilter.Open.GetDescription())).IsChecked = _startParameters.IsOpenCOC;
                _cocFilter.Items.FirstOrDefault(x => x.Label.Equals(COCFilter.Expired.GetDescription())).IsChecked = _startParameters.IsExpiredCOC;
                _cocFilter.Items.FirstOrDefault(x => x.Label.Equals(COCFilter.Closed.GetDescription())).IsChecked = _startParameters.IsClosedCOC;
                // All is checked only when all three flags are true. For example, Open and Closed
                // without Expired leaves All unchecked.
                _cocFilter.MultiSelectItems.FirstOrDefault(x => x.Label.Equals("All")).IsChecked = _startParameters.IsExpiredCOC && _startParameters.IsOpenCOC && _startParameters.IsClosedCOC;
            }

            //Reflect All menu item checkboxs state 
            if (_cocFilter != null)
            {
                // The zero-selection marker is true only when there are items and multi-select
                // entries and none of either is checked. An empty item list gives false.
                _cocFilter.IsZeroItemsSelected = _cocFilter.Items.Any() && !_cocFilter.Items.Any(x => x.IsChecked) && _cocFilter.MultiSelectItems.Any() && !_cocFilter.MultiSelectItems.Any(x => x.IsChecked);
            }

            return _cocFilter;
        }

        private MenuItemCheckbox CreateAllCOC()
        {
            // The All entry's entity is the full list of non-None COC values, so selecting it
            // checks every item.
            MenuItemCheckbox mCheckbox = CreateTypeMultiCheckBoxItemCOCFilter(
                            "All",
                            _cocFilterList);

            return mCheckbox;
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemCOCFilter(string name, List<COCFilter> cocList)
        {
            var checkBox = new MenuItemCheckbox<List<COCFilter>>(
                    name,
                    null,
                    (menuItem, isChecked) =>
                    {
                        // The item checkboxes, the other multi-select entries and this entry's
                        // value list are read from the live _cocFilter at click time, not when the
                        // entry is created.
                        var cboxMenuItems = _cocFilter.Items.OfType<MenuItemCheckbox<COCFilter>>().ToList();
                        var others = _cocFilter.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                        var checkBoxItems = ((MenuItemCheckbox<List<COCFilter>>)menuItem).Entity;

                        // Checking this entry unchecks the other multi-select entries. Each item
                        // is then checked if its value is in this entry's list and unchecked
                        // otherwise.
                        if (isChecked)
                        {
                            //Uncheck Others
                            if (others != null && others.Any())
                            {
                                foreach (var mi in others)
                                {
                                    mi.UnCheck();
                                }
                            }

                            if (checkBoxItems != null && cboxMenuItems != null && cboxMenuItems.Any())
                            {
                                foreach (var cbox in cboxMenuItems)
                                {
                                    if (checkBoxItems.Contains(cbox.Entity))
                                    {
                                        cbox.Check();
                                    }
                                    else
                                    {
                                        cbox.UnCheck();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unchecking this entry clears every item checkbox.
                            if (cboxMenuItems != null && cboxMenuItems.Any())
                            {
                                foreach (var cbox in cboxMenuItems)
                                {
                                    cbox.UnCheck();
                                }
                            }
                        }
                    })
            {
                Entity = cocList
            };

            return checkBox;
        }

        private void SetCOCFilters()
        {
            // Each flag is true when a checked item's label equals that value's description. The
            // labels must therefore stay identical to GetDescription output.
            _startParameters.IsOpenCOC = _cocFilter.Items.Any(x => x.IsChecked && x.Label.Equals(COCFilter.Open.GetDescription()));
            _startParameters.IsExpiredCOC = _cocFilter.Items.Any(x => x.IsChecked && x.Label.Equals(COCFilter.Expired.GetDescription()));
            _startParameters.IsClosedCOC = _cocFilter.Items.Any(x => x.IsChecked && x.Label.Equals(COCFilter.Closed.GetDescription()));
        }

        private void UnCheckCOCFilter()
        {
            // The method does nothing when no item is checked, so _startParameters is left
            // untouched in that case.
            if (_cocFilter != null && _cocFilter.Items.Any(x => x.IsChecked))
            {
                _cocFilter.Items.ForEach(x => x.IsChecked = false);
                _cocFilter.MultiSelectItems.FirstOrDefault(x => x.Label.Equals("All")).IsChecked = false;
                // The zero-selection marker is recomputed with the same rule used when the menu is
                // built. After everything is cleared it evaluates to true.
                _cocFilter.IsZeroItemsSelected = _cocFilter.Items.Any() && !_cocFilter.Items.Any(x => x.IsChecked) &&
                                                 _cocFilter.MultiSelectItems.Any() && !_cocFilter.MultiSelectItems.Any(x => x.IsChecked);

                // The cleared state is written back, setting the Open, Expired and Closed flags in
                // the start parameters to false.
                SetCOCFilters();
            }
        }
        #endregion
    }
}
