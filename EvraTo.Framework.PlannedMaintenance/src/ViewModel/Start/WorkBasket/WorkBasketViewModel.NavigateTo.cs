/*
 * Each time the work basket is navigated to, NavigateTo turns the incoming parameter into a
 * vessel, a work order request and a work order id, and keeps them in shared fields such as
 * _request, _workOrderId and _vesselId. It then either builds the side filter view model from the
 * request (or from current-month defaults) or updates the existing one. It also sets up the work
 * order detail panel and the vessel position collection. Last, it refreshes the filter and, when a
 * vessel is known, reloads positions and vessel data. The filter must exist before the detail
 * panel, the positions and the final refresh, because each of those steps reads the filter or its
 * start parameter.
 */
using System;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.View;
using EvraTo.Framework.Resource.Language;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    /// <summary>
    /// ViewModel of WorkOrder
    /// </summary>
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Navigates to the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async void NavigateTo(object parameter)
        {
            // Filled later by one of the filter branches; whichever branch runs leaves it pointing
            // at the parameter object the filter is refreshed with.
            PlannedMaintenanceStartParameter startParam = null;
            UserMenuItem selectedVessel = null;
            PMSNavigationParameter pMSNavigationParameter = null;
            if (parameter != null)
            {
                // The parameter is only transformed when present; with a null parameter every
                // navigation value below stays null or false. Because the method is async void,
                // its caller does not wait, and everything after this await runs once Transform
                // completes.
                pMSNavigationParameter = await ViewModelLocator.ParameterTransform.Transform(parameter);
            }
            DateTime? requestFromDate = null;
            DateTime? requestToDate = null;
            bool isFromVesselDashboard = false;

            // Re-read from the global settings on every navigation, so a settings change takes
            // effect on the next visit.
            this._canCheckDefectRescheduleRule =
                VMService.ModuleService.GlobalSettings.CheckDefectRescheduleRules;

            #region Filter Binding
            if (IsVesselView)
            {
                // With daughter crafts, the vessel chosen by the caller wins and _vesselId is not
                // touched. Otherwise the vessel comes from the module's vessel details, and
                // _vesselId is overwritten to match.
                if (IsDaughterCraftApplicable && pMSNavigationParameter != null && pMSNavigationParameter.SelectedVessel != null)
                {
                    selectedVessel = pMSNavigationParameter.SelectedVessel;
                }
                else if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    this._vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    selectedVessel = new UserMenuItem
                    {
                        Identifier = this._vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                }

                // In vessel view a navigation without a parameter clears the request and work
                // order id. In fleet view (the else branch) they keep the values from the previous
                // navigation.
                this._request = pMSNavigationParameter != null && pMSNavigationParameter.WorkOrderRequest != null
                    ? pMSNavigationParameter.WorkOrderRequest
                    : null;

                this._workOrderId = pMSNavigationParameter != null ? pMSNavigationParameter.WorkOrderId : null;
                // Restores the user's last Gantt visibility; the filter branches below may
                // override it from ShowAllScheduleTask.
                this.ShowGanttChart = this._isGanttChartVisible;
            }
            else
            {
                if (pMSNavigationParameter != null)
                {
                    // The vessel may still be null here, which later leaves the vessel list open
                    // instead of loading vessel data.
                    selectedVessel = pMSNavigationParameter.SelectedVessel != null ? pMSNavigationParameter.SelectedVessel : null;
                    this._request = pMSNavigationParameter.WorkOrderRequest != null ? pMSNavigationParameter.WorkOrderRequest : null;
                    this._workOrderId = pMSNavigationParameter.WorkOrderId;

                    this.ShowGanttChart = this._isGanttChartVisible;
                }
            }

            // The detail panel and the positions take the selected vessel's id. _vesselId is left
            // as it was, so that GetVesselDataAsync still sees a change of vessel.
            var vesselId = selectedVessel != null ? selectedVessel.Identifier : this._vesselId;

            // These flags and ids default to false or null when there is no parameter or request,
            // so they never carry over between navigations.
            isFromVesselDashboard = pMSNavigationParameter != null ? pMSNavigationParameter.IsFromVesselDashboard : false;
            this._locateComponent = pMSNavigationParameter != null ? pMSNavigationParameter.LocateComponent : false;
            this._systemAreaId = this._request != null ? this._request.CategoryId : null;
            this._componentId = this._request != null ? this._request.ComponentId : null;

            if (this._request != null)
            {
                requestFromDate = this._request.FromDate;
                // Extends the end date to the last second of its day so the whole day is included;
                // a ToDate on the 15th at any time becomes the 15th at 23:59:59.
                requestToDate = new DateTime(this._request.ToDate.Year, this._request.ToDate.Month, this._request.ToDate.Day, 23, 59, 59);
            }
            if (this.WorkBasketFilterView == null)
            {
                if (startParam == null)
                {
                    // Defaults to the current month: StartDate is the 1st at midnight. EndDate
                    // starts at the 1st at 23:59:59, moves one month ahead and then back one day.
                    // In a 30-day month that gives the 30th at 23:59:59. Without a request,
                    // ShowDue and both overdue flags default to true and every other flag to
                    // false; Convert.ToBoolean turns a null request value into false.
                    startParam = new PlannedMaintenanceStartParameter
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1),
                        ShowDue = this._request == null || this._request.ShowDue,
                        ShowJsa = this._request != null && (this._request.ShowJSARequiredWorkOrders.HasValue && this._request.ShowJSARequiredWorkOrders.Value),
                        ShowRoundWorkOrder = this._request != null && (this._request.ShowRoundsWorkOrder.HasValue && this._request.ShowRoundsWorkOrder.Value),
                        ShowPreviousMonthsOverdue = this._request == null || this._request.ShowPreviousMonthsOverdue,
                        ShowCurrentMonthOverdue = this._request == null || this._request.ShowCurrentMonthOverdue,
                        ShowAllScheduleTask = this._request != null && this._request.ShowAllScheduleTask,
                        ShowInRangeWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowInRangeWorkOrders),
                        ShowAllocatedSpareWorkOrder = this._request != null && Convert.ToBoolean(this._request.WOWithAllocatedSpare),
                        ShowToolsRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowToolsRequiredWorkOrder),
                        ShowCertificateAndTrainingRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowCertificateAndTrainingRequiredWorkOrder),
                        ShowOffHireWO = this._request != null && Convert.ToBoolean(this._request.ShowOffHire),
                        ShowReportEformRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowReportEformRequiredWorkOrders),
                        ShowServiceReuisitionRequired = this._request != null && Convert.ToBoolean(this._request.ServiceRequisitionRequired)
                    };

                    // A schedule-wide listing and the Gantt chart are exclusive: the chart shows
                    // only when ShowAllScheduleTask is false.
                    this.ShowGanttChart = !startParam.ShowAllScheduleTask;

                    // Criticality maps to a three-state filter: no request or -1 gives null (no
                    // criticality filter), 1 gives true, and any other value, such as 0, gives
                    // false.
                    if (this._request == null)
                    {
                        startParam.ShowCriticalWorkOrder = null;
                        startParam.ShowCritical = null;
                    }
                    else
                    {
                        if (this._request.Criticality == -1)
                        {
                            startParam.ShowCriticalWorkOrder = null;
                            startParam.ShowCritical = null;
                        }
                        else
                        {
                            startParam.ShowCriticalWorkOrder = this._request.Criticality == 1 ? true : false;
                            startParam.ShowCritical = this._request.Criticality == 1 ? true : false;
                        }
                    }
                    startParam.MenuItem = selectedVessel;

                    if (this._request != null)
                    {
                        // Request dates replace the month defaults; the from date is used as
                        // given, the to date as extended above.
                        startParam.StartDate = requestFromDate;
                        startParam.EndDate = requestToDate;

                        // Only a non-empty status list narrows the filter; an empty or null list
                        // leaves all statuses.
                        if (this._request.WorkOrderStatusIds != null && this._request.WorkOrderStatusIds.Any())
                        {
                            startParam.WorkOrderIds = this._request.WorkOrderStatusIds;
                        }
                        else
                        {
                            if (this.WorkBasketFilterView != null && this.WorkBasketFilterView.Filter != null && this.WorkBasketFilterView.Filter.WorkOrderIds != null)
                            {
                                this.WorkBasketFilterView.Filter.WorkOrderIds = null;
                            }
                        }

                        if (this._request.JobTypeIds != null && this._request.JobTypeIds.Any())
                        {
                            startParam.JobTypeIds = this._request.JobTypeIds;
                        }
                        else
                        {
                            if (this.WorkBasketFilterView != null && this.WorkBasketFilterView.Filter != null && this.WorkBasketFilterView.Filter.JobTypeIds != null)
                            {
                                this.WorkBasketFilterView.Filter.JobTypeIds = null;
                            }
                        }
                    }
                }

                // Daughter craft in vessel view forces the dashboard flag on, so the new filter is
                // built as if reached from the vessel dashboard.
                if (this.IsDaughterCraftApplicable && this.IsVesselView)
                {
                    startParam.MenuItem = selectedVessel;
                    isFromVesselDashboard = true;
                }

                // The last argument is true only for vessel view with daughter crafts applicable.
                this.WorkBasketFilterView = new SideFilterViewModel(
                    startParam,
                    this.NavigationContext,
                    this.ID,
                    true,
                    isFromVesselDashboard,
                    (this.IsVesselView && this.IsDaughterCraftApplicable));
                // Filter changes from the side panel trigger RefreshJobDataOnFilter.
                this.WorkBasketFilterView.ApplyFilterAction += RefreshJobDataOnFilter;
            }
            else
            {
                // Detached first so the re-attach below leaves exactly one subscription on a
                // reused filter instead of stacking handlers on each visit.
                this.WorkBasketFilterView.ApplyFilterAction -= RefreshJobDataOnFilter;

                this.WorkBasketFilterView.IsFromVesselDashBoard = isFromVesselDashboard;

                // With a request, the existing filter is overwritten field by field; an empty
                // status or job type list clears that part of the filter rather than keeping the
                // old selection.
                if (this._request != null)
                {
                    if (this._request.WorkOrderStatusIds != null && this._request.WorkOrderStatusIds.Any())
                    {
                        this.WorkBasketFilterView.Filter.WorkOrderIds = this._request.WorkOrderStatusIds;
                    }
                    else
                    {
                        this.WorkBasketFilterView.Filter.WorkOrderIds = null;
                    }

                    if (this._request.JobTypeIds != null && this._request.JobTypeIds.Any())
                    {
                        this.WorkBasketFilterView.Filter.JobTypeIds = this._request.JobTypeIds;
                    }
                    else
                    {
                        this.WorkBasketFilterView.Filter.JobTypeIds = null;
                    }

                    // Unlike the creation path, ShowDue and the overdue flags here are taken
                    // straight from the request with no default of true.
                    this.WorkBasketFilterView.Filter.ShowDue = this._request.ShowDue;
                    this.WorkBasketFilterView.Filter.ShowJsa = this._request != null && (this._request.ShowJSARequiredWorkOrders.HasValue && this._request.ShowJSARequiredWorkOrders.Value);
                    this.WorkBasketFilterView.Filter.ShowRoundWorkOrder = this._request != null && (this._request.ShowRoundsWorkOrder.HasValue && this._request.ShowRoundsWorkOrder.Value);
                    this.WorkBasketFilterView.Filter.ShowPreviousMonthsOverdue = this._request.ShowPreviousMonthsOverdue;
                    this.WorkBasketFilterView.Filter.ShowCurrentMonthOverdue = this._request.ShowCurrentMonthOverdue;
                    this.WorkBasketFilterView.Filter.ShowAllScheduleTask = this._request != null && this._request.ShowAllScheduleTask;
                    this.WorkBasketFilterView.Filter.ShowInRangeWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowInRangeWorkOrders);
                    this.WorkBasketFilterView.Filter.ShowAllocatedSpareWorkOrder = this._request != null && Convert.ToBoolean(this._request.WOWithAllocatedSpare);
                    this.WorkBasketFilterView.Filter.ShowToolsRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowToolsRequiredWorkOrder);
                    this.WorkBasketFilterView.Filter.ShowCertificateAndTrainingRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowCertificateAndTrainingRequiredWorkOrder);
                    this.WorkBasketFilterView.Filter.ShowOffHireWO = this._request != null && Convert.ToBoolean(this._request.ShowOffHire);
                    this.WorkBasketFilterView.Filter.ShowReportEformRequiredWorkOrders = this._request != null && Convert.ToBoolean(this._request.ShowReportEformRequiredWorkOrders);
                    this.WorkBasketFilterView.Filter.ShowServiceReuisitionRequired = this._request != null && Convert.ToBoolean(this._request.ServiceRequisitionRequired);
                    this.ShowGanttChart = !this.WorkBasketFilterView.Filter.ShowAllScheduleTask;

                    // ShowCritical is true only for Criticality 1, so -1 gives false here, while
                    // ShowCriticalWorkOrder below still becomes null for -1.
                    this.WorkBasketFilterView.Filter.ShowCritical = this._request != null && this._request.Criticality == 1;

                    if (this._request == null)
                    {
                        this.WorkBasketFilterView.Filter.ShowCriticalWorkOrder = null;
                    }
                    else
                    {
                        if (this._request.Criticality == -1)
                        {
                            this.WorkBasketFilterView.Filter.ShowCriticalWorkOrder = null;
                        }
                        else
                        {
                            this.WorkBasketFilterView.Filter.ShowCriticalWorkOrder = this._request.Criticality == 1 ? true : false;
                        }
                    }

                    // The request's dates replace whatever range the user had chosen earlier.
                    this.WorkBasketFilterView.Filter.StartDate = requestFromDate;
                    this.WorkBasketFilterView.Filter.EndDate = requestToDate;
                }

                // Without a request, the old filter is dropped and replaced with the current-month
                // defaults; the old instance was already detached above. The new one takes the
                // dashboard flag through its constructor instead of the property.
                if (this._request == null)
                {
                    startParam = new PlannedMaintenanceStartParameter
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1),
                        ShowDue = true,
                        ShowJsa = false,
                        ShowRoundWorkOrder = false,
                        ShowPreviousMonthsOverdue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowAllScheduleTask = false,
                        ShowCritical = false,
                        ShowInRangeWorkOrders = false,
                        ShowAllocatedSpareWorkOrder = false,
                        ShowToolsRequiredWorkOrders = false,
                        ShowCertificateAndTrainingRequiredWorkOrders = false,
                        ShowOffHireWO = false,
                        ShowCriticalWorkOrder = null,
                        ShowReportEformRequiredWorkOrders = false,
                        ShowServiceReuisitionRequired = false
                    };

                    this.WorkBasketFilterView = new SideFilterViewModel(
                        startParam,
                        this.NavigationContext,
                        this.ID,
                        true,
                        isFromVesselDashboard,
                        (this.IsVesselView && this.IsDaughterCraftApplicable));
                }
                else
                {
                    // startParam now refers to the live filter object, so SetUserMenuItem and
                    // Refresh below act on the filter's own state.
                    startParam = this.WorkBasketFilterView.Filter;
                }

                // Attached to whichever instance is current: the reused one or the one just built.
                this.WorkBasketFilterView.ApplyFilterAction += RefreshJobDataOnFilter;

                if (this._request != null && this.WorkBasketFilterView != null)
                {
                    // Landing page filters are applied only when the navigation carried a request.
                    this.WorkBasketFilterView.SetLandingPageFilters();
                }
            }

            // The detail panel is built once; later navigations only move it to the new vessel id.
            if (this.WorkOrderJobDetailView == null)
            {
                this.WorkOrderJobDetailView = new WorkOrderSideDetailsViewModel(this.NavigationContext, vesselId, false);
            }
            else
            {
                this.WorkOrderJobDetailView.VesselId = vesselId;
            }

            if (startParam != null)
            {
                // Writes the selected vessel, possibly null, into the parameter before the filter
                // refreshes with it.
                startParam.SetUserMenuItem(selectedVessel);
            }
            #endregion Filter Binding

            // Runs on both paths, after the start parameter has its final dates, flags and vessel.
            this.WorkBasketFilterView.Refresh(startParam);

            if (this.Positions == null)
            {
                // Created once, using the filter's date range; missing dates fall back to now
                // through now plus 30 days.
                this.Positions = new VesselPostionCollection(
                    this.NavigationContext,
                    vesselId,
                    startParam.StartDate ?? DateTime.Now,
                    startParam.EndDate ?? DateTime.Now.AddDays(30));
            }
            if (selectedVessel != null)
            {
                // The position collection is pointed at the new vessel and reloaded before vessel
                // data is requested.
                this.Positions.VesselId = vesselId;

                this.Positions.Refresh();

                this.GetVesselData(null);
            }
            else
            {
                // With no vessel chosen, the vessel list opens in fleet view and stays closed in
                // vessel view.
                this.WorkBasketFilterView.IsVesselsOpen = !this.IsVesselView;
            }
            // A new ruler behaviour is built on every navigation so it reads the current position
            // collection.
            this.TimeRulerCustomBehavior = new TimeRulerCustomBehavior { PositionList = this.Positions };
        }
    }
}
