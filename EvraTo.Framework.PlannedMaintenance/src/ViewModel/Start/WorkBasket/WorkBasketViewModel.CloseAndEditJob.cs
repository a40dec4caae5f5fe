/*
 * Partial view-model code for the work basket that closes, reopens and edits the selected work
 * order, opens work-order planning, locates a component and reloads data when the filter changes.
 * Closing a work order uses a cancellation token, a busy counter and a server call, then refreshes
 * the basket. The Can… methods act as command guards beside their action methods and share
 * SelectedWorkOrder as state. RefreshJobDataOnFilter either refreshes the list for the same vessel
 * or hands off to GetVesselData. GetVesselData resets selection, sets the Gantt visible range and
 * scale, starts the async load and rebuilds the timeline and position behaviours.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Utility;
using Telerik.Windows.Controls.Scheduling;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region Async sequential work and cancelation support

        /// <summary>
        /// Closes at most one work order, the selected one, and only when its detail status text
        /// already reads as Close and it is not a Defect work order.
        /// </summary>
        private async Task CloseWorkOrder()
        {
            List<string> workIds = new List<string>();
            // The current token is released first, so this run works with the token that
            // GetCurrentCancellationToken hands out afterwards.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // Status is compared with the enum's description text, while the indication type below
            // is compared with its key value, so each field is matched in the form the detail
            // holds it.
            if (SelectedWorkOrder!=null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.Status == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Close))
            {
                // An empty indication type counts as not Defect, so such a work order is still
                // closed here.
                if (string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) || (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Defect)))
                {
                    workIds.Add(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId);
                }
           }
            UpdateResponse<bool> result = null;
           // With no qualifying ID nothing is sent, result stays null, and the method ends without
           // any message.
           if (workIds.Any())
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
                // restored even when the call throws.
                AddIsBusy();
                WorkOrderStatusUpdateRequest request = new WorkOrderStatusUpdateRequest
                {
                    WorkOrderIds = workIds,
                    JobStatus = JobStatus.Close,
                };
                try
                {
                    // The request carries the ID list, and the selected order's own WorkOrderId
                    // and WorkOrderHistoryId are also passed to the call.
                    result = await CommonFunctions.CloseCOWAfterWO(request, token, _vesselId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A cancelled call leaves result null, so no success alert or refresh follows it.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work order closed successfully.");

                // Other listeners registered on the "RefreshPendingReviews" token are told to
                // reload.
                Messenger.Default.Send<bool>(true, "RefreshPendingReviews");

                // The basket reload is started without awaiting it, so this method returns before
                // the list is refreshed.
                _ = GetWorkBasketDetails();
            }
        }

        #endregion Async sequential work and cancelation support

        /// <summary>
        /// Command guard for reopening: it needs the permission from this module's security key, a
        /// selected order with detail, and a job status of Close or Completed.
        /// </summary>
        private bool CanReopenWorkOrder()
        {
            return (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "499F24FF-A41C-4698-B03A-6C06C54EC5A0").Permission) &&
                    (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && 
                    (SelectedWorkOrder.JobStatus == JobStatus.Close || SelectedWorkOrder.JobStatus == JobStatus.Completed) && 
                    (string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) || !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId)));
        }

        /// <summary>
        /// Defect work orders reopen through the defect manager, keyed by DwoId; all others go to
        /// the planned-maintenance reopen/reschedule view, keyed by WorkOrderId. In both cases this
        /// view model's ID is passed as the parent.
        /// </summary>
        private void ReopenWorkOrder()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Defect))
            {
                DefectManagerStartParameter start = new DefectManagerStartParameter()
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    DwoId = SelectedWorkOrder.WorkBasketJobDetail.DwoId,
                };
                VMService.ModuleNavigationService.DefectManager.NavigateReopenDefectWorkOrderView(NavigationContext, start);
            }
            else
            {

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReopenRescheduleWorkOrder(NavigationContext, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId, ID);
            }

        }

        /// <summary>
        /// Returns a container menu whose single large entry runs WorkOrderPlanningCommand.
        /// </summary>
        private MenuItem GetWorkOrderPlanningMenu()
        {
            MenuItem menu = new MenuItem();

            menu.Items.Add(new MenuItem("WO Planning", "WO Planning", "PlannedMaintenanceGeometry", WorkOrderPlanningCommand, null)
            {
                DisplaySize = DisplaySize.Large
            });

            return menu;
        }
        /// <summary>
        /// Same vessel check as NavigateWorkOrderPlanning, so navigation happens only when the
        /// command is enabled.
        /// </summary>
        private bool CanNavigateWorkOrderPlanning()
        {
            return VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id);
        }

        private void NavigateWorkOrderPlanning()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrderPlannerView(this.NavigationContext, VesselHeaderDetail.VesselDetail.Id);
            }
        }

        /// <summary>
        /// Edit is allowed only with the permission from this module's security key and a selected
        /// order with detail. The indication type must not be SystemIndication, Workaround or Risk,
        /// and an empty one passes. The interval type must be Hours, Days, ReOccuring or
        /// ConditionBased, the job type must not be Maintenance, and the status must not be
        /// MocCompleted.
        /// </summary>
        private bool CanEditJob()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "038A1200-90EE-4BA6-A2D0-2513E2495210").Permission && 
                    (_selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null 
                    && _selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.SystemIndication)
                    && _selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Workaround) && _selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Risk)
                    && (_selectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.Hours) || _selectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.Days) || _selectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.ReOccuring) || _selectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.ConditionBased)) 
                    && _selectedWorkOrder.WorkBasketJobDetail.JobTypeId != EnumsHelper.GetKeyValue(JobType.Maintenance) && _selectedWorkOrder.JobStatus != JobStatus.MocCompleted);
        }


        private void EditJob()
        {
            // Each guard below shows its own message and stops the edit, and they run in this
            // order.
            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be edited as it is linked to MOC for Reschedule process."))
                return;

            if (CheckIfWorkOrderHasResheduleRequest())
                return;
            // A work order triggered by the health of the equipment cannot be edited before work done is reported.
            if (!string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) &&
                _selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.MeterIndication))
            {
                VMService.DialogService.Alert("The selected Work Order has been triggered due to health of the equipment. Please do report work done before raising a edit work order request.");
                return;
            }

            // GetJobParameters returns null when nothing is selected, and in that case no dialog
            // opens.
            if (GetJobParameters() != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditJobDialog(NavigationContext, GetJobParameters());
        }

        /// <summary>
        /// Builds the parameters for the edit-job dialog from the vessel, this view model's ID as
        /// parent, and the selected order's component, work order, schedule task and job IDs;
        /// returns null without a selection.
        /// </summary>
        private Dictionary<string, object> GetJobParameters() =>

            _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null ?
            new Dictionary<string, object>()
            {
                {
                    "VesselId",
                    _vesselId
                },
                {
                    "ParentId",
                    ID
                },
                {
                    "ComponentId",
                    _selectedWorkOrder.WorkBasketJobDetail.ComponentId
                },
                {
                    "WorkOrderId",
                    _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId
                },
                {
                    "ScheduleTaskId",
                    _selectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId
                },
                {
                    "JobId",
                    _selectedWorkOrder.WorkBasketJobDetail.JobId
                }
            } :
            null;

        /// <summary>
        /// Asks the component/system/area tree to locate _componentId, showing busy state for as
        /// long as the search runs; does nothing if the tree is not set.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            AddIsBusy();
            try
            {
                if (ComponentSystemAreaTree != null)
                {
                    await ComponentSystemAreaTree.LocateComponentAsync(_componentId);
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            return;
        }

        /// <summary>
        /// Handles a filter change. If the filter's menu item is the current vessel, only the range
        /// and list are refreshed; otherwise GetVesselData reloads everything.
        /// </summary>
        private void RefreshJobDataOnFilter(Object parameter)
        {
            if (parameter != null)
            {
                var parameterStart = parameter as PlannedMaintenanceStartParameter;

                if (WorkBasketFilterView != null)
                {
                    // This can only switch the Gantt chart off: it stays on only if it was already
                    // on and the filter does not show all schedule tasks.
                    _isGanttChartVisible = _isGanttChartVisible && !WorkBasketFilterView.Filter.ShowAllScheduleTask;
                    ShowGanttChart = _isGanttChartVisible;
                }


                if (SelectedVessel != null && SelectedVessel.Identifier == parameterStart.MenuItem.Identifier)
                {
                    if (WorkBasketFilterView != null && (WorkBasketFilterView.Vessels != null || WorkBasketFilterView.DaughterTree != null))
                    {
                        if (WorkBasketFilterView.Filter != null)
                        {
                            if (_isGanttChartVisible)
                            {
                                // Without a filter start date the range starts at midnight on the
                                // first day of the current month.
                                VisibleRange.Start = WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                                // A filter end date is stretched to 23:59:59 of that day, so the
                                // whole last day is shown. Without one, the range ends on the last
                                // day of the current month: in a 30-day month, day 1 23:59:59 plus
                                // one month minus one day gives day 30 23:59:59.
                                VisibleRange.End = WorkBasketFilterView.Filter.EndDate.HasValue ? new DateTime(WorkBasketFilterView.Filter.EndDate.Value.Year, WorkBasketFilterView.Filter.EndDate.Value.Month, WorkBasketFilterView.Filter.EndDate.Value.Day, 23, 59, 59) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);

                                // Only two scale bands are used here: Auto ticks for long ranges
                                // and hourly ticks otherwise, both at 45 minutes per pixel.
                                if ((VisibleRange.End - VisibleRange.Start).TotalDays >= Constant.WorkBasketDaysDiff)
                                {
                                    GanttTimeRulerTickInterval = TimeRulerTickInterval.Auto;
                                    PixelLength = TimeSpan.FromMinutes(45);
                                }
                                else
                                {
                                    GanttTimeRulerTickInterval = TimeRulerTickInterval.Hour;
                                    PixelLength = TimeSpan.FromMinutes(45);
                                }
                            }
                        }
                        // The list is refreshed even when no filter is set, as long as vessels or
                        // the daughter tree are loaded.
                        RefreshList(true);
                    }
                }
                else
                {
                    GetVesselData(parameter);
                }
            }
        }

        /// <summary>
        /// Full reload for a newly chosen vessel. The selection is cleared and component counters
        /// are flagged for checking before any data is fetched.
        /// </summary>
        private void GetVesselData(Object parameter)
        {

            SelectedWorkOrder = null;
            _checkComponentCounters = true;

            if (WorkBasketFilterView != null && (WorkBasketFilterView.Vessels != null || WorkBasketFilterView.DaughterTree != null))
            {
                if (WorkBasketFilterView.Filter != null)
                {
                    if (_isGanttChartVisible)
                    {
                        // Same range rules as RefreshJobDataOnFilter: start of the current month
                        // by default, and the end date stretched to 23:59:59.
                        VisibleRange.Start = WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

                        VisibleRange.End = WorkBasketFilterView.Filter.EndDate.HasValue ? new DateTime(WorkBasketFilterView.Filter.EndDate.Value.Year, WorkBasketFilterView.Filter.EndDate.Value.Month, WorkBasketFilterView.Filter.EndDate.Value.Day, 23, 59, 59) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);

                        // Unlike RefreshJobDataOnFilter, this method adds a third band: ranges at
                        // or above the six-month constant use quarter ticks at 23 hours per pixel.
                        if ((VisibleRange.End - VisibleRange.Start).TotalDays >= Constant.WorkBasketDaysDiffSixMonths)
                        {
                            GanttTimeRulerTickInterval = TimeRulerTickInterval.Quarter;
                            PixelLength = TimeSpan.FromHours(23);
                        }
                        else if ((VisibleRange.End - VisibleRange.Start).TotalDays >= Constant.WorkBasketDaysDiff)
                        {
                            GanttTimeRulerTickInterval = TimeRulerTickInterval.Auto;
                            PixelLength = TimeSpan.FromMinutes(45);
                        }
                        else
                        {
                            GanttTimeRulerTickInterval = TimeRulerTickInterval.Hour;
                            PixelLength = TimeSpan.FromMinutes(45);
                        }
                    }

                }
                // Additional filters are set and SelectedVessel is taken from the filter's menu
                // item before the load starts, so the load sees the new vessel and filters.
                SetAdditionalFilters();

                WorkBasketFilterView.IsVesselsOpen = false;
                SelectedVessel = WorkBasketFilterView.Filter.MenuItem;
                // The load is started but not awaited, so the lines below run while it is still in
                // progress.
                var task = GetVesselDataAsync();

                // The recurrence behaviour is rebuilt from the visible range just computed and the
                // value of _totalWorkOrders read right after the load starts.
                TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), _totalWorkOrders);

                // The position collection is created only once. On every call after that, its
                // vessel is repointed and it is refreshed.
                if (Positions == null)
                {
                    Positions = new VesselPostionCollection(this.NavigationContext, _vesselId, VisibleRange.Start, VisibleRange.End);
                }
                // Falls back to _vesselId when no vessel is selected.
                Positions.VesselId = SelectedVessel != null ? SelectedVessel.Identifier : _vesselId;
                Positions.Refresh();

                // The time ruler behaviour is rebuilt around the refreshed positions.
                TimeRulerCustomBehavior = new TimeRulerCustomBehavior { PositionList = Positions };

                if (WorkOrderJobDetailView != null)
                {
                    // Keeps the job detail view on the same vessel as the basket.
                    WorkOrderJobDetailView.SelectedVessel = SelectedVessel;
                }
            }
        }
    }
}
