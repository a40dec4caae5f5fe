/*
 * Drives the screen where a hazardous occurrence report is closed. RefreshAsync loads the current
 * user first, then the user's role mappings, the vessel header and the report in parallel, then
 * the approval workflow for the report type and severity and, when a global setting allows, the
 * report's closure questions. It then picks a closure rule by report kind to decide which approval
 * sections to show and whether the user acts as fleet manager. Save validates the comments, the
 * date and each shown question, fills the close request for a single or double approval workflow,
 * and sends it to the hazocc service. On success it notifies the parent through the messenger and
 * closes. Busy state is counted around each service call, and most calls share the current
 * cancellation token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    /// <summary>
    /// View model for the CloseReportView
    /// </summary>
    public class CloseReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// The report identifier
        /// </summary>
        string _reportId;

        /// <summary>
        /// The user
        /// </summary>
        DataServices.Shared.Contracts.Common.User _user;

        /// <summary>
        /// The mappings
        /// </summary>
        List<MappingDetails> _mappings;

        /// <summary>
        /// The incident common
        /// </summary>
        IncidentCommon _incidentCommon;

        /// <summary>
        /// The parent identifier
        /// </summary>
        string _parentId;

        /// <summary>
        /// The report open
        /// </summary>
        bool _isReportOpen;

        /// <summary>
        /// The user identifier
        /// </summary>
        string _userId;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        string _vesselId;

        /// <summary>
        /// The applicable workflow detail
        /// </summary>
        HazOccApplicableWorkflowDetail _applicableWorkflowDetail;

        /// <summary>
        /// Flags for the MSQ and FLM sections. They start false and are changed only by the closure
        /// rule checks and the minor-report override in RefreshAsync.
        /// </summary>
        bool _showMSQ;
        bool _showFLM;
        /// <summary>
        /// Taken from the user's primary role mappings, but the closure rules and the minor-report
        /// case can later force the fleet manager flag to true.
        /// </summary>
        bool _isFleetManagerPrimaryRole;
        bool _isHSEQManagerPrimaryRole;
        IncidentViewModel _incident;
        /// <summary>
        /// Built anew by GetReportDetails on each refresh. SetSave fills its approval fields and
        /// status, and CompleteReportAsync sends its Entity.
        /// </summary>
        CloseHazOccRequestViewModel _completeRequest;
        string _completionComments;
        /// <summary>
        /// GetReportDetails sets this to today's date with no time part. Validation requires a
        /// value.
        /// </summary>
        DateTime? _completionDate;
        string _parentReportType;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Stays null until answers load, and is replaced only when the service returns at least
        /// one attribute.
        /// </summary>
        SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;
        /// <summary>
        /// Backing value for the read-only ShowClosureQuestions. Only RefreshAsync writes it, so
        /// RefreshAsync raises the change notice itself.
        /// </summary>
        bool _showClosureQuestions;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [Show MSQ section].
        /// </summary>
        /// <value>
        /// <c>true</c> if [Show MSQ section]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMSQ
        {
            get
            {
                return _showMSQ;
            }
            set
            {
                // Set raises PropertyChanged only when the value actually changes, so repeating
                // the same flag in several rule checks is harmless.
                Set(() => ShowMSQ, ref _showMSQ, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Show FLM section].
        /// </summary>
        /// <value>
        /// <c>true</c> if [Show FLM section]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowFLM
        {
            get
            {
                return _showFLM;
            }
            set
            {
                Set(() => ShowFLM, ref _showFLM, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fleet manager primary role.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is fleet manager primary role; otherwise, <c>false</c>.
        /// </value>
        public bool IsFleetManagerPrimaryRole
        {
            get
            {
                return _isFleetManagerPrimaryRole;
            }
            set
            {
                Set(() => IsFleetManagerPrimaryRole, ref _isFleetManagerPrimaryRole, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HSEQ manager primary role.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is HSEQ manager primary role; otherwise, <c>false</c>.
        /// </value>
        public bool IsHSEQManagerPrimaryRole
        {
            get
            {
                return _isHSEQManagerPrimaryRole;
            }
            set
            {
                Set(() => IsHSEQManagerPrimaryRole, ref _isHSEQManagerPrimaryRole, value);
            }
        }

        /// <summary>
        /// Gets or sets the incident.
        /// </summary>
        /// <value>
        /// The incident.
        /// </value>
        public IncidentViewModel Incident
        {
            get
            {
                return _incident;
            }
            set
            {
                Set(() => Incident, ref _incident, value);
            }
        }

        /// <summary>
        /// Gets or sets the complete request.
        /// </summary>
        /// <value>
        /// The complete request.
        /// </value>
        public CloseHazOccRequestViewModel CompleteRequest
        {
            get
            {
                return _completeRequest;
            }
            set
            {
                Set(() => CompleteRequest, ref _completeRequest, value);
            }
        }

        /// <summary>
        /// Gets or sets the completion comments.
        /// </summary>
        /// <value>
        /// The completion comments.
        /// </value>
        public string CompletionComments
        {
            get
            {
                return _completionComments;
            }
            set
            {
                // Set returns true only on a real change. The screen is then marked dirty and
                // Save's CanExecute is rechecked, because CanSave enables saving as soon as the
                // comments are non-blank.
                if (Set(() => CompletionComments, ref _completionComments, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the completion date.
        /// </summary>
        /// <value>
        /// The completion date.
        /// </value>
        public DateTime? CompletionDate
        {
            get
            {
                return _completionDate;
            }
            set
            {
                if (Set(() => CompletionDate, ref _completionDate, value))
                {
                    // The request can be absent on an early set. GetReportDetails creates the
                    // request before it assigns today's date, so that date reaches ClosedDate.
                    if (CompleteRequest != null)
                    {
                        CompleteRequest.ClosedDate = _completionDate;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the parent report type.
        /// </summary>
        /// <value>
        /// The parent report type.
        /// </value>
        public string ParentReportType
        {
            // Read-only. RefreshAsync copies it from the incident common detail and raises the
            // change notice itself.
            get
            {
                return _parentReportType;
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the closure questions.
        /// </summary>
        /// <value>
        /// The closure questions.
        /// </value>
        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get
            {
                return _closureQuestions;
            }
            set
            {
                Set(() => ClosureQuestions, ref _closureQuestions, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show closure questions].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show closure questions]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowClosureQuestions
        {
            get
            {
                return _showClosureQuestions;
            }
        }

        /// <summary>
        /// The save command
        /// </summary>
        RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first read. Cleanup clears the field, so a later read builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => Save(), () => CanSave()));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseReportViewModel"/> class.
        /// </summary>
        public CloseReportViewModel()
                    : base("Complete Report", "Complete Report", null)
        {
            // The two property rules must be registered before anything calls Validate.
            CreateValidation();
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // With a null parameter the previous report id, incident detail, parent id and vessel
            // id are kept, so a refresh reloads the same report.
            if (parameter != null)
            {
                Common.ModuleNavigation.HazOcs.HazOcsParameter param = parameter as Common.ModuleNavigation.HazOcs.HazOcsParameter;
                _reportId = param.ReportId;
                _incidentCommon = param.IncidentCommonDetail as IncidentCommon;
                _parentId = param.ParentId;
                _vesselId = param.VesselId;
            }

            // Cancels anything still running under the previous token before creating a new one.
            // The role, report and workflow loads use the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Must finish first, because GetMappedRolesForUser reads _user and SetSave later
            // records _userId as the approver.
            await GetCurrentUserAsync();

            // These three loads do not depend on each other, so they run in parallel.
            await Task.WhenAll(GetMappedRolesForUser(token), GetVesselHeaderDetail(), GetReportDetails(_reportId, token));

            // Runs after the report load, because the workflow lookup needs Incident.SeverityId as
            // well as the report type id.
            await GetHazoccApplicableWorkflowDetail();

            // Questions are shown only when the global setting is on and at least one question
            // loaded. Otherwise the flag is forced to false.
            if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion)
            {
                string reportTypeId = _incidentCommon?.ReportTypeID;
                await GetClosureQuestionAnswers(reportTypeId);
                _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
            }
            else
            {
                _showClosureQuestions = false;
            }
            RaisePropertyChanged(() => ShowClosureQuestions);

            // These checks run after the role mapping, so a rule that sets
            // IsFleetManagerPrimaryRole to true overrides the value from the user's mappings. At
            // most one branch runs, tested in this order: safe, unsafe, near miss, accident,
            // incident, illness.
            if (_incidentCommon != null)
            {
                _parentReportType = _incidentCommon.ParentReportType;
                RaisePropertyChanged(() => ParentReportType);

                if (_incidentCommon.IsSafeObs)
                    CheckSafeActOrConditionClosureRules();
                else if (_incidentCommon.IsUnsafeObs)
                    CheckUnsafeActOrConditionClosureRules();
                else if (_incidentCommon.IsNearMiss)
                    CheckNearMissClosureRules();
                else if (_incidentCommon.IsAccident)
                    CheckAccidentClosureRules();
                else if (_incidentCommon.IsIncident)
                    CheckIncidentClosureRules();
                else if (_incidentCommon.IsIllnessReport)
                    CheckIllnessClosureRules();
                
                // Copies the final fleet manager flag onto the incident view model.
                if (Incident != null)
                {
                    Incident.IsFleetManager = IsFleetManagerPrimaryRole;
                }
            }

            // A minor incident overrides every rule above. The user is treated as fleet manager
            // and both sections are hidden, even when no incident common detail was passed.
            if (Incident != null && Incident.IsMinor)
            {
                IsFleetManagerPrimaryRole = Incident.IsFleetManager = true;
                ShowMSQ = false;
                ShowFLM = false;
            }
            // Re-evaluates Save now that the incident, comments and questions are loaded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command on first use. Raising the change makes the
            // command call CanSave again.
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // The &= operator evaluates every question's Validate without short-circuiting, so
            // each question reports its own errors. Questions are checked only while they are
            // shown.
            bool validateQuestions = true;
            if (ShowClosureQuestions && ClosureQuestions != null && ClosureQuestions.Any())
            {
                foreach (var item in ClosureQuestions)
                {
                    validateQuestions &= item.Validate();
                }
            }
            // base.Validate runs the two property rules from CreateValidation. Both they and the
            // questions must pass.
            return base.Validate() && validateQuestions;
        }
        #endregion Methods

        #region Lookups

        #region Custom Validation

        /// <summary>
        /// Creates the validation.
        /// </summary>
        void CreateValidation()
        {
            // An empty string means the property is valid. Comments made only of whitespace count
            // as blank.
            AddPropertyValidation(() => CompletionComments, () => string.IsNullOrWhiteSpace(CompletionComments) ? "Comments cannot be blank." : string.Empty);
            AddPropertyValidation(() => CompletionDate, () => !CompletionDate.HasValue ? "Date cannot be blank." : string.Empty);
        }

        #endregion Custom Validation

        /// <summary>
        /// Checks the safe act or condition closure rules.
        /// </summary>
        private void CheckSafeActOrConditionClosureRules()
        {
            // For a safe observation, whatever its severity, the user is treated as fleet manager
            // and both approval sections are hidden.
            IsFleetManagerPrimaryRole = true;
            ShowMSQ = false;
            ShowFLM = false;
        }
        /// <summary>
        /// Checks the near miss closure rules.
        /// </summary>
        private void CheckNearMissClosureRules()
        {
            if (Incident != null)
            {
                // A blank or Minimal severity hides both sections and treats the user as fleet
                // manager. Any other severity leaves all three flags as they were.
                if (string.IsNullOrWhiteSpace(Incident.SeverityId) || Incident.SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.Minimal))
                {
                    IsFleetManagerPrimaryRole = true;
                    ShowMSQ = false;
                    ShowFLM = false;
                }
            }
        }
        /// <summary>
        /// Checks the unsafe act or condition closure rules.
        /// </summary>
        private void CheckUnsafeActOrConditionClosureRules()
        {
            if (Incident != null)
            {
                // Same rule as the near-miss check: a blank or Minimal severity skips the approval
                // sections.
                if (string.IsNullOrWhiteSpace(Incident.SeverityId) || Incident.SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.Minimal))
                {
                    IsFleetManagerPrimaryRole = true;
                    ShowMSQ = false;
                    ShowFLM = false;
                }
            }
        }
        /// <summary>
        /// Checks the accident closure rules.
        /// </summary>
        private void CheckAccidentClosureRules()
        {
            if (Incident != null)
            {
                // Here the threshold is LTI instead of Minimal. A blank or LTI severity hides the
                // sections. Otherwise each section is shown only if that approval has both an
                // approver id and a date.
                if (string.IsNullOrWhiteSpace(Incident.SeverityId) || Incident.SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.LTI))
                {
                    IsFleetManagerPrimaryRole = true;
                    ShowMSQ = false;
                    ShowFLM = false;
                }
                else
                {
                    // This branch only switches sections on and never sets ShowMSQ or ShowFLM to
                    // false.
                    if (!string.IsNullOrWhiteSpace(_incident.Msq) && _incident.MsqDate.HasValue)
                    {
                        ShowMSQ = true;
                    }
                    if (!string.IsNullOrWhiteSpace(_incident.FleetManager) && _incident.FleetManagerDate.HasValue)
                    {
                        ShowFLM = true;
                    }
                }
            }
        }
        /// <summary>
        /// Checks the incident closure rules.
        /// </summary>
        private void CheckIncidentClosureRules()
        {
            if (Incident != null)
            {
                // Same rule as the accident check, with a blank or LTI severity hiding both
                // sections.
                if (string.IsNullOrWhiteSpace(Incident.SeverityId) || Incident.SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.LTI))
                {
                    IsFleetManagerPrimaryRole = true;
                    ShowMSQ = false;
                    ShowFLM = false;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_incident.Msq) && _incident.MsqDate.HasValue)
                    {
                        ShowMSQ = true;
                    }
                    if (!string.IsNullOrWhiteSpace(_incident.FleetManager) && _incident.FleetManagerDate.HasValue)
                    {
                        ShowFLM = true;
                    }
                }
            }
        }
        /// <summary>
        /// Checks the illness closure rules.
        /// </summary>
        private void CheckIllnessClosureRules()
        {
            if (Incident != null)
            {
                // Same rule as the accident check, applied to illness reports.
                if (string.IsNullOrWhiteSpace(Incident.SeverityId) || Incident.SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.LTI))
                {
                    IsFleetManagerPrimaryRole = true;
                    ShowMSQ = false;
                    ShowFLM = false;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_incident.Msq) && _incident.MsqDate.HasValue)
                    {
                        ShowMSQ = true;
                    }
                    if (!string.IsNullOrWhiteSpace(_incident.FleetManager) && _incident.FleetManagerDate.HasValue)
                    {
                        ShowFLM = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Current User
        /// </summary>
        /// <returns></returns>
        private async Task GetCurrentUserAsync()
        {
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count drops even
            // when the call throws.
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call is swallowed and leaves _user unchanged. _userId is updated only
            // when a user is present.
            if (_user != null)
            {
                _userId = _user.UserId;
            }
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="reportId">The report identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetReportDetails(string reportId, CancellationToken token)
        {
            AddIsBusy();
            EvraTo.Contracts.DtoClasses.Incident incidentEntity = null;
            try
            {
                // A blank report id skips the service call, and an empty IncidentViewModel is
                // built below.
                if (!string.IsNullOrWhiteSpace(reportId))
                {
                    incidentEntity = await VMService.DataService.VesselHazoccService.GetIncidentById(reportId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (incidentEntity != null)
            {
                Incident = new IncidentViewModel(incidentEntity, NavigationContext, false);
                // True only when neither the MSQ date nor the fleet manager date is set.
                _isReportOpen = (!incidentEntity.MsqDate.HasValue && !Incident.FleetManagerDate.HasValue);
            }
            else
            {
                Incident = new IncidentViewModel(NavigationContext, false);
            }
            // The existing approval data is copied onto the new request. SetSave fills in only the
            // missing approver's fields, so the other approver's values are kept.
            CompleteRequest = new CloseHazOccRequestViewModel(NavigationContext, false);
            if (_incident != null)
            {
                CompleteRequest.VesselId = _incident.VesselId;
                CompleteRequest.ImrId = _incident.ImrId;
                CompleteRequest.FleetManagerComments = _incident.FleetManagerComments;
                CompleteRequest.FleetManagerCompletionDate = _incident.FleetManagerDate;
                CompleteRequest.FleetManagerId = _incident.FleetManager;
                CompleteRequest.HSEQManagerComments = _incident.MsqComments;
                CompleteRequest.HSEQManagerCompletionDate = _incident.MsqDate;
                CompleteRequest.HSEQManagerId = _incident.Msq;
            }
            // Today's date with the time removed; for example, 14:30 on any day becomes 00:00 of
            // that day. The setter passes it on to CompleteRequest.ClosedDate.
            CompletionDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            // Any change on the request re-evaluates Save. Cleanup detaches this handler.
            CompleteRequest.PropertyChanged += Incident_PropertyChanged;
            CompleteRequest.SetStartMarkDirty();
        }

        /// <summary>
        /// Gets the mapped roles for user.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetMappedRolesForUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Reads _user, so GetCurrentUserAsync must have finished. Without a user id, no
                // mappings are fetched.
                if (_user != null && !string.IsNullOrWhiteSpace(_user.UserId))
                {
                    _mappings = await VMService.DataService.SSSharedAPI.GetMappedRolesForUser(_user.UserId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only primary mappings count, so a user mapped to the fleet manager role as
            // non-primary gets false. With no mappings, both flags keep their previous values.
            if (_mappings != null && _mappings.Any())
            {
                IsFleetManagerPrimaryRole = (_mappings.Any(x => x.IsPrimary && x.Identifier == EnumsHelper.GetKeyValue(HazOccClosureRoles.FleetManager)));
                IsHSEQManagerPrimaryRole = (_mappings.Any(x => x.IsPrimary && x.Identifier == EnumsHelper.GetKeyValue(HazOccClosureRoles.HSEQManager)));
            }
        }

        /// <summary>
        /// Sets the save.
        /// </summary>
        private void SetSave()
        {
            // Without a workflow detail (for example, when the type or severity was blank) the
            // status and approver fields stay as loaded. Only the closure answers below are
            // attached.
            if (_applicableWorkflowDetail != null && CompleteRequest != null)
            {
                // Single approval: one save closes the report, records the current user as HSEQ
                // approver and uses the completion date for both approval dates.
                if (_applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.Single))
                {
                    CompleteRequest.StatusId = EnumsHelper.GetKeyValue(HazOccReportStatus.Closed);
                    CompleteRequest.HSEQManagerComments = CompletionComments;
                    CompleteRequest.HSEQManagerCompletionDate = _completionDate;
                    CompleteRequest.HSEQManagerId = _userId;
                    CompleteRequest.FleetManagerCompletionDate = _completionDate;
                }
                else if (_applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.Double))
                {
                    // Double approval: the HSEQ step is filled first. The fleet manager step is
                    // filled only once the MSQ date exists, and the reverse. When both dates
                    // already exist, no approver field changes.
                    if (!Incident.FleetManagerDate.HasValue && !Incident.MsqDate.HasValue)
                    {
                        //FM and MSQ not done
                        CompleteRequest.HSEQManagerCompletionDate = _completionDate;
                        CompleteRequest.HSEQManagerComments = CompletionComments;
                        CompleteRequest.HSEQManagerId = _userId;
                    }
                    else
                    {
                        if (!Incident.FleetManagerDate.HasValue && Incident.MsqDate.HasValue)
                        {
                            //FM not done
                            CompleteRequest.FleetManagerCompletionDate = _completionDate;
                            CompleteRequest.FleetManagerComments = CompletionComments;
                            CompleteRequest.FleetManagerId = _userId;
                        }
                        if (Incident.FleetManagerDate.HasValue && !Incident.MsqDate.HasValue)
                        {
                            //MSQ not done
                            CompleteRequest.HSEQManagerCompletionDate = _completionDate;
                            CompleteRequest.HSEQManagerComments = CompletionComments; 
                            CompleteRequest.HSEQManagerId = _userId;
                        }
                    }
                    // Status follows the comment fields, not the dates. On the first save of a
                    // fresh report the HSEQ comments are filled but FleetManagerComments, copied
                    // from the incident, is blank, so the status is PendingClosure. A later save
                    // fills the fleet manager comments and the status becomes Closed.
                    if (!string.IsNullOrWhiteSpace(CompleteRequest.HSEQManagerComments) && !string.IsNullOrWhiteSpace(CompleteRequest.FleetManagerComments) )
                    {
                        CompleteRequest.StatusId = EnumsHelper.GetKeyValue(HazOccReportStatus.Closed);
                    }
                    else
                    {
                        CompleteRequest.StatusId = EnumsHelper.GetKeyValue(HazOccReportStatus.PendingClosure);
                    }
                }
            }

            if (CompleteRequest != null && ClosureQuestions != null && ClosureQuestions.Any())
            {
                // Writes the closure answers onto the request entity so they are sent with the
                // completion call.
                CompleteRequest.Entity.HazoccAttributes = ClosureQuestions.Select(x => x.Entity).ToList();
            }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns></returns>
        bool CanSave()
        {
            // Save is enabled when the incident or any closure question is dirty, or when the
            // comments are non-blank. Validate still runs when the command executes.
            return ((Incident != null && Incident.IsDirty) || (ClosureQuestions != null && ClosureQuestions.Any(x => x.IsDirty)))
                || !string.IsNullOrWhiteSpace(CompletionComments) ;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        void Save()
        {
            // Validate runs before SetSave, so the request is filled in only for valid input.
            if (_completeRequest != null)
            {
                if (Validate())
                {
                    SetSave();
                    // The returned task is not awaited. CompleteReportAsync handles its own busy
                    // state and alerts.
                    CompleteReportAsync();
                }
            }
        }
        /// <summary>
        /// Completes the report asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task CompleteReportAsync()
        {
            AddIsBusy();
            // Cancels the token held from the last refresh or save before the completion call
            // starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                // A cancelled call leaves response null, which is reported as a failure below.
                response = await VMService.DataService.VesselHazoccService.CompleteHazOccReport(_completeRequest.Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Report completed successfully.");
                // The parent id is the messenger token, so only recipients registered with that
                // token receive the success flag.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(response.OperationSuccess, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Report complete Failed.");
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the complete request.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void Incident_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {            
            // Raised for any property of the request, so every edit re-evaluates CanSave.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the header data.
        /// </summary>
        /// <returns></returns>
        async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused. Later refreshes only change its
            // vessel id and reload it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                // There is no catch here, so a failure surfaces through Task.WhenAll in
                // RefreshAsync after busy is cleared.
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the closure question answers asynchronously.
        /// </summary>
        /// <param name="reportTypeId"></param>
        /// <returns>The task object representing the asynchronous operation..</returns>
        private async Task GetClosureQuestionAnswers(string reportTypeId)
        {
            AddIsBusy();
            // A default token cannot be cancelled, so a new refresh or save does not stop this
            // load.
            var token = new CancellationToken();
            // Asks only for the closure-question lookup attributes of this report and report type.
            HazoccAttributeDetailRequest request = new HazoccAttributeDetailRequest()
            {
                ImrId = _reportId,
                ReportTypeId = reportTypeId,
                HazoccLookupAttribute = new List<string>()
                {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.HazoccClosureQuestion)
                }
            };
            List<HazoccAttributeDetail> attributes = null;
            try
            {
                attributes = await VMService.DataService.VesselHazoccService.GetHazoccAttributeValues(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // With no attributes returned, ClosureQuestions keeps its earlier value.
            if (attributes != null && attributes.Any())
            {
                int srNo = 0;
                // Numbers the questions from 1 as the collection consumes the Select. Each
                // question gets its own group name, so the third question uses
                // HazoccClosureQuestion3.
                ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x => { HazoccClosureQuestionDetailViewModel model = new HazoccClosureQuestionDetailViewModel(x, NavigationContext); model.Index = ++srNo; model.RadioButtonGroupName = $"HazoccClosureQuestion{srNo}";  return model; }));
                if(ClosureQuestions != null && ClosureQuestions.Any())
                {
                    // Changes on any question re-evaluate Save, because CanSave checks whether any
                    // question is dirty.
                    ClosureQuestions.ToList().ForEach(closureQuestion => { closureQuestion.PropertyChanged += ClosureQuestion_PropertyChanged;  });
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ClosureQuestion control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ClosureQuestion_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the hazocc applicable workflow detail.
        /// </summary>
        /// <returns></returns>
        public async Task GetHazoccApplicableWorkflowDetail()
        {
            AddIsBusy();
            // Reuses the token created by RefreshAsync instead of making a new one.
            var token = GetCurrentCancellationToken();
            HazOccWorkflowRequest request = new HazOccWorkflowRequest()
            {
                TypeId = _incidentCommon?.ReportTypeID,                 
                SeverityId = Incident?.SeverityId,
            };           

            try
            {
                // The service is called only when both type and severity are known. Otherwise
                // _applicableWorkflowDetail keeps its previous value, which is null on a first
                // load.
                if (request != null && !string.IsNullOrWhiteSpace(request.TypeId) && !string.IsNullOrWhiteSpace(request.SeverityId))
                {
                    _applicableWorkflowDetail = await VMService.DataService.VesselHazoccService.GetHazoccApplicableWorkflowDetail(request,token);
                }
            }
            catch (OperationCanceledException)
            {               
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleanup the events
        /// </summary>
        public override void Cleanup()
        {
            // Releases the child view models before base cleanup.
            if (_incident != null)
            {
                _incident.Cleanup();
                _incident = null;
            }

            if (_completeRequest != null)
            {
                // Detaches the handler added in GetReportDetails before cleaning up the request.
                _completeRequest.PropertyChanged -= Incident_PropertyChanged;
                _completeRequest.Cleanup();
                _completeRequest = null;
            }
            if (_mappings != null)
            {
                _mappings.Clear();
                _mappings = null;
            }
            // Releases the question collection, whose items carry the
            // ClosureQuestion_PropertyChanged handler.
            if(_closureQuestions != null)
            {
                _closureQuestions.Cleanup();
                _closureQuestions = null;
            }
            if(_applicableWorkflowDetail != null)
            {
                _applicableWorkflowDetail = null;
            }
            // After this, reading SaveCommand builds a new command.
            _saveCommand = null;
            // Base cleanup runs last, after the child view models are released.
            base.Cleanup();
        }

        #endregion
    }
}
