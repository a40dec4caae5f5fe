/*
 * Keeps the defect manager side filter's checkbox menus in step with a filter object. Refresh
 * takes a start parameter, subscribes to its change event, copies its flags into the toggle items,
 * and checks the status, category and system area entries whose ids it lists, or every entry when
 * a list is empty. The VOI rating menu gets an "All" entry whose handler checks exactly the
 * ratings held in its entity list, while UpdateVoiListChecks checks ratings by id and unchecks
 * that entry. Choosing a vessel replaces the filter's menu item, resets all filters and raises a
 * filter change.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DefectManager.View;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Checks each VOI rating entry whose VrmId is in voiIds and unchecks every other one.
        /// Nothing happens when voiIds is null or empty, or when any item is not exactly
        /// MenuItemCheckbox&lt;VoiRatingResponse&gt;; the GetType comparison rejects subclasses as
        /// well.
        /// </summary>
        public void UpdateVoiListChecks(List<string> voiIds)
        {
            if (voiIds != null && voiIds.Any() && _voiRatingList != null && _voiRatingList.Items != null && _voiRatingList.Items.All(i => i.GetType() == typeof(MenuItemCheckbox<VoiRatingResponse>)))
            {
                foreach (var menuItem in _voiRatingList.Items)
                {
                    // Example: ids ["A","C"] against ratings A, B and C leaves A and C checked and
                    // B unchecked.
                    if (menuItem is MenuItemCheckbox<VoiRatingResponse> && voiIds.Any(id => id == ((MenuItemCheckbox<VoiRatingResponse>)menuItem).Entity.VrmId))
                    {
                        menuItem.Check();
                    }
                    else
                    {
                        menuItem.UnCheck();
                    }
                }

                // After an explicit id selection the "All" entry no longer matches the state, so
                // it is unchecked; FirstOrDefault finds an entry here because Any has just matched
                // the same label.
                if (_voiRatingList.MultiSelectItems != null && _voiRatingList.MultiSelectItems.Any(m => m.Label == Constant.All))
                {
                    _voiRatingList.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).UnCheck();
                }
            }
        }

        /// <summary>
        /// Builds the "All" entry for the VOI menu. With _filterVOIList loaded, the entry carries
        /// that list and starts checked; otherwise a plain entry with an empty handler is returned,
        /// so toggling it does nothing.
        /// </summary>
        private MenuItemCheckbox CreateAllVOI()
        {
            if (_filterVOIList != null)
            {
                var item = CreateTypeMultiCheckBoxItemVOIFilter(Constant.All, _filterVOIList);
                item.Check();
                return item;
            }

            return new MenuItemCheckbox(Constant.All, null, (menuItem, isChecked) => { });
        }

        /// <summary>
        /// Creates a multi-select entry whose Entity is the given rating list. The handler reads
        /// _voiRatingList when it runs, not when the entry is built, so that list must exist by the
        /// time the entry is toggled.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemVOIFilter(string name, List<VoiRatingResponse> categories)
        {
            return new MenuItemCheckbox<List<VoiRatingResponse>>(name, null, (menuItem, isChecked) =>
            {
                var listItems = _voiRatingList.Items.OfType<MenuItemCheckbox<VoiRatingResponse>>().ToList();
                // Every other multi-select entry except the one being toggled, compared with
                // Equals.
                var allItems = _voiRatingList.MultiSelectItems.Where(x => !Equals(x, menuItem))
                    .ToList();
                var selected = ((MenuItemCheckbox<List<VoiRatingResponse>>)(menuItem)).Entity;
                // On check, the other multi-select entries are cleared first, then exactly the
                // ratings contained in the entity list are checked and the rest unchecked.
                // Contains uses VoiRatingResponse equality, so the list must hold the same
                // instances as the menu items or objects that compare equal to them.
                if (isChecked)
                {
                    if (allItems != null && allItems.Any())
                    {
                        foreach (var menuItemAll in allItems)
                        {
                            menuItemAll.UnCheck();
                        }
                    }

                    if (selected != null && listItems != null && listItems.Any())
                    {
                        foreach (var item in listItems)
                        {
                            if (selected.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    // On uncheck every rating is cleared, whatever the entity list contains.
                    if (listItems != null && listItems.Any())
                    {
                        foreach (var item in listItems)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            {Entity = categories};
        }

        /// <summary>
        /// The parameter is not read; the lookup's current SelectedItem is used instead. A
        /// selection whose entity is null clears Filter.MenuItem.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };

                // Resetting before raising the change means listeners see the new vessel together
                // with default filter values.
                ResetAllFilter();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Loads a start parameter into the side filter. The busy markers bracket only the
        /// assignment and property notification, not the checkbox synchronisation below. A null
        /// filter skips all syncing but still recomputes the zero-selection flags at the end.
        /// </summary>
        public void Refresh(DefectManagerStartParameter filter)
        {
            AddIsBusy();

            _filter = filter;
            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            RaisePropertyChanged(() => Filter);

            RemoveIsBusy();

            if (_filter != null)
            {
                // Each boolean flag of the parameter is copied straight into its toggle item.
                _showOverdue.IsChecked = _filter.ShowOverdue;
                _showDue.IsChecked = _filter.ShowDue;
                _isOffHire.IsChecked = _filter.IsOffHire;
                _isGuaranteeClaim.IsChecked = _filter.IsGuaranteeClaim;
                _isDefect.IsChecked = _filter.IsDefect;
                _addeddInDamageForm.IsChecked = _filter.AddeddInDamageForm;
                _isShowOpenCoc.IsChecked = _filter.IsShowOpenCoc;
                _isShowApprovedCoc.IsChecked = _filter.IsShowApprovedCoc;
                _isShowRescheduledDefects.IsChecked = _filter.IsShowRescheduled;
                
                // When status ids are given, only typed entries whose DalId is listed end up
                // checked. Entries that are not MenuItemCheckbox<DefectWorkOrderAttribute> are
                // checked by the first assignment and left so; for typed entries the second
                // assignment overrides the first, so only membership of DalId decides.
                if (_filter.DefectStatuses != null && _filter.DefectStatuses.Any())
                {
                    foreach (var item in _statusList.Items)
                    {
                        var selected = item as MenuItemCheckbox<DefectWorkOrderAttribute>;
                        item.IsChecked = selected == null ||
                                         _filter.DefectStatuses.Any(x => selected.Entity != null && x == selected.Entity.DalId);
                        if(selected != null)
                        {
                            item.IsChecked = _filter.DefectStatuses.Any(x => x == selected.Entity.DalId);
                        }
                    }
                }
                else
                {
                    // An empty or missing id list means no restriction: every entry is checked,
                    // and when a multi-select entry exists, it and the list itself are checked
                    // too.
                    if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
                    {
                        _statusList.Items.ToList()
                            .ForEach(x => x.Check());
                        if (_statusList.MultiSelectItems.FirstOrDefault() != null)
                        {
                            _statusList.MultiSelectItems.FirstOrDefault().Check();
                            _statusList.Check();
                        }
                    }
                }

                // Same pattern for categories; unlike statuses, the list itself is checked even
                // when there is no multi-select entry.
                if (_filter != null && _filter.DefectCategories != null && _filter.DefectCategories.Any())
                {
                    foreach (var item in _categoryList.Items)
                    {
                        var selected = item as MenuItemCheckbox<DefectWorkOrderAttribute>;
                        item.IsChecked = selected == null ||
                                         _filter.DefectCategories.Any(x => selected.Entity != null && x == selected.Entity.DalId);
                        if(selected != null)
                        {
                            item.IsChecked = _filter.DefectCategories.Any(x => x == selected.Entity.DalId);
                        }
                    }
                }
                else
                {
                    if (_categoryList != null && _categoryList.Items != null && _categoryList.Items.Any())
                    {
                        _categoryList.Items.ToList()
                            .ForEach(x => x.Check());
                        _categoryList.Check();
                        if (_categoryList.MultiSelectItems.FirstOrDefault() != null)
                        {
                            _categoryList.MultiSelectItems.FirstOrDefault().Check();
                            _categoryList.Check();
                        }
                    }
                }
                
                // Same pattern for system areas, matched on Lookup.Identifier instead of DalId.
                if (_filter != null && _filter.DefectSystemAreaIds != null && _filter.DefectSystemAreaIds.Any())
                {
                    foreach (var item in _systemAreaList.Items)
                    {
                        var selected = item as MenuItemCheckbox<Lookup>;
                        item.IsChecked = selected == null ||
                                         _filter.DefectSystemAreaIds.Any(x => selected.Entity != null && x == selected.Entity.Identifier);
                        if(selected != null)
                        {
                            item.IsChecked = _filter.DefectSystemAreaIds.Any(x => x == selected.Entity.Identifier);
                        }
                    }
                }
                else
                {
                    if (_systemAreaList != null && _systemAreaList.Items != null && _systemAreaList.Items.Any())
                    {
                        _systemAreaList.Items.ToList()
                            .ForEach(x => x.Check());
                        _systemAreaList.Check();
                        if (_systemAreaList.MultiSelectItems.FirstOrDefault() != null)
                        {
                            _systemAreaList.MultiSelectItems.FirstOrDefault().Check();
                            _systemAreaList.Check();
                        }
                    }
                }

                // Turns the stored report date into whole days back from today and applies the
                // preset with that Value. Example: a date seven days before today gives 7 and
                // selects a preset whose Value is 7; a date matching no preset leaves the reported
                // date filter unchanged.
                if (_filter.NewReportedDate.HasValue && _reportedDateList != null && _reportedDateList.Any(x => x.Value == DateTime.Today.Subtract(_filter.NewReportedDate.Value).Days))
                {
                    var doc = _reportedDateList.FirstOrDefault(x => x.Value == DateTime.Today.Subtract(_filter.NewReportedDate.Value).Days);
                    if (doc != null)
                    {
                        FilterListWithReportedDate(doc);
                    }
                }
            }
            // IsZeroItemsSelected becomes true when no entry of the list is checked, and is left
            // untouched when the list is null or empty.
            if (_statusList != null && _statusList.Items != null && _statusList.Items.Any() && _statusList != null)
            {
                _statusList.IsZeroItemsSelected = !_statusList.Items.Any(x => x.IsChecked);
            }
            if (_categoryList != null && _categoryList.Items != null && _categoryList.Items.Any() && _categoryList != null)
            {
                _categoryList.IsZeroItemsSelected = !_categoryList.Items.Any(x => x.IsChecked);
            }
            if (_systemAreaList != null && _systemAreaList.Items != null && _systemAreaList.Items.Any() && _systemAreaList != null)
            {
                _systemAreaList.IsZeroItemsSelected = !_systemAreaList.Items.Any(x => x.IsChecked);
            }
        }
    }
}
