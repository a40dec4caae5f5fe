/*
 * Loads the defect dashboard for the selected vessel or business unit, fills the VOI rating header
 * tiles and sends dashboard row selections to the defect manager screens. RefreshDefectDetails
 * syncs SelectedVessel with DefectsFilterView and clears the header-statistics filter and the old
 * listing. GetVesselMaintenanceListing then builds a DefectDashboardRequest from the current
 * month, the selected item, any header-statistics flags and the VOI ids chosen by GetVOIIds, and
 * shows the API response. The fields _headerStatisticsRequest, _voiIds and _typeId are shared
 * across these methods. Because _voiIds is reset only after the listing has loaded, a VOI
 * selection stored there applies to one load.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Constant = EvraTo.Framework.DefectManager.Constant;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using DefectDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.DefectManager.DefectDashboardResponseViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    /// <summary>
    /// DefectMnagerStartViewModel
    /// </summary>
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        #region Methods

        /// <summary>
        /// To navigate defect order .
        /// </summary>
        /// <param name="selectedItem">selected item</param>
        private void NavigateDefectOrder(DefectWorkBasketResponseViewModel selectedItem)
        {
            // A null row does nothing; the mode flags below are checked in order, so
            // IsRescheduledDefects takes precedence over IsOutstandingOrder.
            if (selectedItem != null)
            {
                if (this.IsRescheduledDefects)
                {
                    // Rescheduled defects and the default branch open the defect manager in the
                    // same way, for the row's DwoId within the current vessel and the current
                    // _defectRequest.
                    if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(selectedItem.DwoId))
                    {
                        this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(this.SelectedVessel, this._defectRequest, selectedItem.DwoId, true, false, false);
                    }
                }
                else if (this.IsOutstandingOrder)
                {
                    // Outstanding orders open the add/edit defect form for the row's DwoId
                    // instead. The form gets the label that GetDamageFormLabel loaded, and a null
                    // GuaranteeClaimRequired is passed as false.
                    this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, null, null, this._vesselId, this.SelectedVessel.DisplayText, selectedItem.DwoId, this.DamageFormLabel, null, selectedItem.GuaranteeClaimRequired.GetValueOrDefault(), true, null, null, false, false, false);
                }
                else
                {
                    if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(selectedItem.DwoId))
                    {
                        this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(this.SelectedVessel, this._defectRequest, selectedItem.DwoId, true, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the damage form label.
        /// </summary>
        private async Task GetDamageFormLabel()
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            GlobalSettings globalSetting = null;
            // The busy counter is raised before the settings call and lowered in finally, so the
            // busy indicator is cleared even if the call is cancelled.
            this.AddIsBusy();
            try
            {
                globalSetting = await this.VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // If the settings were not obtained, including after a cancellation, or the form name
            // is blank, the label falls back to Constant.Tec01.
            if (globalSetting != null && !string.IsNullOrWhiteSpace(globalSetting.DefectFormName))
            {
                this.DamageFormLabel = globalSetting.DefectFormName;
            }
            else
            {
                this.DamageFormLabel = Constant.Tec01;
            }
        }

        /// <summary>
        /// To navigate defect work basket .
        /// </summary>
        /// <param name="selectedItem">selected item</param>
        private void NavigateDefectWorkBasket(DefectWorkBasketResponseViewModel selectedItem)
        {
            // The row is ignored when no vessel is selected or it has no DwoId, because the defect
            // manager is opened by DwoId within the selected vessel.
            if (this.SelectedVessel != null && selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.DwoId))
            {
                this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(this.SelectedVessel, this._defectRequest, selectedItem.DwoId, true, false, false);
            }
        }

        /// <summary>
        /// To navigate defect work basket .
        /// </summary>
        /// <param name="selectedItem">selected item</param>
        private void NavigateDaughterCraftWorkBasket(DaughterCraftDefectDashboardDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.DwoId))
            {
                // Daughter-craft rows carry their own vessel, so a menu item is built from the row
                // rather than using SelectedVessel.
                var vessel = new UserMenuItem
                {
                    Identifier = selectedItem.VesselId,
                    DisplayText = selectedItem.VesselName
                };

                // The due window starts at midnight today and ends at 23:59:59 on the 30th day
                // after today, giving 31 whole days.
                var fromDate = DateTime.Now.Date;
                var toDate = fromDate.AddDays(31).AddSeconds(-1);
                var defectRequest = new DefectWorkBasketResquest
                {
                    VesselId = selectedItem.VesselId
                };
                // The daughter-craft dashboard's filter flags carry over to the defect manager.
                // Without a daughter-craft request, all flags keep their defaults.
                if (this._daughterCraftDefectRequest != null)
                {
                    defectRequest.IsShowAllDefect = this._daughterCraftDefectRequest.ShowOpenDefects;
                    defectRequest.IsDue = this._daughterCraftDefectRequest.ShowDueIn30DaysDefects;
                    defectRequest.IsOverdue = this._daughterCraftDefectRequest.ShowOverDueDefects;
                    defectRequest.IsCritical = this._daughterCraftDefectRequest.ShowCriticalDefects;
                }
                
                // The date range is set only for the due filter; the other filters are sent
                // without dates.
                if (defectRequest.IsDue)
                {
                    defectRequest.FromDate = fromDate;
                    defectRequest.ToDate = toDate;
                }
                
                this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(vessel, defectRequest, selectedItem.DwoId, true, false, false);
            }
        }

        /// <summary>
        /// Starts the refresh without awaiting it.
        /// </summary>
        private void RefreshDetails()
        {
            Task task = this.RefreshDefectDetails();
        }
        
        private async Task RefreshDefectDetails()
        {
            // In vessel view the current vessel is pushed into the filter view. Otherwise the
            // filter view's selection becomes SelectedVessel.
            if (this.DefectsFilterView != null)
            {
                this.DefectsFilterView.IsVesselsOpen = false;
                if (this.IsVesselView)
                {
                    this.DefectsFilterView.SelectedMenuItem = this.SelectedVessel;
                }
                else
                {
                    if (this.DefectsFilterView.SelectedMenuItem == null)
                    {
                        // With nothing selected, a responsibilities business-unit item with no
                        // identifier is used. The dashboard request then carries neither VesselId
                        // nor Identifier.
                        this.SelectedVessel = new UserMenuItem { DisplayText = Constant.ResponsibilitiesMenuItem, UserMenuItemType = UserMenuItemType.BusinessUnit };
                    }
                    else
                    {
                        this.SelectedVessel = this.DefectsFilterView.SelectedMenuItem;
                        if (this.SelectedVessel != null && this.SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
                        {
                            // Vessel header details are loaded only when the selected item is a
                            // vessel.
                            await this.GetVesselHeaderDetail(this.SelectedVessel.Identifier);
                        }
                    }

                    if (this.SelectedVessel != null)
                    {
                        this._selectedMenuItemText = this.SelectedVessel.DisplayText;
                        // The backing field is written directly, so the change notification for
                        // SelectedMenuItemText is raised by hand.
                        this.RaisePropertyChanged(() => this.SelectedMenuItemText);
                    }
                }
            }

            // Clearing _headerStatisticsRequest first means the listing loaded below takes its VOI
            // ids from _voiIds or the filter view. Clearing _typeId means no VOI tile is
            // reselected.
            this.ClearHeaderStatisticsFilter();
            this.CleanupVesselMaintenanceListing();
            this._typeId = null;
            await this.GetVesselMaintenanceListing();
            // The damage form label is loaded without waiting for it to finish.
            Task task1 = this.GetDamageFormLabel();
            // _voiIds is reset only after GetVesselMaintenanceListing has used it through
            // GetVOIIds.
            this._userMenuItem = null;
            this._voiIds = null;
        }

        private void ClearHeaderStatisticsFilter()
        {
            if (this._headerStatisticsRequest != null)
            {
                this._headerStatisticsRequest = null;
            }

            // Hides the header filter bar and its description along with dropping the request.
            this.IsShowHeaderFilter = false;
            this.AppliedFilterDescription = null;
        }

        private void CleanupVesselMaintenanceListing()
        {
            // The old collection is cleaned up before its reference is dropped.
            if (this._vesselDefectDetails != null)
            {
                this._vesselDefectDetails.Cleanup();
                this._vesselDefectDetails = null;
            }
        }

        private async Task GetVesselMaintenanceListing()
        {
            // The current calendar month is sent as midnight on its first day to midnight on its
            // last day. For February in a non-leap year, that is the 1st to the 28th.
            DateTime now = DateTime.Now;
            DateTime fromDate = new DateTime(now.Year, now.Month, 1);
            DateTime toDate = fromDate.AddMonths(1).AddDays(-1);

            // A vessel item fills VesselId and any other item type fills Identifier, so at most
            // one is set. Good, Poor and Critical ratings are always requested.
            var request = new DefectDashboardRequest
            {
                StartDate = fromDate,
                CreatedInLastNMonths = 6,
                EndDate = toDate,
                MenuType = this.GetVesselMenuType(),         
                VesselId = this.SelectedVessel != null && this.SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel ? this.SelectedVessel.Identifier : null,
                Identifier = this.SelectedVessel != null && this.SelectedVessel.UserMenuItemType != UserMenuItemType.Vessel ? this.SelectedVessel.Identifier : null,
                ShowRatingIds = new List<string>() { VesselRating.Good.GetKeyValue(), VesselRating.Poor.GetKeyValue(), VesselRating.Critical.GetKeyValue() },
                VOIRatingIds = this.GetVOIIds(),
            };

            // Each header-statistics flag is copied so that the listing is narrowed to the tile
            // the user picked.
            if (this._headerStatisticsRequest != null && request != null)
            {
                request.IsShowTotalOpenDefectVessel = this._headerStatisticsRequest.IsShowTotalOpenDefectVessel;
                request.IsShowOpenCriticalDefectVessel = this._headerStatisticsRequest.IsShowOpenCriticalDefectVessel;
                request.IsShowOpenTechnicalDefectVessel = this._headerStatisticsRequest.IsShowOpenTechnicalDefectVessel;
                request.IsShowLessThanFourVOIDefectVessel = this._headerStatisticsRequest.IsShowLessThanFourVOIDefectVessel;
                request.IsShowAwaitingClosureDefectVessel = this._headerStatisticsRequest.IsShowAwaitingClosureDefectVessel;
                request.IsShowReopenedDefectVessel = this._headerStatisticsRequest.IsShowReopenedDefectVessel;
                request.IsShowPendingRescheuleDefectVessel = this._headerStatisticsRequest.IsShowPendingRescheuleDefectVessel;
                request.IsShowPlannedForDrydockDefectVessel = this._headerStatisticsRequest.IsShowPlannedForDrydockDefectVessel;
                request.IsShowPlannedForLayoverDefectVessel = this._headerStatisticsRequest.IsShowPlannedForLayoverDefectVessel;
                request.IsShowPlannedAtPortDefectVessel = this._headerStatisticsRequest.IsShowPlannedAtPortDefectVessel;
                request.IsShowPlannedAtSeaDefectVessel = this._headerStatisticsRequest.IsShowPlannedAtSeaDefectVessel;
                request.IsShowOpenAwtCOCDefectVessel = this._headerStatisticsRequest.IsShowOpenAwtCOCDefectVessel;
                request.IsShowOpenAwtFlagDefectVessel = this._headerStatisticsRequest.IsShowOpenAwtFlagDefectVessel;
                request.IsShowOpenApprovedCOCDefectVessel = this._headerStatisticsRequest.IsShowOpenApprovedCOCDefectVessel;
                request.IsShowOpenApprovedFlagDefectVessel = this._headerStatisticsRequest.IsShowOpenApprovedFlagDefectVessel;
                request.IsShowOpenActionDefectVessel = this._headerStatisticsRequest.IsShowOpenActionDefectVessel;
            }

            // The new token is passed to the API. A cancellation is swallowed and leaves response
            // null, so the listing and header statistics are left as they were.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var canceltoken = this.CreateCurrentCancelationToken();
            DefectDashboardDetailResponse response = null;

            try
            {
                response = await this.VMService.DataService.SSDefectManagerAPI.GetDefectDashboardDetail(request, canceltoken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.DefectDashboardList != null && response.DefectDashboardList.Any())
                {
                    // Each row gets GetSummaryData as its action, and sentinel values are then
                    // fetched for the vessels in the response.
                    this.VesselDefectDetails = new SpecialisedObservableCollection<DefectDashboardResponseViewModel>(this.NavigationContext, response.DefectDashboardList.Select(x => new DefectDashboardResponseViewModel(x, this.NavigationContext) { ActionCommandMethod = this.GetSummaryData }));
                    await this.GetVesselSentinelValue(response.DefectDashboardList.Select(x => x.VesselId).ToList());
                }
                else
                {
                    // An empty collection rather than null lets the view show an empty list.
                    this.VesselDefectDetails = new SpecialisedObservableCollection<DefectDashboardResponseViewModel>();
                }

                if (this.VesselDefectDetails != null && this.VesselDefectDetails.Any() && this.VesselDefectDetails?.FirstOrDefault() != null)
                {
                    // The first row is marked checked by default.
                    this.VesselDefectDetails.FirstOrDefault().IsChecked = true;
                }

                if (response.HeaderDetail != null)
                {
                    // Header tiles are updated only for the parts the response contains; a missing
                    // part keeps its previous values.
                    this.SetDefectOverviewHeaderStatistics(response.HeaderDetail);
                }

                if (response.VOIRatingVesselsCountDetail != null)
                {
                    this.SetDefectVOIHeaderStatistics(response.VOIRatingVesselsCountDetail);
                }
            }

            this.RaiseCommandChanges();
        }

        private void SetDefectVOIHeaderStatistics(DefectDashboardVOIRatingVesselCountDetailResponse headerDetail)
        {
            // The old tiles are cleared first. If headerDetail is null, the list is left empty
            // rather than replaced.
            if (this.VOIStatisticsList != null)
            {
                this.VOIStatisticsList.Clear();
            }

            if (headerDetail != null)
            {
                // Five tiles, VOI1 to VOI5, each with the vessel count for that rating and a fixed
                // colour.
                List<DefectOverviewHeaderStatisticViewModel> newItems = new List<DefectOverviewHeaderStatisticViewModel>
                {
                    new DefectOverviewHeaderStatisticViewModel(this.NavigationContext,false)
                    {
                        Id = DefectOverviewHeaderStatistics.VOI1.GetKeyValue(),
                        Statistic = DefectOverviewHeaderStatistics.VOI1.GetDescription(),
                        Count = headerDetail.VOIRating1VesselsCount,
                        BackgroundHeaderColor = KPI.Red
                    },
                    new DefectOverviewHeaderStatisticViewModel(this.NavigationContext,false)
                    {
                        Id = DefectOverviewHeaderStatistics.VOI2.GetKeyValue(),
                        Statistic = DefectOverviewHeaderStatistics.VOI2.GetDescription(),
                        Count = headerDetail.VOIRating2VesselsCount,
                        BackgroundHeaderColor = KPI.Orange
                    },
                    new DefectOverviewHeaderStatisticViewModel(this.NavigationContext,false)
                    {
                        Id = DefectOverviewHeaderStatistics.VOI3.GetKeyValue(),
                        Statistic = DefectOverviewHeaderStatistics.VOI3.GetDescription(),
                        Count = headerDetail.VOIRating3VesselsCount,
                        BackgroundHeaderColor = KPI.Green
                    },
                    new DefectOverviewHeaderStatisticViewModel(this.NavigationContext,false)
                    {
                        Id = DefectOverviewHeaderStatistics.VOI4.GetKeyValue(),
                        Statistic = DefectOverviewHeaderStatistics.VOI4.GetDescription(),
                        Count = headerDetail.VOIRating4VesselsCount,
                        BackgroundHeaderColor = KPI.Yellow
                    },
                    new DefectOverviewHeaderStatisticViewModel(this.NavigationContext,false)
                    {
                        Id = DefectOverviewHeaderStatistics.VOI5.GetKeyValue(),
                        Statistic = DefectOverviewHeaderStatistics.VOI5.GetDescription(),
                        Count = headerDetail.VOIRating5VesselsCount,
                        BackgroundHeaderColor = KPI.Blue
                    }                    
                };

                this.VOIStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>(this.NavigationContext, newItems);
            }

            // After a reload, the tile whose Id matches _typeId is marked selected and all the
            // others are deselected. Nothing is selected if no tile matches.
            if (!string.IsNullOrWhiteSpace(_typeId))
            {
                if (this.VOIStatisticsList != null && this.VOIStatisticsList.Any(x => x.Id == this._typeId))
                {
                    this.VOIStatisticsList.ForEach(x => x.IsSelected = x.Id == this._typeId);
                }
            }
        }

        /// <summary>
        /// Chooses the VOI ratings for the dashboard request. A header-statistics request comes
        /// first, then _voiIds, then the VOI filter's checked items. Null means no VOI restriction.
        /// </summary>
        private List<string> GetVOIIds()
        {
            var result = new List<string>();
            if (this._headerStatisticsRequest != null && this._headerStatisticsRequest.VOIRatingIds != null && this._headerStatisticsRequest.VOIRatingIds.Any())
            {
                // Only the first VOI id of the header-statistics request is used.
                result.Add(this._headerStatisticsRequest.VOIRatingIds.FirstOrDefault());

                if (this.DefectsFilterView != null && this.DefectsFilterView.Filters != null && this.DefectsFilterView.Filters.Any())
                {
                    var voiFilter = this.DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.VOIFilterName).FirstOrDefault() as MenuItemMultiSelection;
                    if (voiFilter != null && voiFilter.Items != null && voiFilter.Items.Any())
                    {
                        // The VOI filter is synced to that single id. Only the item whose VrmId
                        // matches stays checked, and "All" is unchecked below.
                        voiFilter.Items.ForEach(x => x.IsChecked = ((MenuItemCheckbox<VoiRatingResponse>)x).Entity.VrmId.Equals(this._headerStatisticsRequest.VOIRatingIds.FirstOrDefault()));
                    }

                    if (voiFilter != null && voiFilter.MultiSelectItems != null && voiFilter.MultiSelectItems.Any(m => m.Label == Constant.All))
                        voiFilter.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).UnCheck();
                }
            }
            else if (this._voiIds != null && this._voiIds.Any())
            {
                // The VOI filter checkboxes are synced to _voiIds. Filters is then rebuilt to hold
                // only the VOI filter, with "All" unchecked.
                var voiFilter = this.DefectsFilterView.Filters
                .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.VOIFilterName).FirstOrDefault() as MenuItemMultiSelection;

                voiFilter.Items.ForEach(item => { item.IsChecked = this._voiIds.Contains(((MenuItemCheckbox<VoiRatingResponse>)item).Entity.VrmId); });

                this.DefectsFilterView.Filters.Clear();

                voiFilter.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).UnCheck();

                this.DefectsFilterView.Filters.Add(voiFilter);

                // The _voiIds list itself is returned, not a copy.
                result = this._voiIds;
            }
            else if (this.DefectsFilterView != null && this.DefectsFilterView.Filters != null && this.DefectsFilterView.Filters.Any())
            {
                var voiFilter = this.DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.VOIFilterName).FirstOrDefault() as MenuItemMultiSelection;
                if (voiFilter != null && voiFilter.Items != null && voiFilter.Items.Any())
                {
                    // If every item is checked, nothing is added and null is returned, meaning all
                    // ratings. For example, with 5 items and 2 checked, the 2 checked VrmIds are
                    // returned.
                    if (voiFilter.Items.Count() != voiFilter.Items.Where(x => x.IsChecked).Count())
                    {
                        result = voiFilter.Items.Where(x => x.IsChecked).Select(y => (((MenuItemCheckbox<VoiRatingResponse>)y).Entity.VrmId)).ToList();
                    }
                }
            }


            // An empty result becomes null so that the request carries no VOI rating restriction.
            return result.Any() ? result : null;
        }
        #endregion
    }
}
