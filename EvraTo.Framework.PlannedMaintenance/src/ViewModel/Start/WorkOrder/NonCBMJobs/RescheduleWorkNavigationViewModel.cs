/*
 * Backs the screen that lists reschedule and report-performance requests for one work order and
 * lets the user edit, cancel or acknowledge the selected one. RefreshAsync reads the navigation
 * parameters, loads the work order header to decide whether it is a period-range or hours-range
 * work order, and then loads the matching request log into LogsList. The SelectedLog setter drives
 * command availability, and each command picks its target from the selected row: the
 * change-management screen for MOC requests, a popup when the row has no PstId, or a rules lookup
 * before opening the full reschedule or report-performance page. The header flag
 * _isReportPerformanceRangeWO is shared state: it chooses the log source, the acknowledge rules,
 * the confirmation text, the target page and the title.
 */
#region USING_DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

#endregion USING_DIRECTIVES

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Represents the view model for the reschedule work order view
    /// </summary>
    public class RescheduleWorkNavigationViewModel : BaseNavigationViewModel
    {
        #region FIELDS

        /// <summary>
        /// Taken from the "WorkOrderId" parameter; when blank, and no history id is set, no header
        /// or log request is made.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Taken from the "WorkOrderHistoryId" parameter; when set, GetLogs loads history by this
        /// id in preference to the work order id.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// Passed to the log queries as the flag asking for active requests only; Convert.ToBoolean
        /// turns a missing or null value into false.
        /// </summary>
        private bool _getActiveLogs = false;
        /// <summary>
        /// Written from the last rules response in NavigateRescheduleAsync.
        /// </summary>
        private int? _percentValue = null;
        /// <summary>
        /// Written together with _percentValue from the same rules response.
        /// </summary>
        private int? _monthValue = null;
        private SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> _logsList;
        private bool _isHoursJob;
        private bool _showApproversColumns = true;
        private RescheduleWorkOrderDetailViewModel _selectedLog;
        /// <summary>
        /// Set only by GetWorkOrderHeaderDetails, so it is false until the header has loaded; it
        /// must be set before GetLogs runs, because GetLogs uses it to choose the service.
        /// </summary>
        private bool _isReportPerformanceRangeWO = false;

        #endregion FIELDS

        #region PROPERTIES

        /// <summary>
        /// Exposed for binding through Set, which raises a change notification only when the value
        /// differs.
        /// </summary>
        public bool ShowApproversColumns
        {
            get
            {
                return _showApproversColumns;
            }

            set
            {
                Set(() => ShowApproversColumns, ref _showApproversColumns, value);
            }
        }

        /// <summary>
        /// Gets or sets the logs list
        /// </summary>
        public SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> LogsList
        {
            get
            {
                return _logsList;
            }

            set
            {
                Set(() => LogsList, ref _logsList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a hour based job is being rescheduled
        /// </summary>
        public bool IsHoursJob
        {
            get
            {
                return _isHoursJob;
            }

            set
            {
                Set(() => IsHoursJob, ref _isHoursJob, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected log
        /// </summary>
        public RescheduleWorkOrderDetailViewModel SelectedLog
        {
            get
            {
                return _selectedLog;
            }

            set
            {
                // Set returns true only when the value actually changed, so the three commands are
                // re-evaluated only on a real selection change.
                if (Set(() => SelectedLog, ref _selectedLog, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets a value indication whether the work order is report performance range work order
        /// </summary>
        public bool IsReportPerformanceRangeWO
        {
            // Read-only, so GetWorkOrderHeaderDetails raises the change notification itself after
            // writing the backing field.
            get
            {
                return _isReportPerformanceRangeWO;
            }
        }

        #endregion PROPERTIES

        #region COMMANDS

        private RelayCommand _editCommand;

        public RelayCommand EditCommand
        {
            get
            {
                // Created on first access and reused; Cleanup clears the field, so the next access
                // creates a new command.
                return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        private RelayCommand _cancelRequestCommand;

        public RelayCommand CancelRequestCommand
        {
            get
            {
                // Created on first access; enabled by CanCancelRequest, which depends on
                // SelectedLog.
                return _cancelRequestCommand ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequest));
            }
        }

        private RelayCommand _acknowledgeCommand;

        public RelayCommand AcknowledgeCommand
        {
            get
            {
                // Created on first access; enabled by CanAcknowledge, which depends on SelectedLog
                // and on the report-performance flag.
                return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
            }
        }

        #endregion COMMANDS

        #region CONSTRUCTOR

        /// <summary>
        /// Starts with the title "Reschedule"; RefreshAsync may later change it to "Report
        /// Performance".
        /// </summary>
        public RescheduleWorkNavigationViewModel() : base("Reschedule", "Reschedule", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // In design mode two sample rows are added so the view shows data in the designer; at
            // run time LogsList stays null until GetLogs runs.
            if (IsInDesignMode)
            {
                LogsList = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new List<RescheduleWorkOrderDetailViewModel>()
                {
                    new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail()
                    {
                        NewDueDate = DateTime.Now,
                        RequestedDueDate = DateTime.Now,
                        OriginalDueDate = DateTime.Now,
                        WorkOrderReasonDescription = "Initial Inspection",
                        RescheduleStatusShortCode = "WO"
                    }, Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail()
                    {
                        NewDueDate = DateTime.Now,
                        RequestedDueDate = DateTime.Now,
                        OriginalDueDate = DateTime.Now,
                        WorkOrderReasonDescription = "Damage Repair",
                        RescheduleStatusShortCode = "WO"
                    }, Framework.Common.Services.Default.NavigationContext.DesignContext()),
                });
            }
        }
        #endregion CONSTRUCTOR

        #region OVERRIDE METHODS

        /// <summary>
        /// Refresh the view async
        /// </summary>
        /// <param name="parameter">The parameters</param>
        /// <returns></returns>
        public async override Task RefreshAsync(object parameter)
        {
            // The order matters: the ids come first, the header call sets the report-performance
            // flag, and only then does GetLogs use that flag to pick the log source.
            ExtractParameters(parameter);
            await GetWorkOrderHeaderDetails();
            await GetLogs();
            // The title follows the flag from the header, for example "Report Performance" for a
            // period-range or hours-range work order.
            Title = _isReportPerformanceRangeWO ? "Report Performance" : "Reschedule";
        }

        /// <summary>
        /// Raises the command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading each command property creates the command if needed, so all three get a
            // can-execute notification before the base class runs its own.
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (CancelRequestCommand != null)
            {
                CancelRequestCommand.RaiseCanExecuteChanged();
            }

            if (AcknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion OVERRIDE METHODS

        #region PRIVATE HELPERS

        /// <summary>
        /// Extracts parameters
        /// </summary>
        /// <param name="parameter">The parameter</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, and the fields keep their values from the
            // previous refresh.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameterDict = parameter as Dictionary<string, object>;

                if (parameterDict != null)
                {
                    // The dictionary indexer throws KeyNotFoundException for a missing key, so all
                    // four keys must be present; the "as" cast gives null for a non-string value.
                    _workOrderId = parameterDict["WorkOrderId"] as string;
                    _workOrderHistoryId = parameterDict["WorkOrderHistoryId"] as string;
                    _getActiveLogs = Convert.ToBoolean(parameterDict["GetActiveLogs"]);
                    // Goes through the property setter so the view is notified of the hours-job
                    // state.
                    IsHoursJob = Convert.ToBoolean(parameterDict["IsRunningHoursKey"]);
                }
            }
        }

        /// <summary>
        /// Gets the work order details for the request
        /// </summary>
        private async Task GetWorkOrderHeaderDetails()
        {
            // The previous token is released before a new one is taken, and the busy counter is
            // raised here and always lowered in the finally block.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            WorkOrderHeaderDetail headerDetails = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    // The header is fetched only for a non-blank id; otherwise headerDetails stays
                    // null and the flag below becomes false.
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, token);
                }
            }

            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }

            if (headerDetails != null)
            {
                // True only when the schedule interval type is PERIOD_RANGE or HOURS_RANGE; every
                // other type, including a null id, gives false.
                _isReportPerformanceRangeWO = (headerDetails.ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.PERIOD_RANGE)) || (headerDetails.ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.HOURS_RANGE));
            }

            else
            {
                // A blank id, a cancelled call or a null response all reset the flag, so a stale
                // value from an earlier refresh is not kept.
                _isReportPerformanceRangeWO = false;
            }

            RaisePropertyChanged(() => IsReportPerformanceRangeWO);
        }

        /// <summary>
        /// Gets the queued deferral logs for the work order
        /// </summary>
        private async Task GetLogs()
        {
            // Takes its own token after releasing the one used by the header call, so the two
            // loads in RefreshAsync do not share a token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            AddIsBusy();

            // Starts as an empty list, so a cancelled call or blank ids end with an empty grid
            // rather than a null one.
            List<RescheduleWorkOrderDetail> _logs = new List<RescheduleWorkOrderDetail>();

            try
            {
                // Four sources are chosen from two tests: the report-performance flag picks the
                // service pair, and within each pair a history id takes precedence over the work
                // order id.
                if (_isReportPerformanceRangeWO)
                {
                    if (!String.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        // Report-performance history looked up by the history id alone.
                        _logs = await VMService.DataService.VesselPMSService.GetReportPerformanceHistoryByPwhId(_workOrderHistoryId, cancelToken);
                    }

                    else if (!String.IsNullOrWhiteSpace(_workOrderId))
                    {
                        // Report-performance log for the work order, limited to active entries
                        // when _getActiveLogs is true.
                        _logs = await VMService.DataService.VesselPMSService.GetWorkOrderReportPerformanceLog(_workOrderId, _getActiveLogs, cancelToken);
                    }
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        // Reschedule history looked up by the history id alone.
                        _logs = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleHistoryByPwhId(_workOrderHistoryId, cancelToken);
                    }

                    else if (!String.IsNullOrWhiteSpace(_workOrderId))
                    {
                        // The reschedule log call takes a request object, whereas the
                        // report-performance call above takes the values directly.
                        GetWorkOrderRescheduleLogRequest request = new GetWorkOrderRescheduleLogRequest()
                        {
                            WorkOrderId = _workOrderId,
                            GetActive = _getActiveLogs
                        };
                        _logs = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleLog(request, cancelToken);
                    }
                }
            }

            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }

            // A null result from the service still yields an empty collection, so bindings always
            // see a non-null LogsList after a load.
            if (_logs != null)
            {
                // Each detail is wrapped in a row view model that shares this screen's
                // NavigationContext; assigning a new collection replaces the old one without
                // cleaning it up.
                LogsList = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext, _logs.Select(x => new RescheduleWorkOrderDetailViewModel(x, NavigationContext)));
            }

            else
            {
                LogsList = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Determine whether the deferral status can be updated
        /// </summary>
        private bool CanAcknowledge()
        {
            // Both branches need the permission from the module's security key, a selected row
            // with a status, and a status of waiting for office or vessel approval; they differ
            // only in the request type they accept.
            if (_isReportPerformanceRangeWO)
            {
                // For a report-performance work order only REPORT_PERFORMANCE requests can be
                // acknowledged.
                return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "743BA9CF-01FB-4342-9CC7-0106A3162D3E").Permission && SelectedLog != null &&
                    !String.IsNullOrWhiteSpace(SelectedLog.RescheduleStatusId) && SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.REPORT_PERFORMANCE) &&
                    (SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WAITING_FOR_OFFICE_APPROVAL) ||
                    SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WAITING_FOR_VESSEL_APPROVAL));
            }
            else
            {
                // For other work orders a blank request type counts as a plain reschedule, so both
                // blank and RESCHEDULE pass.
                return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "743BA9CF-01FB-4342-9CC7-0106A3162D3E").Permission && SelectedLog != null &&
                !String.IsNullOrWhiteSpace(SelectedLog.RescheduleStatusId) && (String.IsNullOrWhiteSpace(SelectedLog.RescheduleRequestTypeId) || SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.RESCHEDULE)) &&
                (SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WAITING_FOR_OFFICE_APPROVAL) ||
                SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WAITING_FOR_VESSEL_APPROVAL));
            }
        }

        /// <summary>
        /// Updates the status of the reschedule request
        /// </summary>
        private void Acknowledge()
        {
            if (SelectedLog != null)
            {
                // MOC requests with a PorId go to the change-management screen instead of the
                // reschedule flow.
                if (SelectedLog != null && SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !String.IsNullOrWhiteSpace(SelectedLog.PorId))
                {
                    NavigateToMOC();
                }
                else if(String.IsNullOrWhiteSpace(SelectedLog.PstId))
                {
                    // Rows without a PstId open the approval popup; passing true sets both
                    // IsAcknowledged and IsViewMode in the parameters.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateApproveRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedLog, true));
                }
                else
                {
                    // Rows with a PstId first load the reschedule rules, then open the full page
                    // in acknowledge mode.
                    NavigateRescheduleAsync(true);
                }
            }

        }

        /// <summary>
        /// Determines whether the reschedule request can be cancelled
        /// </summary>
        private bool CanCancelRequest()
        {
            // Cancelling is allowed only for saved or rejected requests, with the cancel
            // permission key; this is the opposite status set from CanEdit, except that CanEdit
            // also allows MOC rows.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "E7850F3D-89B7-4EE6-89E5-DA0C129C5CAF").Permission && SelectedLog != null &&
                !String.IsNullOrWhiteSpace(SelectedLog.RescheduleStatusId) && (SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.REQUEST_SAVED) ||
                SelectedLog.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.REQUEST_REJECTED));
        }

        /// <summary>
        /// Cancels the reschedule request
        /// </summary>
        private void CancelRequest()
        {
            // MOC requests with a PorId are handled on the change-management screen, so no
            // confirmation is shown for them.
            if (SelectedLog != null && SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !String.IsNullOrWhiteSpace(SelectedLog.PorId))
            {
                NavigateToMOC();
            }
            else
            {
                // The confirmation text follows the work order kind loaded in the header.
                string confirmationMessage = _isReportPerformanceRangeWO ? "Are you sure you want to cancel the Report Performance Request?" : "Are you sure you want to cancel the Reschedule Request?";

                VMService.DialogService.Confirm(confirmationMessage, (obj) =>
                {
                    // The dialog result is cast to bool, so only a true result starts the
                    // cancellation; null or false leaves the request untouched.
                    if (obj != null && (bool)obj)
                    {
                        CancelRescheduleRequestAsync();
                    }
                });
            }
        }

        private async Task CancelRescheduleRequestAsync()
        {
            if (SelectedLog != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                UpdateResponse<RescheduleWorkOrderDetail> response = null;

                try
                {
                    // The request is built from the selected row as it is when the call starts;
                    // the row's PjiId is sent as the interval type id and Interval as the interval
                    // value.
                    var request = new RescheduleRequest()
                    {
                        VesselId = SelectedLog.VesselId,
                        IntervalTypeId = SelectedLog.PjiId,
                        PorRequestId = SelectedLog.PorRequestId,
                        IntervalValue = SelectedLog.Interval,
                        PorId = SelectedLog.PorId,
                        RescheduleStatus = SelectedLog.RescheduleStatusId,
                        WorkOrderId = SelectedLog.PwoId
                    };
                    response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
                }

                catch (OperationCanceledException) { }
                RemoveIsBusy();

                // A cancelled call leaves response null, so it shows the failure message just like
                // an unsuccessful response.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Reschedule request cancelled successfully.");
                    // On success the log is reloaded so the cancelled row shows its new status;
                    // this replaces LogsList and SelectedLog no longer points into it.
                    await GetLogs();
                }

                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Reschedule request cancellation failed.");
                }
            }
        }

        /// <summary>
        /// Determines whether the deferral can be edited
        /// </summary>
        private bool CanEdit()
        {
            // Editing needs the edit permission key and a status; it is allowed for any status
            // other than saved or rejected, and for MOC requests whatever their status.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15C29F7E-64ED-4DA8-8295-76466B9D5F33").Permission && SelectedLog != null &&
                !String.IsNullOrWhiteSpace(SelectedLog.RescheduleStatusId) && ((SelectedLog.RescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.REQUEST_SAVED) &&
                SelectedLog.RescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.REQUEST_REJECTED)) || SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC));
        }

        /// <summary>
        /// Navigates to the reschedule page for editing
        /// </summary>
        private void Edit()
        {
            if (SelectedLog != null)
            {
                // MOC rows with a PorId go to change management; an MOC row without a PorId falls
                // through to the reschedule flow.
                if (SelectedLog.RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !String.IsNullOrWhiteSpace(SelectedLog.PorId))
                {
                    NavigateToMOC();
                }
                else
                {
                    // The choice rests only on whether PstId is blank: blank opens the popup
                    // directly, otherwise the rules are loaded first.
                    bool isWeeklyBasedJob = String.IsNullOrWhiteSpace(SelectedLog.PstId);
                    if (isWeeklyBasedJob)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrderPopup(NavigationContext, GetRescheduleParameters(SelectedLog));
                    }
                    else
                    {
                        // Opens the full reschedule page in edit mode, since isAcknowledge keeps
                        // its default of false.
                        NavigateRescheduleAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Navigates to the management of change page
        /// </summary>
        private async Task NavigateToMOC()
        {
            // The id can be null when the row has no PorId or the lookup is cancelled, and it is
            // passed on as it is.
            var modId = await GetRescheduleRequestLinkedMocIdAsync();
            INavigationContext navigationContext = (NavigationContext != null && NavigationContext.ParentNavigationContext != null) ?
                                                    NavigationContext.ParentNavigationContext : NavigationContext;
            // Opens change management for the row's vessel, with IsVesselClickedKey set to true
            // and the linked id under "ModId".
            Dictionary<string, object> paramters = new Dictionary<string, object>();
            paramters.Add("VesselName", SelectedLog.VesselName);
            paramters.Add("VesselId", SelectedLog.VesselId);
            paramters.Add("IsVesselClickedKey", true);
            paramters.Add("ModId", modId);
            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(paramters);
        }

        /// <summary>
        /// Navigates to the reschedule page asynchronously
        /// </summary>
        private async Task NavigateRescheduleAsync(bool isAcknowledge = false)
        {
            // A null selection or a cancelled lookup returns null, and then nothing is shown at
            // all.
            var result = await GetRescheduleWorkOrderRules(SelectedLog);

            if (result != null)
            {
                _percentValue = result.PercentValue;
                _monthValue = result.MonthsValue;
                var frequencyId = SelectedLog.FrequencyTypeId;
                //  If reschedule period exceeds, then display SPI/Month form for editing
                bool canRescheduleWO = IsCalenderBasedWO(frequencyId) && result.PercentValue > 0 || IsCounterBasedWO(frequencyId) && (result.PercentValue > 0 || result.MonthsValue > 0);
                if (canRescheduleWO)
                {
                    // The same parameters go to either page, with the percentage and month values
                    // added; the page depends on the header flag.
                    if (_isReportPerformanceRangeWO)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters(SelectedLog, Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue), isAcknowledge));
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedLog, Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue), isAcknowledge));
                    }
                }
                else
                {
                    // Alert messages
                    if (SelectedLog.IsCritical)
                    {
                        VMService.DialogService.Alert("You can reschedule only non critical work order.");
                    }
                    else if (IsCalenderBasedWO(frequencyId) && result.ToValue.HasValue)
                    {
                        // The limit shown is ToValue plus one, so a ToValue of 2 reads as "less
                        // than 3 months".
                        VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose calendar interval is less than {0} months.", result.ToValue.Value + 1));
                    }
                    else if (IsCounterBasedWO(frequencyId) && result.ToValue.HasValue)
                    {
                        // Built from the job name and the unit, for example a ToValue of 499 for a
                        // running-hours job reads as "whose Running Hours interval is less than
                        // 500" followed by the hours unit, assuming the unit text "running hours".
                        VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose {0} interval is less than {1} {2}.", GetCounterBasedJobName(frequencyId), result.ToValue.Value + 1, GetCounterBasedIntervalName(frequencyId)));
                    }
                    else
                    {
                        // Reached for a non-critical row with no ToValue, or with a frequency type
                        // that is neither calendar nor counter based.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot reschedule work order.");
                    }
                }
            }
        }



        #region RESCHEDULE

        /// <summary>
        /// Gets the name of the counter based job
        /// </summary>
        /// <param name="frequencyId">The frequency type id</param>
        private string GetCounterBasedJobName(string frequencyId)
        {
            // Returns the unit text in title case for use in the alert sentence; any other
            // frequency type gives an empty string.
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RevolutionsUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RunningHoursUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.EventsUnit);
            }

            else return string.Empty;
        }

        /// <summary>
        /// Gets the name of the counter based interval 
        /// </summary>
        /// <param name="frequencyId">The frequency type id</param>
        private string GetCounterBasedIntervalName(string frequencyId)
        {
            // Returns the plain unit used after the number in the alert; running hours use
            // HoursUnit here, not RunningHoursUnit as the job name does.
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                return Constant.RevolutionsUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return Constant.HoursUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                return Constant.EventsUnit;
            }

            else return string.Empty;
        }

        /// <summary>
        /// Determines whether it is a calendar based wo
        /// </summary>
        /// <param name="frequencyId">The frequency type id</param>
        private bool IsCalenderBasedWO(string frequencyId)
        {
            // Weekly counts as calendar based here; the rules request separately turns weekly
            // values into months.
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.MONTHLY) || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.WEEKLY);
        }


        /// <summary>
        /// Determines whether it is a counter based wo
        /// </summary>
        /// <param name="frequencyId">The frequency type id</param>
        private bool IsCounterBasedWO(string frequencyId)
        {
            // Only these three interval types count as counter based; monthly, weekly and any
            // other type return false.
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) ||
                   frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) ||
                   frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events);
        }

        /// <summary>
        /// The token is created rather than fetched after the previous one is released, and a
        /// cancelled call returns null instead of throwing.
        /// </summary>
        private async Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules(RescheduleWorkOrderDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null)
            {
                return null;
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            PMSRescheduleRulesResponse result = null;
            // Weekly intervals are always sent as months to the rules service, because this call
            // passes true.
            var request = GetRescheduleRulesRequest(selectedWorkOrder, true);

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWorkOrderRules(request, token);
            }

            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(RescheduleWorkOrderDetailViewModel selectedWorkOrder, bool convertWeeksToMonth)
        {
            if (selectedWorkOrder == null)
            {
                return null;
            }

            // Starts from the row's own interval type and value and replaces them only for weekly
            // rows when conversion is requested.
            var intervalTypeId = selectedWorkOrder.FrequencyTypeId;
            int? intervalValue = selectedWorkOrder.FrequencyValue;

            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                intervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.MONTHLY);
                // For example a 10-week interval is sent as monthly with a value of 2.
                intervalValue = ConvertWeeksToMonths(selectedWorkOrder.FrequencyValue);
            }

            return new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId,
                IntervalValue = intervalValue,
                IsCritical = selectedWorkOrder.IsCritical,
                VesselId = selectedWorkOrder.VesselId,
                RescheduleCount = selectedWorkOrder.RescheduleCount != null ? selectedWorkOrder.RescheduleCount.GetValueOrDefault() : 0,
            };
        }

        private bool IsWeeklyBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.WEEKLY);
        }

        /// <summary>
        /// Integer division truncates, so 3 weeks becomes 0 months and 10 weeks becomes 2; a null
        /// input stays null.
        /// </summary>
        private int? ConvertWeeksToMonths(int? weeks)
        {
            return weeks / 4;
        }

        private Dictionary<string, object> GetRescheduleParameters(RescheduleWorkOrderDetailViewModel selectedWorkOrder, bool isAcknowledged = false)
        {

            // Returns null for a null row; ParentId is this view model's ID, and IsViewMode always
            // equals isAcknowledged, so acknowledging opens the target read-only.
            return selectedWorkOrder != null ?
                new Dictionary<string, object>()
                {
                    {"WorkOrderId", selectedWorkOrder.PwoId},
                    {"DueDate", selectedWorkOrder.RequestedDueDate},
                    {"ParentId", ID},
                    {"ScheduleTaskId", selectedWorkOrder.PstId},
                    {"PorId", selectedWorkOrder.PorId },
                    {"VesselId", selectedWorkOrder.VesselId },
                    { "ComponentId", selectedWorkOrder.ComponentId },
                    { "SystemAreaKey", selectedWorkOrder.SystemAreaId },
                    { "RescheduleStatus", selectedWorkOrder.RescheduleStatusId},
                    { "FrequencyTypeId", selectedWorkOrder.FrequencyTypeId },
                    { "FrequencyValue", selectedWorkOrder.FrequencyValue},
                    { "IsAcknowledged", isAcknowledged},
                    { "IsViewMode", isAcknowledged}
                } : null;
        }

        /// <summary>
        /// Unlike the first overload, this one has no null check, so the caller must pass a
        /// non-null row; it adds the percentage and month limits from the rules and the row's
        /// FromFrequencyValue.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(RescheduleWorkOrderDetailViewModel selectedWorkOrder, int percentageValue, int monthValue, bool isAcknowledged = false)
        {
            return new Dictionary<string, object>()
                {
                    {"WorkOrderId", selectedWorkOrder.PwoId},
                    {"DueDate", selectedWorkOrder.RequestedDueDate},
                    {"ParentId", ID},
                    {"ScheduleTaskId", selectedWorkOrder.PstId},
                    {"PorId", selectedWorkOrder.PorId },
                    {"VesselId", selectedWorkOrder.VesselId },
                    { "ComponentId", selectedWorkOrder.ComponentId },
                    { "SystemAreaKey", selectedWorkOrder.SystemAreaId },
                    { "RescheduleStatus", selectedWorkOrder.RescheduleStatusId},
                    { "FrequencyTypeId", selectedWorkOrder.FrequencyTypeId },
                    { "FrequencyValue", selectedWorkOrder.FrequencyValue},
                    { "IsAcknowledged", isAcknowledged},
                    { "IsViewMode", isAcknowledged},
                    { "PercentageValue", percentageValue},
                    { "MonthValue", monthValue},
                    { "FromFrequencyValue", selectedWorkOrder.FromFrequencyValue}
                };
        }

        #endregion RESCHEDULE

        /// <summary>
        /// Gets the linked modId for the selected reschedule request
        /// </summary>
        /// <returns>The controller response of string type</returns>
        private async Task<string> GetRescheduleRequestLinkedMocIdAsync()
        {
            // Takes the current token as it is, without releasing it or creating a new one.
            CancellationToken token = GetCurrentCancellationToken();
            string result = null;
            try
            {
                // The lookup runs only when a row is selected and it has a PorId; otherwise null
                // is returned.
                if (SelectedLog != null && !string.IsNullOrWhiteSpace(SelectedLog.PorId))
                {
                    result = await VMService.DataService.VesselPMSService.GetRescheduleRequestLinkedMocId(SelectedLog.PorId, token);
                }
            }

            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        #endregion PRIVATE HELPERS

        /// <summary>
        /// Cleans up any resources being used
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned before the reference is dropped, and the command fields
            // are cleared so the properties create new commands if they are used again.
            if (LogsList != null)
            {
                LogsList.Cleanup();
                LogsList = null;
            }

            _editCommand = null;
            _cancelRequestCommand = null;
            _acknowledgeCommand = null;

            base.Cleanup();
        }
    }


}
