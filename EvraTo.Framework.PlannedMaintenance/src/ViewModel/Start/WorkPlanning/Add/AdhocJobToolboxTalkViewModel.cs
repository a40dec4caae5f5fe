/*
 * Drives the toolbox-talk step of an ad hoc work-planning job: it loads crew, other attendees,
 * documents and acknowledgement data for the job and checks them before the job is saved. Refresh
 * takes the shared work-planning detail, prepares the performing-authority approval detail,
 * settles edit or view mode from the Completed status and then starts GetViewDataAsync without
 * awaiting it. That load gets the saved crew rows, can fall back to job safety analysis crew for
 * the job, and runs the vessel PIN/password attribute, toolbox talk log and current user lookups
 * in parallel before building the child collections. The IsAcknowledged and CrewAcknowledgedDate
 * setters push ticks, enable flags and dates onto every non-deleted child row, and the parent
 * hears of changes through RaiseExternalChanges. Validate alerts on each failed rule,
 * ValidationToolboxTalkSection applies the same rules silently plus a meeting-date check, and
 * SetSave, CheckViewIsDirty and ClearViewDirty report and reset edits.
 */
#region namespaces

using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CModelEnum = EvraTo.DataServices.Shared.Enumerations;
using VmDataEnumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using CModelVessel = EvraTo.Framework.Common.Model.VesselDetails;
using ServiceModelDto = EvraTo.Contracts.DtoClasses;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using JSACrewDetail = EvraTo.Contracts.Custom.JobSafetyAnalysis.JSACrewDetail;
using WorkPlanningCrewListResponse = EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningCrewListResponse;
using VesselSpecificAttribute = EvraTo.Contracts.Custom.Common.VesselSpecificAttribute;
using AttachmentParameters = EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

