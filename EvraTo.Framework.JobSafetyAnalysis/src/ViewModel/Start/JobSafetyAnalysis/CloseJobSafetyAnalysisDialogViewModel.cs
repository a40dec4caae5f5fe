/*
 * Drives the dialog that completes a job safety analysis job. RefreshAsync takes the chosen job,
 * seeds the completion date and checkbox, builds the crew, other-attendee and office-approval
 * child view models, then loads crew rows, permit attributes and linked e-permits concurrently and
 * derives a permit count. Setters mark the dialog dirty once the initial-load flag clears, refresh
 * the save command, and add or drop validation rules based on the checkboxes and on the completion
 * date against the estimated end date. Saving checks crew acknowledgements and rules, posts a
 * close request, clears dirty flags, and on success sends messenger notifications and closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    /// <summary>
    /// This class contains properties that the Close Job dialog can data bind to.
    /// </summary>
    public class CloseJobSafetyAnalysisDialogViewModel : BaseNavigationViewModel
    {
        VesselConfigurationDetails _vesselConfiguration;
        /// <summary>
        /// Stays true until RefreshAsync has seeded the completion date and the completed checkbox,
        /// so those seed values don't mark the dialog dirty; several setters check it before
        /// calling AddIsDirty.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// Permit attribute rows for the job, filled by SetPermitDetailsAsync; null when that call
        /// was cancelled, which makes RefreshAsync skip building OldEPermitList.
        /// </summary>
        List<JSAAttributeDetail> _permitDetails = null;

        /// <summary>
        /// Initializes a new instance of the dialog view model.
        /// </summary>
        public CloseJobSafetyAnalysisDialogViewModel() : base("Complete Job", "Complete Job", null)
        {
            // Design-time sample data only; GetDesignData runs first because the
            // CompletionDateTime setter reads SelectedJob's estimated dates.
            if (IsInDesignMode)
            {
                GetDesignData();
                CompletionDateTime = DateTime.Today.AddDays(1);
                Remarks = "Test remark.";
                ExtensionReason = "Test reason for extension.";
                IsExtensionReasonRequired = true;
                Comments = "Test comments.";
            }
        }

        /// <summary>
        /// Override RefreshAsync
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type is ignored. A fresh cancellation token is taken and shared
            // by the three loads below.
            if (parameter is JsaJobDetailResponseViewModel)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = GetCurrentCancellationToken();
                SelectedJob = parameter as JsaJobDetailResponseViewModel;
                if (SelectedJob != null)
                {
                    // Seeding with the estimated end date means the completion is not later than
                    // that date, so CalculateDateDifference leaves the extension reason not
                    // required. This must follow SelectedJob because the setter reads its dates.
                    CompletionDateTime = SelectedJob.EstimatedEndDate;
                    // Setting this to true adds the Remarks and CompletionDateTime rules;
                    // _isInitialLoad is still true, so neither seed value marks the dialog dirty.
                    IsWorkActivityCompletedChecked = true;
                    _isInitialLoad = false;
                    // The child collections are built before the loads because GetCrewDetails adds
                    // rows to CrewItems and OtherAttendees and skips them when null. Each is
                    // handed RaiseCommandChanges so edits inside it refresh the save command.
                    CrewItems = new Start.JobSafetyAnalysis.AddJob.CrewListCollectionViewModel(NavigationContext, SelectedJob.VesselId, SelectedJob.JobId, RaiseCommandChanges);
                    OtherAttendees = new Start.Data.JsaCrewCollectionViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges };
                    OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext);
                    OfficeApprovalCollection.EstimatedEndDate = SelectedJob.EstimatedEndDate;
                    OfficeApprovalCollection.ProposedStartDate = SelectedJob.EstimatedStartDate;
                    OfficeApprovalCollection.RaiseExternalCommandChanges = RaiseCommandChanges;
                    // The three loads run concurrently; each catches OperationCanceledException
                    // and balances AddIsBusy with RemoveIsBusy in finally, so a cancel leaves its
                    // result empty instead of faulting WhenAll.
                    await Task.WhenAll(
                        GetCrewDetails(SelectedJob.JobId, cancelToken),
                        SetPermitDetailsAsync(SelectedJob.JobId, cancelToken),
                        GetLinkedEPermitsList(cancelToken));

                    // Only attachment-reference rows not flagged deleted become OldEPermitList.
                    // PermitsCount already holds the linked e-permit count from
                    // GetLinkedEPermitsList, so 2 linked e-permits plus 3 such rows gives 5; with
                    // no matching rows the count is unchanged.
                    if (_permitDetails != null && _permitDetails.Any())
                    {
                        OldEPermitList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(_permitDetails.Where(x => x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.AttachmentReference) && !x.IsDeleted).Select(x => new JSAAttributeDetailViewModel(x, NavigationContext, false)));
                        PermitsCount = OldEPermitList != null && OldEPermitList.Any() ? this.PermitsCount + this.OldEPermitList.Count : this.PermitsCount;
                    }
                    // The full permit row list, not only the attachment-reference rows, is handed
                    // to the office approval collection.
                    OfficeApprovalCollection.AddEntities(_permitDetails);
                    OfficeApprovalCollection.UpdateValidationForClosedJob();
                }
                cancelToken = default(CancellationToken);
            }
        }

        /// <summary>
        /// Also refreshes SaveCommand's CanExecute state; the command is only created when first
        /// read, so it may still be null here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates the model data
        /// </summary>
        public override bool Validate()
        {
            // CheckForCrewList runs first and shows its own alert on failure; base.Validate sits
            // on the left of the final && so it still runs and field rules report even when the
            // crew check failed.
            bool result = true;
            result = CheckForCrewList() && result;
            return base.Validate() && result;
        }

        /// <summary>
        /// Shows the other-attendees list in place of the crew list; the two visibility flags are
        /// kept opposite, and selections in both lists are cleared.
        /// </summary>
        private void ShowOtherAttendees()
        {
            IsCrewListVisible = false;
            IsOtherAttendeesVisible = true;
            NullifySelectedItems();
        }

        /// <summary>
        /// Reverse of ShowOtherAttendees: brings the crew list back and clears both selections.
        /// </summary>
        private void ShowCrewList()
        {
            IsOtherAttendeesVisible = false;
            IsCrewListVisible = true;
            NullifySelectedItems();
        }

        /// <summary>
        /// Loads the job's permit attribute rows into _permitDetails for RefreshAsync to use once
        /// all three loads finish.
        /// </summary>
        private async Task SetPermitDetailsAsync(string jobId, CancellationToken token)
        {
            // Reset first so a cancelled call leaves null rather than rows from an earlier
            // refresh.
            _permitDetails = null;
            AddIsBusy();

            try
            {
                _permitDetails = await VMService.DataService.VesselJSAService.GetJsaPermitList(jobId,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns without loading or going busy when the job id is blank. Otherwise it splits the
        /// job's non-deleted crew rows: rows with either crew identifier go to CrewItems, rows with
        /// neither are treated as other attendees.
        /// </summary>
        private async Task GetCrewDetails(string _jobId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                AddIsBusy();
                // Stays null if the call is cancelled, which skips filling both lists below.
                List<JSACrewDetail> crewList = null;
                try
                {
                    crewList = await VMService.DataService.VesselJSAService.GetJSACrewDetail(_jobId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                List<JSACrewDetail> otherAttendeeList = new List<JSACrewDetail>();
                if (crewList != null && crewList.Any() && CrewItems != null)
                {
                    foreach (var crew in crewList.Where(x => !x.IsDeleted))
                    {
                        // A row with an empty CrewId but a CRW_ID_TP value still counts as crew;
                        // only rows missing both identifiers go to otherAttendeeList.
                        if (!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                            CrewItems.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                        else
                            otherAttendeeList.Add(crew);
                    }
                    // Assigned after the loaded rows are added and only when rows came back;
                    // OnCrewItemsChanged marks the dialog dirty as well as refreshing commands.
                    CrewItems.ExternalChanges = OnCrewItemsChanged;
                }
                if (otherAttendeeList != null && otherAttendeeList.Any() && OtherAttendees != null)
                {
                    OtherAttendees.AddAttendees(otherAttendeeList);
                }
            }
        }

        /// <summary>
        /// Callback for crew row edits: marks the dialog dirty and makes SaveCommand re-query
        /// CanSaveCloselist.
        /// </summary>
        private void OnCrewItemsChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears dirty state from the rows of both lists up to the lists themselves, the approvals
        /// and the job, and the dialog last. CloseList calls it after every close attempt, whether
        /// or not it succeeded.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (OfficeApprovalCollection != null)
            {
                OfficeApprovalCollection.ClearAllIsDirty();
            }

            if (SelectedJob != null)
            {
                SelectedJob.ClearIsDirty();
            }

            if (CrewItems != null)
            {
                CrewItems.ToList().ForEach(entity => entity.ClearIsDirty());
                CrewItems.ClearIsDirty();
            }
            if (OtherAttendees != null)
            {
                OtherAttendees.ToList().ForEach(entity => entity.ClearIsDirty());
                OtherAttendees.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Drops the four field rules so IsWorkActivityCompletedChecked can re-add Remarks and
        /// CompletionDateTime without registering them twice; the Comments and ExtensionReason
        /// rules come back through IsRiskAssessmentAdequate and CalculateDateDifference
        /// respectively.
        /// </summary>
        void RemoveValidations()
        {
            if (ValidationRules != null && ValidationRules.ToList() != null)
            {
                RemovePropertyValidation(() => CompletionDateTime);
                RemovePropertyValidation(() => Remarks);
                RemovePropertyValidation(() => Comments);
                RemovePropertyValidation(() => ExtensionReason);
            }
        }
        
        /// <summary>
        /// Sample job for the designer; the values are display-only.
        /// </summary>
        void GetDesignData()
        {
            IsWorkActivityCompletedChecked = true;
            SelectedJob = new JsaJobDetailResponseViewModel(NavigationContext);
            SelectedJob.JobName = "Replace Fall Cable on Davit";
            SelectedJob.RiskFactorDescription = "5.00 Significant Risk";
            SelectedJob.RiskColor = KPI.Red;
            SelectedJob.EstimatedStartDate = new DateTime(2017, 11, 02, 11, 00, 00);
            SelectedJob.EstimatedEndDate = new DateTime(2017, 11, 03, 11, 00, 00);
        }

        #region Properties



        /// <summary>
        /// True by default, so the crew list is the list shown first.
        /// </summary>
        private bool _isCrewListVisible = true;
        /// <summary>
        /// Gets or sets a value indicating whether the crew list is visible. 
        /// </summary>
        public bool IsCrewListVisible
        {
            get { return _isCrewListVisible; }
            set
            {
                Set(() => IsCrewListVisible, ref _isCrewListVisible, value);
            }
        }

        /// <summary>
        /// Kept opposite to IsCrewListVisible by the two show commands.
        /// </summary>
        private bool _isOtherAttendeesVisible;
        public bool IsOtherAttendeesVisible
        {
            get { return _isOtherAttendeesVisible; }
            set
            {
                Set(() => IsOtherAttendeesVisible, ref _isOtherAttendeesVisible, value);
            }
        }

        private CrewListCollectionViewModel _crewItems;
        /// <summary>
        /// Gets or sets the Crew List.
        /// </summary>
        public CrewListCollectionViewModel CrewItems
        {
            get { return _crewItems; }
            set
            {
                Set(() => CrewItems, ref _crewItems, value);
            }
        }

        private JsaCrewCollectionViewModel _otherAttendees;
        /// <summary>
        /// Gets or sets the Other Attendees list.
        /// </summary>
        public JsaCrewCollectionViewModel OtherAttendees
        {
            get { return _otherAttendees; }
            set
            {
                Set(() => OtherAttendees, ref _otherAttendees, value);
            }
        }

        private string _jobName;
        /// <summary>
        /// Gets or sets a Job Name value. 
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        private KPI _riskColor;
        /// <summary>
        /// Gets or sets a Risk Color value. 
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        private string _riskFactor;
        /// <summary>
        /// Gets or sets a Risk Factor value. 
        /// </summary>
        public string RiskFactor
        {
            get { return _riskFactor; }
            set
            {
                Set(() => RiskFactor, ref _riskFactor, value);
            }
        }

        /// <summary>
        /// Nullable so the rule added by IsWorkActivityCompletedChecked can report a blank date.
        /// </summary>
        private DateTime? _completionDateTime;
        /// <summary>
        /// Gets or sets a Completion Date Time value. 
        /// </summary>
        public DateTime? CompletionDateTime
        {
            get { return _completionDateTime; }
            set
            {
                // Set returns false when the value is unchanged, so the date check and the dirty
                // mark run only on real changes. A null date skips CalculateDateDifference,
                // leaving the previous extension requirement as it was.
                if (Set(() => CompletionDateTime, ref _completionDateTime, value))
                {
                    if (CompletionDateTime.HasValue)
                    {
                        CalculateDateDifference();
                    }

                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private bool _isWorkActivityCompletedChecked;
        /// <summary>
        /// Gets or sets a Work Activity is Completed value. 
        /// </summary>
        public bool IsWorkActivityCompletedChecked
        {
            get { return _isWorkActivityCompletedChecked; }
            set
            {
                if (Set(() => IsWorkActivityCompletedChecked, ref _isWorkActivityCompletedChecked, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }

                    if (IsWorkActivityCompletedChecked)
                    {
                        RemoveValidations();
                        // Forces the assessment back to adequate, whose setter then drops the
                        // Comments rule.
                        if (!IsRiskAssessmentAdequate)
                        {
                            IsRiskAssessmentAdequate = true;
                        }

                        AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(Remarks) ? "Remarks cannot be blank" : string.Empty);
                        // With an estimated start of 2 Nov 11:00, a completion of 2 Nov 10:00
                        // fails with the start-date message and a null date fails with the blank
                        // message. The rule reads SelectedJob, which must be set whenever
                        // validation runs.
                        AddPropertyValidation(() => CompletionDateTime, () => CompletionDateTime == null ? "Completion date can not be blank." : CompletionDateTime < SelectedJob.EstimatedStartDate ? "Completion date time can not be less than proposed start date time." : string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// True by default, so Comments is optional until the user marks the assessment inadequate.
        /// </summary>
        private bool _isRiskAssessmentAdequate = true;
        /// <summary>
        /// Gets or sets a Risk Assessment is Adequate value. 
        /// </summary>
        public bool IsRiskAssessmentAdequate
        {
            get { return _isRiskAssessmentAdequate; }
            set
            {
                if (Set(() => IsRiskAssessmentAdequate, ref _isRiskAssessmentAdequate, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }

                    // Removed before the conditional add so toggling false, true, false never
                    // leaves two Comments rules.
                    RemovePropertyValidation(() => Comments);
                    if (!IsRiskAssessmentAdequate)
                    {
                        AddPropertyValidation(() => Comments, () => string.IsNullOrWhiteSpace(Comments) ? "Comments cannot be blank" : string.Empty);
                    }
                }
            }
        }

        private string _remarks;
        /// <summary>
        /// Gets or sets a Remarks value. 
        /// </summary>
        public string Remarks
        {
            get { return _remarks; }
            set
            {
                // Like the checkbox setters, this one suppresses the dirty mark only during the
                // initial load.
                if (Set(() => Remarks, ref _remarks, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private string _extensionReason;
        /// <summary>
        /// Gets or sets a Reason for Extension value. 
        /// </summary>
        public string ExtensionReason
        {
            get { return _extensionReason; }
            set
            {
                // This setter, and those of IsExtensionReasonRequired and Comments, mark the
                // dialog dirty without checking _isInitialLoad.
                if (Set(() => ExtensionReason, ref _extensionReason, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set by CalculateDateDifference when the completion date is after the estimated end date,
        /// together with adding the ExtensionReason rule.
        /// </summary>
        private bool _isExtensionReasonRequired;
        /// <summary>
        /// Gets or sets a Is Extension Reason Required value. 
        /// </summary>
        public bool IsExtensionReasonRequired
        {
            get { return _isExtensionReasonRequired; }
            set
            {
                if (Set(() => IsExtensionReasonRequired, ref _isExtensionReasonRequired, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private string _comments;
        /// <summary>
        /// Gets or sets a Comments value. 
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (Set(() => Comments, ref _comments, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set by RefreshAsync from its parameter; setters, validation rules and the close request
        /// read its dates, id and status, so it must be set before those run.
        /// </summary>
        private JsaJobDetailResponseViewModel _selectedJob;
        /// <summary>
        /// Gets or sets a Selected Job value. 
        /// </summary>
        public JsaJobDetailResponseViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                Set(() => SelectedJob, ref _selectedJob, value);
            }
        }

        /// <summary>
        /// Rebuilt on each refresh with the job's start and end dates and filled with the permit
        /// rows; its GetEntitiesForSave result goes into the close request.
        /// </summary>
        private OfficeApprovalCollectionViewModel _officeApprovalCollection;
        /// <summary>
        /// Gets or sets a Office Approval value. 
        /// </summary>
        public OfficeApprovalCollectionViewModel OfficeApprovalCollection
        {
            get
            {
                return _officeApprovalCollection;
            }
            set
            {
                Set(() => OfficeApprovalCollection, ref _officeApprovalCollection, value);
            }
        }


        /// <summary>
        /// Linked e-permits from GetLinkedEPermitsList; set to an empty collection when none come
        /// back, so bindings see a list rather than null.
        /// </summary>
        SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _ePermitList;
        /// <summary>
        /// Gets or sets the E-Permit List.
        /// </summary>
        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> EPermitList
        {
            get
            {
                return _ePermitList;
            }
            set
            {
                Set(() => EPermitList, ref _ePermitList, value);
            }
        }

        /// <summary>
        /// Sum of linked e-permits and old attachment-reference permits, built up by the two steps
        /// in RefreshAsync.
        /// </summary>
        private int _permitsCount;
        /// <summary>
        /// Gets or sets the number of permits related to the JSA.
        /// </summary>
        public int PermitsCount
        {
            get
            {
                return _permitsCount;
            }
            set
            {
                Set(() => PermitsCount, ref _permitsCount, value);
            }
        }

        /// <summary>
        /// Permits stored as attachment-reference attribute rows on the job, shown alongside
        /// EPermitList.
        /// </summary>
        SpecialisedObservableCollection<JSAAttributeDetailViewModel> _oldEPermitList;

        /// <summary>
        /// Gets or sets the Old-EPermit list.
        /// </summary>
        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> OldEPermitList
        {
            get
            {
                return _oldEPermitList;
            }
            set
            {
                Set(() => OldEPermitList, ref _oldEPermitList, value);
            }
        }
        #endregion Properties

        #region Commands
        /// <summary>
        /// Created lazily on first read; RaiseCommandChanges refreshes its CanExecute state.
        /// </summary>
        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets a value for SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(SaveCloselist, CanSaveCloselist));
            }
        }

        /// <summary>
        /// Save stays disabled when there is no navigation context and until something marks that
        /// context dirty.
        /// </summary>
        private bool CanSaveCloselist()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private RelayCommand _showCrewListCommand;
        /// <summary>
        /// Gets a value for ShowCrewList.
        /// </summary>
        public RelayCommand ShowCrewListCommand
        {
            get
            {
                return _showCrewListCommand ??
                    (_showCrewListCommand = new RelayCommand(ShowCrewList));
            }
        }

        private RelayCommand _showOtherAttendeesCommand;
        /// <summary>
        /// Gets a value for ShowOtherAttendees.
        /// </summary>
        public RelayCommand ShowOtherAttendeesCommand
        {
            get
            {
                return _showOtherAttendeesCommand ??
                    (_showOtherAttendeesCommand = new RelayCommand(ShowOtherAttendees));
            }
        }



        /// <summary>
        /// Builds the crew details list for saving.
        /// </summary>
        private List<JSACrewDetail> SetCrewDetails()
        {
            // Crew rows come first, then other attendees; each is stamped with the job id and its
            // underlying entity is collected, with no filter on IsDeleted here.
            List<JSACrewDetail> crewList = new List<JSACrewDetail>();
            foreach (JSACrewDetailViewModel crew in CrewItems)
            {
                crew.JobId = SelectedJob.JobId;
                crew.HasMeetingAttended = crew.HasMeetingAttended;
                crew.HasSatisfiedWithPrecaution = crew.HasSatisfiedWithPrecaution;
                crew.HasWorkInstructionUnderstood = crew.HasWorkInstructionUnderstood;
                crewList.Add(crew.Entity);
            }

            foreach (JSACrewDetailViewModel crew in OtherAttendees)
            {
                crew.JobId = SelectedJob.JobId;
                crew.HasMeetingAttended = crew.HasMeetingAttended;
                crew.HasSatisfiedWithPrecaution = crew.HasSatisfiedWithPrecaution;
                crew.HasWorkInstructionUnderstood = crew.HasWorkInstructionUnderstood;
                crewList.Add(crew.Entity);
            }
            return crewList;
        }

        /// <summary>
        /// Nothing is sent when Validate fails. The close runs as an unawaited task, so the command
        /// returns at once and the outcome appears through the alerts in CloseList.
        /// </summary>
        private void SaveCloselist()
        {
            if (Validate())
            {
                Task task = CloseList();
            }
        }

        /// <summary>
        /// Both lists must pass; the alert text comes from GetAlertMessage.
        /// </summary>
        private bool CheckForCrewList()
        {
            if (ValidateOtherAttendees() && ValidateCrewList())
                return true;
            else
            {
                VMService.DialogService.Alert(GetAlertMessage());
                return false;
            }
        }

        /// <summary>
        /// A null list, or one whose rows are all flagged deleted, passes. Otherwise each remaining
        /// row needs all three acknowledgements true, with null counting as false: a row with
        /// HasMeetingAttended true and HasWorkInstructionUnderstood null fails.
        /// </summary>
        private bool ValidateOtherAttendees()
        {
            if (OtherAttendees != null && OtherAttendees.Any(crew => !crew.IsDeleted))
            {
                return OtherAttendees.Where(crew => !crew.IsDeleted).All(crew => crew.HasMeetingAttended.GetValueOrDefault() && crew.HasWorkInstructionUnderstood.GetValueOrDefault() && crew.HasSatisfiedWithPrecaution.GetValueOrDefault());
            }
            else return true;
        }

        /// <summary>
        /// Same rule as ValidateOtherAttendees, applied to CrewItems.
        /// </summary>
        private bool ValidateCrewList()
        {
            if (CrewItems != null && CrewItems.Any(crew => !crew.IsDeleted))
            {
                return CrewItems.Where(crew => !crew.IsDeleted).All(crew => crew.HasMeetingAttended.GetValueOrDefault() && crew.HasWorkInstructionUnderstood.GetValueOrDefault() && crew.HasSatisfiedWithPrecaution.GetValueOrDefault());
            }
            else return true;
        }

        /// <summary>
        /// Builds a header, two bulleted lines and a closing sentence, separated by newlines.
        /// </summary>
        private string GetAlertMessage()
        {
            string alertMessaage = "Please note that the JSA can be closed if:\n\n";
            alertMessaage += GetWrapMessageWithBulletAndNewLineCharacter("At least one crew acknowledgement is required.");
            alertMessaage += GetWrapMessageWithBulletAndNewLineCharacter("All work permits remained valid.");
            alertMessaage += "\n";
            alertMessaage += "Please ensure all conditions above are verified before closing the JSA.";
            return alertMessaage;
        }

        /// <summary>
        /// Prefixes a bullet character and a space and ends with a newline, so consecutive lines
        /// stack.
        /// </summary>
        private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
        {
            return "\u25CF " + message + "\n";
        }

        private async Task CloseList()
        {
            // Runs before the request is built so its Status field carries the updated value.
            setStatus();
            List<JSACrewDetail> crewList = SetCrewDetails();
            JSAJobDetailCloseRequest closeRequest = new JSAJobDetailCloseRequest
            {
                Comment = Comments,
                Remark = Remarks,
                Status = SelectedJob.Status,
                JobId = SelectedJob.JobId,
                ReasonForExtension = ExtensionReason,
                IsRaAdquatelyDefined = IsRiskAssessmentAdequate,
                CompletionDateTime = CompletionDateTime,
                CrewDetail = crewList,
                JsaPermitList = OfficeApprovalCollection != null ? OfficeApprovalCollection.GetEntitiesForSave() : null
            };
            if (closeRequest != null)
            {
                // A new token is taken for the close call.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // If the call is cancelled, this default response stays in place and its false
                // Result leads to the failure alert; a failed call gives null, which does too.
                UpdateResponse<bool> cancelResponse = new UpdateResponse<bool>();
                AddIsBusy();
                try
                {
                    cancelResponse = await this.VMService.DataService.VesselJSAService.JSACloseJob(closeRequest, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs on success and failure alike, so after a failed save the dialog is no
                // longer dirty and Save is disabled until the next edit.
                ClearAllIsDirty();
                if (cancelResponse != null && cancelResponse.Result)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Job details updated successfully.");
                    // On success the job id goes out under the JobApproved token, the landing page
                    // is told to refresh, and the assessment flag is sent under RANotAdequate.
                    Messenger.Default.Send(SelectedJob.JobId, "JobApproved");
                    Messenger.Default.Send(true, "RefreshLandingPage");
                    if(!IsRiskAssessmentAdequate)
                    {
                        Messenger.Default.Send(IsRiskAssessmentAdequate, "RANotAdequate");
                    }
                    else
                    {
                        Messenger.Default.Send(IsRiskAssessmentAdequate, "RANotAdequate");
                    }
                    // The dialog closes only after a successful close; on failure it stays open
                    // behind the alert.
                    CloseAfterSave();
                }
                else
                {
                    this.VMService.DialogService.Alert("Job details not updated.");
                }

            }
        }

        /// <summary>
        /// Sets the status to Pending if work activity has been completed. 
        /// </summary>
        void setStatus()
        {
            // When unchecked, the status loaded with the job is sent unchanged.
            if (IsWorkActivityCompletedChecked)
            {
                SelectedJob.Status = EnumsHelper.GetDescription(JSAStatus.Pending);
            }
        }

        /// <summary>
        /// With the design data, an estimated end of 3 Nov 11:00 and a completion of 3 Nov 12:00
        /// give a positive compare, so the extension reason becomes required and its rule is added;
        /// a completion at or before 11:00 clears both.
        /// </summary>
        void CalculateDateDifference()
        {
            DateTime jobEndDateTime = SelectedJob.EstimatedEndDate;
            if (CompletionDateTime.HasValue)
            {
                if ((DateTime.Compare(CompletionDateTime.Value, SelectedJob.EstimatedEndDate)) > 0)
                {
                    IsExtensionReasonRequired = true;
                    AddExtensionReasonValidation();
                }
                else
                {
                    IsExtensionReasonRequired = false;
                    RemoveExtensionReasonValidation();
                }
            }
        }

        /// <summary>
        /// Iterates a copy because RemovePropertyValidation changes ValidationRules, and stops
        /// after the first match. Does nothing when no rule keyed ExtensionReason exists.
        /// </summary>
        void RemoveExtensionReasonValidation()
        {
            if (ValidationRules != null && ValidationRules.Any())
            {
                foreach (var item in ValidationRules.ToList())
                {
                    if (item.Key.Equals("ExtensionReason"))
                    {
                        RemovePropertyValidation(() => ExtensionReason);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the rule only when none keyed ExtensionReason exists, so repeated date changes past
        /// the end date never stack duplicate rules.
        /// </summary>
        void AddExtensionReasonValidation()
        {
            if (ValidationRules != null && ValidationRules.ToList() != null && !ValidationRules.ToList().Any(x => x.Key.Equals("ExtensionReason")))
            {
                AddPropertyValidation(() => ExtensionReason, () => string.IsNullOrWhiteSpace(ExtensionReason) ? "Reason for extension can not be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Looks up e-permits linked to this job on its vessel through the marine API; the request
        /// keys come from _selectedJob and are null if no job is set.
        /// </summary>
        private async Task GetLinkedEPermitsList(CancellationToken cancelToken)
        {
            AddIsBusy();
            LinkedEpermitDetailRequest request = new LinkedEpermitDetailRequest()
            {
                VesselId = _selectedJob?.VesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JobSafetyAnalysis),
                LinkedPkId = _selectedJob?.JobId,
                LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslJob)
            };
            List<LinkedEPermitDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await this.VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Each view model gets the job's vessel id; the count is added to PermitsCount, which
            // RefreshAsync then extends with OldEPermitList.
            if (response != null && response.Any())
            {
                EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(response.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext, false) { VesselId = _selectedJob.VesselId }));
                PermitsCount += response.Count;
            }
            else
            {
                EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// Called when switching lists so no row stays selected in a list that is hidden.
        /// </summary>
        private void NullifySelectedItems()
        {
            if (CrewItems != null && CrewItems.SelectedItem != null)
            {
                CrewItems.SelectedItem = null;
            }
            if (OtherAttendees != null && OtherAttendees.SelectedItem != null)
            {
                OtherAttendees.SelectedItem = null;
            }
        }
        #endregion Commands

        /// <summary>
        /// Cleans up each child collection before dropping it, drops the cached commands so a later
        /// read builds fresh ones, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewItems != null)
            {
                CrewItems.Cleanup();
                CrewItems = null;
            }
            if (_permitDetails != null)
            {
                _permitDetails.Clear();
                _permitDetails = null;
            }
            if (OfficeApprovalCollection != null)
            {
                OfficeApprovalCollection.Cleanup();
                OfficeApprovalCollection = null;
            }

            if (_otherAttendees != null)
            {
                _otherAttendees.Cleanup();
                _otherAttendees = null;
            }

            if (_ePermitList != null)
            {
                _ePermitList.Cleanup();
                _ePermitList = null;
            }
        
            if (_oldEPermitList != null)
            {
                _oldEPermitList.Cleanup();
                _oldEPermitList = null;
            }

            _saveCommand = null;
            _showCrewListCommand = null;
            _showOtherAttendeesCommand = null;

            base.Cleanup();
        }
    }
}
