/*
 * Turns dashboard selections on the defect manager start screen into data requests. A header
 * statistic id becomes a new DefectDashboardRequest with one flag or one VOI rating list set, plus
 * a filter description, and then the vessel maintenance listing is reloaded. A landing-page
 * selection goes through GetSummaryData. It records the vessel and compares it with the previously
 * shown vessel and ArrowFlag, then either dispatches to a type-specific setter or clears all row
 * selection state. SetDefectRequest builds either an open-actions request or a work-basket request
 * and binds the resulting collection to DashboradDetails, while the menu-type helpers walk the
 * filter tree to find which level is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    /// <summary>
    /// Defect manager  start view model
    /// </summary>
    /// <seealso cref="Framework.Common.ViewModel.BaseNavigationViewModel" />
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        #region Open Statistics Methods

        /// <summary>
        /// Sets the defect overview request.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void SetDefectOverviewRequest(string id)
        {
            // The previous header filter is cleared first, so an empty or whitespace id leaves the
            // screen unfiltered and does not trigger a listing reload.
            ClearHeaderStatisticsFilter();
            if (!string.IsNullOrWhiteSpace(id))
            {
                _typeId = id;
                IsShowHeaderFilter = true;
                // A new request is built on every call, so flags from an earlier statistic never
                // carry over; each branch below sets a single criterion.
                _headerStatisticsRequest = new DefectDashboardRequest();
                // Each branch compares id with the enum key string from EnumsHelper.GetKeyValue.
                // If no branch matches, the request keeps no criterion and no description is set
                // here, but the listing is still reloaded.
                if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenDefectsTotalCount))
                {
                    _headerStatisticsRequest.IsShowTotalOpenDefectVessel = true;
                    AppliedFilterDescription = "Open Total Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenCriticalCount))
                {
                    _headerStatisticsRequest.IsShowOpenCriticalDefectVessel = true;
                    AppliedFilterDescription = "Open Critical Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenTechnicalDefectsCount))
                {
                    _headerStatisticsRequest.IsShowOpenTechnicalDefectVessel = true;
                    AppliedFilterDescription = "Open External Contractor";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenVOIRatingCount))
                {
                    _headerStatisticsRequest.IsShowLessThanFourVOIDefectVessel = true;
                    AppliedFilterDescription = "Open <4 VOI Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.AwaitingClosureCount))
                {
                    _headerStatisticsRequest.IsShowAwaitingClosureDefectVessel = true;
                    AppliedFilterDescription = "Approval Pending Awaiting Closure Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.ReopenedDefectsCount))
                {
                    _headerStatisticsRequest.IsShowReopenedDefectVessel = true;
                    AppliedFilterDescription = "Approval Pending Reopened Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PendingRescheduleCount))
                {
                    _headerStatisticsRequest.IsShowPendingRescheuleDefectVessel = true;
                    AppliedFilterDescription = "Approval Pending Reschedule Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedForDrydockCount))
                {
                    _headerStatisticsRequest.IsShowPlannedForDrydockDefectVessel = true;
                    AppliedFilterDescription = "Planned For Drydock Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedForLayoverCount))
                {
                    _headerStatisticsRequest.IsShowPlannedForLayoverDefectVessel = true;
                    AppliedFilterDescription = "Planned For Layover Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedAtPortCount))
                {
                    _headerStatisticsRequest.IsShowPlannedAtPortDefectVessel = true;
                    AppliedFilterDescription = "Planned At Port Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedAtSeaCount))
                {
                    _headerStatisticsRequest.IsShowPlannedAtSeaDefectVessel = true;
                    AppliedFilterDescription = "Planned At Sea Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenAwaitingCocCount))
                {
                    _headerStatisticsRequest.IsShowOpenAwtCOCDefectVessel = true;
                    AppliedFilterDescription = "Open Awaiting COC Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenAwaitingFlagCount))
                {
                    _headerStatisticsRequest.IsShowOpenAwtFlagDefectVessel = true;
                    AppliedFilterDescription = "Open Awaiting Flag Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenApprovedCocCount))
                {
                    _headerStatisticsRequest.IsShowOpenApprovedCOCDefectVessel = true;
                    AppliedFilterDescription = "Open Approved COC Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenApprovedFlagCount))
                {
                    _headerStatisticsRequest.IsShowOpenApprovedFlagDefectVessel = true;
                    AppliedFilterDescription = "Open Approved Flag Defects";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.VOI1))
                {
                    // The VOI statistics filter by a rating list instead of a boolean flag; for
                    // example, the VOI3 id yields a list holding only the VOI3 rating key.
                    _headerStatisticsRequest.VOIRatingIds = new List<string> { EnumsHelper.GetKeyValue(VOIRatings.VOI1) };
                    AppliedFilterDescription = "VOI1 Rating Vessels";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.VOI2))
                {
                    _headerStatisticsRequest.VOIRatingIds = new List<string> { EnumsHelper.GetKeyValue(VOIRatings.VOI2) };
                    AppliedFilterDescription = "VOI2 Rating Vessels";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.VOI3))
                {
                    _headerStatisticsRequest.VOIRatingIds = new List<string> { EnumsHelper.GetKeyValue(VOIRatings.VOI3) };
                    AppliedFilterDescription = "VOI3 Rating Vessels";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.VOI4))
                {
                    _headerStatisticsRequest.VOIRatingIds = new List<string> { EnumsHelper.GetKeyValue(VOIRatings.VOI4) };
                    AppliedFilterDescription = "VOI4 Rating Vessels";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.VOI5))
                {
                    _headerStatisticsRequest.VOIRatingIds = new List<string> { EnumsHelper.GetKeyValue(VOIRatings.VOI5) };
                    AppliedFilterDescription = "VOI5 Rating Vessels";
                }
                else if (id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.Action))
                {
                    _headerStatisticsRequest.IsShowOpenActionDefectVessel = true;
                    AppliedFilterDescription = "Open Action Defects";
                }
                // The task is not awaited, so this method returns before the listing has loaded
                // and its outcome is not inspected here.
                Task t = GetVesselMaintenanceListing();
            }
        }

        /// <summary>
        /// Clears the defect statistics list.
        /// </summary>
        private void ClearDefectStatisticsList()
        {
            // Each list is checked separately because any of them may not exist yet; existing
            // instances are emptied in place rather than replaced.
            if (OpenDefectStatisticsList != null)
            {
                OpenDefectStatisticsList.Clear();
            }

            if (ApprovalPendingStatisticsList != null)
            {
                ApprovalPendingStatisticsList.Clear();
            }

            if (PlannedForStatisticsList != null)
            {
                PlannedForStatisticsList.Clear();
            }

            if (OpenCocFlagStatisticsList != null)
            {
                OpenCocFlagStatisticsList.Clear();
            }
        }

        #endregion Open Statistics Methods

        #region Private Methods

        /// <summary>
        /// Gets the type of the vessel menu.
        /// </summary>
        /// <returns></returns>
        private string GetVesselMenuType()
        {
            // With no vessel selected there is nothing to resolve, so null is returned and
            // FindSelectedItemType, which dereferences SelectedVessel, is never reached.
            if (SelectedVessel == null)
            {
                return null;
            }
            // The item type found in the filter tree is mapped to the menu type string by
            // SharedFunctions.
            var userMenuItemType = FindSelectedItemType();
            var menuType = SharedFunctions.GetSelectedUserMenuType(userMenuItemType);
            return menuType;
        }

        /// <summary>
        /// Finds the type of the selected item.
        /// </summary>
        /// <returns></returns>
        private UserMenuItemType FindSelectedItemType()
        {
            // Checks run in precedence order and the first hit wins: the selected vessel itself,
            // then the stored _userMenuItem, then top-level, second-level and third-level filter
            // entries.
            if (SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return SelectedVessel.UserMenuItemType;
            }

            if (_userMenuItem != null)
            {
                return _userMenuItem.UserMenuItemType;
            }

            // This holds when the filter has no vessels at all or at least one top-level entry is
            // selected; the two cases are split below.
            if (DefectsFilterView.Vessels.Any(x => x.IsSelected) || (DefectsFilterView.Vessels.Count == 0))
            {
                if (DefectsFilterView.Vessels.Count == 0)
                {
                    // With an empty filter list, ShipGroup is also written onto SelectedVessel,
                    // and that change persists after this call returns.
                    return SelectedVessel.UserMenuItemType = UserMenuItemType.ShipGroup;
                }
                else
                {
                    // When several top-level entries are selected, the first one in list order
                    // decides the type.
                    return DefectsFilterView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }

            // A selection at the second level returns the type of its top-level parent entity, not
            // of the selected child.
            foreach (var item in DefectsFilterView.Vessels)
            {
                if (item.Items.Any(x => x.IsSelected))
                {
                    return item.Entity.UserMenuItemType;
                }
            }

            // A third-level selection also resolves to the top-level parent's type; second-level
            // entries without child items are skipped.
            foreach (var item in DefectsFilterView.Vessels)
            {
                foreach (var item1 in item.Items)
                {
                    if (item1.Items != null && item1.Items.Any(x => x.IsSelected))
                    {
                        return item.Entity.UserMenuItemType;
                    }
                }
            }

            // NotSet is returned only when nothing at any level of the filter tree is selected.
            return UserMenuItemType.NotSet;
        }

        /// <summary>
        /// Gets the summary data.
        /// </summary>
        /// <param name="details">The details.</param>
        private void GetSummaryData(LandingPageDetails details)
        {
            // The vessel id comes from the VesselId parameter and is compared with _previousVesId
            // below to decide between loading and clearing.
            _vesselId = details.ParametersData["VesselId"].ToString();
            if (details != null)
            {
                // The selected vessel is rebuilt from the landing-page parameters and is always
                // typed as Vessel; a null parameter value converts to an empty string.
                _selectedVessel = new UserMenuItem
                {
                    DisplayText = Convert.ToString((details?.ParametersData)?["VesselName"]),
                    Identifier = Convert.ToString((details?.ParametersData)?["VesselId"]),
                    UserMenuItemType = UserMenuItemType.Vessel,
                };
            }
            // Loading happens when the vessel changed or ArrowFlag is false. For example, a first
            // click on vessel A loads data and stores A, and SetDefectRequest then sets ArrowFlag.
            // A second click on A takes the else branch and clears everything, including
            // _previousVesId, so a third click loads again.
            if ((_vesselId != _previousVesId) || !details.ArrowFlag)
            {
                _previousVesId = _vesselId;
                // DefectLandingPageDetails is handled only for AwaitingCOC, AwaitingFlag and
                // DueInThirtyDays; any other type of that class does nothing, because the else-if
                // below is not reached for it.
                if (details is DefectLandingPageDetails && details.Type != null)
                {
                    if (details.Type.Equals(DefectManagerType.AwaitingCOC) || details.Type.Equals(DefectManagerType.AwaitingFlag) || details.Type.Equals(DefectManagerType.DueInThirtyDays))
                    {
                        SetDefectRequest(details as DefectLandingPageDetails);
                    }
                }

                else if (details != null && details.Type != null)
                {
                    // AwaitingCOC also appears here, but it only reaches this branch when details
                    // is not a DefectLandingPageDetails.
                    if (details.Type.Equals(DefectManagerType.AwaitingClosure) || details.Type.Equals(DefectManagerType.Open) || details.Type.Equals(DefectManagerType.PlannedForDrydock) || details.Type.Equals(DefectManagerType.PlannedForLayover) || details.Type.Equals(DefectManagerType.PlannedAtPort) || details.Type.Equals(DefectManagerType.PlannedAtSea) || details.Type.Equals(DefectManagerType.VOIRating) || details.Type.Equals(DefectManagerType.Critical) || details.Type.Equals(DefectManagerType.AwaitingCOC))
                    {
                        SetDefectWorkBasketDetails(details);
                    }
                    else if (details.Type.Equals(DefectManagerType.PendingReschedule))
                    {
                        SetReschduleDetails(details);
                    }
                    else if (details.Type.Equals(DefectManagerType.PlannedForDrydockApproved) || details.Type.Equals(DefectManagerType.PlannedForLayoverApproved) || details.Type.Equals(DefectManagerType.PlannedAtPortApproved) || details.Type.Equals(DefectManagerType.PlannedAtSeaApproved))
                    {
                        // The four Approved planned-for types share the daughter craft handler.
                        SetDaughterCraftDefectDetails(details);
                    }
                    else
                    {
                        // Every remaining non-null type falls through to the work order details.
                        SetDefectOrderDetails(details);
                    }
                }
            }
            else
            {
                // Resetting _previousVesId to null lets the next selection of any vessel,
                // including this one, pass the change check.
                SelectedVesselDefect = null;
                _previousVesId = null;
                details.ArrowFlag = false;
                // Every row has all its selection flags cleared. The Open, DueInThirtyDays and
                // Overdue sections are null-checked because a row may lack them.
                VesselDefectDetails.ToList().ForEach(x => { x.IsSystemAreaSelected = false; x.IsCategoryTypeSelected = false; x.IsPlannedForTypeSelected = false; x.IsVOIRatingDetailsSelected = false; x.IsDaughterVesselDetailsSelected = false; if (x.Open != null) { x.Open.IsColumnOneSelected = false; x.Open.IsColumnTwoSelected = false; } if (x.DueInThirtyDays != null) { x.DueInThirtyDays.IsColumnOneSelected = false; x.DueInThirtyDays.IsColumnTwoSelected = false; } if (x.Overdue != null) { x.Overdue.IsColumnOneSelected = false; x.Overdue.IsColumnTwoSelected = false; } });
            }
        }

        /// <summary>
        /// Sets the defect request.
        /// </summary>
        /// <param name="details">The details.</param>
        private void SetDefectRequest(DefectLandingPageDetails details)
        {
            if (details != null)
            {
                // Visibility is reset and the previous open-actions collection is dropped before a
                // new one is built.
                HandleVisibility(null);
                DefectOpenActionsScrollCollection = null;
                // Setting ArrowFlag makes a repeated selection of the same vessel take the
                // clearing path in GetSummaryData.
                details.ArrowFlag = true;
                // The Action secondary type uses the open-actions scroll collection; every other
                // secondary type uses the work-basket collection.
                if (details.SecondaryType.Equals(DefectManagerCountType.Action))
                {
                    DefectOpenActionsRequest request = new DefectOpenActionsRequest { VesselId = _vesselId, Identifier = string.Empty };
                    // AwaitingCOC clears both fetch flags, AwaitingFlag fetches overdue only, and
                    // DueInThirtyDays fetches due-in-thirty-days only; any other type leaves the
                    // request defaults.
                    if (details.Type.Equals(DefectManagerType.AwaitingCOC))
                    {
                        request.IsFetchDueInThirtyDays = false;
                        request.IsFetchOverdue = false;
                    }
                    else if (details.Type.Equals(DefectManagerType.AwaitingFlag))
                    {
                        request.IsFetchDueInThirtyDays = false;
                        request.IsFetchOverdue = true;
                    }
                    else if (details.Type.Equals(DefectManagerType.DueInThirtyDays))
                    {
                        request.IsFetchDueInThirtyDays = true;
                        request.IsFetchOverdue = false;
                    }
                    DefectOpenActionsScrollCollection = new DefectWithOpenActionsScrollCollectionViewModel(NavigationContext);
                    if (DefectOpenActionsScrollCollection != null)
                    {
                        DefectOpenActionsScrollCollection.RefreshCollection(request);
                        DashboradDetails = DefectOpenActionsScrollCollection;
                    }
                }
                else
                {
                    _defectRequest = new DefectWorkBasketResquest();

                    // All three types share the same filter of five work order statuses.
                    _defectRequest.Status = new List<string> { EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Submitted), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Postponed), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.InProgress), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.AwaitingClosure), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open) };
                    if (details.Type.Equals(DefectManagerType.AwaitingCOC))
                    {
                        // AwaitingCOC and AwaitingFlag both request all defects; AwaitingFlag also
                        // restricts the results to overdue ones.
                        _defectRequest.IsShowAllDefect = true;
                    }
                    else if (details.Type.Equals(DefectManagerType.AwaitingFlag))
                    {
                        _defectRequest.IsOverdue = true;
                        _defectRequest.IsShowAllDefect = true;
                    }
                    else if (details.Type.Equals(DefectManagerType.DueInThirtyDays))
                    {
                        _defectRequest.IsDue = true;
                        _defectRequest.IsOverdue = false;
                        // The date window runs from today's date to thirty days later, both with
                        // the time part removed.
                        _defectRequest.FromDate = DateTime.Today.Date;
                        _defectRequest.ToDate = DateTime.Today.Date.AddDays(30).Date;
                    }
                    // Inner conditions are applied after the type flags and before the collection
                    // is created from the request state.
                    SetInnerDefectConditions(details);
                    // A new work order collection is created on every call and is scoped to the
                    // current _vesselId.
                    DefectDetails = new DefectWorkOrderCollectionViewModel(NavigationContext, _vesselId, null, null, null, null);

                    // Search parameters are set before Refresh, so the first load already uses
                    // them.
                    SetDefectsSearchParameters();
                    DefectDetails.Refresh();
                    DashboradDetails = DefectDetails;
                }
                // Selected defect details are set for both the open-actions path and the
                // work-basket path.
                SetSelectedDefectDetails();
            }
        }

        #endregion Private Methods
    }
}
