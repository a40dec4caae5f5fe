/*
 * Drives the defect side filter's "show all" toggle and loads its menus. Turning show-all on
 * clears the flag filters and the date range, and saves that range in _tempStartDate/_tempEndDate.
 * Turning it off, or calling ShowDateFilter or ToggleShowAllDefects, puts the saved range back.
 * Filter loading runs three remote fetches in parallel under one cancellation token, then fills
 * the priority, status, type, category, system-area and VOI rating menus and appends them to
 * _filters. SetupFilters must create _filters before GetAllFilters appends to it, and most paths
 * end in RaiseFilterChange so listeners see the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        #region Business

        /// <summary>
        /// Applies the show-all checkbox to Filter and the other checkboxes. When checked, every
        /// listed flag and its checkbox is set to false, the current range is saved and the range
        /// is cleared. When unchecked, only due and overdue are turned back on, the reported-date
        /// cutoff is dropped and the saved range is restored. RaiseFilterChange runs even when
        /// _filter is null.
        /// </summary>
        private void ShowAllFilterAction(bool isChecked)
        {
            if (_filter is not null)
            {
                Filter.ShowAllDefects = isChecked;
                if (isChecked)
                {
                    //Toggling of other filters change when the show all filter is toggled
                    if (_showDue is not null)
                    {
                        // The chained assignment writes the Filter flag first and then gives the
                        // checkbox the same value, so the model and the menu stay in step; every
                        // branch below follows the same pattern.
                        _showDue.IsChecked = Filter.ShowDue = !isChecked;
                    }
                    if (_showOverdue is not null)
                    {
                        _showOverdue.IsChecked = Filter.ShowOverdue = !isChecked;
                    }
                    if (_addeddInDamageForm is not null)
                    {
                        _addeddInDamageForm.IsChecked = Filter.AddeddInDamageForm = !isChecked;
                    }
                    if (_isCritical is not null)
                    {
                        _isCritical.IsChecked = Filter.IsCritical = !isChecked;
                    }
                    if (_isGuaranteeClaim is not null)
                    {
                        _isGuaranteeClaim.IsChecked = Filter.IsGuaranteeClaim = !isChecked;
                    }
                    if(_isDefect is not null)
                    {
                        _isDefect.IsChecked = Filter.IsDefect = !isChecked;
                    }
                    if (_isOffHire is not null)
                    {
                        _isOffHire.IsChecked = Filter.IsOffHire = !isChecked;
                    }
                    if (_isShowOpenCoc is not null)
                    {
                        _isShowOpenCoc.IsChecked = Filter.IsShowOpenCoc = !isChecked;
                    }

                    if (_isShowApprovedCoc is not null)
                    {
                        _isShowApprovedCoc.IsChecked = Filter.IsShowApprovedCoc = !isChecked;
                    }

                    if (_isShowRescheduledDefects is not null)
                    {
                        _isShowRescheduledDefects.IsChecked = Filter.IsShowRescheduled = !isChecked;
                    }

                    if (_selectedReportedDate is not null)
                    {
                        // The cutoff is midnight today minus Value days. A Value of 7 gives
                        // midnight seven days ago, and the menu label takes the option's
                        // description.
                        Filter.NewReportedDate = DateTime.Today.Date.AddDays(-_selectedReportedDate.Value).Date;
                        ReportInDaysLabel = _selectedReportedDate.Description;
                    }

                    // This must run before SetDates(null, null). Otherwise the range it saves
                    // would already be cleared, and it would fall back to the current quarter.
                    AssignTempDates();
                    Filter.SetDates(null, null);
                }
                else
                {
                    // The other flags cleared when show-all was checked stay false here; only due
                    // and overdue come back.
                    if (_showDue is not null)
                    {
                        _showDue.IsChecked = Filter.ShowDue = !isChecked;
                    }
                    if (_showOverdue is not null)
                    {
                            _showOverdue.IsChecked = Filter.ShowOverdue = !isChecked;
                    }
                    Filter.NewReportedDate = null;
                    ReportInDaysLabel = "Reported Date";
                    _selectedReportedDate = null;
                    // Restores the range saved by AssignTempDates. If show-all was never checked,
                    // the fields hold whatever values they last had.
                    Filter.SetDates(_tempStartDate, _tempEndDate);
                }
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// Saves the filter's current range when both ends are set. Otherwise it defaults to the
        /// calendar quarter of local time. For example, in May the start is 1 April of this year
        /// and the end is 30 June.
        /// </summary>
        private void AssignTempDates()
        {
            if (Filter.StartDate != null && Filter.EndDate != null)
            {
                _tempStartDate = Filter.StartDate.Value;
                _tempEndDate = Filter.EndDate.Value;
            }
            else
            {
                // This branch also runs when only one end of the range is set, so a half-set range
                // is replaced by the quarter rather than kept.
                switch (DateTime.Now.Month)
                {
                    case 1:
                    case 2:
                    case 3:
                        _tempStartDate = new DateTime(DateTime.Now.Year, 1, 1);
                        break; 
                    case 4:
                    case 5:
                    case 6:
                        _tempStartDate = new DateTime(DateTime.Now.Year, 4, 1);
                        break;
                    case 7:
                    case 8:
                    case 9:
                        _tempStartDate = new DateTime(DateTime.Now.Year, 7, 1);
                        break;
                    case 10:
                    case 11:
                    case 12:
                        _tempStartDate = new DateTime(DateTime.Now.Year, 10, 1);
                        break;
                }

                // Three months on, minus one day, is the quarter's last day. A start of 1 October
                // gives 1 January of next year minus a day, which is 31 December.
                _tempEndDate = _tempStartDate.AddMonths(3).AddDays(-1);
            }
        }

        /// <summary>
        /// Switches back to the date-based view. It unticks show-all, ticks the due and overdue
        /// checkboxes, restores the saved range and drops the reported-date cutoff. The due and
        /// overdue checkboxes are set here, but Filter.ShowDue and Filter.ShowOverdue are not
        /// written.
        /// </summary>
        private void ShowDateFilter()
        {
            if (_showAllDefects is not null)
            {
                _showAllDefects.IsChecked = false;
            }

            if (Filter is not null)
            {
                Filter.ShowAllDefects = false;
                if (_showDue is not null)
                {
                   _showDue.IsChecked = true;
                }

                if (_showOverdue is not null)
                {
                    _showOverdue.IsChecked = true;
                }

                Filter.SetDates(_tempStartDate, _tempEndDate);
                Filter.NewReportedDate = null;
                ReportInDaysLabel = "Reported Date";
            }

            RaiseFilterChange();
        }     
      
        /// <summary>
        /// Acts only when isChecked is true and Filter still has show-all on. A critical-only
        /// filter keeps an open range and show-all stays on; otherwise the saved range comes back
        /// and show-all goes off. The reported-date cutoff is cleared either way, and the show-all
        /// checkbox is unticked whatever isChecked is.
        /// </summary>
        private void ToggleShowAllDefects(bool isChecked)
        {
            if (isChecked && Filter is not null && Filter.ShowAllDefects)
            {
                //Set dates is added here but not callled from the GetAllFilters(); as it inherits the dates temporary selected on the filter screen.
                if (Filter.IsCritical)
                {
                    Filter.SetDates(null, null);
                    Filter.ShowAllDefects = true;
                }
                else
                {
                    Filter.SetDates(_tempStartDate, _tempEndDate);
                    Filter.ShowAllDefects = false;
                }

                Filter.NewReportedDate = null;
                ReportInDaysLabel = "Reported Date";
                _selectedReportedDate = null;
            }

            if (_showAllDefects is not null)
            {
                _showAllDefects.IsChecked = false;
            }
        }

        #endregion

        #region Filter

        /// <summary>
        /// Creates a new collection before loading, because GetAllFilters only appends. Calling it
        /// a second time without this would add the six menus again.
        /// </summary>
        private async Task SetupFilters()
        {
            _filters = new SpecialisedObservableCollection<object>();
            await GetAllFilters();
        }

        private async Task GetAllFilters()
        {
            // Cancels any load still in progress, then shares one new token across all three
            // fetches, so a later call makes the earlier results stop.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The busy counter is raised once here and again inside two of the loaders. Each raise
            // is paired with a RemoveIsBusy in a finally block, so the counter returns to its
            // level even on cancellation.
            AddIsBusy();
            try
            {
                // Cancellation is swallowed, so after a cancel the code below still runs and
                // appends menus built from whatever data the loaders left.
                await Task.WhenAll(
                    GetFilters(token), 
                    GetSystemArea(token), 
                    GetVoiRatingFilterAsync(token));
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (_statusList is not null && _statusList.Items is not null && _statusList.Items.Any() && _statusList is not null)
            {
                // IsZeroItemsSelected becomes true only when the menu has items and none of them
                // is checked.
                _statusList.IsZeroItemsSelected = !_statusList.Items.Any(x => x.IsChecked);
            }

            if (_categoryList is not null && _categoryList.Items is not null && _categoryList.Items.Any() && _categoryList is not null)
            {
                _categoryList.IsZeroItemsSelected = !_categoryList.Items.Any(x => x.IsChecked);
            }

            if (_systemAreaList is not null && _systemAreaList.Items is not null && _systemAreaList.Items.Any() && _systemAreaList is not null)
            {
                _systemAreaList.IsZeroItemsSelected = !_systemAreaList.Items.Any(x => x.IsChecked);
            }

            // Menus are appended in this fixed order. _voiRatingList is rebuilt only when ratings
            // came back, so it may still be an earlier menu or null.
            _filters.Add(_priorityList);
            _filters.Add(_statusList);
            _filters.Add(_typeList);
            _filters.Add(_categoryList);
            _filters.Add(_systemAreaList);
            _filters.Add(_voiRatingList);
            RaiseFilterChange();
        }

        /// <summary>
        /// On cancellation or an empty reply, response stays null or empty. In that case the VOI
        /// menu is not rebuilt and RaiseOnVoiFiltersSet is not raised.
        /// </summary>
        private async Task GetVoiRatingFilterAsync(CancellationToken token)
        {
            List<VoiRatingResponse> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVoiRatings(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                _filterVOIList = response;
                SetupVOIFilter();
                RaiseOnVoiFiltersSet();
            }
        }

        /// <summary>
        /// SetupSystemAreaFilterFilter runs even after a cancel. _systemAreaDetail then keeps the
        /// value it had before this call.
        /// </summary>
        private async Task GetSystemArea(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _systemAreaDetail = await VMService.DataService.VesselServiceCoreAPI.GetSystemArea(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            SetupSystemAreaFilterFilter();
        }

        private async Task GetFilters(CancellationToken token)
        {
            // One request asks for all four attribute kinds. The reply is split below by matching
            // each LookupCode against the description of the corresponding DefectAttribute value.
            List<DefectAttribute> filterRequest = new List<DefectAttribute>() { DefectAttribute.DefectPriority, DefectAttribute.DefectStatus, DefectAttribute.DefectType, DefectAttribute.DefectCategory };
            List<DefectWorkOrderAttribute> filters = null;

            AddIsBusy();
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Each list is replaced only when the reply has entries of its kind; otherwise the
            // earlier list is kept. The four Setup calls run in every case, rebuilding the menus
            // from the current lists.
            if (filters != null && filters.Any())
            {
                List<DefectWorkOrderAttribute> priority = filters.Where(x => x.LookupCode.Equals(DefectAttribute.DefectPriority.GetDescription().ToString())).ToList();
                if (priority != null && priority.Any())
                {
                    _filterPriorityList = new List<DefectWorkOrderAttribute>(priority);
                }

                List<DefectWorkOrderAttribute> typeList = filters.Where(x => x.LookupCode.Equals(DefectAttribute.DefectType.GetDescription().ToString())).ToList();
                if (typeList != null && typeList.Any())
                {
                    _filterTypeList = new List<DefectWorkOrderAttribute>(typeList);
                }

                List<DefectWorkOrderAttribute> status = filters.Where(x => x.LookupCode.Equals(DefectAttribute.DefectStatus.GetDescription().ToString())).ToList();
                if (status != null && status.Any())
                {
                    _filterStatusList = new List<DefectWorkOrderAttribute>(status);
                }

                List<DefectWorkOrderAttribute> category = filters.Where(x => x.LookupCode.Equals(DefectAttribute.DefectCategory.GetDescription().ToString())).ToList();
                if (category != null && category.Any())
                {
                    _filterCategoryList = new List<DefectWorkOrderAttribute>(category);
                }
            }

            SetupPriorityFilter();
            SetupStatusFilter();
            SetupTypeFilter();
            SetupCategoryFilter();
        }

        /// <summary>
        /// Builds the category menu. It has a multi-select entry from CreateAllCategory plus one
        /// checkbox per loaded category, each starting checked. Any change to the menu raises a
        /// filter change.
        /// </summary>
        private void SetupCategoryFilter()
        {

            _categoryList = new MenuItemMultiSelection(Constant.CategoryFilterName, (item) =>
            {
                RaiseFilterChange();
            }, CreateAllCategory())
            {
                DisplaySize = DisplaySize.Medium,
                Icon = "FilterGeometry"
            };

            if (_filterCategoryList != null)
            {
                foreach (DefectWorkOrderAttribute category in _filterCategoryList)
                {
                    _categoryList.Items.Add(new MenuItemCheckbox<DefectWorkOrderAttribute>(category.AttributeName, null, (MenuItem item, bool boolValue) =>
                    {
                        // The callback can run while _categoryList is being rebuilt or after it is
                        // cleared, hence the early return.
                        if (_categoryList is null)
                        {
                            return;
                        }
                        // Ticking a category when no item is left unchecked ticks the first
                        // multi-select entry. Unticking any category calls UnSelectMulti.
                        if (boolValue)
                        {
                            if (!_categoryList.Items.Any(x => !x.IsChecked))
                            {
                                _categoryList?.MultiSelectItems.FirstOrDefault()?.Check();
                            }
                        }
                        else
                        {
                            _categoryList.UnSelectMulti();
                        }
                    })
                    {
                        Entity = category,
                        IsChecked = true
                    });
                }
            }

            // When the filter holds saved category ids, those ids replace the default all-checked
            // state. A typed checkbox ends up checked only if its entity's DalId is in
            // DefectCategories, and any other item stays checked.
            if (_filter is not null && _filter.DefectCategories is not null && _filter.DefectCategories.Any())
            {
                foreach (MenuItem item in _categoryList.Items)
                {
                    MenuItemCheckbox<DefectWorkOrderAttribute> selected = item as MenuItemCheckbox<DefectWorkOrderAttribute>;
                    item.IsChecked = selected is null || _filter.DefectCategories.Any(x => selected.Entity is not null && x == selected.Entity.DalId);
                    if (selected is not null)
                    {
                        item.IsChecked = _filter.DefectCategories.Any(x => x == selected.Entity.DalId);
                    }
                }
            }
        }

        /// <summary>
        /// The multi-select entry carries every loaded category. It starts checked only when the
        /// filter has no saved categories, which matches the all-checked default of the item
        /// checkboxes.
        /// </summary>
        private MenuItemCheckbox CreateAllCategory()
        {
            var allItem = CreateTypeMultiCheckBoxItemCategoryFilter(Constant.All, _filterCategoryList.ToArray());

            if (!(_filter is not null && _filter.DefectCategories is not null) || !_filter.DefectCategories.Any())
            {
                allItem.Check();
            }

            return allItem;
        }

        /// <summary>
        /// Checking this entry unchecks the other multi-select entries. It then checks exactly the
        /// category checkboxes whose Entity is in this entry's list and unchecks the rest;
        /// unchecking the entry unchecks every category checkbox.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemCategoryFilter(string name, DefectWorkOrderAttribute[] categories)
        {
            var result = new MenuItemCheckbox<List<DefectWorkOrderAttribute>>(name, null, (menuItem, isChecked) =>
            {
                // _categoryList is read when the callback fires, not when it is created, so it
                // sees the menu assigned after this entry was built.
                var allItems = _categoryList.Items.OfType<MenuItemCheckbox<DefectWorkOrderAttribute>>().ToList();
                var restExceptAll = _categoryList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var select = ((MenuItemCheckbox<List<DefectWorkOrderAttribute>>)menuItem).Entity;
                if (isChecked)
                {
                    if (restExceptAll != null && restExceptAll.Any())
                    {
                        foreach (var ma in restExceptAll)
                        {
                            ma.UnCheck();
                        }
                    }
                    if (select != null && allItems != null && allItems.Any())
                    {
                        foreach (var item in allItems)
                        {
                            // Contains compares against the list built from _filterCategoryList.
                            // Those are the same objects the checkboxes were given as Entity, so
                            // each loaded category is found.
                            if (select.Contains(item.Entity))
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
                    if (allItems != null && allItems.Any())
                    {
                        foreach (var item in allItems)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            {
                Entity = categories.ToList(),
            };
            return result;
        }

        #endregion
    }
}
