/*
 * Builds the work basket's menus and runs the flow that completes a selected work order.
 * ToggleGanttChart turns the chart on or off. When it turns the chart on and a filter exists, it
 * sizes the visible range from the filter dates and picks day or hour ticks. BindContextMenu,
 * GetActions, SetControlOfWorkAction and CreateReportGroup fill menu collections whose items bind
 * to commands, many gated by PlannedMaintenance security keys. Completing work runs
 * CompleteWorkDone, then either the report e-form view or CompleteWorkDoneAsync, a confirm dialog,
 * ConfirmCompleteWorkOrder and ApproveWorkDone, each reading SelectedWorkOrder when it runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Scheduling;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Switches the Gantt chart view and, only when switching it on, recomputes its visible
        /// range and tick interval before SetupGanttCharts builds the chart.
        /// </summary>
        private void ToggleGanttChart()
        {
            // The flag is flipped first, so the branch below acts on the new state: true means the
            // chart is being shown.
            _isGanttChartVisible = !_isGanttChartVisible;
            if (_isGanttChartVisible)
            {
                // Without a filter the range and tick interval are left as they were, and the
                // chart is still shown.
                if (WorkBasketFilterView.Filter != null)
                {
                    DateTime startDate;
                    DateTime endDate;
                    // The range object is created on first use only. Later toggles reuse it and
                    // just overwrite Start and End below.
                    if (VisibleRange == null)
                    {
                        startDate = WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        // A filter end date is stretched to 23:59:59 of that day so the whole day
                        // is visible. With no end date, the 1st of the current month at 23:59:59
                        // plus one month minus one day gives the month's last day, e.g. the 30th
                        // at 23:59:59 in a 30-day month.
                        endDate = WorkBasketFilterView.Filter.EndDate.HasValue ? new DateTime(WorkBasketFilterView.Filter.EndDate.Value.Year, WorkBasketFilterView.Filter.EndDate.Value.Month, WorkBasketFilterView.Filter.EndDate.Value.Day, 23, 59, 59) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);
                        VisibleRange = new GanttChartVisibleRange(startDate, endDate);
                    }

                    // These repeat the rule above, so an existing range also picks up any change
                    // to the filter dates since the last toggle.
                    VisibleRange.Start = WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    VisibleRange.End = WorkBasketFilterView.Filter.EndDate.HasValue ? new DateTime(WorkBasketFilterView.Filter.EndDate.Value.Year, WorkBasketFilterView.Filter.EndDate.Value.Month, WorkBasketFilterView.Filter.EndDate.Value.Day, 23, 59, 59) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);

                    // Long spans get day ticks and short ones hour ticks. The default whole-month
                    // range spans just under the month's day count, e.g. about 29.99999 days for a
                    // 30-day month, and that figure is compared with the constant.
                    if ((VisibleRange.End - VisibleRange.Start).TotalDays >= Constant.WorkBasketDaysDiff)
                    {
                        GanttTimeRulerTickInterval = TimeRulerTickInterval.Days;
                    }
                    else
                    {
                        GanttTimeRulerTickInterval = TimeRulerTickInterval.Hours;
                    }
                }
                // ShowGanttChart is set before SetupGanttCharts runs, so the setup sees the chart
                // as visible.
                ShowGanttChart = true;
                SetupGanttCharts();
            }
            else
            {
                ShowGanttChart = false;
            }
        }

        /// <summary>
        /// Builds the right-click menu for a work order. Visibility is read from the security keys
        /// once, while the list is built, so a permission change shows up only after this runs
        /// again.
        /// </summary>
        private void BindContextMenu()
        {
            SpecialisedObservableCollection<MenuItem> menuItemCollection = new SpecialisedObservableCollection<MenuItem>();
            // View WO, Edit Defect WO and Print WO Detail set no IsVisible, so they keep the
            // MenuItem default instead of depending on a security key.
            menuItemCollection.Add(new MenuItem { Label = "View WO", Command = ViewWorkOrderCommand, IsCheckable = true, Icon = new ResourceIcon("ViewWorkOrderGeometry") });
            menuItemCollection.Add(new MenuItem { Label = "Edit Defect WO", Command = EditDefectWorkOrderCommand, IsCheckable = true, Icon = new ResourceIcon("EditGeometry") });
            // Each gated item hides rather than disappears: it stays in the list with IsVisible
            // taken from the key's Permission.
            menuItemCollection.Add(new MenuItem { Label = "Report Work Done", Command = ReportWorkDoneCommand, IsCheckable = true, Icon = new ResourceIcon("ReportWorkDoneGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission });
            // This key lookup is the same one CanCompleteWorkDone makes, so the item's visibility
            // and the command's enablement agree on permission.
            menuItemCollection.Add(new MenuItem { Label = "Complete WO", Command = CompleteWorkDoneCommand, IsCheckable = true, Icon = new ResourceIcon("CompleteWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D685E3F0-6059-482C-914C-E6D8RENTEVIA5A5C4").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Close WO", Command = CloseWorkCommand, IsCheckable = true, Icon = new ResourceIcon("CloseWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "01EEB3D1-CD56-4D9F-B182-31AFBDCA3748").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Re-open WO", Command = ReOpenWorkOrderCommand, IsCheckable = true, Icon = new ResourceIcon("ReopenWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "499F24FF-A41C-4698-B03A-6C06C54EC5A0").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Reject RWD", Command = RejectRWDCommand, IsCheckable = true, Icon = new ResourceIcon("RejectJobGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BF04B473-B189-40AB-B706-670B4D579AE2").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Reschedule WO", Command = RescheduleWorkOrderCommand, IsCheckable = true, Icon = new ResourceIcon("RescheduleWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AC73FEA0-4BFB-429D-A6B6-D3B2BC566378").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Report Performance (Range WO)", Command = ReportPerformanceRangeWOCommand, IsCheckable = true, Icon = new ResourceIcon("RescheduleWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46B635DC-24D6-44B1-B471-E653CB375FF7").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Process Reschedule WO", Command = ApproveRescheduleWorkOrderCommand, IsCheckable = true, Icon = new ResourceIcon("AuthorisedGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "318A150B-BFE1-41C3-9D3E-4F479840E9B9").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Process Performance (Range WO)", Command = ProcessReportedPerformanceRangeWOCommand, IsCheckable = true, Icon = new ResourceIcon("AuthorisedGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "884E556A-57E3-4190-BFA2-4CFE3641BC01").Permission });
            // The items from here on don't set IsCheckable, unlike the ones above.
            menuItemCollection.Add(new MenuItem { Label = "Change Responsibility", Command = ChangeResponsibilityCommand, Icon = new ResourceIcon("ChangeResponsibilityGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5E4AD29F-54D1-4917-A540-967425BC4A41").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Planned For", Command = PlanWorkOrderCommand, Icon = new ResourceIcon("RescheduleWorkOrderGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "EF521E5F-306D-405E-89F1-55B8C3FB0C3F").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Postponement", Command = PostponeWorkOrderCommand, Icon = new ResourceIcon("CalendarGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9430905B-979F-4DFB-9FC8-69BD292724EC").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Delete", Command = DeleteWorkOrderCommand, Icon = new ResourceIcon("DeleteGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "075FD45C-EC48-49D0-AC51-7667FB51EBB2").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Allocate Spares", Command = AllocateSpareCommand, Icon = new ResourceIcon("AllocateSpareGeometry"), IsVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BD2846FD-7822-4CF8-AC47-14010A9808EC").Permission });
            menuItemCollection.Add(new MenuItem { Label = "Print WO Detail", Command = PrintWorkBasketDetailsReportCommand, Icon = new ResourceIcon("PrintGeometry") });
            // The collection is filled completely before it is assigned, so ContextMenu is
            // replaced in one step.
            ContextMenu = menuItemCollection;
        }

        /// <summary>
        /// Creates a new action group on every call and stores it in _actionFilter, which
        /// SetControlOfWorkAction later adds to. Counts and ShowCount flags are copied from the
        /// current properties at creation time.
        /// </summary>
        private MenuItemGroup GetActions()
        {
            _actionFilter = new MenuItemGroup("");
            // Pending Request, Awaiting Approval and Purchase Basket are also kept in fields,
            // unlike the other items, which are only reachable through the group.
            _menuItemPendingRequest = new MenuItem("Pending Request", "Pending Request", "AllPendingReviewsGeometry", PendingRequestCommand) { Count = PendingRequestCount, ShowCount = IsPendingRequestCount, DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(_menuItemPendingRequest);
            _menuItemAwaitingApproval = new MenuItem("Awaiting Approval", "Awaiting Approval", "AuthorisationPendingGeometry", AwaitingApprovalCommand) { Count = AwaitingApprovaCount, ShowCount = IsAwaitingApprovaCount, DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(_menuItemAwaitingApproval);
            _actionFilter.Items.Add(new MenuItem("Survey Schedule", "Survey Schedule", "WorkBasketGeometry", SurveyScheduleCommand) { DisplaySize = DisplaySize.Large });

            var menuRecordLog = new MenuItem("WO on Inactive Component", "Work Order on Inactive Component", "InactiveComponentWorkOrderGeometry", ViewInactiveComponentWorkOrdersCommand) { DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(menuRecordLog);

            _actionFilter.Items.Add(new MenuItem("Reactivation WO", "Reactivation WO", "ReIssueGeometry", ReactivationWOCommand) { DisplaySize = DisplaySize.Large });

            _actionFilter.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshWorkBasket) { DisplaySize = DisplaySize.Large });

            _menuItemPurchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket", "PurchaseBasketGeometry", ViewPurchaseBasketCommand) { Count = PurchaseBasketCount, ShowCount = ShowPurchaseBasketCount, DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(_menuItemPurchaseBasket);

            // This item and the next use RelayCommands created here rather than shared command
            // properties. Both take their enablement from CanNavigateToSpareForecast.
            var menuSpareForecast = new MenuItem("Spares Forecast Summary", "Spares Forecast Summary", "SpareForecastGeometry", new RelayCommand(NavigateToSpareForecast, CanNavigateToSpareForecast)) { Count = PurchaseBasketCount, ShowCount = ShowPurchaseBasketCount, DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(menuSpareForecast);

            var menuAllocatedSpareSummary = new MenuItem("Allocated Spares Summary", "Allocated Spares Summary", "AllocateSpareGeometry", new RelayCommand(NavigateToAllocatedSpareSummary, CanNavigateToSpareForecast)) { Count = PurchaseBasketCount, ShowCount = ShowPurchaseBasketCount, DisplaySize = DisplaySize.Large };
            _actionFilter.Items.Add(menuAllocatedSpareSummary);

            // Unlike the context menu, this item is left out entirely without permission rather
            // than added hidden.
            if(VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6EF2E25F-ED8F-4A39-A865-42978E0E910F").Permission)
                _actionFilter.Items.Add(new MenuItem("Bulk Postponement", "Bulk Postponement", "CalendarGeometry", BulkPostponementCommand) { DisplaySize = DisplaySize.Large });

            return _actionFilter;
        }

        /// <summary>
        /// Keeps the Control Of Work action in step with HasWorkPlanningAccess. With access it
        /// appends the item, and without access it removes an existing one. It does nothing when
        /// ActionFilter is null.
        /// </summary>
        private void SetControlOfWorkAction()
        {
            if (ActionFilter != null && HasWorkPlanningAccess)
            {
                var menuControl = new MenuItem("Go To Control Of Work", "Go To Control Of Work", "ExpandGeometry", new RelayCommand(NavigateToWorkPlanningModule, CanNavigateToWorkPlanningModule)) { DisplaySize = DisplaySize.Large };
                // Nothing here checks whether the item is already present, so the group gets one
                // more entry on every call made with access.
                _actionFilter.Items.Add(menuControl);
            }
            else if (ActionFilter != null && !HasWorkPlanningAccess && ActionFilter.Items != null && ActionFilter.Items.Any(x => x.Label == "Go To Control Of Work"))
            {
                // The item is found by its label text, so this label must stay identical to the
                // one used when adding it.
                var menucontrol = ActionFilter.Items.FirstOrDefault(x => x.Label == "Go To Control Of Work");
                ActionFilter.Items.Remove(menucontrol);
            }
        }

        /// <summary>
        /// Builds the Reports group as one PMS drop-down with seven report entries. Only the first
        /// entry has an icon, and the others pass null.
        /// </summary>
        private MenuItem CreateReportGroup()
        {
            _reportsGroup = new MenuItemGroup("");
            var dropDown = new MenuItemDropDownButton("PMS", "PrintGeometry", new MenuItem("Individual Work Basket Details", "Individual Work Basket Details", "PrintGeometry", PrintWorkBasketDetailsReportCommand), new MenuItem("Work Basket Summary List", "Work Basket Summary List", null, PrintWorkBasketListingReportCommand), new MenuItem("Spares Forecast Summary", "Spares Forecast Summary", null, SpareForecastReportCommand), new MenuItem("Individual Ship Work Order ", "Individual Ship Work Order ", null, PrintShipsWorkOrderReportCommand), new MenuItem("Defect WO Detail Report", "Defect WO Detail Report", null, DefectManagerDetailsReportCommand), new MenuItem("Export Round Job ", "Export Round Job ", null, PrintRoundJobCommand), new MenuItem("Work Basket Reschedule Request", "Work Basket Reschedule Request", null, PrintWorkBasketRescheduleRequestCommand)) { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
            _reportsGroup.Items.Add(dropDown);
            return _reportsGroup;
        }

        /// <summary>
        /// Completion is offered only when the user holds the completion security key and the
        /// selected order's status is Postponed. With no selection it returns false.
        /// </summary>
        private bool CanCompleteWorkDone()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D685E3F0-6059-482C-914C-E6D8RENTEVIA5A5C4").Permission && (SelectedWorkOrder != null && SelectedWorkOrder.JobStatus == Enumerations.Vessel.JobStatus.Postponed);
        }

        /// <summary>
        /// Entry point for completing work. A report e-form still in draft must be finished first,
        /// so that case shows a confirm dialog instead of starting completion.
        /// </summary>
        private void CompleteWorkDone()
        {
            if (this.SelectedWorkOrder != null && this.SelectedWorkOrder.WorkBasketJobDetail != null && this.SelectedWorkOrder.WorkBasketJobDetail.ReportEformInDraft == true)
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "All required fields in the Report E-Form must be completed before submission.\r\nClick ‘Update Report E-Form’ to proceed or ‘Cancel’ to return to the view.",
                    CancelButtonContent = "Cancel",
                    OkButtonContent = "Update Report E-Form",
                    Closed = (response) =>
                    {
                        // A null response (dialog dismissed) or false (Cancel) does nothing. Only
                        // OK opens the e-form.
                        if (response != null && response.Value)
                        {
                            var navigationParameters = new EformNavigationParameter()
                            {
                                VesselId = SelectedWorkOrder.WorkBasketJobDetail.VesselId,
                                ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                                WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                                SelectedReportFormEtpId = SelectedWorkOrder.WorkBasketJobDetail.ParentReportEformEtpId,
                                SystemAreaId = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                                ReportEformTemplateName = SelectedWorkOrder.WorkBasketJobDetail.ReportEformTemplateName,
                                EfhId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryEFhId,
                                IsViewMode = string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ReportEformStatusId) || SelectedWorkOrder.WorkBasketJobDetail.ReportEformStatusId == Enumerations.EnumsHelper.GetKeyValue(Enumerations.Vessel.ReportEformStatus.Pending),
                                PwhId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId,
                            };
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewReportEform(NavigationContext, navigationParameters);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);                
            }
            else
            {
                // The task is not awaited, so this method returns at once and the completion flow
                // continues in the background.
                _ = CompleteWorkDoneAsync();
            }
        }

        async Task CompleteWorkDoneAsync()
        {
            // The check runs to completion first because the branch below reads
            // _cbmExternalReportsAvailable after it.
            await CheckCbmExternalReport();
            if(_cbmExternalReportsAvailable)
            {
                // When external CBM reports exist, the work order view opens instead of the
                // completion dialog.
                await NavigateViewWorkOrderAsync(false);
            }
            else
            {
                VMService.DialogService.Confirm("Do you want to Complete Work Order?", ConfirmCompleteWorkOrder);
            }
        }

        /// <summary>
        /// Handles the confirm dialog's answer. Only an explicit true continues, and null or false
        /// leaves the order untouched.
        /// </summary>
        private void ConfirmCompleteWorkOrder(bool? confirm)
        {
            if (confirm.HasValue && confirm.Value)
            {
                // Fluid-analysis orders are completed in their own view, which gets this view
                // model's ID as ParentId. All other types are completed directly.
                if (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == Enumerations.EnumsHelper.GetKeyValue(Enumerations.Vessel.WorkOrderIndicationType.FluidAnalysis))
                {
                    var navigationParameters = new PMSNavigationParameter()
                    {
                        VesselId = _vesselId,
                        WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                        ScheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                        ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                        ParentId = ID
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCompleteFluidAnalysisWorkOrderView(NavigationContext, navigationParameters);
                }
                else
                {
                    _ = ApproveWorkDone();
                }
            }
        }
        /// <summary>
        /// Sends a Completed status update for the selected order through
        /// CommonFunctions.CloseCOWAfterWO. It shows the outcome and reloads the basket on success.
        /// The busy indicator is raised for the whole call.
        /// </summary>
        private async Task ApproveWorkDone()
        {
            var workIds = new List<string>();
            // result starts non-null. When the call fails or is cancelled, the catch clears it, so
            // the success path below is skipped.
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            // The list only ever holds the one selected order id, so the request covers exactly
            // that order.
            workIds.Add(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId);

            AddIsBusy();
            // The current token is released before a new one is taken, so the request below runs
            // under its own cancellation token.
            ReleaseCurrentCancelationToken();
            CancellationToken mtoken = GetCurrentCancellationToken();

            if (workIds.Any())
            {
                var request = new WorkOrderStatusUpdateRequest();
                request.WorkOrderIds = workIds;
                request.JobStatus = Enumerations.Vessel.JobStatus.Completed;

                try
                {
                    result = await CommonFunctions.CloseCOWAfterWO(request, mtoken, _vesselId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation clears the result without a message, so the user sees neither
                    // success nor failure.
                    result = null;
                }
                catch (Exception)
                {
                    result = null;
                    // Any other exception also clears the result, and only a generic failure
                    // message is shown.
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Work order could not be completed.");
                }
            }
            
            if (result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, "Work order completed successfully.");
                // The refresh is started without being awaited, so RemoveIsBusy below runs before
                // the basket has reloaded.
                _ = GetWorkBasketDetails();
            }

            RemoveIsBusy();
        }
    }
}
