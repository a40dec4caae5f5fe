/*
 * Turns a clicked defect statistics counter into a complete side-filter state, and also holds
 * helpers for the reported-date filter, the VOI event and craft selection. StatisticsCountHit
 * clears the toggle flags and sets show-all. It saves and clears the date range, then re-checks
 * the priority, category, system and VOI lists. It then narrows the type and status lists and sets
 * at most one toggle, based on the counter id, before raising a single filter change.
 * Reported-date choices are a fixed list of day windows, and choosing one switches to show-all.
 * The craft handlers keep the vessel lookup or daughter tree in step with the chosen craft.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using DefectStatistics = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectStatistics;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;


namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        #region Methods

        #region Filter Methods

        /// <summary>
        /// The id is compared against EnumsHelper.GetKeyValue strings of DefectStatistics members,
        /// so a counter is matched by its key text and not by an enum value.
        /// </summary>
        private void StatisticsCountHit(string id)
        {
            // A null, empty or whitespace id leaves every filter untouched and raises no filter
            // change.
            if (!string.IsNullOrWhiteSpace(id))
            {
                #region set unselected all

                // set unselected all from customized filter
                _showDue.IsChecked = Filter.ShowDue = false;
                _showOverdue.IsChecked = Filter.ShowOverdue = false;
                _addeddInDamageForm.IsChecked = Filter.AddeddInDamageForm = false;
                _isCritical.IsChecked = Filter.IsCritical = false;
                _isGuaranteeClaim.IsChecked = Filter.IsGuaranteeClaim = false;
                _isOffHire.IsChecked = Filter.IsOffHire = false;
                _isShowOpenCoc.IsChecked = Filter.IsShowOpenCoc = false;
                _isShowApprovedCoc.IsChecked = Filter.IsShowApprovedCoc = false;
                _isShowRescheduledDefects.IsChecked = Filter.IsShowRescheduled = false;
                // The open and approved flags have no checkbox field in this method, so only the
                // Filter model is reset for them.
                Filter.IsShowApprovedFlag = false;
                Filter.IsShowOpenFlag = false;

                // set all default
                _showAllDefects.IsChecked = Filter.ShowAllDefects = true;

                #endregion set unselected all

                #region set static dates

                // Saves the current range into the temp fields before clearing it; a null
                // StartDate or EndDate keeps the previously stored temp value instead of
                // overwriting it with null.
                _tempStartDate = _filter.StartDate ?? _tempStartDate;
                _tempEndDate = _filter.EndDate ?? _tempEndDate;
                Filter.SetDates(null, null);
                #endregion set static dates

                #region set filter menu items

                #region priority
                // set list
                if (_priorityList != null && _priorityList.Items != null)
                {
                    // ToList takes a snapshot so ForEach can run over it; every priority item is
                    // checked whatever counter was clicked.
                    _priorityList.Items.ToList().ForEach(x => x.IsChecked = true);
                    if (_priorityList.MultiSelectItems != null)
                    {
                        // With all items checked, the multi-select entries are checked too so both
                        // stay consistent.
                        _priorityList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                    }
                }
                #endregion priority

                #region category

                // set list
                if (_categoryList != null && _categoryList.Items != null)
                {
                    _categoryList.Items.ToList().ForEach(x => x.IsChecked = true);
                    if (_categoryList.MultiSelectItems != null)
                    {
                        _categoryList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                    }
                }
                #endregion category

                #region system
                // set list
                if (_systemAreaList != null && _systemAreaList.Items != null)
                {
                    _systemAreaList.Items.ToList().ForEach(x => x.IsChecked = true);
                    if (_systemAreaList.MultiSelectItems != null)
                    {
                        _systemAreaList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                    }
                }
                #endregion system

                #region type

                // set checked
                if (_typeList != null && _typeList.Items != null)
                {
                    // VesselTotal keeps only the Owner site type and TotalOffHire keeps only
                    // OffHire; for example, with id equal to the TotalOffHire key, the OffHire
                    // item is checked and the Owner item is unchecked. The cast requires every
                    // type item to be a MenuItemCheckbox<DefectWorkOrderAttribute>, otherwise an
                    // InvalidCastException is thrown.
                    if (id == EnumsHelper.GetKeyValue(DefectStatistics.VesselTotal) || id == EnumsHelper.GetKeyValue(DefectStatistics.TotalOffHire))
                    {
                        _typeList.Items.ToList().ForEach(x => x.IsChecked =
                        (((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectSiteType.Owner) && id == EnumsHelper.GetKeyValue(DefectStatistics.VesselTotal)) ||
                        (((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectSiteType.OffHire) && id == EnumsHelper.GetKeyValue(DefectStatistics.TotalOffHire)) ? true : false);
                    }
                    else
                    {
                        // Any other counter leaves every defect type selected.
                        _typeList.Items.ToList().ForEach(x => x.IsChecked = true);
                    }

                    if (_typeList.MultiSelectItems != null)
                    {
                        // The multi-select entries are checked only when all type items are
                        // checked; after a VesselTotal click with two or more types present, they
                        // end up unchecked.
                        _typeList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = _typeList.Items.All(y => y.IsChecked));
                    }
                }
                #endregion type

                #region status

                if (_statusList != null && _statusList.Items != null)
                {
                    // OpenTotal selects both Open and Approved statuses, not just Open.
                    if (id == EnumsHelper.GetKeyValue(DefectStatistics.OpenTotal))
                    {
                        _statusList.Items.ToList().ForEach(x => x.IsChecked = (((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open) || ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Approved)) ? true : false);
                    }
                    else if (id == EnumsHelper.GetKeyValue(DefectStatistics.CompletedTotal))
                    {
                        // CompletedTotal keeps only the Completed status.
                        _statusList.Items.ToList().ForEach(x => x.IsChecked = ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Completed) ? true : false);
                    }
                    else if (id == EnumsHelper.GetKeyValue(DefectStatistics.ApprovedTotal))
                    {
                        // ApprovedTotal keeps only the Approved status.
                        _statusList.Items.ToList().ForEach(x => x.IsChecked = ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Approved) ? true : false);
                    }
                    else if (id == EnumsHelper.GetKeyValue(DefectStatistics.RejectedCoc))
                    {
                        // The RejectedCoc counter maps to the Rejected work order status.
                        _statusList.Items.ToList().ForEach(x => x.IsChecked = ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rejected) ? true : false);
                    }
                    else
                    {
                        // Every other counter, such as VesselTotal or AddedInDamageForm, selects
                        // all statuses except Deleted and Duplicate.
                        _statusList.Items.ToList().ForEach(x => x.IsChecked = (((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Deleted) || ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Duplicate)) ? false : true);
                    }

                    if (_statusList.MultiSelectItems != null)
                    {
                        // Same all-or-nothing rule as for types: with Deleted or Duplicate present
                        // among the items, the multi-select entries end up unchecked here.
                        _statusList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = _statusList.Items.All(y => y.IsChecked));
                    }
                }
                #endregion status

                #region voi rating

                // set list
                if (_voiRatingList != null && _voiRatingList.Items != null)
                {
                    _voiRatingList.Items.ToList().ForEach(x => x.IsChecked = true);
                    if (_voiRatingList.MultiSelectItems != null)
                    {
                        _voiRatingList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                    }
                }
                #endregion voi rating

                #endregion set filter menu items

                #region set filter toggle button

                // set based on toggle btn id
                if (id == EnumsHelper.GetKeyValue(DefectStatistics.AddedInDamageForm))
                {
                    // The else-if chain sets at most one toggle; counters not listed, such as
                    // VesselTotal, leave only show-all set from the reset above.
                    _addeddInDamageForm.IsChecked = Filter.AddeddInDamageForm = true;
                }
                else if (id == EnumsHelper.GetKeyValue(DefectStatistics.GaurenteeClaim))
                {
                    _isGuaranteeClaim.IsChecked = Filter.IsGuaranteeClaim = true;
                }
                else if (id == EnumsHelper.GetKeyValue(DefectStatistics.OpenTotal))
                {
                    // OpenTotal both narrows statuses above and turns on the open COC toggle here.
                    _isShowOpenCoc.IsChecked = Filter.IsShowOpenCoc = true;
                }
                else if (id == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectStatistics.ApprovedTotal))
                {
                    // This branch compares against ApprovedTotal from the Vessel DefectStatistics
                    // enum, not the aliased DefectStatistics used by the status branch above.
                    _isShowApprovedCoc.IsChecked = Filter.IsShowApprovedCoc = true;
                }
                else if (id == EnumsHelper.GetKeyValue(DefectStatistics.OpenJobs))
                {
                    // OpenJobs and ApprovedJobs set only Filter flags, with no checkbox to update.
                    Filter.IsShowOpenFlag = true;
                }
                else if (id == EnumsHelper.GetKeyValue(DefectStatistics.ApprovedJobs))
                {
                    Filter.IsShowApprovedFlag = true;
                }

                #endregion set filter toggle button

                // Raised once, after the lists, dates and toggles are all set, so listeners see
                // the finished state.
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Applies the same Open plus Approved status selection as the OpenTotal counter, but
        /// leaves the other lists alone and raises no filter change.
        /// </summary>
        private void SetStatusFilterForReschedule()
        {
            if (_statusList != null && _statusList.Items != null)
            {
                _statusList.Items.ToList().ForEach(x => x.IsChecked = (((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open) || ((MenuItemCheckbox<DefectWorkOrderAttribute>)x).Entity.DalId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Approved)) ? true : false);
                if (_statusList.MultiSelectItems != null)
                {
                    _statusList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = _statusList.Items.All(y => y.IsChecked));
                }
            }            
        }
        
        #endregion Filter Methods

        #region Defect report date

        /// <summary>
        /// The selection is stored even when null; only a non-null choice checks show-all and runs
        /// ShowAllFilterAction, so a null simply clears the selection.
        /// </summary>
        private void FilterListWithReportedDate(DefectReportFilterItem counter)
        {
            _selectedReportedDate = counter;
            if (_selectedReportedDate is not null)
            {
                _showAllDefects.Check();
                ShowAllFilterAction(true);
            }            
        }

        /// <summary>
        /// Builds the list only when the field is null, so later calls keep the existing items and
        /// any IsDefault changes made to them.
        /// </summary>
        private void InitialiseReportedDateFilter()
        {
            if (_reportedDateList == null)
            {
                // Value is the window length in days; the 30-day entry is the one marked default.
                ReportedDateList =
                [
                    new DefectReportFilterItem(NavigationContext) { Description = "Reported In 30 Days", Value = 30, IsDefault = true },
                    new DefectReportFilterItem(NavigationContext) { Description = "Reported In 60 Days", Value = 60, IsDefault = false},
                    new DefectReportFilterItem(NavigationContext) { Description = "Reported In 90 Days", Value = 90, IsDefault = false},
                    new DefectReportFilterItem(NavigationContext) { Description = "Reported In 120 Days", Value = 120, IsDefault = false},
                    new DefectReportFilterItem(NavigationContext) { Description = "Reported In 180 Days", Value = 180, IsDefault = false }
                ];
            }
        }

        private void SetReportInDaysLabel()
        {
            // The label falls back to "Reported Date" unless a NewReportedDate is set and a
            // default item exists.
            ReportInDaysLabel = "Reported Date";
            if (Filter is not null && Filter.NewReportedDate.HasValue && _reportedDateList is not null && _reportedDateList.Any(x => x.IsDefault))
            {
                // Any has already confirmed a default item exists, so FirstOrDefault returns it;
                // with the initial list the label becomes "Reported In 30 Days".
                ReportInDaysLabel = ReportedDateList.FirstOrDefault(x => x.IsDefault).Description;               
                Filter.ShowAllDefects = true;            
            }
        }

        #endregion Defect report date

        #region VOI

        /// <summary>
        /// Invokes OnVoiFiltersSet only when there is at least one subscriber.
        /// </summary>
        private void RaiseOnVoiFiltersSet()
        {
            if (OnVoiFiltersSet != null)
            {
                OnVoiFiltersSet();
            }
        }

        #endregion VOI
                
        #region Overridable Methods

        #region Daughter

        /// <summary>
        /// Outside vessel view, the vessel lookup selection is replaced with a new wrapper holding
        /// only the craft's VesselId and VesselName. In vessel view, with daughter craft applicable
        /// and a loaded tree, the tree node for that VesselId is selected instead.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup is not null && selectedItem is not null)
            {
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail { VesselId = selectedItem.VesselId, VesselName = selectedItem.VesselName }) };
            }

            if (selectedItem is not null && IsVesselView && IsDaughterCraftApplicable && DaughterTree is not null && DaughterTree.DaughterCraftTree is not null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);
            }
        }


        /// <summary>
        /// Copies the craft's user menu item onto Filter when a filter exists; unlike the other
        /// overload, it raises a filter change on every call, whether or not Filter was updated.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter is not null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }

            RaiseFilterChange();
        }

        #endregion
        #endregion Overridable Methods

        #endregion Methods
    }
}
