/*
 * Turns a landing-page selection into a defect request and the dashboard collection that the view
 * binds to. SetInnerDefectConditions and the reschedule and open-order paths build or narrow the
 * shared _defectRequest, and SetDefectsSearchParameters copies that request's filters onto
 * DefectDetails. The daughter-craft path builds its own request and collection. When that
 * collection finishes refreshing, InitialiseDaughterCraftDefectFilters snapshots the rows and
 * builds one filter per vessel with counts. FilterDaughterCraftDefect then refills the visible
 * rows from that snapshot, so it relies on the initialisation having run first.
 */
#region using

using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

using Constant = EvraTo.Framework.Resource.DefectManager.Constant;
using DefectManagerType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType;
using LandingPageDetails = EvraTo.Framework.Common.Module.ViewModel.Data.LandingPageDetails;

#endregion using

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    /// <summary>
    /// The data view model.
    /// </summary>
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Sets the inner defect conditions.
        /// </summary>
        /// <param name="details"></param>
        private void SetInnerDefectConditions(DefectLandingPageDetails details)
        {
            // If the request, the details or the secondary type is null, nothing changes, and the
            // selected label stays as it was.
            if (_defectRequest != null && details != null && details.SecondaryType != null)
            {
                // The work-basket widget case only sets the display label and leaves
                // _defectRequest untouched. A Type other than Open, OverDue or Due leaves
                // SelectedValue unchanged.
                if (details.SecondaryType.Equals(DefectManagerCountType.DefectWBWidgets))
                {
                    if (details.Type.Equals(DefectManagerType.Open))
                    {
                        SelectedValue = "Open";
                    }
                    else if (details.Type.Equals(DefectManagerType.OverDue))
                    {
                        SelectedValue = "Overdue";
                    }
                    else if (details.Type.Equals(DefectManagerType.Due))
                    {
                        SelectedValue = "Due In 30 days";
                    }
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.Critical))
                {
                    SelectedValue = Constant.Critical;
                    // Marks the existing request as critical-only on top of whatever filters it
                    // already carries.
                    _defectRequest.IsCritical = true;
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.VOI))
                {
                    SelectedValue = "< 4 VOI";
                    // Replaces any existing rating list with exactly the three keys for ratings A,
                    // B and C, matching the "< 4 VOI" label.
                    _defectRequest.VoiRatingIds = new List<string>
                    {
                        EnumsHelper.GetKeyValue(VOIRatings.A),
                        EnumsHelper.GetKeyValue(VOIRatings.B),
                        EnumsHelper.GetKeyValue(VOIRatings.C)
                    };
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.SuperintendentCoc))
                {
                    SelectedValue = "Awaiting COC";
                    // The CoC and flag branches each assign a new single-element list, so one
                    // status replaces any earlier one rather than being added to it. The flag
                    // lists also use DefectCocStatus keys.
                    _defectRequest.CocStatus = new List<string> { EnumsHelper.GetKeyValue(DefectCocStatus.Open) };
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.SuperintendentCocStanding))
                {
                    SelectedValue = "Approved COC";
                    _defectRequest.CocStatus = new List<string> { EnumsHelper.GetKeyValue(DefectCocStatus.Approved) };
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.SuperintendentFlag))
                {
                    SelectedValue = "Awaiting Flag";
                    _defectRequest.FlagStatus = new List<string> { EnumsHelper.GetKeyValue(DefectCocStatus.Open) };
                }
                else if (details.SecondaryType.Equals(DefectManagerCountType.SuperintendentFlagStanding))
                {
                    SelectedValue = "Approved Flag";
                    _defectRequest.FlagStatus = new List<string> { EnumsHelper.GetKeyValue(DefectCocStatus.Approved) };
                }
            }
        }

        /// <summary>
        /// Sets the defects search parameters.
        /// </summary>
        private void SetDefectsSearchParameters()
        {
            // The copy is skipped entirely when either object is null, so DefectDetails keeps its
            // previous values.
            if (DefectDetails != null && _defectRequest != null)
            {
                DefectDetails.FromDate = _defectRequest.FromDate;
                DefectDetails.ToDate = _defectRequest.ToDate;
                DefectDetails.IsCritical = _defectRequest.IsCritical;
                DefectDetails.ShowDue = _defectRequest.IsDue;
                DefectDetails.ShowOverdue = _defectRequest.IsOverdue;
                DefectDetails.IsOffHire = _defectRequest.IsOffHire;
                // Each Show flag is true when the matching list contains the key for that status,
                // and false when the list is null. For example, CocStatus = [key(Open)] from
                // SetInnerDefectConditions gives IsShowOpenCoc true and IsShowApprovedCoc false.
                DefectDetails.IsShowOpenCoc = _defectRequest.CocStatus != null ? _defectRequest.CocStatus.Any(x => x.Equals(EnumsHelper.GetKeyValue(DefectCocStatus.Open))) : false;
                DefectDetails.IsShowOpenFlag = _defectRequest.FlagStatus != null ? _defectRequest.FlagStatus.Any(x => x.Equals(EnumsHelper.GetKeyValue(DefectCocStatus.Open))) : false;
                DefectDetails.IsShowApprovedCoc = _defectRequest.CocStatus != null ? _defectRequest.CocStatus.Any(x => x.Equals(EnumsHelper.GetKeyValue(DefectCocStatus.Approved))) : false;
                DefectDetails.IsShowApprovedFlag = _defectRequest.FlagStatus != null ? _defectRequest.FlagStatus.Any(x => x.Equals(EnumsHelper.GetKeyValue(DefectCocStatus.Approved))) : false;
                DefectDetails.NewReportedDate = _defectRequest.NewReportedDate;
                // An empty Status or VOI list is passed on as null, so DefectDetails sees no
                // filter for both a missing and an empty list.
                DefectDetails.Status = (_defectRequest.Status != null && _defectRequest.Status.Any()) ? _defectRequest.Status : null;
                DefectDetails.VoiRatings = (_defectRequest.VoiRatingIds != null && _defectRequest.VoiRatingIds.Any()) ? _defectRequest.VoiRatingIds : null;
                DefectDetails.AddInDamageForm = _defectRequest.AddedInDamageForm;
            }
        }

        /// <summary>
        /// Sets the reschedule details.
        /// </summary>
        /// <param name="details"></param>
        private void SetReschduleDetails(LandingPageDetails details)
        {
            // Builds the current calendar month as the date window, with both ends at midnight.
            // AddMonths(1).AddDays(-1) gives the real last day for any month length, for example
            // day 30 of a 30-day month or day 29 of a leap-year February.
            DateTime curYear = DateTime.Now;
            DateTime firstDayOfMonth = new DateTime(curYear.Year, curYear.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            List<string> status = new List<string>();
            // The request is replaced on every call, so filters from an earlier selection are
            // dropped. Both due and overdue defects are requested.
            _defectRequest = new DefectWorkBasketResquest
            {
                FromDate = firstDayOfMonth,
                ToDate = lastDayOfMonth,
                VesselId = _vesselId,
                IsDue = true,
                IsOverdue = true,
            };
            IsOutstandingOrder = true;
            // The flag is reset and announced before the type check, so the view shows the
            // non-reschedule state for every other type.
            _isRescheduledDefects = false;
            RaisePropertyChanged(() => IsRescheduledDefects);
            // This guarantees a list exists before AddRange runs below.
            if (_defectRequest.Status == null)
            {
                _defectRequest.Status = new List<string>();
            }

            // Only RescheduleWorkOrders goes on to build a collection. For any other type, the
            // request is prepared but the dashboard is not changed.
            if (details.Type.Equals(DefectManagerType.RescheduleWorkOrders))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                status.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.ClosedByMonitor));
                _defectRequest.Status.AddRange(status);
                _defectRequest.IsShowAllDefect = true;
                SelectedValueCount = details.ValueData;
                SelectedValue = details.Description;
                // The month's last day is passed to the collection, and DashboradDetails then
                // refers to this same instance.
                RescheduleDetails = new DefectRescheduleDetailsCollection(NavigationContext, _vesselId, lastDayOfMonth);
                DashboradDetails = RescheduleDetails;
                // The reschedule flag is set only after the collection has been assigned.
                _isRescheduledDefects = true;
                RaisePropertyChanged(() => IsRescheduledDefects);
                SetSelectedDefectDetails();
            }
        }

        /// <summary>
        /// Sets the daughter craft defect details.
        /// </summary>
        /// <param name="details"></param>
        private void SetDaughterCraftDefectDetails(Common.Module.ViewModel.Data.LandingPageDetails details)
        {
            // Visibility is reset before the null check, so it happens even when details is null.
            HandleVisibility(null);
            // A fresh request carrying only the vessel id is built on each call.
            _daughterCraftDefectRequest = new DaughterCraftDefectDashboardDetailsRequest
            {
                VesselId = _vesselId,
            };

            if (details != null && details.Type != null)
            {
                // At most one Show flag is set per type. Any other type leaves all four false, but
                // the collection is still created.
                if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCraftDefectOpenDefects))
                {
                    _daughterCraftDefectRequest.ShowOpenDefects = true;
                }
                else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCraftDefectOverDueDefects))
                {
                    _daughterCraftDefectRequest.ShowOverDueDefects = true;
                }
                else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCraftDefectDueIn30DaysDefects))
                {
                    _daughterCraftDefectRequest.ShowDueIn30DaysDefects = true;
                }
                else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCraftDefectCriticalDefects))
                {
                    _daughterCraftDefectRequest.ShowCriticalDefects = true;
                }

                // Only the vessel entry whose id equals _vesselId is marked selected; all others
                // are cleared.
                this.VesselDefectDetails.ToList().ForEach(x => x.IsDaughterVesselDetailsSelected = this._vesselId == x.VesselId);

                details.ArrowFlag = true;
                SelectedValueCount = details.ValueData;
                SelectedValue = details.Description;
                DaughterCraftDefectDetails = new DaughterCraftDefectDetailsCollectionViewModel(NavigationContext, _daughterCraftDefectRequest);
                // The filters are rebuilt each time the collection reports a refresh, so the
                // snapshot and counts follow the latest loaded rows.
                DaughterCraftDefectDetails.OnRefreshComplete = () => this.InitialiseDaughterCraftDefectFilters();
                DashboradDetails = DaughterCraftDefectDetails;
                SetSelectedDefectDetails();
            }
        }

        /// <summary>
        /// Initialise daughter craft defect filters.
        /// </summary>
        private void InitialiseDaughterCraftDefectFilters()
        {
            // With no loaded rows, the filters are set to null instead of an empty list.
            if (this.DaughterCraftDefectDetails != null && this.DaughterCraftDefectDetails.Any())
            {
                // Keeps a separate copy of the full result. FilterDaughterCraftDefect clears
                // DaughterCraftDefectDetails in place and refills it from this copy.
                this._allDaughterCraftDefectDetails = new SpecialisedObservableCollection<DaughterCraftDefectDashboardDetailsResponseViewModel>(this.NavigationContext);
                this._allDaughterCraftDefectDetails.AddRange(this.DaughterCraftDefectDetails);
                // The "All" entry always comes first and starts out selected.
                this.DaughterCraftDefectFilters = new SpecialisedObservableCollection<DaughterCraftFilterViewModel>(this.NavigationContext)
                    {
                        new DaughterCraftFilterViewModel(this.NavigationContext) { Identifier = "All", DisplayName = "All", IsSelected = true }
                    };

                foreach (var item in this.DaughterCraftDefectDetails)
                {
                    // Adds one filter per distinct VesselId, in order of first appearance. Rows
                    // for vessels X, Y, X give the filters All, X, Y.
                    if (!this.DaughterCraftDefectFilters.Any(x => x.Identifier == item.VesselId))
                    {
                        this.DaughterCraftDefectFilters.Add(new DaughterCraftFilterViewModel(this.NavigationContext)
                        {
                            Identifier = item.VesselId,
                            DisplayName = item.VesselName
                        });
                    }
                }

                this.SetFilterCount();
            }
            else
            {
                this.DaughterCraftDefectFilters = null;
            }
        }

        /// <summary>
        /// Sets the filter count.
        /// </summary>
        private void SetFilterCount()
        {
            // This runs right after initialisation, while DaughterCraftDefectDetails still holds
            // every row.
            if (DaughterCraftDefectFilters != null && DaughterCraftDefectFilters.Any())
            {
                foreach (var item in DaughterCraftDefectFilters)
                {
                    if (item.Identifier == "All")
                    {
                        // "All" takes the current row count. With rows X, Y, X that count is 3.
                        item.Count = this.DaughterCraftDefectDetails.Count;
                    }

                    // Each vessel filter counts its matching rows, so rows X, Y, X give X = 2 and
                    // Y = 1. A filter with no matching rows keeps its previous Count.
                    if (this.DaughterCraftDefectDetails.Any(x => x.VesselId == item.Identifier))
                    {
                        item.Count = this.DaughterCraftDefectDetails.Where(x => x.VesselId == item.Identifier).Count();
                    }
                }
            }
        }

        /// <summary>
        /// Filters the daughter craft defect.
        /// </summary>
        /// <param name="selectedFilter"></param>
        private void FilterDaughterCraftDefect(DaughterCraftFilterViewModel selectedFilter)
        {
            if (selectedFilter != null && this.DaughterCraftDefectDetails != null)
            {
                // Selection is exclusive: every filter is cleared before the chosen one is marked.
                this.DaughterCraftDefectFilters.ForEach(x => x.IsSelected = false);
                selectedFilter.IsSelected = true;

                // Both branches rebuild from the snapshot rather than from the current list, so
                // switching straight from one vessel to another still finds that vessel's rows.
                if (selectedFilter.Identifier == "All")
                {
                    this.DaughterCraftDefectDetails.Clear();
                    this.DaughterCraftDefectDetails.AddRange(this._allDaughterCraftDefectDetails);
                }
                else
                {
                    this.DaughterCraftDefectDetails.Clear();
                    this.DaughterCraftDefectDetails.AddRange(this._allDaughterCraftDefectDetails.Where(x => x.VesselId == selectedFilter.Identifier));
                }
            }
        }

        /// <summary>
        /// Sets the defect order details.
        /// </summary>
        /// <param name="details"></param>
        private void SetDefectOrderDetails(LandingPageDetails details)
        {
            HandleVisibility(null);
            // Starts from an empty request, dropping any earlier filters.
            _defectRequest = new DefectWorkBasketResquest
            {
            };
            // Only OpenWorkOrders builds a collection; any other type leaves the dashboard
            // unchanged.
            if (details.Type.Equals(DefectManagerType.OpenWorkOrders))
            {
                // Both dates are set to null, so open orders are requested without a date window.
                _defectRequest.ToDate = _defectRequest.FromDate = null;
                _defectRequest.IsShowAllDefect = true;
                details.ArrowFlag = true;
                IsOutstandingOrder = true;
                SelectedValueCount = details.ValueData;
                SelectedValue = details.Description;
                // Unlike the reschedule path, no end date is passed to this collection.
                OrderDetails = new DefectRescheduleDetailsCollection(NavigationContext, _vesselId);
                DashboradDetails = OrderDetails;
                // The reschedule flag is cleared and announced so the view leaves reschedule mode.
                _isRescheduledDefects = false;
                RaisePropertyChanged(() => IsRescheduledDefects);
                SetSelectedDefectDetails();
            }
        }
    }
}