#endregion namespaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AdhocJobToolboxTalkViewModel : BaseViewModel
    {
       /// <summary>
       /// Parent callback that runs after IsAcknowledged changes and on document collection
       /// changes. The child collections and the document subscription get the delegate's value at
       /// the time they are built, so it must be assigned before Refresh, and a later reassignment
       /// does not reach children that already exist.
       /// </summary>
       public Action RaiseExternalChanges;
        #region Private Variables
        /// <summary>
        /// Set by the constructor and possibly rewritten in Refresh: an editable view that is not
        /// on a Completed job becomes view mode there, and nothing in this class turns it back to
        /// edit mode.
        /// </summary>
        private bool _isInViewMode;
        /// <summary>
        /// Job used only to load job safety analysis crew, and only for an editable Completed job
        /// with no saved crew rows.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// Filled by GetCrewDetails and passed to the crew collection as seed rows. It stays null
        /// until that load runs and keeps its contents across later refreshes that skip the load.
        /// </summary>
        private List<JSACrewDetail> _jsaCrewList;
        /// <summary>
        /// Rows from the same job safety analysis load that carry neither a crew id nor a temporary
        /// crew id, used to seed the other-attendees collection.
        /// </summary>
        private List<JSACrewDetail> _jsaOtherMeetingAttendees;
        /// <summary>
        /// Logged-in vessel user from GetCurrentUser, compared with the performing authority ids to
        /// set IsPerformingAuthorityLogin.
        /// </summary>
        private ServiceModelDto.VesselUserMain _user;
        #endregion

        #region Public Property
        /// <summary>
        /// Read-only for bindings. The constructor and Refresh write the backing field and raise
        /// the change by hand.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }

        /// <summary>
        /// Work-planning detail handed in by Refresh. Most loaders and initialisers dereference it
        /// directly, so Refresh must run before them.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }


        /// <summary>
        /// Fixed at construction and exposed read-only.
        /// </summary>
        private int _stepNumber;
        public int StepNumber
        {
            get => _stepNumber;
        }
        #region Document Attachment
        /// <summary>
        /// Built once by InitialiseDocumentDetails and kept across refreshes. Only Refresh is
        /// called on it again.
        /// </summary>
        private DocumentDetailCollectionViewModel _documentDetails;
        public DocumentDetailCollectionViewModel DocumentDetails
        {
            get { return _documentDetails; }
            set { Set(() => DocumentDetails, ref _documentDetails, value); }
        }
        #endregion

        #region Crew Details
        /// <summary>
        /// Rebuilt on every GetViewDataAsync run from the saved rows or the job safety analysis
        /// fallback.
        /// </summary>
        private CrewListEntityCollectionViewModel _crewList;
        public CrewListEntityCollectionViewModel CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }
        #endregion

        #region Other Attendees Details
        /// <summary>
        /// Rebuilt together with CrewList. It holds attendees identified by name only, with no crew
        /// id.
        /// </summary>
        private OtherAttendeesEditableCollectionViewModel _otherAttendeesList;
        public OtherAttendeesEditableCollectionViewModel OtherAttendeesList
        {
            get { return _otherAttendeesList; }
            set { Set(() => OtherAttendeesList, ref _otherAttendeesList, value); }
        }
        #endregion 

        #region Toolbox Talk Update
        /// <summary>
        /// Approval detail for the performing authority. Refresh fills it from an existing
        /// Completed approval, or creates an empty one filled from the shared object's performing
        /// authority.
        /// </summary>
        private WorkPlanningApprovalDetailResponseViewModel _toolboxTalkUpdateApprovalDetail;
        public WorkPlanningApprovalDetailResponseViewModel ToolboxTalkUpdateApprovalDetail
        {
            get { return _toolboxTalkUpdateApprovalDetail; }
            set { Set(() => ToolboxTalkUpdateApprovalDetail, ref _toolboxTalkUpdateApprovalDetail, value); }
        }

        private WorkPlanningCurrentUserDetailViewModel _toolboxTalkUpdateUserDetail;
        public WorkPlanningCurrentUserDetailViewModel ToolboxTalkUpdateUserDetail
        {
            get { return _toolboxTalkUpdateUserDetail; }
            set { Set(() => ToolboxTalkUpdateUserDetail, ref _toolboxTalkUpdateUserDetail, value); }
        }

        /// <summary>
        /// True only while the duty officer has not yet been informed. It is set in Refresh for an
        /// editable Completed job.
        /// </summary>
        private bool _isDutyOfficerEnabled;
        public bool IsDutyOfficerEnabled
        {
            get { return _isDutyOfficerEnabled; }
            set { Set(() => IsDutyOfficerEnabled, ref _isDutyOfficerEnabled, value); }
        }

        #endregion
        /// <summary>
        /// Vessel-level switch loaded by GetVesselSpecificAttributes, false until that returns.
        /// When true, each row must tick attended, understood and satisfied; when false, the
        /// performing authority must acknowledge and give a date.
        /// </summary>
        private bool _toolboxTalkWithPinAndPassword = false;
        public bool ToolboxTalkWithPinAndPassword
        {
            get { return _toolboxTalkWithPinAndPassword; }
            set { Set(() => ToolboxTalkWithPinAndPassword, ref _toolboxTalkWithPinAndPassword, value); }
        }
        /// <summary>
        /// A non-null value means a toolbox talk log already exists for the job, and
        /// GetCOWJobToolboxTalkLogDetailsAsync then marks the talk as acknowledged.
        /// </summary>
        private COWJobToolboxTalkDetailRes _toolboxTalkLogDetails;
        public COWJobToolboxTalkDetailRes ToolboxTalkLogDetails
        {
            get { return _toolboxTalkLogDetails; }
            set { Set(() => ToolboxTalkLogDetails, ref _toolboxTalkLogDetails, value); }
        }

        /// <summary>
        /// Shown acknowledger name. It comes from the log when one exists, otherwise from the
        /// performing authority. The loader writes the backing field and raises the change itself.
        /// </summary>
        private string _acknowledgedBy;
        public string AcknowledgedBy
        {
            get { return _acknowledgedBy; }
            set { Set(() => AcknowledgedBy, ref _acknowledgedBy, value); }
        }

        private string _acknowledgedByRole;
        public string AcknowledgedbyRole
        {
            get { return _acknowledgedByRole; }
            set { Set(() => AcknowledgedbyRole, ref _acknowledgedByRole, value); }
        }

        /// <summary>
        /// The log's submission time, or the current local time when no log exists.
        /// </summary>
        private DateTime? _acknowledgedOn;
        public DateTime? AcknowledgedOn
        {
            get { return _acknowledgedOn; }
            set { Set(() => AcknowledgedOn, ref _acknowledgedOn, value); }
        }

        /// <summary>
        /// Performing authority acknowledgement. The loader writes _isAcknowledged directly, so the
        /// cascade below runs only on later changes made through this setter.
        /// </summary>
        private bool _isAcknowledged;
        public bool IsAcknowledged
        {
            get { return _isAcknowledged; }
            set
            {
                // The cascade runs only when Set reports an actual change; assigning the same
                // value does nothing.
                if (Set(() => IsAcknowledged, ref _isAcknowledged, value))
                {
                    if (IsAcknowledged)
                    {
                        // Ticks every non-deleted row and copies the current CrewAcknowledgedDate
                        // onto it, but only on a Completed job.
                        SetAllCrewsOnAcknowledgement(true);
                    }
                    else
                    {
                        //Remove Crew Acknowledgement Date
                        SetAllCrewsOnAcknowledgement(false);
                        // Untick order matters. SetAllCrewsOnAcknowledgement(false) first copies
                        // the still-set date onto the rows, and this block then nulls the shared
                        // date, the own date and each row date. Assigning CrewAcknowledgedDate =
                        // null re-enters its setter, which changes nothing because it acts only on
                        // non-null values.
                        if (CrewAcknowledgedDate != null && SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed) && !_isInViewMode)
                        {
                            SharedObject.CrewAcknowledgedOn = null;
                            CrewAcknowledgedDate = null;

                            if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                            {
                                CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                                {
                                    if (!x.IsDeleted)
                                    {
                                        x.AcknowledgedOn = null;
                                    }
                                });
                            }
                            if (OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                            {
                                OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                                {
                                    if (!x.IsDeleted)
                                    {
                                        x.AcknowledgedOn = null;
                                    }
                                });
                            }
                        }
                    }
                    // Tells the parent after either branch so it can refresh its own state.
                    if (RaiseExternalChanges != null)
                    {
                        RaiseExternalChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Set true in GetViewDataAsync when the current user is the performing authority. This
        /// class never sets it back to false.
        /// </summary>
        private bool _isPerformingAuthorityLogin;
        public bool IsPerformingAuthorityLogin
        {
            get { return _isPerformingAuthorityLogin; }
            set { Set(() => IsPerformingAuthorityLogin, ref _isPerformingAuthorityLogin, value); }
        }

        /// <summary>
        /// Common acknowledgement date for the whole talk, loaded from
        /// SharedObject.CrewAcknowledgedOn in Refresh.
        /// </summary>
        private DateTime? _crewAcknowledgedDate;
        public DateTime? CrewAcknowledgedDate
        {
            get { return _crewAcknowledgedDate; }
            set
            {
                if (Set(() => CrewAcknowledgedDate, ref _crewAcknowledgedDate, value))
                {
                    // Only a non-null date on an editable Completed job is pushed to the shared
                    // object and to each non-deleted row. Clearing the date is handled in the
                    // IsAcknowledged setter, not here.
                    if (CrewAcknowledgedDate != null && SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed) && !_isInViewMode)
                    {
                        SharedObject.CrewAcknowledgedOn = CrewAcknowledgedDate;
                        if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                        {
                            CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                            {
                                if (!x.IsDeleted)
                                {
                                    x.AcknowledgedOn = CrewAcknowledgedDate;
                                }
                            });
                        }
                        if (OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                        {
                            OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                            {
                                if (!x.IsDeleted)
                                {
                                    x.AcknowledgedOn = CrewAcknowledgedDate;
                                }
                            });
                        }
                    }

                }
            }
        }

        #endregion

        #region Command
        /// <summary>
        /// Created lazily on first access. Cleanup nulls the field, so any later access builds a
        /// new command.
        /// </summary>
        private RelayCommand _navigateToMeetingGuidelinesCommand;
        public RelayCommand NavigateToMeetingGuidelinesCommand
        {
            get => _navigateToMeetingGuidelinesCommand ?? (_navigateToMeetingGuidelinesCommand = new RelayCommand(NavigateToMeetingGuidelines));
        }
        #endregion

        #region Constructor
        /// <summary>
        /// jobId is optional. Without it the job safety analysis fallback in GetViewDataAsync never
        /// runs.
        /// </summary>
        public AdhocJobToolboxTalkViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber, string jobId = null) : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            // The property has no setter, so bindings are notified by hand.
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            this._jobId = jobId;
        }
        /// <summary>
        /// Parameterless constructor for designers, using a design navigation context.
        /// </summary>
        public AdhocJobToolboxTalkViewModel() : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                //Use to Create Dummy Data
            }
        }
        #endregion


        /// <summary>
        /// Shows an alert for each failed rule instead of stopping at the first, so one call can
        /// raise several dialogs. The order is: at least one crew, then pending PIN ticks or the
        /// authority checks, then per-row dates only when all of those passed.
        /// </summary>
        public override bool Validate()
        {
            List<string> crews = new List<string>();
            List<string> attendees = new List<string>();
            var isValid = true;
            // In PIN mode every non-deleted row with any of its three ticks not true is listed by
            // name. Unset values count as pending too.
            if (ToolboxTalkWithPinAndPassword == true)
            {
                if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                {
                    CrewList.Where(x => !x.IsDeleted && (x.IsMeetingAttended != true || x.IsInstructionUnderstood != true || x.IsSatisfied != true)).ToList().ForEach(x =>
                    {
                        crews.Add(x.CrewName);
                    });
                }
                if (OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                {
                    OtherAttendeesList.Where(x => !x.IsDeleted && (x.IsMeetingAttended != true || x.IsInstructionUnderstood != true || x.IsSatisfied != true)).ToList().ForEach(x =>
                    {
                        attendees.Add(x.OtherCrewName);
                    });
                }
            }

            string error = string.Empty;
            // Each name goes on its own line after a bullet, for example crews A and B give
            // "…pending :\n● A\n● B".
            string bullet = "\n● ";

            // Alerts when no non-deleted crew exists, but the checks below still run and may alert
            // again.
            if (CrewList == null || CrewList.Count == 0 || CrewList.Any(x => !x.IsDeleted) == false)
            {
                error = "Aleast one crew attendee should be present";
                isValid = false;
                VMService.DialogService.Alert(error);
            }
            // Pending ticks take precedence and skip the authority checks below. A crew list
            // replaces error, while an attendee list is appended after a blank line to whatever
            // error already holds, including the missing-crew text.
            if ( crews?.Any() == true || attendees?.Any() == true)
            {
                if (crews?.Any() == true)
                    error = "Acknowledgement of the following crew members is pending :" + bullet + string.Join("" + bullet + "", crews) ;

                if (attendees?.Any() == true)
                {
                    if (!string.IsNullOrWhiteSpace(error))
                        error += "\n\n";
                    error += "Acknowledgement of the following other meeting attendees is pending :" + bullet + string.Join("" + bullet +"", attendees);
                }
                isValid = false;
                VMService.DialogService.Alert(error);
            }
            else if (ToolboxTalkWithPinAndPassword == false && IsAcknowledged == false)
            {
                error+= "Performing authority acknowledgement is mandatory.";
                isValid = false;
                VMService.DialogService.Alert(error);
            }
            else if (ToolboxTalkWithPinAndPassword == false)
            {
                if(IsAcknowledged && CrewAcknowledgedDate == null)
                {
                    error += "Acknowledgement Date and Time is mandatory.";
                    isValid = false;
                    VMService.DialogService.Alert(error);
                }
                else if (CrewAcknowledgedDate != null && SharedObject.PlanDate != null && CrewAcknowledgedDate.Value.Date < SharedObject.PlanDate.Value.Date)
                {
                    error += "Acknowledgement Date cannot be less than plan date.";
                    isValid = false;
                    VMService.DialogService.Alert(error);
                }
                else if (CrewAcknowledgedDate != null && SharedObject.EstimatedCompletionDate != null && CrewAcknowledgedDate.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                {
                    error += "Acknowledgement Date cannot be greater than est. completion date.";
                    isValid = false;
                    VMService.DialogService.Alert(error);
                }
            }

            //Validation - Crew
            if (isValid && CrewList != null && CrewList.Any(x => !x.IsDeleted))
            {
                CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                {
                    if (!x.IsDeleted)
                    {
                        if (!x.AcknowledgedOn.HasValue)
                        {
                            error += "Acknowledgement Date and Time is mandatory for each crew.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.PlanDate != null && x.AcknowledgedOn.Value.Date < SharedObject.PlanDate.Value.Date)
                        {
                            error += "Acknowledgement Date for any crew cannot be less than plan date.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.EstimatedCompletionDate != null && x.AcknowledgedOn.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                        {
                            error += "Acknowledgement Date for any crew cannot be greater than est. completion date.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                    }
                });
            }

            //Validation - Other Crew Attendees
            if (isValid && OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
            {
                OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                {
                    if (!x.IsDeleted)
                    {
                        if (!x.AcknowledgedOn.HasValue)
                        {
                            error += "Acknowledgement Date and Time is mandatory for each attendee.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.PlanDate != null && x.AcknowledgedOn.Value.Date < SharedObject.PlanDate.Value.Date)
                        {
                            error += "Acknowledgement Date for any attendee cannot be less than plan date.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.EstimatedCompletionDate != null && x.AcknowledgedOn.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                        {
                            error += "Acknowledgement Date for any attendee cannot be greater than est. completion date.";
                            isValid = false;
                            VMService.DialogService.Alert(error);
                        }
                    }
                });
            }
            // Both this class's rules and the base rules must pass.
            return base.Validate() && isValid;
        }

        #region Get Detail View Data
        /// <summary>
        /// Loads everything the step needs and rebuilds the child collections. Refresh starts it
        /// without awaiting, so callers see the data fill in later.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            List<WorkPlanningCrewListResponse> data = null;
            List<WorkPlanningCrewListResponse> crewData = null;
            List<WorkPlanningCrewListResponse> otherAttendeeData = null;

            // Every load in this pass shares one token from the base class, taken after the
            // previous one is released.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // Busy count is raised here and always lowered in the finally block, even on
            // cancellation.
            AddIsBusy();
            try
            {
                // Missing vessel or job ids skip the fetch, and data stays null.
                if(SharedObject !=null && !string.IsNullOrWhiteSpace(SharedObject.VesselId) && !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    data = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCrewlistAndOtherAttendees(SharedObject.VesselId, SharedObject.PpwId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A row with a crew id or a temporary crew id is crew, and a row with neither is an
            // other attendee. Three rows with ids and one with only a name split as three and one.
            if (data != null && data.Any())
            {
                crewData = data.Where(x => !string.IsNullOrWhiteSpace(x.CrewId) || !string.IsNullOrWhiteSpace(x.CrewTempId)).ToList();
                otherAttendeeData = data.Where(x => string.IsNullOrWhiteSpace(x.CrewId) && string.IsNullOrWhiteSpace(x.CrewTempId)).ToList();
            }

            // Job safety analysis crew is fetched only for an editable Completed job with a job id
            // when there are no saved rows. That means data is null, empty, or every row has a
            // blank WpcId.
            if (!string.IsNullOrWhiteSpace(_jobId) && SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed) && _isInViewMode == false )
            {
                if (data == null || data.All(x => string.IsNullOrWhiteSpace(x.WpcId)))
                {
                    await GetCrewDetails(_jobId, token);
                }
            }

            // The three independent loads run in parallel and must finish first, because the
            // children read ToolboxTalkWithPinAndPassword and SetCrewAcknowledgementEnability
            // reads IsAcknowledged.
            await Task.WhenAll(new Task[]
            {
                GetVesselSpecificAttributes(token),
                GetCOWJobToolboxTalkLogDetailsAsync(token),
                GetCurrentUser(token),
            });

            // Both children are built even when the lists are null, and they keep the job safety
            // analysis lists from an earlier run if the fallback was skipped this time.
            InitialiseCrewThirdPartyData(crewData, _jsaCrewList);
            InitialiseOtherAttendeesData(otherAttendeeData, _jsaOtherMeetingAttendees);
            InitialiseDocumentDetails();
            // Runs only after the children exist, so the row enable flags match the loaded
            // acknowledgement state.
            SetCrewAcknowledgementEnability();

            if (SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed))
            {
                // Matches the user by crew id or by temporary crew id, whichever the performing
                // authority has.
                if (_user != null && ((!string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwId) && _user.CrewId == SharedObject.PerformingAuthorityCrwId) ||
                    (!string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwIdTp) && _user.CrwIdTp == SharedObject.PerformingAuthorityCrwIdTp)
                    ))
                {
                    IsPerformingAuthorityLogin = true;
                }
                // Captured once at load time. Whether the date rule applies stays fixed until the
                // next load, while the rule itself reads the current date and the current
                // SharedObject.
                var validateAcknowledgementDate = IsAcknowledged && SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed) && !_isInViewMode;
                AddPropertyValidation<DateTime?>(() => CrewAcknowledgedDate, () =>
                {
                    if (validateAcknowledgementDate)
                    {
                        if (CrewAcknowledgedDate == null)
                        {
                            return string.Format("{0} cannot be blank.", "Acknowledgement date");
                        }
                        else if (CrewAcknowledgedDate != null && SharedObject.PlanDate != null && CrewAcknowledgedDate.Value.Date < SharedObject.PlanDate.Value.Date)
                        {
                            return "Acknowledgement date cannot be less than plan date.";
                        }
                        else if (CrewAcknowledgedDate != null && SharedObject.EstimatedCompletionDate != null && CrewAcknowledgedDate.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                        {
                            return "Acknowledgement date cannot be greater than estimated completion date.";
                        }
                    }
                    return null;
                });
            }
        }

        /// <summary>
        /// Applies row editability on a Completed job. The children also call it back through
        /// RaiseToolboxAcknowledgementEnability.
        /// </summary>
        private void SetCrewAcknowledgementEnability()
        {
            if (SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed))
            {
                // Outside PIN mode, rows are locked until the authority acknowledges and unlocked
                // afterwards. In PIN mode the flags are left as they are.
                if (ToolboxTalkWithPinAndPassword == false && IsAcknowledged == false)
                {
                    if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                    {
                        CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                        {
                            if (!x.IsDeleted)
                            {
                                x.IsAcknowledgementEnable = false;
                            }
                        });
                    }
                    if (OtherAttendeesList != null && OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                    {
                        OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                        {
                            if (!x.IsDeleted)
                            {
                                x.IsAcknowledgementEnable = false;
                            }
                        });
                    }
                }
                else if (ToolboxTalkWithPinAndPassword == false && IsAcknowledged == true)
                {
                    if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                    {
                        CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                        {
                            if (!x.IsDeleted)
                            {
                                x.IsAcknowledgementEnable = true;
                            }
                        });
                    }
                    if (OtherAttendeesList != null && OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                    {
                        OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                        {
                            if (!x.IsDeleted)
                            {
                                x.IsAcknowledgementEnable = true;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Resets both lists before the fetch, so a cancelled or empty result leaves empty lists
        /// rather than null.
        /// </summary>
        private async Task GetCrewDetails(string jobId, System.Threading.CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(jobId))
            {
                _jsaCrewList = new List<JSACrewDetail>();
                _jsaOtherMeetingAttendees = new List<JSACrewDetail>();
                AddIsBusy();
                List<JSACrewDetail> crewList = null;
                try
                {
                    crewList = await VMService.DataService.VesselJSAService.GetJSACrewDetail(jobId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (crewList != null && crewList.Any())
                {
                    // Deleted rows are dropped, and the rest are split by crew id or CRW_ID_TP in
                    // the same way GetViewDataAsync splits saved rows.
                    foreach (var crew in crewList.Where(x => !x.IsDeleted))
                    {
                        if (!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                        {
                            _jsaCrewList.Add(crew);
                        }
                        else if (string.IsNullOrWhiteSpace(crew.CrewId) && string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                        {
                            _jsaOtherMeetingAttendees.Add(crew);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the plan and estimated completion dates and the PIN mode so the crew collection
        /// can apply them. Requires SharedObject.
        /// </summary>
        private void InitialiseCrewThirdPartyData(List<WorkPlanningCrewListResponse> crewData, List<JSACrewDetail> jsaCrewList)
        {
            CrewList = new CrewListEntityCollectionViewModel(NavigationContext, SharedObject.VesselId, RaiseExternalChanges, crewData, jsaCrewList, ToolboxTalkWithPinAndPassword, SharedObject.PlanDate, SharedObject.EstimatedCompletionDate);
            // Lets the crew collection ask this view model to reapply row enable flags.
            CrewList.RaiseToolboxAcknowledgementEnability = SetCrewAcknowledgementEnability;
            
        }

        private void InitialiseOtherAttendeesData(List<WorkPlanningCrewListResponse> otherAttendeeData, List<JSACrewDetail> jsaOtherMeetingAttendees)
        {
            // The attendee collection gets no vessel id, unlike the crew collection, and otherwise
            // the same settings.
            OtherAttendeesList = new OtherAttendeesEditableCollectionViewModel(NavigationContext, RaiseExternalChanges, otherAttendeeData, jsaOtherMeetingAttendees, ToolboxTalkWithPinAndPassword, SharedObject.PlanDate, SharedObject.EstimatedCompletionDate);
            OtherAttendeesList.RaiseToolboxAcknowledgementEnability = SetCrewAcknowledgementEnability;
        }

        /// <summary>
        /// Attachments are keyed to the job's PpwId under the toolbox talk category and marked as a
        /// final save, with linking hidden.
        /// </summary>
        private void InitialiseDocumentDetails()
        {
            if (DocumentDetails == null)
            {
                DocumentDetails = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = SharedObject.PpwId,
                    VesselId = SharedObject.VesselId,
                    IsFinalSave = true,
                    DocumentSubModule = CModelEnum.Common.SubModule.PMSWorkplanning,
                    Category = CModelEnum.Document.DocumentCategory.ToolboxTalk,
                    IsLinkButtonVisible = false,
                    EtxId = "GLAS00000189"
                });
            }

            // Forwards document changes to the parent and then reloads the document list.
            DocumentDetails.OnDocumentCollectionChanged += RaiseExternalChanges;
            DocumentDetails.Refresh();
        }
        /// <summary>
        /// Opens the crew meeting guidelines dialog through module navigation.
        /// </summary>
        private void NavigateToMeetingGuidelines()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCrewMeetingGuidelinesDialogView(NavigationContext);
        }

        /// <summary>
        /// Requests only the PIN/password attribute. If the vessel id is blank, the call is
        /// cancelled, or the attribute is missing, the mode stays as it was.
        /// </summary>
        private async Task GetVesselSpecificAttributes(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            var vesselSpecificAttributeTypes = new List<CModelEnum.Vessel.VesselSpecificAttributeType>
            {
                CModelEnum.Vessel.VesselSpecificAttributeType.ToolboxTalkWithPinAndPassword
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.VesselId))
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new CModelVessel.GetVesselSpecificAttributesRequest()
                    {
                        VesselId = SharedObject.VesselId,
                        AttributeType = vesselSpecificAttributeTypes,
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                // The attribute is picked by its lookup code, and a null ValueBit counts as false.
                var vesselAttributeToolboxTalkWithPinAndPassword = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(CModelEnum.Vessel.VesselSpecificAttributeType.ToolboxTalkWithPinAndPassword));
                if (vesselAttributeToolboxTalkWithPinAndPassword != null)
                {
                    // Writes the backing field and raises the change by hand, as the other loaders
                    // do.
                    _toolboxTalkWithPinAndPassword = vesselAttributeToolboxTalkWithPinAndPassword.ValueBit ?? false;
                    RaisePropertyChanged(() => ToolboxTalkWithPinAndPassword);
                }
            }
        }

        private async Task GetCOWJobToolboxTalkLogDetailsAsync(System.Threading.CancellationToken token)
        {
            // The request is built before the check, but the call is made only when PpwId is set.
            var request = new COWJobToolboxTalkDetailReq()
            {
                PpwId = SharedObject.PpwId,
                VesselId = SharedObject.VesselId,
            };
            AddIsBusy();           
            try
            {
                if(!string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    ToolboxTalkLogDetails = await VMService.DataService.VesselPMSService.GetCOWJobToolboxTalkLogDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An existing log means the talk was already submitted. Writing _isAcknowledged
            // directly marks it acknowledged without running the setter's cascade onto crew rows.
            if (ToolboxTalkLogDetails != null)
            {
                _acknowledgedBy = ToolboxTalkLogDetails.SubmittedByUserName;
                _acknowledgedByRole = ToolboxTalkLogDetails.SubmittedByUserRole;
                _acknowledgedOn = ToolboxTalkLogDetails.SubmittedOnDate;
                _isAcknowledged = true;
                RaisePropertyChanged(() => IsAcknowledged);
            }
            else
            {
                // With no log, the performing authority and the current time are shown, and
                // IsAcknowledged keeps its value. A blank full name is stored as null.
                if (SharedObject != null)
                {
                    _acknowledgedBy = !string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityFullName) ? SharedObject.PerformingAuthorityFullName : null;
                    _acknowledgedByRole = SharedObject.PerformingAuthorityRank;
                    _acknowledgedOn = DateTime.Now;
                }                
            }

            // Raised in both branches so the bound fields update together.
            RaisePropertyChanged(() => AcknowledgedBy);
            RaisePropertyChanged(() => AcknowledgedbyRole);
            RaisePropertyChanged(() => AcknowledgedOn);
        }

        /// <summary>
        /// On a Completed job, sets the three ticks and the enable flag of every non-deleted row to
        /// isChecked. It also copies the current CrewAcknowledgedDate, which may be null, onto each
        /// row.
        /// </summary>
        private void SetAllCrewsOnAcknowledgement(bool isChecked)
        {
            if (SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed))
            {
                if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                {
                    CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                    {
                        if (!x.IsDeleted)
                        {
                            x.IsMeetingAttended = isChecked;
                            x.IsInstructionUnderstood = isChecked;
                            x.IsSatisfied = isChecked;
                            x.IsAcknowledgementEnable = isChecked;
                            x.AcknowledgedOn = CrewAcknowledgedDate;
                        }
                    });
                }
                if (OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                {
                    OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                    {
                        if (!x.IsDeleted)
                        {
                            x.IsMeetingAttended = isChecked;
                            x.IsInstructionUnderstood = isChecked;
                            x.IsSatisfied = isChecked;
                            x.IsAcknowledgementEnable = isChecked;
                            x.AcknowledgedOn = CrewAcknowledgedDate;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Fetches the logged-in vessel user that is used for the performing-authority check.
        /// Like the other loads, the busy count is always lowered when the call ends.
        /// </summary>
        private async Task GetCurrentUser(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _user = await ServiceLocator.Current.GetInstance<Common.DataServices.IDataService>().SSSharedAPI.GetCurrentVeselUser(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        /// <summary>
        /// Silent form of Validate: no dialogs, the same precedence, plus a check of the crew
        /// meeting date against the plan.
        /// </summary>
        public bool ValidationToolboxTalkSection()
        {
            List<string> crews = new List<string>();
            List<string> attendees = new List<string>();
            var isValid = true;
            if (ToolboxTalkWithPinAndPassword == true)
            {
                if (CrewList != null && CrewList.Any(x => !x.IsDeleted))
                {
                    CrewList.Where(x => !x.IsDeleted && (x.IsMeetingAttended != true || x.IsInstructionUnderstood != true || x.IsSatisfied != true)).ToList().ForEach(x =>
                    {
                        crews.Add(x.CrewName);
                    });
                }
                if (OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
                {
                    OtherAttendeesList.Where(x => !x.IsDeleted && (x.IsMeetingAttended != true || x.IsInstructionUnderstood != true || x.IsSatisfied != true)).ToList().ForEach(x =>
                    {
                        attendees.Add(x.OtherCrewName);
                    });
                }
            }
            #region Header Validation

            // The meeting value is compared as is against the date parts of the plan and estimated
            // completion dates, and a missing completion date removes the upper bound. With a null
            // SharedObject this check is skipped, and isValid keeps its starting true.
            if (SharedObject != null)
            {
                if (SharedObject.CrewMeetingDate != null && SharedObject.PlanDate != null && SharedObject.CrewMeetingDate >= SharedObject.PlanDate.Value.Date && (SharedObject.EstimatedCompletionDate == null || SharedObject.CrewMeetingDate <= SharedObject.EstimatedCompletionDate.Value.Date))
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                }
            }
            #endregion

            // Not having any non-deleted crew fails the section, but the checks below still run.
            if (CrewList == null || CrewList.Count == 0 || CrewList.Any(x => !x.IsDeleted) == false)
            {
                isValid = false;
            }
            // Same precedence as Validate: pending PIN ticks skip the authority and date checks.
            if (crews?.Any() == true || attendees?.Any() == true)
            {
                isValid = false;
            }
            else if (ToolboxTalkWithPinAndPassword == false && IsAcknowledged == false)
            {
                isValid = false;
            }
            else if (ToolboxTalkWithPinAndPassword == false && IsAcknowledged == true && CrewAcknowledgedDate == null)
            {
                isValid = false;
            }
            else if (ToolboxTalkWithPinAndPassword == false && CrewAcknowledgedDate != null && SharedObject.PlanDate != null && CrewAcknowledgedDate.Value.Date < SharedObject.PlanDate.Value.Date)
            {
                isValid = false;
            }
            else if (ToolboxTalkWithPinAndPassword == false && CrewAcknowledgedDate != null && SharedObject.EstimatedCompletionDate != null && CrewAcknowledgedDate.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
            {
                isValid = false;
            }

            //Validation - Crew
            if (isValid && CrewList != null && CrewList.Any(x => !x.IsDeleted))
            {
                CrewList.Where(x => !x.IsDeleted).ForEach(x =>
                {
                    if (!x.IsDeleted)
                    {
                        if (!x.AcknowledgedOn.HasValue)
                        {
                            isValid = false;
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.PlanDate != null && x.AcknowledgedOn.Value.Date < SharedObject.PlanDate.Value.Date)
                        {
                            isValid = false;
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.EstimatedCompletionDate != null && x.AcknowledgedOn.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                        {
                            isValid = false;
                        }
                    }
                });
            }

            //Validation - Other Crew Attendees
            if (isValid && OtherAttendeesList != null && OtherAttendeesList.Any(x => !x.IsDeleted))
            {
                OtherAttendeesList.Where(x => !x.IsDeleted).ForEach(x =>
                {
                    if (!x.IsDeleted)
                    {
                        if (!x.AcknowledgedOn.HasValue)
                        {
                            isValid = false;
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.PlanDate != null && x.AcknowledgedOn.Value.Date < SharedObject.PlanDate.Value.Date)
                        {
                            isValid = false;
                        }
                        else if (x.AcknowledgedOn != null && SharedObject != null && SharedObject.EstimatedCompletionDate != null && x.AcknowledgedOn.Value.Date > SharedObject.EstimatedCompletionDate.Value.Date)
                        {
                            isValid = false;
                        }
                    }
                });
            }
            return base.Validate() && isValid;
        }
        /// <summary>
        /// Order matters: SharedObject is set first, then the approval detail, view mode and date,
        /// and the asynchronous load comes last so it sees the final mode.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;

            // Reuses the approval already recorded with the Completed status, when there is one.
            if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed)))
            {
                var existingApproval = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed));
                if (existingApproval != null)
                {
                    ToolboxTalkUpdateApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(existingApproval, NavigationContext, false);
                }
            }

            // A detail from an earlier Refresh is kept when no Completed approval is found. Only a
            // first call without one creates an empty detail.
            if (ToolboxTalkUpdateApprovalDetail == null)
            {
                ToolboxTalkUpdateApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(NavigationContext, false);
            }

            // An approval without a name gets the performing authority ids and rank id. The shown
            // name is built as "Forename Surname".
            if (SharedObject != null && string.IsNullOrWhiteSpace(ToolboxTalkUpdateApprovalDetail.CrewFullName))
            {
                ToolboxTalkUpdateApprovalDetail.ApproverCrwId = SharedObject.PerformingAuthorityCrwId;
                ToolboxTalkUpdateApprovalDetail.ApproverCrwIdTemp = SharedObject.PerformingAuthorityCrwIdTp;
                if (string.IsNullOrWhiteSpace(ToolboxTalkUpdateApprovalDetail.CrewFullName))
                {
                    ToolboxTalkUpdateApprovalDetail.CrewFullName = SharedObject.PerformingAuthorityForename + " " + SharedObject.PerformingAuthoritySurname;
                    ToolboxTalkUpdateApprovalDetail.ApproverRank = SharedObject.PerformingAuthorityRank;
                }
                ToolboxTalkUpdateApprovalDetail.ApproverCrwRnkId = SharedObject.PerformingAuthorityRnkId;
            }

            // Only editable views start dirty tracking on the approval detail.
            if (!_isInViewMode)
            {
                ToolboxTalkUpdateApprovalDetail.SetStartMarkDirty();
            }
            if (!_isInViewMode)
            {
                // Edit mode holds only for a Completed job. Any other status switches to view mode
                // for the rest of this view model's life.
                if (SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(VmDataEnumerations.WorkPlanningStatus.Completed))
                {
                    _isInViewMode = false;
                    IsDutyOfficerEnabled = SharedObject.DutyOfficerInformed != true;
                    SharedObject.IsValidateCrewMeetingDate = true;
                    // Resets this view model's dirty flag after the setup assignments above.
                    ClearIsDirty();
                }
                else
                {
                    _isInViewMode = true;
                }
                RaisePropertyChanged(() => IsInViewMode);
            }
            // Going through the setter pushes a non-null date onto whatever rows exist now.
            // GetViewDataAsync rebuilds the rows afterwards.
            CrewAcknowledgedDate = SharedObject?.CrewAcknowledgedOn;
            // Not awaited, so Refresh returns before the data arrives.
            var task = GetViewDataAsync();
        }

        /// <summary>
        /// Collects rows for saving: saved rows (with a WpcId) that are dirty, deleted ones
        /// included, and unsaved rows that are not deleted. A row added and then deleted before
        /// saving is left out.
        /// </summary>
        public List<WorkPlanningCrewListResponse> SetSave()
        {
            var modifiedCrewAndAttendesList = new List<WorkPlanningCrewListResponse>();

            if (CrewList != null && CrewList.Any())
            {
                modifiedCrewAndAttendesList.AddRange(CrewList.Where(x => (x.IsDirty && !string.IsNullOrWhiteSpace(x.WpcId)) || (!x.IsDeleted && string.IsNullOrWhiteSpace(x.WpcId))).Select(x => x.Entity));
            }
            if (OtherAttendeesList != null && OtherAttendeesList.Any())
            {
                modifiedCrewAndAttendesList.AddRange(OtherAttendeesList.Where(x => (x.IsDirty && !string.IsNullOrWhiteSpace(x.WpcId)) || (!x.IsDeleted && string.IsNullOrWhiteSpace(x.WpcId))).Select(x => x.Entity));
            }

            return modifiedCrewAndAttendesList;
        }

        /// <summary>
        /// The view is dirty if this view model, either collection, or any row in them is dirty.
        /// </summary>
        public bool CheckViewIsDirty()
        {
            var viewIsDirty = false;

            if (IsDirty)
            {
                viewIsDirty = true;
            }

            if (CrewList != null)
            {
                viewIsDirty = viewIsDirty || CrewList.IsDirty || CrewList.Any(x => x.IsDirty);
            }

            if (OtherAttendeesList != null)
            {
                viewIsDirty = viewIsDirty || OtherAttendeesList.IsDirty || OtherAttendeesList.Any(x => x.IsDirty);
            }

            return viewIsDirty;
        }

        /// <summary>
        /// Clears the same flags that CheckViewIsDirty reads, plus the approval detail's flag.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }

            if (CrewList != null)
            {
                CrewList.ClearIsDirty();
                if (CrewList.Any())
                {
                    CrewList.ToList().ForEach(x => x.ClearIsDirty());
                }

            }

            if (OtherAttendeesList != null)
            {
                OtherAttendeesList.ClearIsDirty();
                if (OtherAttendeesList.Any())
                {
                    OtherAttendeesList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            if (ToolboxTalkUpdateApprovalDetail != null)
            {
                ToolboxTalkUpdateApprovalDetail.ClearIsDirty();
            }
        }

        /// <summary>
        /// Cleans up the child view models and drops them, so any later use needs a new Refresh.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentDetails != null)
            {
                _documentDetails.Cleanup();
                _documentDetails = null;
            }

            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            if (_otherAttendeesList != null)
            {
                _otherAttendeesList.Cleanup();
                _otherAttendeesList = null;
            }

            _navigateToMeetingGuidelinesCommand = null;

            base.Cleanup();
        }
    }
}
