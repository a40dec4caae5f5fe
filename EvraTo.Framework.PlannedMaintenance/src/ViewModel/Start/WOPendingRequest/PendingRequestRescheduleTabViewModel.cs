/*
 * Loads one vessel's work-order reschedule and report-performance requests and shows them in a
 * list filtered by status, with commands to edit, view, cancel or acknowledge the selected
 * request. GetJobListing fetches every request into _jobRequest and then turns on the
 * vessel-submission filter. IsVesselSubmission, IsOfficeApproval and Ishistory decide which
 * statuses SetJobDescriptionList shows; those flags and IsRequested rebuild the list whenever they
 * change. Choosing a job clears the cached reschedule rules, fetches new ones and refreshes every
 * command's CanExecute. Each command either opens the management-of-change module for MOC requests
 * with a PorId, or opens a reschedule screen whose parameters come from the selected job and the
 * view/acknowledge flags set just before navigating.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest
{
    public class PendingRequestRescheduleTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Vessel whose requests are loaded. When it is null or blank, GetJobListing makes no
        /// service call and the list ends up empty.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Raw request rows from the last load. GetJobListing sets this to null before each call,
        /// so a cancelled call leaves no old rows behind.
        /// </summary>
        private List<WorkOrderResceduleDetail> _jobRequest;
        /// <summary>
        /// Set by Acknowledge, Edit and ViewRequest just before navigating, and copied into the
        /// parameter dictionaries as IsViewMode. Acknowledge sets it true, Edit false, ViewRequest
        /// true.
        /// </summary>
        private bool _isViewMode = false;
        /// <summary>
        /// Copied into the parameter dictionaries as IsAcknowledged. Only Acknowledge sets it true;
        /// Edit and ViewRequest reset it to false.
        /// </summary>
        private bool _isAcknowledged = false;
        /// <summary>
        /// Taken from _result in NavigateRescheduleAsync and passed on to the range and reschedule
        /// screens. A null value reaches those screens as 0 through Convert.ToInt32.
        /// </summary>
        private int? _percentValue;
        private int? _monthValue;
        /// <summary>
        /// Rules for the job that is currently selected. It is reset to null on every selection
        /// change and filled when the rules call returns. While it is null, NavigateRescheduleAsync
        /// does nothing, for example before the call finishes or after it was cancelled.
        /// </summary>
        private PMSRescheduleRulesResponse _result;
        private bool _isRequested = false;
        /// <summary>
        /// Changing this rebuilds the list, even though SetJobDescriptionList does not read it when
        /// it chooses rows.
        /// </summary>
        public bool IsRequested
        {
            get { return _isRequested; }
            set
            {
                if (Set(() => IsRequested, ref _isRequested, value))
                {
                    SetJobDescriptionList();
                }
            }
        }

        /// <summary>
        /// SetJobDescriptionList replaces this collection with a new instance instead of refilling
        /// the old one.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel> _jobDescriptionList = null;
        public SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel> JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }

        private WorkOrderResceduleDetailViewModel _selectedJob = null;

        /// <summary>
        /// The setter starts the rules fetch only when the value really changes, because Set
        /// returns false when the same job is set again.
        /// </summary>
        public WorkOrderResceduleDetailViewModel SelectedJob
        {
            get => _selectedJob;
            set
            {
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }

        private bool _isHistory = false;

        /// <summary>
        /// Shows approved-by-office and acknowledged requests. It is checked only after the
        /// vessel-submission and office-approval filters found no rows.
        /// </summary>
        public bool Ishistory
        {
            get { return _isHistory; }
            set
            {
                if (Set(() => Ishistory, ref _isHistory, value))
                {
                    SetJobDescriptionList();
                }
            }
        }

        private bool _isVesselSubmission = false;
        /// <summary>
        /// Shows pending-approval and request-modified requests. It takes precedence over the other
        /// two filters, and GetJobListing always leaves it true.
        /// </summary>
        public bool IsVesselSubmission
        {
            get { return _isVesselSubmission; }
            set
            {
                if (Set(() => IsVesselSubmission, ref _isVesselSubmission, value))
                {
                    SetJobDescriptionList();
                }
            }
        }

        private bool _isOfficeApproval = false;

        /// <summary>
        /// Shows approved-by-vessel requests. It is used only when the vessel-submission filter is
        /// off or found no matching rows.
        /// </summary>
        public bool IsOfficeApproval
        {
            get { return _isOfficeApproval; }
            set
            {
                if (Set(() => IsOfficeApproval, ref _isOfficeApproval, value))
                {
                    SetJobDescriptionList();
                }
            }
        }


        private RelayCommand _editCommand;
        /// <summary>
        /// The command is created on first access. Cleanup clears the field, so a later access
        /// builds a new command.
        /// </summary>
        public RelayCommand EditCommand =>
            _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));

        private RelayCommand _cancelRequestCommand;
        public RelayCommand CancelRequestCommand =>
            _cancelRequestCommand ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequest));

        private RelayCommand _acknowledgeCommand;
        public RelayCommand AcknowledgeCommand =>
            _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));

        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand =>
            _viewCommand ?? (_viewCommand = new RelayCommand(ViewRequest, CanViewRequest));

        /// <summary>
        /// Registers for bool messages that use this tab's ID as the token, so only senders using
        /// that ID reach RefreshJobs. The first load starts without being awaited.
        /// </summary>
        public PendingRequestRescheduleTabViewModel(INavigationContext context, string vesselId) : base(context, "RESCHEDULE/REPORT PERFORMANCE WO", true)
        {
            Messenger.Default.Register<bool>(this, ID, RefreshJobs);
            _vesselId = vesselId;
            _ = GetJobListing();
        }

        /// <summary>
        /// Constructor for design time. It uses the design navigation context and loads no data.
        /// </summary>
        public PendingRequestRescheduleTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "RESCHEDULE/REPORT PERFORMANCE WO", true)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Reloads the requests every time the tab is selected, before the base selection handling
        /// runs.
        /// </summary>
        protected override void OnSelected()
        {
            _ = GetJobListing();
            base.OnSelected();

        }

        /// <summary>
        /// The bool payload is ignored; any message with this tab's token starts a full reload.
        /// </summary>
        private void RefreshJobs(bool obj)
        {
            _ = GetJobListing();
        }

        #region Acknowledge
        /// <summary>
        /// Requires the module permission, a selected job and a status of ApprovedByOffice or
        /// Acknowledged. These are the same statuses the history filter shows.
        /// </summary>
        private bool CanAcknowledge()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "743BA9CF-01FB-4342-9CC7-0106A3162D3E").Permission
                && SelectedJob != null
                && !string.IsNullOrWhiteSpace(SelectedJob.RescheduleStatusId)
                && (SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ApprovedByOffice)
                || SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Acknowledged));
        }

        /// <summary>
        /// The chained assignment sets both flags to true, so the opened screen gets IsViewMode and
        /// IsAcknowledged as true. MOC requests with a PorId go to the MOC module. A blank PstId
        /// opens the approve screen with the short parameter set. Any other job goes through the
        /// rules check in NavigateRescheduleAsync.
        /// </summary>
        private void Acknowledge()
        {
            _isAcknowledged = _isViewMode = true;

            if (SelectedJob != null)
            {
                if (SelectedJob.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    _ = NavigateToMOC();
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(SelectedJob.PstId))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateApproveRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedJob));
                    }
                    else
                    {
                        NavigateRescheduleAsync();
                    }
                }
            }
        }
        #endregion

        #region Cancel Request

        /// <summary>
        /// Allowed only for PendingApproval or RequestModified requests, the statuses the
        /// vessel-submission filter shows, and only when the module permission is granted.
        /// </summary>
        private bool CanCancelRequest()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "E7850F3D-89B7-4EE6-89E5-DA0C129C5CAF").Permission
                && SelectedJob != null
                && !string.IsNullOrWhiteSpace(SelectedJob.RescheduleStatusId)
                && (SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PendingApproval)
                || SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RequestModified));
        }

        /// <summary>
        /// The confirmation wording depends on IsReportPerformance. The cancellation starts only on
        /// an explicit true answer; a null or false answer does nothing.
        /// </summary>
        private void CancelRequest()
        {
            if (SelectedJob != null)
            {
                if (SelectedJob.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    _ = NavigateToMOC();
                }
                else
                {
                    string confirmationMessage = SelectedJob.IsReportPerformance ? "Are you sure you want to cancel the Report Performance Request?" : "Are you sure you want to cancel the Reschedule Request?";

                    VMService.DialogService.Confirm(confirmationMessage, (obj) =>
                    {
                        if (obj.HasValue && obj.Value)
                        {
                            _ = CancelRescheduleRequestAsync();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Releases the current cancellation token and creates a new one before calling the
        /// service. The request uses PorId for both PorRequestId and PorId, and sends
        /// IsReportPerformance as IsRangeWO.
        /// </summary>
        private async Task CancelRescheduleRequestAsync()
        {
            if (SelectedJob != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                UpdateResponse<RescheduleWorkOrderDetail> response = null;

                RescheduleRequest request = new RescheduleRequest
                {
                    VesselId = _vesselId,
                    IntervalTypeId = SelectedJob.PjiId,
                    PorRequestId = SelectedJob.PorId,
                    IntervalValue = SelectedJob.IntervalValue,
                    JobId = SelectedJob.PjbId,
                    PorId = SelectedJob.PorId,
                    RescheduleStatus = SelectedJob.RescheduleStatusId,
                    WorkOrderId = SelectedJob.PwoId,
                    IsRangeWO = SelectedJob.IsReportPerformance
                };

                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
                }
                catch (OperationCanceledException) { }

                RemoveIsBusy();

                // Only a non-null response whose OperationSuccess is true counts as success;
                // anything else shows the error alert.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request cancelled successfully.");
                    // The list is reloaded, and GetJobListing rebuilds it.
                    await GetJobListing();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Reschedule request cancellation failed.");
                }
            }
        }

        #endregion

        #region Edit

        /// <summary>
        /// Uses the same statuses as CanCancelRequest, so a request that can be edited can also be
        /// cancelled, provided its own permission is granted.
        /// </summary>
        private bool CanEdit()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15C29F7E-64ED-4DA8-8295-76466B9D5F33").Permission
                && SelectedJob != null
                && !string.IsNullOrWhiteSpace(SelectedJob.RescheduleStatusId)
                && (SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PendingApproval)
                || SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RequestModified));
        }

        /// <summary>
        /// Both flags are reset so the reschedule screen opens editable and not acknowledged,
        /// whatever an earlier command left in them.
        /// </summary>
        private void Edit()
        {
            if (SelectedJob != null)
            {
                if (SelectedJob.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    _ = NavigateToMOC();
                }
                else
                {
                    _isViewMode = false;
                    _isAcknowledged = false;
                    NavigateToReschedule();
                }
            }
        }

        #endregion

        #region MOC

        /// <summary>
        /// Waits for the linked MOC id before navigating. It still navigates when the id comes back
        /// null, whether because the call was cancelled or because there was no PorId, so ModId is
        /// then null.
        /// </summary>
        private async Task NavigateToMOC()
        {
            string modId = await GetRescheduleRequestLinkedMocIdAsync();
            var navigationContext = this.NavigationContext != null && this.NavigationContext.ParentNavigationContext != null ? this.NavigationContext.ParentNavigationContext : this.NavigationContext;

            Dictionary<string, object> paramters = new Dictionary<string, object>
            {
                { "VesselName", null },
                { "VesselId", _vesselId },
                { "IsVesselClickedKey", true },
                { "ModId", modId }
            };

            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(paramters);
        }

        /// <summary>
        /// Reuses the current cancellation token instead of replacing it, so it shares the token
        /// with whichever call last created one.
        /// </summary>
        private async Task<string> GetRescheduleRequestLinkedMocIdAsync()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            string result = null;
            try
            {
                if (SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    result = await VMService.DataService.VesselPMSService.GetRescheduleRequestLinkedMocId(SelectedJob.PorId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        #endregion

        /// <summary>
        /// True for a calendar interval of at least 1, or a calendar-weeks interval of at least 4.
        /// For example, 3 weeks gives false and 4 weeks gives true; a null frequency always gives
        /// false.
        /// </summary>
        private bool CheckCalendarBasedFrequency(string frequencyId, int? frequency)
        {
            return (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarBased) && frequency.HasValue && frequency >= 1) ||
                (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Calendarweeks) && frequency.HasValue && frequency >= 4);
        }

        /// <summary>
        /// Short parameter set, used on the paths where PstId is blank. It always sends
        /// IntervalValue as FrequencyValue, and returns null when no job is given.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkOrderResceduleDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder != null)
            {
                return new Dictionary<string, object>
                {
                    { "IsViewMode", _isViewMode },
                    { "WorkOrderId", selectedWorkOrder.PwoId },
                    { "DueDate", selectedWorkOrder.PreviousDueDate },
                    { "ParentId", ID },
                    { "ScheduleTaskId", selectedWorkOrder.PstId },
                    { "PorId", selectedWorkOrder.PorId },
                    { "VesselId", _vesselId },
                    { "JobId", selectedWorkOrder.PjbId },
                    { "ComponentId", selectedWorkOrder.PtrId },
                    { "SystemAreaKey", selectedWorkOrder.PgrId },
                    { "RescheduleStatus", selectedWorkOrder.RescheduleStatusId },
                    { "FrequencyTypeId", selectedWorkOrder.PjiId },
                    { "FrequencyValue", selectedWorkOrder.IntervalValue },
                    { "IsAcknowledged", _isAcknowledged }
                };
            }

            return null;
        }

        /// <summary>
        /// Full parameter set for the rules-based screens. For report performance, FrequencyValue
        /// is IntervalToValue while FromFrequencyValue stays IntervalValue; for an interval from 6
        /// to 9, FrequencyValue is 9 and FromFrequencyValue is 6. There is no null check, so
        /// callers pass a selected job.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkOrderResceduleDetailViewModel selectedWorkOrder, int percentageValue, int monthValue)
        {
            return new Dictionary<string, object>
                {
                    { "IsViewMode", _isViewMode },
                    { "WorkOrderId", selectedWorkOrder.PwoId },
                    { "JobIntervalTypeId", selectedWorkOrder.PjiId },
                    { "DueDate", selectedWorkOrder.PreviousDueDate },
                    { "ParentId", ID },
                    { "ScheduleTaskId", selectedWorkOrder.PstId },
                    { "PorId", selectedWorkOrder.PorId },
                    { "VesselId", _vesselId },
                    { "JobId", selectedWorkOrder.PjbId },
                    { "ComponentId", selectedWorkOrder.PtrId },
                    { "SystemAreaKey", selectedWorkOrder.PgrId },
                    { "RescheduleStatus", selectedWorkOrder.RescheduleStatusId },
                    { "FrequencyTypeId", selectedWorkOrder.PjiId },
                    { "FrequencyValue", selectedWorkOrder.IsReportPerformance ? selectedWorkOrder.IntervalToValue : selectedWorkOrder.IntervalValue },
                    { "IsAcknowledged", _isAcknowledged },
                    { "PercentageValue", percentageValue },
                    { "MonthValue", monthValue },
                    { "FromFrequencyValue", selectedWorkOrder.IntervalValue }
                };
        }

        /// <summary>
        /// Releases the previous cancellation token and creates a new one for this load. When the
        /// call is cancelled or the vessel id is blank, _jobRequest stays null and the rebuilt list
        /// is empty.
        /// </summary>
        private async Task GetJobListing()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _jobRequest = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _jobRequest = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleRequestList(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Forces the vessel submission filter on and rebuilds the list, whether or not the
            // flag was already set.
            if (IsVesselSubmission)
            {
                SetJobDescriptionList();
            }
            IsVesselSubmission = true;
        }

        /// <summary>
        /// Cleans up and clears the current items, then builds a new collection. Each filter branch
        /// also needs at least one matching row; otherwise the next flag is tried. For example, if
        /// vessel submission is on with no pending rows but office approval is on with
        /// approved-by-vessel rows, the office rows are shown.
        /// </summary>
        private void SetJobDescriptionList()
        {
            AddIsBusy();
            if (JobDescriptionList != null && JobDescriptionList.Any() == true)
            {
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
            }
            if (IsVesselSubmission && _jobRequest != null && _jobRequest.Any(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && (x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PendingApproval) || x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RequestModified))))
            {
                // Each matching row is wrapped in its own detail view model, created with the flag
                // set to false.
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext, _jobRequest.Where(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && (x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PendingApproval) || x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RequestModified))).Select(req =>
                {
                    return new WorkOrderResceduleDetailViewModel(req, NavigationContext, false);
                }));
            }
            else if (IsOfficeApproval && _jobRequest != null && _jobRequest.Any(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ApprovedByVessel)))
            {
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext, _jobRequest.Where(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ApprovedByVessel)).Select(req =>
                {
                    return new WorkOrderResceduleDetailViewModel(req, NavigationContext, false);
                }));
            }
            else if (Ishistory && _jobRequest != null && _jobRequest.Any(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && (x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ApprovedByOffice) || x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Acknowledged))))
            {
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext, _jobRequest.Where(x => !string.IsNullOrWhiteSpace(x.RescheduleStatusId) && (x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ApprovedByOffice) || x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Acknowledged))).Select(req =>
                {
                    return new WorkOrderResceduleDetailViewModel(req, NavigationContext, false);
                }));
            }
            else
            {
                // The fallback always assigns an empty collection, so JobDescriptionList is never
                // null after a rebuild.
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext);
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Starts the rules fetch without awaiting it, because property setters cannot await.
        /// </summary>
        private void OnSelectedJobChanged()
        {
            _ = SelectedJobChangedAsync();
        }

        /// <summary>
        /// Makes the bound buttons query CanExecute again. This runs after the rules fetch, or at
        /// once when the selection is cleared.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (AcknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }

            if (CancelRequestCommand != null)
            {
                CancelRequestCommand.RaiseCanExecuteChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (ViewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Unlike the other commands, viewing needs no permission key; any selected job with a
        /// status can be opened.
        /// </summary>
        private bool CanViewRequest()
        {
            return SelectedJob != null
            && !string.IsNullOrWhiteSpace(SelectedJob.RescheduleStatusId);
        }

        /// <summary>
        /// Opens the screen read-only and not acknowledged. MOC requests with a PorId still go to
        /// the MOC module.
        /// </summary>
        private void ViewRequest()
        {
            if (SelectedJob != null)
            {
                if (SelectedJob.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.MOC) && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    _ = NavigateToMOC();
                }
                else
                {
                    _isViewMode = true;
                    _isAcknowledged = false;
                    NavigateToReschedule();
                }
            }
        }



        /// <summary>
        /// A blank PstId opens the popup with the short parameter set and skips the rules check;
        /// any other job goes through NavigateRescheduleAsync.
        /// </summary>
        private void NavigateToReschedule()
        {
            var IsShipSureWO = string.IsNullOrWhiteSpace(SelectedJob.PstId);

            if (IsShipSureWO)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrderPopup(NavigationContext, GetRescheduleParameters(SelectedJob));
            }
            else
            {
                NavigateRescheduleAsync();
            }
        }

        /// <summary>
        /// Decides from the cached rules whether a job may be rescheduled. Because &amp;&amp; binds
        /// tighter than ||, a calendar job needs a percent above 0, and a counter job needs a
        /// percent or month above 0; a null value compares as false. Weekly jobs count as calendar
        /// here, since frequencyType is the raw PjiId. Does nothing when no rules were loaded.
        /// </summary>
        private void NavigateRescheduleAsync()
        {
            if (_result != null)
            {
                _percentValue = _result.PercentValue;
                _monthValue = _result.MonthsValue;
                var frequencyType = SelectedJob.PjiId;

                // When this test passes, report-performance jobs open the range screen and all
                // other jobs open the reschedule screen. Both receive the full parameter set.
                if (IsCalenderBasedWO(frequencyType) && _percentValue > 0 || IsCounterBasedWO(frequencyType) && (_percentValue > 0 || _monthValue > 0))
                {
                    if (SelectedJob.IsReportPerformance)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters(SelectedJob, Convert.ToInt32(_percentValue), Convert.ToInt32(_monthValue)));
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedJob, Convert.ToInt32(_percentValue), Convert.ToInt32(_monthValue)));
                    }
                }
                else if (SelectedJob.IsCritical)
                {
                    VMService.DialogService.Alert("You can reschedule only non critical work order.");
                }
                else if (IsCalenderBasedWO(frequencyType) && _result.ToValue.HasValue)
                {
                    // The shown limit is one more than ToValue. For example, a ToValue of 2 gives
                    // "less than 3 months".
                    VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose calendar interval is less than {0} months.", (_result.ToValue.Value + 1)));
                }
                else if (IsCounterBasedWO(frequencyType) && _result.ToValue.HasValue)
                {
                    // The job name is title-cased and the unit is not. For hours, the name comes
                    // from RunningHoursUnit and the unit from HoursUnit, so the two words differ.
                    VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose {0} interval is less than {1} {2}.", (GetCounterBasedJobName(frequencyType)), (_result.ToValue.Value + 1), (GetCounterBasedIntervalName(frequencyType))));
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot reschedule work order.");
                }
            }
        }

        /// <summary>
        /// Returns the title-cased unit name for a counter-based interval type, or an empty string
        /// for any other type.
        /// </summary>
        private string GetCounterBasedJobName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedRevolutions))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RevolutionsUnit);
            }
            else
            {
                if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedHours))
                {
                    return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RunningHoursUnit);
                }
                else
                {
                    if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedEvents))
                    {
                        return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.EventsUnit);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the plain unit for a counter-based interval type, or an empty string for any
        /// other type.
        /// </summary>
        private string GetCounterBasedIntervalName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedRevolutions))
            {
                return Constant.RevolutionsUnit;
            }
            else
            {
                if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedHours))
                {
                    return Constant.HoursUnit;
                }
                else
                {
                    if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedEvents))
                    {
                        return Constant.EventsUnit;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Counts both calendar-based and calendar-weeks intervals as calendar jobs.
        /// </summary>
        private bool IsCalenderBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarBased) || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Calendarweeks);
        }

        /// <summary>
        /// Counts the revolutions, hours and events counters as counter jobs; any other id gives
        /// false.
        /// </summary>
        private bool IsCounterBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedRevolutions) || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedHours) || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBasedEvents);
        }

        /// <summary>
        /// Clears _result first, so rules from the previous job cannot be used while the new fetch
        /// runs. Commands are refreshed only after the fetch returns.
        /// </summary>
        private async Task SelectedJobChangedAsync()
        {
            _result = null;

            if (_selectedJob == null)
            {
                RaiseCommandChanges();
                return;
            }

            _result = await GetRescheduleWorkOrderRules(_selectedJob);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Releases the previous cancellation token and creates a new one. It always asks for weeks
        /// to be converted to months. A cancelled call returns null, which leaves
        /// NavigateRescheduleAsync doing nothing.
        /// </summary>
        private async Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules(WorkOrderResceduleDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null)
            {
                return null;
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            PMSRescheduleRulesResponse result = null;
            PMSRescheduleRulesRequest request = GetRescheduleRulesRequest(selectedWorkOrder, true);

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWorkOrderRules(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Sends IntervalToValue for report performance and IntervalValue otherwise. Returns null
        /// when no job is given.
        /// </summary>
        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(WorkOrderResceduleDetailViewModel selectedWorkOrder, bool convertWeeksToMonth)
        {
            if (selectedWorkOrder == null)
                return null;

            var frequencyId = selectedWorkOrder.PjiId;
            int? frequencyValue = selectedWorkOrder.IsReportPerformance ? selectedWorkOrder.IntervalToValue : selectedWorkOrder.IntervalValue;

            // A weekly interval is sent as a calendar interval. For example, 10 weeks becomes 10 /
            // 4 = 2 months, because integer division truncates. A report-performance request has
            // its IntervalToValue converted the same way.
            if (convertWeeksToMonth && IsWeeklyBasedWO(frequencyId))
            {
                frequencyId = EnumsHelper.GetKeyValue(JobIntervalType.CalendarBased);
                frequencyValue = ConvertWeeksToMonths(frequencyValue);
            }

            PMSRescheduleRulesRequest request = new PMSRescheduleRulesRequest
            {
                IntervalTypeId = frequencyId,
                IntervalValue = frequencyValue,
                IsCritical = System.Convert.ToBoolean(selectedWorkOrder.IsCritical),
                VesselId = _vesselId,
                RescheduleCount = (selectedWorkOrder.RescheduleCount ?? 0)
            };

            return request;
        }

        /// <summary>
        /// True only for the calendar-weeks interval type.
        /// </summary>
        private bool IsWeeklyBasedWO(string frequencyId)
        {
            return (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Calendarweeks));
        }

        /// <summary>
        /// Integer division truncates, so 3 weeks becomes 0 and 10 becomes 2; null stays null.
        /// </summary>
        private int? ConvertWeeksToMonths(int? weeks)
        {
            int? month = weeks / 4;

            return month;
        }

        /// <summary>
        /// Cleans up the list and the selected job, clears the raw rows and drops the cached
        /// commands before the base cleanup. Later accesses to the command properties build new
        /// commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_jobDescriptionList != null)
            {
                _jobDescriptionList.Cleanup();
                _jobDescriptionList = null;
            }

            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            if (_jobRequest != null)
            {
                _jobRequest.Clear();
                _jobRequest = null;
            }
            _viewCommand = null;
            _editCommand = null;
            _cancelRequestCommand = null;
            _acknowledgeCommand = null;

            base.Cleanup();
        }
    }
}
