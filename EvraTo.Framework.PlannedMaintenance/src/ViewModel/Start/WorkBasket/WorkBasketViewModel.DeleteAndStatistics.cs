/*
 * Turns the selected work-basket row into navigation or service calls, and loads the counts,
 * vessel position and vessel attributes the basket shows. Each async loader wraps its service call
 * in AddIsBusy and RemoveIsBusy. It treats OperationCanceledException as an empty result and then
 * writes its outcome into shared fields, properties or menu items. Planning, deleting, reschedule
 * cancelling and spare-allocation actions each read SelectedWorkOrder and its WorkBasketJobDetail.
 * The Can* methods combine a module security key with the row's JobStatus and indication type, and
 * PlanWorkOrderAsync checks the fetched planning window against the due date.
 * GetPostponeWOParameters depends on GetPostponementDetails having filled _postponePeriod first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using System.Windows;
using EvraTo.Framework.Resource;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Common;

#region Wizard
#endregion Wizard

#region Module Navigation
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using System.Windows.Navigation;
#endregion Module Navigation

using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region Commands       
        /// <summary>
        /// With isValidationSkip set, the fetched rule value is passed on unchecked to the round
        /// planned-for dialog. Otherwise it is the allowed day window around today, checked against
        /// the due date before any navigation.
        /// </summary>
        private async Task PlanWorkOrderAsync(bool isValidationSkip)
        {
            // Both the row and its job detail are needed, because the request and every navigation
            // branch below read from the detail.
            if (_selectedWorkOrder == null || _selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }
            AddIsBusy();
            // The token for this request comes from the shared create call after the release call,
            // the same order every loader in this class uses.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            PMSRescheduleRulesResponse result = null;
            // Passing true asks the builder to turn weekly intervals into monthly ones before the
            // rules are requested.
            PMSRescheduleRulesRequest request = GetRescheduleRulesRequest(_selectedWorkOrder , true);
            try
            {
                if (request != null)
                {
                    // A null request, which only happens without a selected detail, leaves result
                    // null.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderPlannedForRules(request , token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do not handle the exception in case the operation is cancled do nothing.
            }
            finally
            {
                // In finally, so the busy marker is removed whether the call completes, is
                // canceled or throws. A canceled call also leaves result null.
                RemoveIsBusy();
            }

            // This branch ignores whether result came back: with no result the dialog gets
            // ValidDays 0.
            if (isValidationSkip)
            {
                // _selectedWorkOrder was checked above, but the property SelectedWorkOrder is read
                // here, after the await.
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter
                {
                    VesselId         = _vesselId ,
                    JobId            = SelectedWorkOrder.WorkBasketJobDetail.JobId ,
                    WorkOrderId      = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId ,
                    ParentId         = ID ,
                    ComponentId      = SelectedWorkOrder.WorkBasketJobDetail.ComponentId ,
                    SystemAreaId     = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId ,
                    VesselName       = _vesselName ,
                    ValidDays        = result?.Value ?? 0
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRoundWOPlannedForDialog(NavigationContext , navigationParameters);
            }
            else if (result != null && result.Value > 0 && _selectedWorkOrder.WorkBasketJobDetail.DueDate.HasValue)
            {
                // The condition above already proved Value is non-null and positive, since a null
                // Value fails the lifted comparison.
                int plannedDays                 = result.Value.Value;
                DateTime todaysDate               = DateTime.Now.Date;
                DateTime dueDate                  = _selectedWorkOrder.WorkBasketJobDetail.DueDate.Value;
                // The window is symmetric around midnight today. For example, with plannedDays 7
                // and today as day T, dates from T-7 through T+7 pass, T+9 gets the "after" alert
                // and T-9 gets the re-plan alert.
                DateTime validDateAfterTodaysDate = todaysDate.AddDays(plannedDays);
                DateTime validDateBeforeTodaysDate = todaysDate.AddDays(-plannedDays);

                // Both bounds are inclusive, so a due date exactly plannedDays away on either side
                // is still accepted.
                if (dueDate <= validDateAfterTodaysDate && dueDate >= validDateBeforeTodaysDate)
                {
                    // The rule value is forwarded as ValidDays so the planned-for view knows the
                    // same window.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlannedForWorkOrder(NavigationContext , GetPlannedWorkOrderParameters(plannedDays));
                }
                else if (dueDate > validDateAfterTodaysDate)
                {
                    // The "after" word is passed as a format argument into the first placeholder.
                    VMService.DialogService.Alert(string.Format("Work orders with due date {0} {1} days from today cannot be postoned." , "after" , plannedDays));
                }
                else if (dueDate < validDateBeforeTodaysDate)
                {
                    VMService.DialogService.Alert(string.Format("Please note you can only re-plan a work order upto {0} days beyond its due date." , plannedDays));
                }
            }
            else
            {
                // Reached on a missing or zero rule value, a due date without a value, or a
                // canceled request, so cancellation also shows this alert.
                VMService.DialogService.Alert("Planned for is not applicable for selected work order.");
            }
        }

        /// <summary>
        /// Returns null without a selected detail, which callers must handle. When
        /// convertWeeksToMonth is true, a weekly interval is rewritten as a monthly one before it
        /// goes into the request.
        /// </summary>
        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(WorkBasketJobDetailViewModel selectedWorkOrder , bool convertWeeksToMonth)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return null;
            }
            // Copied into locals so the conversion below can replace both the interval type and
            // value without touching the job detail.
            string intervalTypeId = selectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId;
            int? intervalValue = selectedWorkOrder.WorkBasketJobDetail.Frequency;
            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                intervalTypeId = JobIntervalType.Monthly.GetKeyValue();
                // The converted value replaces the original frequency, so the service only ever
                // sees the monthly figure for weekly jobs.
                intervalValue = ConvertWeeksToMonths(selectedWorkOrder.WorkBasketJobDetail.Frequency);
            }
            // A null RescheduleCount is sent as 0.
            return new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId ,
                IntervalValue = intervalValue ,
                IsCritical = Convert.ToBoolean(selectedWorkOrder.WorkBasketJobDetail.IsCritical) ,
                VesselId = _vesselId ,
                JobIntervalTypeId = selectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId ,
                RescheduleCount = selectedWorkOrder.WorkBasketJobDetail.RescheduleCount ?? 0
            };
        }

        private bool IsWeeklyBasedWO(string frequencyId)
        {
            // Compares the raw frequency type id with the key value of the Weeks interval.
            return frequencyId == JobIntervalType.Weeks.GetKeyValue();
        }

        private int? ConvertWeeksToMonths(int? weeks)
        {
            // Uses integer division on a nullable int. For example, 10 weeks gives 2, 3 weeks
            // gives 0, and null stays null.
            return weeks / 4;
        }
        /// <summary>
        /// Returns null when no detail is selected. validDays is the planning window
        /// PlanWorkOrderAsync got from the rules service.
        /// </summary>
        private PMSNavigationParameter GetPlannedWorkOrderParameters(int validDays)
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                return new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ScheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                    WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                    ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    JobIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId,
                    ParentId = ID,
                    ValidDays = validDays
                };
            }
            return null;
        }

        /// <summary>
        /// Returns null unless a row is selected and _postponePeriod, filled by
        /// GetPostponementDetails, holds a value above zero. So a missing, zero or negative period
        /// yields no parameters.
        /// </summary>
        private PMSNavigationParameter GetPostponeWOParameters()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && _postponePeriod.HasValue && _postponePeriod.Value > 0)
            {
                return new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ScheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                    WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                    ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    JobIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId,
                    ParentId = ID,
                    ValidDays = _postponePeriod.Value
                };
            }
            return null;
        }

        /// <summary>
        /// Deleting needs the permission key, a selected row in Scheduled status with a detail, and
        /// an indication type that is absent or differs from MOCronDelete.
        /// </summary>
        private bool CanDeleteWorkOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance" , "075FD45C-EC48-49D0-AC51-7667FB51EBB2").Permission && SelectedWorkOrder != null
                && SelectedWorkOrder.JobStatus == JobStatus.Scheduled && SelectedWorkOrder.WorkBasketJobDetail != null &&
                (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == null || SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != WorkOrderIndicationType.MOCronDelete.GetKeyValue());
        }

        /// <summary>
        /// Starts the delete flow without awaiting it and closes the view-more panel at once, so
        /// the panel closes before the server check finishes. An exception from the task stays in t
        /// and is not observed here.
        /// </summary>
        private void DeleteWorkOrder()
        {
            Task t = DeleteWorkOrderAsync();
            ToggleIsViewMoreOpen( false );
        }

        /// <summary>
        /// Navigation to the delete view happens only when the server check below returns true.
        /// </summary>
        private async Task DeleteWorkOrderAsync()
        {
            bool canRequest = await CheckIfCanDeleteWorkOrder();

            if (canRequest)
            {
                // Only VesselId is always set. If the selection was cleared during the await, the
                // delete view gets parameters without work order details.
                PMSNavigationParameter parameters = new PMSNavigationParameter();
                parameters.VesselId = _vesselId;

                if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
                {
                    parameters.ScheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId;
                    parameters.WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId;
                    parameters.ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId;
                    parameters.ParentId = ID;
                    parameters.IsInViewMode = false;
                }
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToDeleteWorkOrder(NavigationContext , parameters);
            }
        }

        /// <summary>
        /// Returns the service's boolean as-is, or false when no work order id is selected or the
        /// call is canceled.
        /// </summary>
        private async Task<bool> CheckIfCanDeleteWorkOrder()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            bool canDelete = false;
            try
            {
                // A blank or whitespace WorkOrderId skips the call, so canDelete stays false.
                if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
                    && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId))
                {
                    canDelete = await VMService.DataService.VesselServiceCoreAPI.CheckWorkOrderHasActiveDeleteRequest(new CheckWorkOrderHasActiveDeleteRequest { VesselId = _vesselId, WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId }, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Do not handle the exception in case the operation is cancled do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }
            return canDelete;
        }

        /// <summary>
        /// Rebuilds Statistics from the current count fields. Each entry becomes a
        /// WorkOrderStatisticsViewModel, and SortOrder leaves gaps at 4 and 8.
        /// </summary>
        private void GetWorkBasketStatistics()
        {

            List<WorkOrderStatistics> data = new List<WorkOrderStatistics>
                {
                    new WorkOrderStatistics
                    {
                    // The counts are read when this runs, so the counters must be updated before
                    // calling it.
                    Label = "Planned For",
                    StatCount = _plannedForCount,
                    SortOrder = 1
                    },
                    new WorkOrderStatistics
                    {
                    Label = "Req. Resch.",
                    StatCount = _rescheduleRequestCount,
                    SortOrder = 2
                    },
                    new WorkOrderStatistics
                    {
                        Label = "OverDue",
                        StatCount = _overdueJobsCount,
                        SortOrder = 3
                    },
                    new WorkOrderStatistics
                    {
                        Label = "Scheduled",
                        StatCount = _scheduledJobsCount,
                        SortOrder = 5
                    },
                    new WorkOrderStatistics
                    {
                        Label = "Reported",
                        StatCount = _reportedJobsCount,
                        SortOrder = 6
                    },
                    new WorkOrderStatistics
                    {
                        Label = "Completed",
                        StatCount = _completedJobsCount,
                        SortOrder = 7
                    },
                    new WorkOrderStatistics
                    {
                        Label = "Defect WO",
                        StatCount = _defectWorkOrderCount,
                        SortOrder = 9
                    },
                    new WorkOrderStatistics
                    {
                        Label = "Draft Report E-Form",
                        StatCount = _reportEformInDraftCount,
                        SortOrder = 10
                    },
                };
            // Statistics is replaced with a new list rather than changed in place.
            if (data != null && data.Any())
            {
                Statistics = new List<WorkOrderStatisticsViewModel>(data.Select(x => new WorkOrderStatisticsViewModel(x , NavigationContext)));
            }
        }

        /// <summary>
        /// Expects SelectedWorkOrder and its detail to be non-null, since both are dereferenced
        /// without checks. Returns true for any draft reschedule so the caller can stop its action.
        /// It returns before the user answers the confirm dialog, whose answer goes to OnConfirm.
        /// </summary>
        private bool CheckIfWorkOrderHasResheduleRequest()
        {
            if (SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == WorkOrderRescheduleStatus.Draft.GetKeyValue())
            {
                // A draft that came from an MOC reschedule only gets an alert and cannot be
                // cancelled from here.
                if (SelectedWorkOrder.WorkBasketJobDetail.RescheduleType == RescheduleType.MOCForRescheduleInDraft.GetKeyValue())
                {
                    VMService.DialogService.Alert("Work order cannot be Reported as it is linked to MOC for Reschedule process.");
                    return true;
                }
                else
                {
                    // For other drafts the user is offered to cancel the request, and OnConfirm
                    // handles the answer.
                    VMService.DialogService.Confirm("The selected work order has a Reschedule request in Draft mode.\n Do you want to cancel the reschedule request?", OnConfirm);
                    return true;
                }             
            }
            return false;
        }

        /// <summary>
        /// A null result or false does nothing. Only an explicit true starts the cancellation,
        /// which runs without being awaited.
        /// </summary>
        private void OnConfirm(bool? result)
        {
            if (result.HasValue && result.Value)
            { 
                Task cancelTask = CancelRescheduleRequest();               
            }
        }

        /// <summary>
        /// Sends the cancel request for the selected row's reschedule, then reports the outcome and
        /// refreshes the list on success.
        /// </summary>
        private async Task CancelRescheduleRequest()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            
            // The request is built before the busy block, so SelectedWorkOrder and its detail must
            // be non-null when this runs.
            RescheduleRequest request = new RescheduleRequest
            {
                PorRequestId = SelectedWorkOrder.WorkBasketJobDetail.PorRequestId,
                PorId = SelectedWorkOrder.WorkBasketJobDetail.PorId,
                VesselId = _vesselId,
                WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId
            };
            UpdateResponse<RescheduleWorkOrderDetail> response = null;
            try
            {
                // Without a PorId no call is made and response stays null, which leads to the
                // failure alert below.
                if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.PorId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do not handle the exception in case the operation is cancled do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation, a skipped call and OperationSuccess false all show the same error
            // message.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information , "Reschedule request cancelled successfully.");
                // OperationSuccess is known to be true here, so RefreshList always receives true.
                RefreshList(response.OperationSuccess);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error , "Reschedule request cancellation failed.");
            }
        }

        /// <summary>
        /// Sets _postponePeriod from the postponement setup, or to null when the call is canceled
        /// or returns nothing. GetPostponeWOParameters reads that field.
        /// </summary>
        private async Task GetPostponementDetails(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            PostponementSetupResponse result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetPostponementSetupDetails(GetPostponeSetupRequest(vesselId), token);
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }
            // Set after finally, so a cancellation clears any earlier period instead of keeping
            // it.
            _postponePeriod = result != null ? result.Period : null;
        }

        private PostponementSetupRequest GetPostponeSetupRequest(string vesselId)
        {
            return new PostponementSetupRequest
            {
                VesselId = vesselId
            };
        }
        
        /// <summary>
        /// With a blank vessel id or a canceled call, PendingRequestCount keeps its previous value,
        /// and that value is still written to the menu item below.
        /// </summary>
        private async Task GetPendingRequestCount(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    PendingRequestCount = await VMService.DataService.VesselServiceCoreAPI.GetPendingRequestCount(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }            
            // The badge is shown only for counts above zero, so zero hides it.
            if (_menuItemPendingRequest != null)
            {
                _menuItemPendingRequest.Count = PendingRequestCount;
                _menuItemPendingRequest.ShowCount = PendingRequestCount > 0;                
            }
        }

        /// <summary>
        /// Works like GetPendingRequestCount, but for AwaitingApprovaCount and the
        /// awaiting-approval menu item.
        /// </summary>
        private async Task GetAwaitingRequestCount(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    AwaitingApprovaCount = await VMService.DataService.VesselServiceCoreAPI.GetAwaitingRequestCount(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }

            // The menu item may be null, in which case only the property is updated.
            if (_menuItemAwaitingApproval != null)
            {
                _menuItemAwaitingApproval.Count = AwaitingApprovaCount;
                _menuItemAwaitingApproval.ShowCount = AwaitingApprovaCount > 0;                
            }
        }

        /// <summary>
        /// The next port is the position with the earliest arrival date; without one, a position
        /// holding only the vessel is shown.
        /// </summary>
        private async Task GetVesselPosition(string vesselId, CancellationToken token)
        {
            // Unlike the other loaders, vesselId is not checked for blank before the service call.
            AddIsBusy();
            List<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition> vesselPositions = null;
            try
            {
                // The service takes an array of vessel ids, and a single-element array is passed.
                vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { vesselId }, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }

            // OrderBy is stable, so positions with equal arrival dates keep the service's order
            // and the first of them is used.
            var nextPosition = vesselPositions != null ? vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault() : null;
            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, vesselId, _vesselName);
        }

        /// <summary>
        /// Asks for the department hierarchy template attribute of _vesselId and passes the
        /// resulting template id to the filter view.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            // Only one attribute type is requested, but the result is still searched by lookup
            // code below.
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>
            {
                VesselSpecificAttributeType.DepartmentHierarchyTemplate
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = vesselSpecificAttributeTypes }, token);
                }                
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }

            // A non-empty list without a matching attribute or detail leaves _hierarchyTemplateId
            // unchanged. Only an empty or null list, including after cancellation or a blank
            // vessel id, resets it to null.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.DepartmentHierarchyTemplate.GetKeyValue());
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)                
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
            {
                _hierarchyTemplateId = null;
            }
            // The filter view is updated even when the id was reset to null, so it never keeps a
            // stale template.
            if (WorkBasketFilterView != null)
            {
                WorkBasketFilterView.SetAlternateHierarchyTemplateId(_hierarchyTemplateId);
            }            
        }

        /// <summary>
        /// Does nothing without a vessel id. The third argument is passed as null.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            if(!string.IsNullOrWhiteSpace(_vesselId))
            {                
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, _vesselId, null);
            }
        }

        /// <summary>
        /// Same pattern as the other count loaders, but it reads from VesselPMSService and updates
        /// the purchase basket menu item.
        /// </summary>
        private async Task GetPurchaseBasketCount(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_menuItemPurchaseBasket != null)
            {
                _menuItemPurchaseBasket.Count = PurchaseBasketCount;
                _menuItemPurchaseBasket.ShowCount = PurchaseBasketCount > 0;
            }
        }

        /// <summary>
        /// Depends only on the security key, not on the selection.
        /// </summary>
        private bool CanNavigateToSpareForecast()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9FB29639-8335-4D9B-A27A-0CCD0556BE94").Permission;
        }

        /// <summary>
        /// Reads SelectedVessel and WorkBasketFilterView.Filter without null checks, so both must
        /// be set. The filter's end date becomes the forecast's ToDate.
        /// </summary>
        private void NavigateToSpareForecast()
        {
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
            {
                VesselId = SelectedVessel.Identifier,                
                ToDate = WorkBasketFilterView.Filter.EndDate,
                SelectedVessel = SelectedVessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareForecastView(navigationParameters);
        }

        /// <summary>
        /// Opens the same spare forecast view as NavigateToSpareForecast, but with IsAllocatedSpare
        /// set, and then closes the view-more panel.
        /// </summary>
        private void NavigateToAllocatedSpareSummary()
        {
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
            {
                VesselId = SelectedVessel.Identifier,
                ToDate = WorkBasketFilterView.Filter.EndDate,
                SelectedVessel = SelectedVessel,
                IsAllocatedSpare = true
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareForecastView(navigationParameters);
            ToggleIsViewMoreOpen( false );
        }

        /// <summary>
        /// Needs a selected row with a non-blank ScheduleTaskId as well as the permission key.
        /// NavigateAllocateSpareView relies on this check, since it dereferences the row without
        /// its own.
        /// </summary>
        private bool CanNavigateToAllocateSpareView()
        {
            return SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && 
                !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId) 
                && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BD2846FD-7822-4CF8-AC47-14010A9808EC").Permission;
        }

        private void NavigateAllocateSpareView()
        {
            // The work order id goes in as SourceId, and SourceTypeId marks the source as a work
            // order.
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ScheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                SourceId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                ParentId = ID,
                SourceTypeId = AllocateSpareSource.WorkOrder.GetKeyValue()
            };
            // Goes through the Common navigation service rather than the PlannedMaintenance one
            // used elsewhere in this class.
            VMService.ModuleNavigationService.Common.NavigateToAllocateSpareView(NavigationContext, navigationParameters);
            ToggleIsViewMoreOpen( false );
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's
        /// IsSystemAreaComponentHierarchyActive attribute. A blank id, cancellation, a missing
        /// attribute or a null ValueBit all give false.
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.IsSystemAreaComponentHierarchyActive } }, token);
                }                
            }
            catch (OperationCanceledException)
            {
                // Do nothings
            }
            finally
            {
                RemoveIsBusy();
            }
            // Any and FirstOrDefault use the same predicate, so specificAttribute is non-null here
            // and only ValueBit decides.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsSystemAreaComponentHierarchyActive.GetKeyValue()))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsSystemAreaComponentHierarchyActive.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Needs the permission key, a selected Pending row with a detail, and an indication type
        /// that is absent or differs from RetroactiveForNonCompliance.
        /// </summary>
        private bool CanRejectRWD()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BF04B473-B189-40AB-B706-670B4D579AE2").Permission && SelectedWorkOrder != null 
                && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.JobStatus == JobStatus.Pending && 
                (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == null || SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != WorkOrderIndicationType.RetroactiveForNonCompliance.GetKeyValue());
        }

        /// <summary>
        /// Opens the work history detail for the selected row using its work order, schedule task,
        /// component and job ids, with this view as parent. Without a row it does nothing.
        /// </summary>
        private void RejectRWD()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, _selectedVessel, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId, null, SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId, SelectedWorkOrder.WorkBasketJobDetail.ComponentId, SelectedWorkOrder.WorkBasketJobDetail.JobId, true, ID, false, false);
            }
        }

        #endregion Commands
    }
}
