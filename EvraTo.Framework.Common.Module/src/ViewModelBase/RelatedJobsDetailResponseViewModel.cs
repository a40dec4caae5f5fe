/*
 * Wraps a related-job response entity for binding on a work-done screen. Entity-backed properties
 * write through to the entity, while local state tracks the timeline-change reason and the HSE or
 * risk-assessment data. The constructor registers validations, builds the HTML job description
 * and, for a job already marked completed, loads either a risk assessment plus safety precautions
 * (when the risk-assessment flag is on) or schedule-task HSE risks. Changing IsJobCompleted reruns
 * that load, recomputes ShowChangeInTimeline and refreshes ApplyToAllJobCommand. SaveRAAsync sends
 * the held risk assessment and safety precautions to the vessel service for the work order card,
 * the history record (PwhId), or both.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RelatedJobsDetailResponseViewModel : BaseEntityWrapper<RelatedJobsDetailResponse>
    {
        #region Public Property

        #region Entity Property Mapping
        /// <summary>
        /// Returns default(DateTime) when there is no entity, and the setter then does nothing.
        /// With an entity it calls AddConditionalIsDirty only on a real change but raises
        /// PropertyChanged on every set. UpdateShowChangeInTimeline compares this date with
        /// WorkDoneDate.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return Entity?.DueDate ?? default(DateTime);
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DueDate);
            }
        }

        /// <summary>
        /// Null when there is no entity. GetRiskAssessment loads data only when this holds true.
        /// </summary>
        public bool? HSEAssessmentRequired
        {
            get
            {
                return Entity?.HSEAssessmentRequired;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HSEAssessmentRequired, value))
                {
                    Entity.HSEAssessmentRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HSEAssessmentRequired);
            }
        }

        public bool? ReportFormRequired
        {
            get
            {
                return Entity?.ReportFormRequired;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ReportFormRequired, value))
                {
                    Entity.ReportFormRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReportFormRequired);
            }
        }

        /// <summary>
        /// Null both when the entity is null and when the entity holds no date.
        /// </summary>
        public Nullable<DateTime> LastCompletedDate
        {
            get
            {
                return Entity?.LastCompletedDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LastCompletedDate, value))
                {
                    Entity.LastCompletedDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LastCompletedDate);
            }
        }
        #endregion
        #endregion

        #region Private Member
        /// <summary>
        /// Fixed at construction. When true, a completed job loads a risk assessment and safety
        /// precautions; when false, it loads schedule-task HSE risks through
        /// GetHseAssessmentDetails.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        /// <summary>
        /// Passed to the temporary risk-assessment and safety-precaution view models built while
        /// loading.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// When true, loads read from the history record (PwhId), and SaveRAAsync skips the
        /// work-order-card save and writes only the history data.
        /// </summary>
        private bool _isEditReportWorkDone;

        /// <summary>
        /// Backing list for ReasonsList; Cleanup clears it and drops it.
        /// </summary>
        private List<Lookup> _reasonsList;
        private Lookup _selectedReason;
        private string _reasonForChangeInTimeline;

        private bool _reportFormCompleted;
        private bool _hseAssessmentAdded;
        /// <summary>
        /// Replaced only when GetHseAssessmentDetails gets a non-empty result.
        /// </summary>
        private List<ScheduleTaskHSERiskViewModel> _risks;

        private string _jobDesc;
        /// <summary>
        /// True only for a work order status of NotStarted or Waiting_For_Parts, set in
        /// InitialiseData.
        /// </summary>
        private bool _isDefectJobCompletedEnable;

        private bool _isNoteVisible;
        /// <summary>
        /// Gates both change-in-timeline validation rules; with it false they return no error.
        /// </summary>
        private bool _isValidateChangeInTimeline;
        /// <summary>
        /// CanApplyToAllJob reads this field directly, so the command's state depends on it even
        /// before any property-change notice.
        /// </summary>
        private bool _showChangeInTimeline;
        private DateTime? _workDoneDate;

        /// <summary>
        /// Loaded once. GetHseRiskAssessment fetches only while this is null, and
        /// CleanUpRiskAssessment sets it back to null so the next load fetches again.
        /// </summary>
        private SaveRiskAssessmentDetailRequest _riskAssessment;
        /// <summary>
        /// Like _riskAssessment, this is loaded only while null. It stays null when the fetched
        /// list is empty, so such a load is tried again on the next call.
        /// </summary>
        private MappedSafetyPrecautionRequest _safetyPrecautions;

        private string _ppwdId;
        #endregion

        #region Notified Properties
        private bool _isJobCompletedYes;
        private bool _isJobCompletedNo;

        /// <summary>
        /// used when click on apply all checkbox button, then all risk assessment id will be set.
        /// </summary>
        public Action<string> OnApplyToAllJob;

        /// <summary>
        /// used to control change in risk assessment for timeline change.
        /// </summary>
        public Action OnRaiseCommandChanges;
        #endregion

        #region Methods
        /// <summary>
        /// Runs from the IsJobCompleted setter only when the value really changes. The load task is
        /// discarded, so the timeline update and command refresh below run before the load
        /// finishes.
        /// </summary>
        private void OnIsJobCompletedChanged()
        {
            if (IsJobCompleted)
            {
                if (_pmsWorkOrdersCanUseRiskAssessment)
                {
                    // In edit mode the load reads the history record; otherwise it reads the work
                    // order card.
                    _ = _isEditReportWorkDone ? GetRiskAssessment(true) : GetRiskAssessment();
                }
                else
                {
                    _ = GetHseAssessmentDetails();
                }

            }
            // Runs in both directions. When the job is unmarked, UpdateShowChangeInTimeline yields
            // false, which clears the reason and comment through OnShowChangeInTimelineChanged.
            UpdateShowChangeInTimeline();
            RaiseCommandChanges();
        }
        #endregion

        #region RelayCommand

        private RelayCommand _applyToAllJobCommand;
        /// <summary>
        /// Created on first access. Its can-execute state comes from CanApplyToAllJob.
        /// </summary>
        public RelayCommand ApplyToAllJobCommand => _applyToAllJobCommand
                ?? (_applyToAllJobCommand = new RelayCommand(RaiseOnApplyToAllJob, CanApplyToAllJob));
        #endregion

        #region Constructor
        /// <summary>
        /// Shorthand with isStartMarkingDirty true and the risk-assessment flag false, so a
        /// completed job built this way loads schedule-task HSE risks.
        /// </summary>
        public RelatedJobsDetailResponseViewModel(RelatedJobsDetailResponse entity, INavigationContext context)
            : this(entity, context, true, false)
        {
        }

        public RelatedJobsDetailResponseViewModel(RelatedJobsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty, bool pmsWorkOrdersCanUseRiskAssessment, string vesselId = null, bool isEditReportWorkDone = false, bool loadHseAssessmentData = true, bool viewOnlyMode = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // These fields are set before InitialiseData and LoadHSEAssessmentData because both
            // read them.
            _viewOnlyMode = viewOnlyMode;
            this._pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            _vesselId = vesselId;
            _isEditReportWorkDone = isEditReportWorkDone;
            InitialiseData();
            // Passing false lets the caller build the wrapper without starting any service calls.
            if (loadHseAssessmentData)
            {
                LoadHSEAssessmentData();
            }
        }
        #endregion

        private bool _viewOnlyMode;

        /// <summary>
        /// True when the related job is shown for viewing only.
        /// </summary>
        public bool ViewOnlyMode
        {
            get { return _viewOnlyMode; }
        }

        #region Protected Method
        /// <summary>
        /// Refreshes ApplyToAllJobCommand before the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Reading ApplyToAllJobCommand would create the command, so the field is checked to
            // avoid building one just to notify it.
            if (_applyToAllJobCommand != null)
            {
                ApplyToAllJobCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Registers validations first, then builds JobDesc and the two status flags from the
        /// entity.
        /// </summary>
        private void InitialiseData()
        {
            CreateValidations();

            JobDesc = JobGuidelineText + System.Environment.NewLine + JobDescription;
            JobDesc = JobGuidelineText + "<br/>";
            // A non-blank description goes through SharedFunctions.GetJobDescriptionInHtmlFormat.
            // One that already starts with "<!DOCTYPE html", or is blank, is appended as it is.
            // For example, guideline "Check oil" and description "Drain tank" give "Check
            // oil<br/>" followed by the formatted "Drain tank".
            if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
            {
                JobDesc += SharedFunctions.GetJobDescriptionInHtmlFormat(JobDescription);
            }
            else
            {
                JobDesc += JobDescription;
            }

            // The status id is compared as a string with the enum key value. With no entity or a
            // blank status, both flags keep their default of false.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.WorkOrderStatusId))
            {
                // Both NotStarted and Waiting_For_Parts enable the completed control, but only
                // NotStarted shows the note.
                IsDefectJobCompletedEnable = Entity.WorkOrderStatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.NotStarted).ToString()) || Entity.WorkOrderStatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.Waiting_For_Parts).ToString());
                IsNoteVisible = Entity.WorkOrderStatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.NotStarted).ToString());
            }
        }

        /// <summary>
        /// Has the same load choice as OnIsJobCompletedChanged but leaves out the timeline and
        /// command updates. It runs at construction only when the job is already completed.
        /// </summary>
        private void LoadHSEAssessmentData()
        {
            if (IsJobCompleted)
            {
                if (_pmsWorkOrdersCanUseRiskAssessment)
                {
                    _ = _isEditReportWorkDone ? GetRiskAssessment(true) : GetRiskAssessment();
                }
                else
                {
                    _ = GetHseAssessmentDetails();
                }
            }
        }

        /// <summary>
        /// Needs the timeline panel shown, a selected reason and a non-blank comment. Any one
        /// missing disables ApplyToAllJobCommand.
        /// </summary>
        private bool CanApplyToAllJob()
        {
            return _showChangeInTimeline && _selectedReason != null && !string.IsNullOrWhiteSpace(ReasonForChangeInTimeline);
        }

        /// <summary>
        /// Passes this job's PstId to the subscriber. Nothing happens when no handler is attached.
        /// </summary>
        private void RaiseOnApplyToAllJob()
        {
            OnApplyToAllJob?.Invoke(PstId);
        }

        /// <summary>
        /// Hiding the panel clears the reason and comment, so stale values cannot keep the command
        /// enabled or fail validation later.
        /// </summary>
        private void OnShowChangeInTimelineChanged()
        {
            if (!_showChangeInTimeline)
            {
                SelectedReason = null;
                ReasonForChangeInTimeline = null;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Picks a day threshold from the global settings and shows the timeline panel when the
        /// work-done date differs from the due date by more than that many days, in either
        /// direction. For example, a due date of 10 March, work done on 1 March and a threshold of
        /// 7 give |9| &gt; 7, so the panel is shown. The result is then limited to completed jobs.
        /// </summary>
        private void UpdateShowChangeInTimeline()
        {
            var wODueDateGreaterThanMaxInDays = base.VMService.ModuleService.GlobalSettings.RWDTimelineChangeGreaterThanMaxIntervalValueDays;
            var wODueDateLessThanMaxInDays = base.VMService.ModuleService.GlobalSettings.RWDTimelineChangeLessThanMaxIntervalValueDays;
            var wODueDateMaxIntervalInMonth = base.VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueMonths;
            var wODueDateMaxIntervalValueCounter = base.VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueCounter;
            var wODueDateMaxIntervalInWeeks = base.VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueWeeks;
            // An Hours interval of at least 1, or a Weeks interval at or above the weeks setting,
            // uses the greater-than threshold. Every other case, including a blank IntervalType,
            // uses the less-than threshold. Interval types are compared with their enum
            // descriptions.
            if (!string.IsNullOrWhiteSpace(IntervalType) && ((IntervalType == EnumsHelper.GetDescription(JobIntervalType.Hours) && Interval >= 1) ||
              (IntervalType == EnumsHelper.GetDescription(JobIntervalType.Weeks) && Interval >= wODueDateMaxIntervalInWeeks)))
            {
                var _ = DueDate;
                // With no WorkDoneDate the panel is hidden. Only the date parts are compared, so
                // the time of day is ignored.
                ShowChangeInTimeline = WorkDoneDate.HasValue &&
                Math.Abs((DueDate.Date - WorkDoneDate.Value.Date).Days) > wODueDateGreaterThanMaxInDays;
            }
            else
            {
                var _ = DueDate;
                ShowChangeInTimeline = WorkDoneDate.HasValue &&
                Math.Abs((DueDate.Date - WorkDoneDate.Value.Date).Days) > wODueDateLessThanMaxInDays;
            }

            // Both assignments go through the setter. If the first flips the value and this one
            // flips it back, OnShowChangeInTimelineChanged runs for each change.
            ShowChangeInTimeline = IsJobCompleted && ShowChangeInTimeline;
        }

        /// <summary>
        /// Brackets the call with AddIsBusy and RemoveIsBusy, releases the current cancellation
        /// token and creates a new one for this request. With a blank PstId no call is made. A
        /// cancellation is swallowed.
        /// </summary>
        private async Task GetHseAssessmentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<ScheduleTaskHSERisk> risksList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(PstId))
                {
                    risksList = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskHSERisks(PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the earlier Risks and HseAssessmentAdded unchanged.
            if (risksList != null && risksList.Any())
            {
                Risks = risksList.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)).ToList();
                HseAssessmentAdded = true;
            }
        }

        /// <summary>
        /// Both rules return an empty string, meaning valid, unless IsValidateChangeInTimeline and
        /// ShowChangeInTimeline are both true.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedReason,
                () => _isValidateChangeInTimeline && ShowChangeInTimeline && SelectedReason == null ? "Reason cannot be blank." : string.Empty);

            AddPropertyValidation(() => ReasonForChangeInTimeline, ValidateReasonForChangeInTimeline);
        }

        private string ValidateReasonForChangeInTimeline()
        {
            if (_isValidateChangeInTimeline && ShowChangeInTimeline)
            {
                if (string.IsNullOrWhiteSpace(ReasonForChangeInTimeline))
                {
                    return Messages.CommentBlankMessage;
                }
                // Length is counted after trimming. For example, "ok  " counts as 2 and fails,
                // while "done" counts as 4 and passes.
                if (ReasonForChangeInTimeline.Trim().Length < 4)
                {
                    return "Comments for change in timeline should be of atleast 4 characters.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the risk assessment and the safety precautions.
        /// </summary>
        /// <param name="fetchForWOHistoryId">Flag to decide Report work Done current edit, or view existing.</param>
        /// <returns></returns>
        public async Task GetRiskAssessment(bool fetchForWOHistoryId = false)
        {
            // Does nothing unless the job needs an HSE assessment and the risk-assessment flag is
            // on. HseAssessmentAdded is set to false during the load and then recomputed from
            // whatever was loaded, even after a swallowed cancellation.
            if (HSEAssessmentRequired.HasValue && HSEAssessmentRequired.Value && _pmsWorkOrdersCanUseRiskAssessment)
            {
                HseAssessmentAdded = false;
                AddIsBusy();
                try
                {
                    // The two loads run concurrently. Each skips its fetch when data is already
                    // held, so repeated calls do not fetch again until a CleanUp method clears
                    // that data.
                    await Task.WhenAll(
                        GetHseRiskAssessment(fetchForWOHistoryId),
                        GetSafetyPrecautions(fetchForWOHistoryId));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                HseAssessmentAdded = IsRiskAssessmentAdded() && IsSafetyPrecautionsLinked();
            }
        }

        /// <summary>
        /// A temporary RiskAssessmentViewModel keyed on the vessel, PwoId and the WOCard source is
        /// refreshed, and only its save request is kept. For history loads it is re-keyed to PwhId
        /// with the WOHistory source before the refresh.
        /// </summary>
        private async Task GetHseRiskAssessment(bool fetchForWOHistoryId = false)
        {
            if (RiskAssessment == null)
            {
                var riskAssessmentToCopy = new RiskAssessmentViewModel(NavigationContext, _vesselId, PwoId, EnumsHelper.GetKeyValue(RiskAssessmentSource.WOCard));
                if (fetchForWOHistoryId)
                {
                    riskAssessmentToCopy.SetSourceAndSourceTypeId(PwhId, EnumsHelper.GetKeyValue(RiskAssessmentSource.WOHistory));
                }
                await riskAssessmentToCopy.Refresh();
                RiskAssessment = riskAssessmentToCopy.GetSaveRequest();
            }
        }

        /// <summary>
        /// Follows the pattern of GetHseRiskAssessment for safety precautions, but keeps the result
        /// only when the refreshed list has entries.
        /// </summary>
        private async Task GetSafetyPrecautions(bool fetchForWOHistoryId = false)
        {
            if (SafetyPrecautions == null)
            {
                var safetyPrecautionsToCopy = new SafetyPrecautionViewModel(NavigationContext, _vesselId, PwoId, EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderCard));
                if (fetchForWOHistoryId)
                {
                    safetyPrecautionsToCopy.SetSourceAndSourceTypeId(PwhId, EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory));
                }
                await safetyPrecautionsToCopy.Refresh();
                if (safetyPrecautionsToCopy.SafetyPrecautionList != null && safetyPrecautionsToCopy.SafetyPrecautionList.Any())
                {
                    // The request records the same source id and type the data was loaded from, so
                    // a later card save writes back to that source.
                    SafetyPrecautions = new MappedSafetyPrecautionRequest
                    {
                        SourceId = fetchForWOHistoryId ? PwhId : PwoId,
                        MlaIdSourceType = fetchForWOHistoryId ? EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory) : EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderCard),
                        SafetyPrecautionList = FetchSafetyPrecautionSaveList(safetyPrecautionsToCopy.SafetyPrecautionList.ToList(), fetchForWOHistoryId)
                    };
                }
            }
        }

        /// <summary>
        /// Keeps only selected wrappers, so each row produced has PspValue true. Each row carries
        /// the load source id and type. PspId is copied as it is, and the blank or non-blank PspId
        /// later tells IsSafetyPrecautionUpdated which rows were already stored.
        /// </summary>
        private List<MappedSafetyPrecautionResponse> FetchSafetyPrecautionSaveList(List<Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecautionWrapper> safetyPrecautionList, bool fetchForWOHistoryId)
        {
            var saveList = new List<MappedSafetyPrecautionResponse>(safetyPrecautionList.Where(x => x.IsSelected).Select(s => new MappedSafetyPrecautionResponse
            {
                PspId = s.PspId,
                PspSourceId = fetchForWOHistoryId ? PwhId : PwoId,
                VesId = s.VesId,
                MlaIdAttribute = s.AttributeId,
                MlaIdSourceType = fetchForWOHistoryId ? EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory) : EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderCard),
                PspValue = s.IsSelected,
                PspComment = s.PspComment
            }));

            return saveList;
        }

        /// <summary>
        /// Sets HseAssessmentAdded from the risk assessment and safety precautions now kept for this job.
        /// </summary>
        public void SetHseAssessmentAdded()
        {
            HseAssessmentAdded = IsRiskAssessmentAdded() && IsSafetyPrecautionsLinked();
        }

        /// <summary>
        /// False for a null request or list, and for a list where no row has PspValue true.
        /// </summary>
        public bool IsSafetyPrecautionsLinked()
        {
            return SafetyPrecautions != null && SafetyPrecautions.SafetyPrecautionList != null && SafetyPrecautions.SafetyPrecautionList.Any(x => x.PspValue);
        }
        /// <summary>
        /// Counts only rows not marked IsDeleted. A list holding only deleted rows counts as no
        /// risk assessment.
        /// </summary>
        public bool IsRiskAssessmentAdded()
        {
            return RiskAssessment != null
                ? ((RiskAssessment.AdditionalHazardDetailList != null && RiskAssessment.AdditionalHazardDetailList.Any(x => !x.IsDeleted)) ||
                                (RiskAssessment.RiskAssessmentDetailList != null && RiskAssessment.RiskAssessmentDetailList.Any(x => !x.IsDeleted)))
                    : false;
        }

        /// <summary>
        /// Outside edit mode, saves to the held source first and then, when PwhId is set, again for
        /// the history record. In edit mode only the history pair runs, and a blank PwhId saves
        /// nothing. The card pair finishes before the history pair starts; this matters because the
        /// history path rewrites the held requests' source ids in place.
        /// </summary>
        public async Task SaveRAAsync()
        {
            AddIsBusy();
            try
            {
                if (!_isEditReportWorkDone)
                {
                    await Task.WhenAll(
                        SaveHSEAsync(),
                        SaveSafetyPrecautionsAsync()
                    );
                }
                if (!string.IsNullOrWhiteSpace(PwhId))
                {
                    await Task.WhenAll(
                        SaveHSEAsync(true),
                        SaveSafetyPrecautionsAsync(true)
                    );
                }
            }
            catch (OperationCanceledException)
            {
                // A cancellation ends the save quietly. The finally block still removes the busy
                // mark.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing when no safety-precaution rows are held. The card save and the history save
        /// in edit mode send only changed rows and return when there are none. The history save
        /// outside edit mode sends the whole held request after re-sourcing it to PwhId.
        /// </summary>
        private async Task SaveSafetyPrecautionsAsync(bool saveForWOHistoryId = false)
        {
            if (SafetyPrecautions != null && SafetyPrecautions.SafetyPrecautionList != null && SafetyPrecautions.SafetyPrecautionList.Any())
            {
                MappedSafetyPrecautionRequest saveRequest = new MappedSafetyPrecautionRequest();
                if (!saveForWOHistoryId)
                {
                    if(!IsSafetyPrecautionUpdated())
                    {
                        return;
                    }
                    if (IsSafetyPrecautionUpdated())
                    {
                        saveRequest = GetUpdatedSafetyPrecautionsSaveRequest();
                    }
                }
                else
                {
                    //Report Work Done Edit Flag:
                    if (_isEditReportWorkDone)
                    {
                        if (!IsSafetyPrecautionUpdated())
                        {
                            return;
                        }

                        if (IsSafetyPrecautionUpdated())
                        {
                            saveRequest = GetUpdatedSafetyPrecautionsSaveRequest();
                        }
                    }
                    else
                    {
                        // This reuses and mutates the held SafetyPrecautions object, so from here
                        // on it points at the history source and has no PspIds.
                        saveRequest = SafetyPrecautions;
                        saveRequest.SourceId = PwhId;
                        saveRequest.MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory);
                        TransformSafetyPrecautionsForWOHistory(saveRequest);
                    }

                }

                // A second busy mark, nested inside the one SaveRAAsync holds.
                AddIsBusy();
                UpdateResponse<bool> response = null;
                try
                {
                    // Uses the current cancellation token instead of creating a new one, so it
                    // shares cancellation with other work using that token.
                    var token = GetCurrentCancellationToken();
                    if (saveRequest != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.SaveMappedSafetyPrecaution(saveRequest, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// A changed row is either stored (non-blank PspId) but now unchecked, or new (blank PspId)
        /// but now checked. For example, rows A ("1", false), B (blank, true) and C ("2", true)
        /// send A and B and skip C. Source fields are taken from the held request.
        /// </summary>
        private MappedSafetyPrecautionRequest GetUpdatedSafetyPrecautionsSaveRequest()
        {
            return new MappedSafetyPrecautionRequest
            {
                SourceId = SafetyPrecautions.SourceId,
                MlaIdSourceType = SafetyPrecautions.MlaIdSourceType,
                SafetyPrecautionList = new List<MappedSafetyPrecautionResponse>(SafetyPrecautions.SafetyPrecautionList.Where(s => ((!string.IsNullOrWhiteSpace(s.PspId) && !s.PspValue) || (string.IsNullOrWhiteSpace(s.PspId) && s.PspValue))).Select(s => new MappedSafetyPrecautionResponse()
                {
                    PspId = s.PspId,
                    PspSourceId = SafetyPrecautions.SourceId,
                    VesId = s.VesId,
                    MlaIdAttribute = s.MlaIdAttribute,
                    MlaIdSourceType = SafetyPrecautions.MlaIdSourceType,
                    PspValue = s.PspValue,
                    PspComment = s.PspComment
                }))
            };
        }

        /// <summary>
        /// Uses the same predicate as GetUpdatedSafetyPrecautionsSaveRequest. It assumes
        /// SafetyPrecautions and its list are non-null, which SaveSafetyPrecautionsAsync checks
        /// first.
        /// </summary>
        private bool IsSafetyPrecautionUpdated()
        {
            return SafetyPrecautions.SafetyPrecautionList.Any(s => ((!string.IsNullOrWhiteSpace(s.PspId) && !s.PspValue) || (string.IsNullOrWhiteSpace(s.PspId) && s.PspValue)));
        }

        private void TransformSafetyPrecautionsForWOHistory(MappedSafetyPrecautionRequest saveRequest)
        {
            // Using the rows of the previous example, A is dropped, and B and C are re-sourced to
            // PwhId with PspId cleared so both are sent as new history rows.
            saveRequest.SafetyPrecautionList.RemoveAll(x => !string.IsNullOrWhiteSpace(x.PspId) && !x.PspValue);

            saveRequest.SafetyPrecautionList.ForEach(x =>
            {
                x.MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory);
                x.PspSourceId = PwhId;
                x.PspId = null;
            });
        }

        /// <summary>
        /// Runs only when either list has at least one row; unlike IsRiskAssessmentAdded, deleted
        /// rows count here. Outside edit mode a history save re-sources and trims the held request
        /// in place before sending. In edit mode the request was already loaded from the history
        /// source and is sent as it is.
        /// </summary>
        public async Task SaveHSEAsync(bool saveForWOHistoryId = false)
        {
            if (RiskAssessment != null && ((RiskAssessment.RiskAssessmentDetailList != null && RiskAssessment.RiskAssessmentDetailList.Any()) || (RiskAssessment.AdditionalHazardDetailList != null && RiskAssessment.AdditionalHazardDetailList.Any())))
            {
                AddIsBusy();
                UpdateResponse<bool> response = null;
                try
                {
                    var token = GetCurrentCancellationToken();
                    if (RiskAssessment != null)
                    {
                        if (saveForWOHistoryId && !_isEditReportWorkDone)
                        {
                            RiskAssessment.SourceId = PwhId;
                            RiskAssessment.MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WOHistory);
                            TransformRAAdditionalHazardForWOHistory();
                            TransformRiskAssessmentForWOHistory();
                        }
                        response = await VMService.DataService.VesselServiceCoreAPI.SaveRiskAssessmentDetail(RiskAssessment, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Works on the held RiskAssessment itself. After removing deleted detail rows, every
        /// remaining detail and each of its hazards is given the WOHistory source and PwhId.
        /// </summary>
        private void TransformRiskAssessmentForWOHistory()
        {
            //remove deleted since in WO History there is no audit
            if (RiskAssessment.RiskAssessmentDetailList != null && RiskAssessment.RiskAssessmentDetailList.Any())
            {
                RiskAssessment.RiskAssessmentDetailList.RemoveAll(x => x.IsDeleted);

                RiskAssessment.RiskAssessmentDetailList.ForEach(riskAssP =>
                {
                    riskAssP.MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WOHistory);
                    riskAssP.SourceId = PwhId;

                    if (riskAssP.HazardList != null && riskAssP.HazardList.Any())
                    {
                        riskAssP.HazardList.ForEach(haz =>
                        {
                            haz.MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WOHistory);
                            haz.SourceId = PwhId;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Does the same for additional hazards: deleted rows are removed and the rest get the
        /// WOHistory source and PwhId.
        /// </summary>
        private void TransformRAAdditionalHazardForWOHistory()
        {
            //remove deleted since in WO History there is no audit
            if (RiskAssessment.AdditionalHazardDetailList != null && RiskAssessment.AdditionalHazardDetailList.Any())
            {
                RiskAssessment.AdditionalHazardDetailList.RemoveAll(x => x.IsDeleted);

                RiskAssessment.AdditionalHazardDetailList.ForEach(hazP =>
                {
                    hazP.MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WOHistory);
                    hazP.SourceId = PwhId;
                });
            }
        }

        /// <summary>
        /// Drops the risk assessment kept for this job and its lists.
        /// </summary>
        public void CleanUpRiskAssessment()
        {
            // Clearing the lists also empties them for any other holder of the same list objects.
            // With the field null, the next GetRiskAssessment fetches again.
            if (_riskAssessment != null)
            {
                _riskAssessment.RiskAssessmentDetailList?.Clear();
                _riskAssessment.AdditionalHazardDetailList?.Clear();
                _riskAssessment = null;
            }
        }

        /// <summary>
        /// Drops the safety precautions kept for this job.
        /// </summary>
        public void CleanUpSafetyPrecautions()
        {
            // Like CleanUpRiskAssessment, the cleared list is empty for every holder, and the next
            // load fetches again.
            if (_safetyPrecautions != null)
            {
                _safetyPrecautions.SafetyPrecautionList?.Clear();
                _safetyPrecautions = null;
            }
        }

        /// <summary>
        /// Detaches the handler and drops the command. If ApplyToAllJobCommand is read after this,
        /// a new command is created.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpRiskAssessment();
            CleanUpSafetyPrecautions();
            if (_reasonsList != null)
            {
                _reasonsList.Clear();
                _reasonsList = null;
            }
            this.OnApplyToAllJob = null;
            _applyToAllJobCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged on every set with no equality check. CanApplyToAllJob and the
        /// SelectedReason validation read it.
        /// </summary>
        public Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Validated by ValidateReasonForChangeInTimeline and set to null when the timeline panel
        /// is hidden.
        /// </summary>
        public string ReasonForChangeInTimeline
        {
            get { return _reasonForChangeInTimeline; }
            set
            {
                _reasonForChangeInTimeline = value;
                RaisePropertyChanged(() => ReasonForChangeInTimeline);
            }
        }

        /// <summary>
        /// Set by GetHseAssessmentDetails, GetRiskAssessment and SetHseAssessmentAdded.
        /// </summary>
        public bool HseAssessmentAdded
        {
            get { return _hseAssessmentAdded; }
            set
            {
                _hseAssessmentAdded = value;
                RaisePropertyChanged(() => HseAssessmentAdded);
            }
        }

        public List<ScheduleTaskHSERiskViewModel> Risks
        {
            get { return _risks; }
            set
            {
                _risks = value;
                RaisePropertyChanged(() => Risks);
            }
        }

        public string JobDesc
        {
            get { return _jobDesc; }
            set
            {
                _jobDesc = value;
                RaisePropertyChanged(() => JobDesc);
            }
        }

        public bool IsDefectJobCompletedEnable
        {
            get { return _isDefectJobCompletedEnable; }
            set
            {
                _isDefectJobCompletedEnable = value;
                RaisePropertyChanged(() => IsDefectJobCompletedEnable);
            }
        }

        public bool IsNoteVisible
        {
            get { return _isNoteVisible; }
            set
            {
                _isNoteVisible = value;
                RaisePropertyChanged(() => IsNoteVisible);
            }
        }

        /// <summary>
        /// Set reports a change only when the value differs, so OnShowChangeInTimelineChanged runs
        /// on transitions only.
        /// </summary>
        public bool ShowChangeInTimeline
        {
            get { return _showChangeInTimeline; }
            set
            {
                if (Set(() => ShowChangeInTimeline, ref _showChangeInTimeline, value))
                {
                    OnShowChangeInTimelineChanged();
                }
            }
        }

        /// <summary>
        /// In this class ShowChangeInTimeline is recomputed only when IsJobCompleted changes, not
        /// when this date is set.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return _workDoneDate; }
            set
            {
                _workDoneDate = value;
                RaisePropertyChanged(() => WorkDoneDate);
            }
        }

        /// <summary>
        /// The save request held here is changed in place by the history transforms in
        /// SaveHSEAsync.
        /// </summary>
        public SaveRiskAssessmentDetailRequest RiskAssessment
        {
            get { return _riskAssessment; }
            set
            {
                _riskAssessment = value;
                RaisePropertyChanged(() => RiskAssessment);
            }
        }

        public MappedSafetyPrecautionRequest SafetyPrecautions
        {
            get { return _safetyPrecautions; }
            set
            {
                _safetyPrecautions = value;
                RaisePropertyChanged(() => SafetyPrecautions);
            }
        }

        /// <summary>
        /// Returns 0 without an entity. Unlike DueDate, the setter raises PropertyChanged only when
        /// an entity exists.
        /// </summary>
        public int Interval
        {
            get { return Entity != null ? Entity.Interval : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Interval);
                }
            }
        }

        /// <summary>
        /// Compared with JobIntervalType descriptions in UpdateShowChangeInTimeline.
        /// </summary>
        public string IntervalType
        {
            get { return Entity != null ? Entity.IntervalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }

        public string JobGuidelineText
        {
            get { return Entity != null ? Entity.JobGuidelineText : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobGuidelineText, value))
                    {
                        Entity.JobGuidelineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobGuidelineText);
                }
            }
        }

        /// <summary>
        /// Only a real change calls AddConditionalIsDirty and OnIsJobCompletedChanged, which starts
        /// the HSE load and recomputes the timeline. PropertyChanged is raised after those steps.
        /// </summary>
        public bool IsJobCompleted
        {
            get { return Entity != null ? Entity.IsJobCompleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsJobCompleted, value))
                    {
                        Entity.IsJobCompleted = value;
                        AddConditionalIsDirty();
                        OnIsJobCompletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsJobCompleted);
                }
            }
        }

        /// <summary>
        /// Source id of the work order card for risk-assessment and safety-precaution loads and
        /// card saves.
        /// </summary>
        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobDescription);
                }
            }
        }

        /// <summary>
        /// Used for the schedule-task HSE risk lookup and passed to OnApplyToAllJob.
        /// </summary>
        public string PstId
        {
            get { return Entity != null ? Entity.PstId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        /// <summary>
        /// History record id. When it is blank, SaveRAAsync skips the history saves.
        /// </summary>
        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwhId);
                }
            }
        }

        private bool _isJobCompletedNoValue;

        public bool IsJobCompletedNo
        {
            get { return _isJobCompletedNoValue; }
            set { Set(() => IsJobCompletedNo, ref _isJobCompletedNoValue, value); }
        }

        private bool _isJobCompletedYesValue;

        public bool IsJobCompletedYes
        {
            get { return _isJobCompletedYesValue; }
            set { Set(() => IsJobCompletedYes, ref _isJobCompletedYesValue, value); }
        }

        /// <summary>
        /// Gates both timeline validation rules through _isValidateChangeInTimeline.
        /// </summary>
        public bool IsValidateChangeInTimeline
        {
            get { return _isValidateChangeInTimeline; }
            set { Set(() => IsValidateChangeInTimeline, ref _isValidateChangeInTimeline, value); }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        private string _ppwId;

        public string PpwId
        {
            get { return _ppwId; }
            set { Set(() => PpwId, ref _ppwId, value); }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set { Set(() => ReasonsList, ref _reasonsList, value); }
        }

        private bool _reportFormCompletedValue;

        public bool ReportFormCompleted
        {
            get { return _reportFormCompletedValue; }
            set { Set(() => ReportFormCompleted, ref _reportFormCompletedValue, value); }
        }

        /// <summary>
        /// Unlike the earlier entity properties, this one raises PropertyChanged even when Entity
        /// is null.
        /// </summary>
        public string DwrId
        {
            get { return Entity != null ? Entity.DwrId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DwrId, value))
                {
                    Entity.DwrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DwrId);
            }
        }

        /// <summary>
        /// Entity-backed like DwrId, with the same null handling.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        /// <summary>
        /// Entity-backed like DwrId, with the same null handling.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }
    }
}
