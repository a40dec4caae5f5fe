/*
 * Turns a dashboard tile selection, passed in as a LandingPageDetails, into the detail grid shown
 * beneath the tiles. SetInspectionDetails recomputes the selection flags from the tile's dashboard
 * type and hands off to one of the planning, statistic, COC or pending-closure builders. Each
 * builder fills a request from the shared vessel id, date range, due-day window or inspection type
 * list, then wraps it in a collection stored in both its own property and DashboradDetails.
 * Daughter craft tiles take a separate path whose loaded rows are snapshotted, so the grid can
 * later be filtered per vessel on the client without a new request.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        #region Private Methods
        /// <summary>
        /// Entry point for a main inspection tile. The flags are only recomputed when the type is
        /// non-null, so a null type leaves the previous selection flags in force. The builder is
        /// picked in priority order: planning, then statistic, then COC. Every remaining type falls
        /// to pending closure, including types none of the flags recognise.
        /// </summary>
        private void SetInspectionDetails(LandingPageDetails details)
        {
            // Any details object from the previous tile is replaced by a bare placeholder before
            // the chosen builder assigns the new collection.
            if (DashboradDetails != null)
            {
                DashboradDetails = new object();
            }
            SelectedValue = details.Description;
            SelectedValueCount = details.ValueData;

            if (details.Type != null)
            {
                // Due, Overdue and NeverDone details count as planning. Of these, only Due and
                // NeverDone also set IsDueSelection.
                IsPlanningSelected = details.Type.Equals(InspectionDashboardType.DueDetail)
                                     || details.Type.Equals(InspectionDashboardType.OverdueDetail)
                                         || details.Type.Equals(InspectionDashboardType.NeverDoneDetail);

                IsStatSelected = details.Type.Equals(InspectionDashboardType.HistoricalDetentionMou)
                                 || details.Type.Equals(InspectionDashboardType.StatMou)
                                 || details.Type.Equals(InspectionDashboardType.HistoricalPSC)
                                 || details.Type.Equals(InspectionDashboardType.HistoricalInspection)
                                 || details.Type.Equals(InspectionDashboardType.StatOMV)
                                 || details.Type.Equals(InspectionDashboardType.StatVIR)
                                 || details.Type.Equals(InspectionDashboardType.Historical)
                                 || details.Type.Equals(InspectionDashboardType.HistoricalOMV);

                IsDueSelection = details.Type.Equals(InspectionDashboardType.DueDetail) || details.Type.Equals(InspectionDashboardType.NeverDoneDetail);

                // PSC tiles are the MOU statistic, historical MOU detentions and historical PSC.
                // Only historical PSC also counts as an open PSC selection.
                IsPSCSelected = details.Type.Equals(InspectionDashboardType.StatMou)
                                || details.Type.Equals(InspectionDashboardType.HistoricalDetentionMou)
                                || details.Type.Equals(InspectionDashboardType.HistoricalPSC);

                // Only PendingClosureAll and PendingClosureAudit set this flag. It is later copied
                // into the pending-closure request as its PendingClosure value.
                IsPendingClosure = details.Type.Equals(InspectionDashboardType.PendingClosureAll)

                || details.Type.Equals(InspectionDashboardType.PendingClosureAudit);

                IsOverdueSelected = details.Type.Equals(InspectionDashboardType.OverdueDetail);
                IsNeverDoneSelected = details.Type.Equals(InspectionDashboardType.NeverDoneDetail);
                ISOMVSelected = details.Type.Equals(InspectionDashboardType.StatOMV) ||
                                details.Type.Equals(InspectionDashboardType.HistoricalOMV);

                // The three Open flags mark the historical PSC, OMV and inspection tiles.
                // SetStatDetails reads them to drop the date range for these tiles.
                IsOpenPSCSelected = details.Type.Equals(InspectionDashboardType.HistoricalPSC);
                ISOpenOMVSelected = details.Type.Equals(InspectionDashboardType.HistoricalOMV);
                IsOpenInspectionSelected = details.Type.Equals(InspectionDashboardType.HistoricalPSC) ||
                                                details.Type.Equals(InspectionDashboardType.HistoricalOMV);

                IsVIRSelected = details.Type.Equals(InspectionDashboardType.StatVIR) ||
                                details.Type.Equals(InspectionDashboardType.HistoricalInspection);

                IsOpenVIRSelected = details.Type.Equals(InspectionDashboardType.HistoricalInspection);

                IsCOCSelected = details.Type.Equals(InspectionDashboardType.COCDueDetail) ||
                                   details.Type.Equals(InspectionDashboardType.COCOverdueDetail);

            }

            // The flags are read after the type checks above, so their order matters. A statistic
            // type never reaches SetPendingClosureDetails, because IsStatSelected is tested first.
            if (IsPlanningSelected)
            {
                SetPlanningDetails(details);
            }
            else if (IsStatSelected)
            {
                SetStatDetails(details);
            }
            else if (IsCOCSelected)
                SetCOCDetails(details);
            else
            {
                SetPendingClosureDetails(details);
            }

            // Runs after the builder so that it sees the new DashboradDetails. The Historical type
            // hides the details area and clears the arrow, because SetStatDetails navigates away
            // for that type instead of building a grid.
            SetSelectedInspections();
            details.ArrowFlag = details.Type.Equals(InspectionDashboardType.Historical)
                    ? false
                    : true;
            IsDetailsVisible = details.Type.Equals(InspectionDashboardType.Historical)
                    ? false
                    : true;
        }

        /// <summary>
        /// Builds the COC grid request. IsDue and IsOverdue each come from one of the two COC tile
        /// types, so at most one of them is true. The due-day window comes from _selectedDueCount.
        /// </summary>
        private void SetCOCDetails(LandingPageDetails details)
        {
            // The column header is chosen from the COC inspection type's configured required-date
            // type before the grid is created.
            SetNextDueDateColumnHeader(EnumsHelper.GetKeyValue(InspectionType.COC));
            var request = new InspectionOverviewCocRequest()
            {
                VesselId = _vesselId,
                IsDue = details.Type.Equals(InspectionDashboardType.COCDueDetail),
                IsOverdue = details.Type.Equals(InspectionDashboardType.COCOverdueDetail),
                InDays = _selectedDueCount
            };
            COCDetails = new DashboardCOCDetailsCollection(NavigationContext, request);
            DashboradDetails = COCDetails;
        }
        /// <summary>
        /// Entry point for a daughter craft tile. Only the open-findings and findings-due types set
        /// IsDaughterSectionSelected. For any other type only the selected value and count are
        /// updated, and no grid is built.
        /// </summary>
        private void SetDaughterVesselsInspectionData(LandingPageDetails details)
        {
            if (DashboradDetails != null)
            {
                DashboradDetails = new object();
            }
            SelectedValue = details.Description;
            SelectedValueCount = details.ValueData;

            if (details.Type != null)
            {
                IsDaughterSectionSelected = details.Type.Equals(InspectionDashboardType.OpenDaughterCraftInspectionsFinding) ||
                                            details.Type.Equals(InspectionDashboardType.InspectionDueFinding);

            }

            if (IsDaughterSectionSelected)
            {
                // Exactly one of the two request flags is set, according to the tile type. The
                // request is scoped to the current vessel id.
                DaughterCraftInspectionFindingDetailsRequest request = null;
                if (details.Type.Equals(InspectionDashboardType.OpenDaughterCraftInspectionsFinding))
                {
                    request = new DaughterCraftInspectionFindingDetailsRequest()
                    {
                        VesselId = _vesselId,
                        ShowOutstandingFinding = true
                    };
                }
                else if (details.Type.Equals(InspectionDashboardType.InspectionDueFinding))
                {
                    request = new DaughterCraftInspectionFindingDetailsRequest()
                    {
                        VesselId = _vesselId,
                        ShowFindingDue = true
                    };
                }
                // OnRefreshComplete runs the filter setup once the collection has loaded. The
                // vessel filter list and the unfiltered snapshot therefore reflect the loaded
                // rows, not an empty collection.
                DaughterCraftInspections = new DaughterCraftInspectionFindingDetailsCollection(NavigationContext, request)
                {
                    OnRefreshComplete = InitialiseDaughterCraftInspectionFilters
                };

                DashboradDetails = DaughterCraftInspections;
                SetSelectedInspections();
                details.ArrowFlag = true;
                IsDetailsVisible = true;
            }
        }
        /// <summary>
        /// Keeps a copy of the loaded rows in _allDaughterCraftInspections, because filtering later
        /// empties and refills the displayed collection in place. It then builds the filter list: a
        /// selected "All" entry first, then one entry per distinct VesselId. Each entry's display
        /// name comes from the first row seen for that vessel. When the collection is empty, the
        /// previous snapshot and filters are left unchanged.
        /// </summary>
        private void InitialiseDaughterCraftInspectionFilters()
        {
            if (DaughterCraftInspections != null && DaughterCraftInspections.Any())
            {
                _allDaughterCraftInspections = new SpecialisedObservableCollection<DaughterCraftInspectionFindingDetailsResponseViewModel>(NavigationContext);
                _allDaughterCraftInspections.AddRange(DaughterCraftInspections);
                DaughterCraftInspectionFilters = new SpecialisedObservableCollection<DaughterCraftFilterViewModel>(NavigationContext)
                {
                    new DaughterCraftFilterViewModel(NavigationContext)
                    {
                        Identifier = $"All",
                        DisplayName = $"All",
                        IsSelected = true
                    }
                };
                foreach (var item in DaughterCraftInspections)
                {
                    // Deduplicates by VesselId. For example, rows for vessels A, A, B give the
                    // filters All, A and B.
                    if (!DaughterCraftInspectionFilters.Any(x => x.Identifier == item.VesselId))
                    {
                        DaughterCraftInspectionFilters.Add(new DaughterCraftFilterViewModel(NavigationContext)
                        {
                            Identifier = item.VesselId,
                            DisplayName = item.VesselName,
                        });
                    }
                }
                SetFilterCount();
            }
        }
        /// <summary>
        /// Sets each filter's Count from the rows currently displayed. "All" gets the total, and
        /// each vessel gets the number of its own rows. For example, five rows, three for A and two
        /// for B, give All 5, A 3 and B 2. A filter with no matching rows keeps its existing count.
        /// </summary>
        private void SetFilterCount()
        {
            if (DaughterCraftInspectionFilters != null && DaughterCraftInspectionFilters.Any())
            {
                foreach (var item in DaughterCraftInspectionFilters)
                {
                    // Both checks run for every entry. The second check only applies when a vessel
                    // id happens to equal the "All" identifier.
                    if (item.Identifier == $"All")
                    {
                        item.Count = DaughterCraftInspections.Count;
                    }
                    if (DaughterCraftInspections.Any(x=>x.VesselId == item.Identifier))
                    {
                        item.Count = DaughterCraftInspections.Where(x => x.VesselId == item.Identifier).Count();
                    }
                }
            }
        }

        /// <summary>
        /// Selects the given filter exclusively and rebuilds the displayed rows from the snapshot
        /// taken in InitialiseDaughterCraftInspectionFilters. It relies on that snapshot already
        /// existing. The counts are not recomputed here, so they stay as calculated at load time.
        /// </summary>
        private void FilterDaughterCraftInspection(DaughterCraftFilterViewModel selectedFilter)
        {
            if (selectedFilter != null && DaughterCraftInspections != null)
            {
                DaughterCraftInspectionFilters.ForEach(x => x.IsSelected = false);
                selectedFilter.IsSelected = true;
                if (selectedFilter.Identifier == $"All")
                {
                    //This is to clear the collection which is displayed in grid.
                    DaughterCraftInspections.Clear();
                    //This is the adding the collection to above collection as above collection is displayed in grid.
                    DaughterCraftInspections.AddRange(_allDaughterCraftInspections);
                }
                else
                {
                    // The displayed collection is refilled in place rather than replaced, so the
                    // grid bound to it keeps the same instance.
                    DaughterCraftInspections.Clear();
                    DaughterCraftInspections.AddRange(_allDaughterCraftInspections.Where(x => x.VesselId == selectedFilter.Identifier));
                }
            }
        }

        /// <summary>
        /// Builds the statistic grid request. It sets the date range and inspection type from the
        /// tile type, updates the column header to match, and stores the new collection. The
        /// Historical type is the exception: it navigates straight to that inspection and returns
        /// before any collection is created.
        /// </summary>
        private void SetStatDetails(LandingPageDetails details)
        {
            InspectionOverviewStatisticRequest request = new InspectionOverviewStatisticRequest();
            request.VesselId = _vesselId;

            // Open PSC, OMV and inspection tiles are requested with no date bounds, so the user's
            // date range does not apply to them.
            if (IsOpenPSCSelected || ISOpenOMVSelected||IsOpenVIRSelected)
            {
                request.FromDate = null;
                request.ToDate = null;
            }
            else if (FromDate != null && ToDate != null)
            {
                // When both dates are set, the time of day is dropped. For example, a FromDate at
                // 14:30 becomes midnight of the same day. If only one date is set, both are passed
                // through unchanged.
                request.FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day);
                request.ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day);
            }
            else
            {
                request.FromDate = FromDate;
                request.ToDate = ToDate;
            }

            if (details != null && details.Type != null)
            {
                // IsDetention is true only for the historical MOU detention tile, which is still
                // requested with the PSC inspection type below.
                request.IsDetention = details.Type.Equals(InspectionDashboardType.HistoricalDetentionMou);

                if (details.Type.Equals(InspectionDashboardType.HistoricalOMV) || details.Type.Equals(InspectionDashboardType.StatOMV))
                {
                    SetNextDueDateColumnHeader(
                    EnumsHelper.GetKeyValue(InspectionType.OMV));
                    request.InspectionTypeId = EnumsHelper.GetKeyValue(InspectionType.OMV);
                    
                }
                else if (details.Type.Equals(InspectionDashboardType.StatMou) ||
                    details.Type.Equals(InspectionDashboardType.HistoricalPSC) ||
                    details.Type.Equals(InspectionDashboardType.HistoricalDetentionMou))
                {
                    SetNextDueDateColumnHeader(EnumsHelper.GetKeyValue(InspectionType.PSC));
                    request.InspectionTypeId = EnumsHelper.GetKeyValue(InspectionType.PSC);
                }
                else if(details.Type.Equals(InspectionDashboardType.StatVIR)|| details.Type.Equals(InspectionDashboardType.HistoricalInspection))
                {
                    SetNextDueDateColumnHeader(EnumsHelper.GetKeyValue(InspectionType.VIR));
                    request.InspectionTypeId = EnumsHelper.GetKeyValue(InspectionType.VIR);
                }
                else if (details.Type.Equals(InspectionDashboardType.Historical))
                {
                    // For Historical, the tile's Id identifies the inspection to open. The current
                    // DashboradDetails is left untouched.
                    NavigateInspectionDetail(details.Id);
                    return;
                }
            }



            StatisticDetails = new DashboardStatisticsDetailCollection(NavigationContext, request, _vesselId);
            DashboradDetails = StatisticDetails;
        }

        /// <summary>
        /// Starts from the combined header, which is kept when the type id is blank, the filter
        /// list is null, the type is not listed or its required-date type is empty or None.
        /// Otherwise an InspectionExpiry type gives "EXPIRY DATE" and any other type gives "NEXT
        /// DUE DATE".
        /// </summary>
        private void SetNextDueDateColumnHeader(string inspectionTypeId)
        {
            NextDueDateColumnHeader = "EXPIRY DATE / NEXT DUE DATE";
            if (!string.IsNullOrWhiteSpace(inspectionTypeId) && _inspectionTypeFilterList != null &&
                _inspectionTypeFilterList.Any(x => string.Equals(x.InspectionTypeId, inspectionTypeId)))
            {
                var inspectionDetails =
                    _inspectionTypeFilterList.FirstOrDefault(x => string.Equals(x.InspectionTypeId, inspectionTypeId));
                if (inspectionDetails != null && !string.IsNullOrWhiteSpace(inspectionDetails.IalIdInspectionRequiredDateType) && inspectionDetails.IalIdInspectionRequiredDateType !=
                    EnumsHelper.GetKeyValue(InspectionRequiredDateType.None))
                {
                    NextDueDateColumnHeader = inspectionDetails.IalIdInspectionRequiredDateType ==
                                                  EnumsHelper.GetKeyValue(InspectionRequiredDateType.InspectionExpiry)
                                                ? "EXPIRY DATE"
                                                : "NEXT DUE DATE";
                }
            }
        }

        /// <summary>
        /// Builds the pending-closure grid request from the raw FromDate and ToDate, with the time
        /// of day kept, together with the shared inspection type list. It also switches the type
        /// column label between audit and inspection wording.
        /// </summary>
        private void SetPendingClosureDetails(LandingPageDetails details)
        {
            InspectionOverviewPendingClosureRequest request = new InspectionOverviewPendingClosureRequest();
            request.VesselId = _vesselId;
            request.FromDate = this.FromDate;
            request.ToDate = this.ToDate;

            if (details != null && details.Type != null)
            {
                // The three audit types set IsAuditInspection. The Close variants set
                // WithFindingOutstanding and the Overdue variants set WithFindingOverdue, so each
                // variant maps to one combination of the three flags.
                request.IsAuditInspection = details.Type.Equals(InspectionDashboardType.PendingClosureCloseAudit) ||
                    details.Type.Equals(InspectionDashboardType.PendingClosureOverdueAudit) || details.Type.Equals(InspectionDashboardType.PendingClosureAudit);

                request.WithFindingOutstanding = details.Type.Equals(InspectionDashboardType.PendingClosureCloseAudit) ||
                    details.Type.Equals(InspectionDashboardType.PendingClosureCloseNonAudit);

                request.WithFindingOverdue = details.Type.Equals(InspectionDashboardType.PendingClosureOverdueAudit) ||
                    details.Type.Equals(InspectionDashboardType.PendingClosureOverdueNonAudit);

                request.PendingClosure = IsPendingClosure;
            }
            request.InspectionTypeIds = InspectionTypeIdList;
            // With a null details or a null type, IsAuditInspection keeps the request's default
            // value, and the label follows from that.
            this.InspectionTypeLabel = request.IsAuditInspection ?
                "AUDIT TYPE" : "INSPECTION TYPE";

            PendingDetails = new DashboardPendingClosureCollection(NavigationContext, request, _vesselId);
            DashboradDetails = PendingDetails;
        }

        /// <summary>
        /// Builds the planning grid request. The user's date range, the due-day window from
        /// _selectedDueCount and the inspection type list are passed through as they are. The
        /// IsDue, IsOverdue and IsNeverDone flags each match one tile type, so at most one of them
        /// is true. All three are false when details or its type is null.
        /// </summary>
        private void SetPlanningDetails(LandingPageDetails details)
        {
            InspectionOverviewPlanningRequest request = new InspectionOverviewPlanningRequest();
            request.VesselId = _vesselId;
            request.FromDate = FromDate;
            request.ToDate = ToDate;
            request.InDays = _selectedDueCount;
            request.IsDue = details != null && details.Type != null && details.Type.Equals(InspectionDashboardType.DueDetail);
            request.IsOverdue = details != null && details.Type != null && details.Type.Equals(InspectionDashboardType.OverdueDetail);
            request.IsNeverDone = details != null && details.Type != null && details.Type.Equals(InspectionDashboardType.NeverDoneDetail);
            request.InspectionTypeIds = InspectionTypeIdList;
            PlanningDetails = new DashboardPlanningDetailCollection(NavigationContext, request, _vesselId);
            DashboradDetails = PlanningDetails;
        }
        #endregion
    }
}
