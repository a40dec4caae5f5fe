/*
 * Shows one vessel's work-order reschedule requests that are awaiting approval, and routes the
 * selected request to the right approval or rescheduling screen. GetJobListing fills
 * JobDescriptionList from the core API when the tab is built, when it is selected again, and
 * whenever a bool message arrives on this tab's ID token. Changing SelectedJob re-evaluates both
 * commands. Approve sends linked requests to management of change, requests without a schedule
 * task to the approve screen, and the rest through NavigateRescheduleAsync. That path fetches
 * reschedule rules and either navigates or shows an alert. The list load and the rules lookup both
 * use the base class's current cancellation token and busy indicator.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    /// <summary>
    /// Tab listing pending reschedule and report-performance requests; the vessel id and name given
    /// at construction are kept for every later data call and navigation.
    /// </summary>
    public class AwaitingApprovalRescheduleTabViewModel : TabItemViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel> _jobDescriptionList;
        private WorkOrderResceduleDetailViewModel _selectedJob;
        private RelayCommand _approveCommand;
        private RelayCommand _processReportedPerformanceRangeWOCommand;

        /// <summary>
        /// Replaced wholesale on each load rather than edited in place, so bindings see a new
        /// collection instance.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel> JobDescriptionList
        {
            get
            {
                return _jobDescriptionList;
            }
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }
        /// <summary>
        /// Only an actual change of value triggers the command refresh, because Set returns false
        /// when the value is unchanged.
        /// </summary>
        public WorkOrderResceduleDetailViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }
        /// <summary>
        /// Created lazily on first access; Cleanup nulls the field, so a later access builds a
        /// fresh command.
        /// </summary>
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));

        public RelayCommand ProcessReportedPerformanceRangeWOCommand => _processReportedPerformanceRangeWOCommand ?? (_processReportedPerformanceRangeWOCommand = new RelayCommand(NavigateProcessReportedPerformanceRangeWO, CanNavigateProcessReportedPerformanceRangeWO));

        /// <summary>
        /// Registers for bool messages keyed by this tab's ID before starting the first load, which
        /// runs without being awaited.
        /// </summary>
        public AwaitingApprovalRescheduleTabViewModel(INavigationContext context, string vesselId, string vesselName = null) : base(context, "RESCHEDULE/REPORT PERFORMANCE WO", true)
        {
            Messenger.Default.Register<bool>(this, ID, RefreshJobs);
            _vesselId = vesselId;
            _vesselName = vesselName;
            var task = GetJobListing();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses a design navigation context and
        /// loads nothing.
        /// </summary>
        public AwaitingApprovalRescheduleTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "RESCHEDULE/REPORT PERFORMANCE WO", true)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Reloads every time the tab is selected, so the list reflects approvals made on other
        /// screens.
        /// </summary>
        protected override void OnSelected()
        {
            var task = GetJobListing();
            base.OnSelected();
        }

        /// <summary>
        /// The bool payload is ignored; any message sent with this tab's ID token triggers a full
        /// reload.
        /// </summary>
        private void RefreshJobs(bool obj)
        {
            var task = GetJobListing();
        }

        /// <summary>
        /// Approve is enabled only for a pending, ordinary reschedule request and only with the
        /// matching security permission. It is mutually exclusive with the report-performance
        /// command, which requires IsReportPerformance to be true.
        /// </summary>
        private bool CanApprove()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "318A150B-BFE1-41C3-9D3E-4F479840E9B9").Permission && 
                SelectedJob != null &&
                !SelectedJob.IsReportPerformance &&
                SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending);
        }

        /// <summary>
        /// Three routes: a POR-type request with a PorId opens its linked management-of-change
        /// record; a request with no PstId opens the approve-reschedule screen; any other request
        /// goes through the rules check in NavigateRescheduleAsync. Both async routes are started
        /// without being awaited.
        /// </summary>
        private void Approve()
        {
            if (SelectedJob != null)
            {
                if (SelectedJob.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.POR) && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    var task = NavigateToMOC();
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(SelectedJob.PstId))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateApproveRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedJob));
                    }
                    else
                    {
                        var task = NavigateRescheduleAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the MOC id linked to the request's PorId, then opens the management-of-change
        /// module for this vessel with that id. If the lookup is cancelled, ModId is passed as
        /// null.
        /// </summary>
        private async Task NavigateToMOC()
        {
            // Navigate to Mgt of change
            string modId = await GetRescheduleRequestLinkedMocIdAsync();
            var context = NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext : NavigationContext;
            Dictionary<string, object> paramters = new Dictionary<string, object>();
            paramters.Add("VesselId", _vesselId);
            paramters.Add("VesselName", _vesselName);
            paramters.Add("IsVesselClickedKey", true);
            paramters.Add("ModId", modId);
            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(paramters);
        }

        /// <summary>
        /// Returns null when no job is selected, when PorId is blank, or when the call is
        /// cancelled. It reads the current token and does not create one of its own.
        /// </summary>
        private async Task<string> GetRescheduleRequestLinkedMocIdAsync()
        {
            var token = GetCurrentCancellationToken();
            string modId = null;
            try
            {
                if (SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.PorId))
                {
                    modId = await VMService.DataService.VesselPMSService.GetRescheduleRequestLinkedMocId(SelectedJob.PorId, token);                  
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return modId;
        }

        /// <summary>
        /// Both IsViewMode and IsAcknowledged take the isAcknowledged flag, which defaults to
        /// false. ParentId carries this tab's ID, the same token the refresh message uses. A null
        /// work order yields a null dictionary.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkOrderResceduleDetailViewModel selectedWorkOrder, bool isAcknowledged = false)
        {
            if (selectedWorkOrder != null)
            {
                return new Dictionary<string, object>()
                {
                    { "IsViewMode",        isAcknowledged},
                    { "WorkOrderId",      selectedWorkOrder.PwoId },
                    { "DueDate",          selectedWorkOrder.PreviousDueDate },
                    { "ParentId",         ID },
                    { "ScheduleTaskId",   selectedWorkOrder.PstId},
                    { "VesselId",         _vesselId},
                    { "JobId",            selectedWorkOrder.PjbId},
                    { "ComponentId",      selectedWorkOrder.PtrId},
                    { "SystemAreaKey",    selectedWorkOrder.PgrId},
                    { "RescheduleStatus", selectedWorkOrder.RescheduleStatusId},
                    { "FrequencyTypeId",  selectedWorkOrder.PjiId},
                    { "FrequencyValue",   selectedWorkOrder.IntervalValue},
                    { "IsAcknowledged",   isAcknowledged}
                };
            }
            return null;
        }

        /// <summary>
        /// Overload used after a rules check, carrying the allowed percentage and month values.
        /// Unlike the first overload, it has no null guard, so callers must pass a non-null work
        /// order.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkOrderResceduleDetailViewModel selectedWorkOrder, int percentageValue, int monthValue)
        {
            // For report-performance requests, FrequencyValue is the target interval
            // (IntervalToValue) while FromFrequencyValue keeps the current IntervalValue. For
            // ordinary reschedules, both keys hold IntervalValue.
            return new Dictionary<string, object>()
            {
                { "IsViewMode",               false },
                { "WorkOrderId",              selectedWorkOrder.PwoId },
                { "JobIntervalTypeId",        selectedWorkOrder.PjiId },
                { "DueDate",                  selectedWorkOrder.PreviousDueDate },
                { "ParentId",                 ID },
                { "ScheduleTaskId",           selectedWorkOrder.PstId},
                { "PorId",                    selectedWorkOrder.PorId},
                { "VesselId",                 _vesselId},
                { "JobId",                    selectedWorkOrder.PjbId},
                { "ComponentId",              selectedWorkOrder.PtrId},
                { "SystemAreaKey",            selectedWorkOrder.PgrId},
                { "RescheduleStatus",         selectedWorkOrder.RescheduleStatusId},
                { "FrequencyTypeId",          selectedWorkOrder.PjiId},
                { "FrequencyValue",           selectedWorkOrder.IsReportPerformance ? selectedWorkOrder.IntervalToValue : selectedWorkOrder.IntervalValue},
                { "IsAcknowledged",           false},
                { "PercentageValue",          percentageValue},
                { "MonthValue",               monthValue },
                { "FromFrequencyValue",       selectedWorkOrder.IntervalValue }
            };
        }

        /// <summary>
        /// A null rules result, from no selection or cancellation, ends the method silently.
        /// </summary>
        private async Task NavigateRescheduleAsync()
        {
            var result = await GetRescheduleWorkOrderRules(SelectedJob);
            if (result != null)
            {
                var frequencyId = SelectedJob.PjiId;
                // A calendar interval (months or weeks) may be rescheduled only when PercentValue
                // > 0. A counter interval (RPM, RH, NE) also qualifies when MonthsValue > 0. Any
                // other interval type never qualifies. Example: an RH job with PercentValue 0 and
                // MonthsValue 3 passes; a monthly job with the same values does not.
                var canRescheduleWO = ((IsCalenderBasedWO(frequencyId) && result.PercentValue > 0) || (IsCounterBasedWO(frequencyId) && (result.PercentValue > 0 || result.MonthsValue > 0)));

                if (canRescheduleWO)
                {
                    if (SelectedJob.IsReportPerformance)
                    {
                        // PercentValue and MonthsValue are truncated to int with Convert.ToInt32
                        // before being passed on.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters(SelectedJob, Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(SelectedJob, Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
                    }
                }
                else if (SelectedJob.IsCritical)
                {
                    VMService.DialogService.Alert("You can reschedule only non critical work order.");
                }
                else if (IsCalenderBasedWO(frequencyId) && result.ToValue != null)
                {
                    // ToValue + 1 is shown as the minimum interval. Example: ToValue 5 gives "less
                    // than 6 months".
                    VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose calendar interval is less than {0} months.",result.ToValue + 1));
                }
                else if (IsCounterBasedWO(frequencyId) && result.ToValue != null)
                {
                    // Builds a message such as "Running Hours interval is less than N hours" from
                    // the title-cased job name and the lower-level unit.
                    VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose {0} interval is less than {1} {2}.", GetCounterBasedJobName(frequencyId), (result.ToValue + 1), GetCounterBasedIntervalName(frequencyId)));
                }
                else
                {
                    // Fallback when the rules permit nothing and no ToValue is available to
                    // explain why.
                    VMService.DialogService.AlertOnUI(MessageType.Info,"Cannot reschedule work order.");
                }
            }
        }

        /// <summary>
        /// Title-cased unit name for counter intervals, used in alert text. Non-counter ids yield
        /// an empty string.
        /// </summary>
        private string GetCounterBasedJobName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM))
            {
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RevolutionsUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RH))
            {
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RunningHoursUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.NE))
            {
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.EventsUnit);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Unit name used after the number in alerts. RH maps to HoursUnit here, whereas the job
        /// name uses RunningHoursUnit.
        /// </summary>
        private string GetCounterBasedIntervalName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM))
            {
                return Constant.RevolutionsUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RH))
            {
                return Constant.HoursUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.NE))
            {
                return Constant.EventsUnit;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Months and weeks are calendar intervals; both take the PercentValue-only rule in
        /// NavigateRescheduleAsync.
        /// </summary>
        private bool IsCalenderBasedWO(string frequencyId)
        {
            var isCalenderBased = frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Months) ||
                      frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Week);
            return isCalenderBased;
        }

        private bool IsCounterBasedWO(string frequencyId)
        {
            var isCounterBasedWO = frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM) ||
                          frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RH) ||
                          frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.NE);

            return isCounterBasedWO;
        }

        /// <summary>
        /// Creates a new current token and raises the busy indicator; the finally block always
        /// lowers it again. Cancellation returns null instead of throwing.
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
            // Weekly intervals are always converted to months before the rules are requested.
            var request = GetRescheduleRulesRequest(selectedWorkOrder, true);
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
        /// Report-performance requests are judged on their target interval (IntervalToValue);
        /// ordinary reschedules are judged on IntervalValue. RescheduleCount defaults to 0 when
        /// null.
        /// </summary>
        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(WorkOrderResceduleDetailViewModel selectedWorkOrder, bool convertWeeksToMonth)
        {
            if (selectedWorkOrder == null)
            {
                return null;
            }

            var intervalTypeId = selectedWorkOrder.PjiId;
            int? intervalValue = selectedWorkOrder.IsReportPerformance ? selectedWorkOrder.IntervalToValue : selectedWorkOrder.IntervalValue;
            // Both the type and the value are rewritten, so the rules service sees a monthly
            // interval. Example: 10 weeks is sent as Months with value 2.
            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                intervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Months);
                intervalValue = ConvertWeeksToMonths(selectedWorkOrder.IsReportPerformance ? selectedWorkOrder.IntervalToValue : selectedWorkOrder.IntervalValue);
            }

            return new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId,
                IntervalValue = intervalValue,
                IsCritical = Convert.ToBoolean(selectedWorkOrder.IsCritical),
                VesselId = _vesselId,
                RescheduleCount = selectedWorkOrder.RescheduleCount.GetValueOrDefault()
            };
        }

        private bool IsWeeklyBasedWO(string frequencyId)
        {
            var isWeeklyBased = frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Week);
            return isWeeklyBased;
        }

        /// <summary>
        /// Integer division by 4 that rounds down: 3 weeks gives 0, 9 gives 2, and null stays null.
        /// </summary>
        private int? ConvertWeeksToMonths(int? weeks)
        {
            return weeks / 4;
        }

        /// <summary>
        /// The existing items are cleaned up and cleared before the new fetch, so the view shows an
        /// empty list while loading.
        /// </summary>
        private async Task GetJobListing()
        {
            if (JobDescriptionList != null && JobDescriptionList.Any())
            {
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
            }
            AddIsBusy();
            List<WorkOrderResceduleDetail> jobRequest = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A blank vessel id skips the call, leaving jobRequest null and producing an empty
                // list.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobRequest = await VMService.DataService.VesselServiceCoreAPI.GetAwaitingApprovalRescheduleList(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result (cancelled or skipped) and an empty result both produce a new, empty
            // collection instead of leaving the property null.
            if (jobRequest != null && jobRequest.Any())
            {
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext,
                    jobRequest.Select(req => new WorkOrderResceduleDetailViewModel(req, NavigationContext, false)));
            }
            else
            {
                JobDescriptionList = new SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Called only when SelectedJob actually changes, so the bound buttons can re-query their
        /// can-execute state.
        /// </summary>
        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Both commands read SelectedJob in their can-execute checks, so both must be notified
        /// together.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
            if (ProcessReportedPerformanceRangeWOCommand != null)
            {
                ProcessReportedPerformanceRangeWOCommand.RaiseCanExecuteChanged();
            }
        }

        #region Reported Performance Range Rescheduling
        /// <summary>
        /// Counterpart of CanApprove for report-performance requests; it uses its own security key
        /// but the same pending-status check.
        /// </summary>
        private bool CanNavigateProcessReportedPerformanceRangeWO()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "884E556A-57E3-4190-BFA2-4CFE3641BC01").Permission && SelectedJob != null && SelectedJob.IsReportPerformance && SelectedJob.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending);
        }

        /// <summary>
        /// Report-performance requests always take the rules-check path, where IsReportPerformance
        /// selects NavigateReportPerformanceRangeWO.
        /// </summary>
        private void NavigateProcessReportedPerformanceRangeWO()
        {
            var task = NavigateRescheduleAsync();
        }
        #endregion

        /// <summary>
        /// Cleans up and releases the list and the selected item. It nulls both command fields
        /// before the base cleanup, so nothing holds the old instances afterwards.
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
            _approveCommand = null;
            _processReportedPerformanceRangeWOCommand = null;
            base.Cleanup();
        }
    }
}
