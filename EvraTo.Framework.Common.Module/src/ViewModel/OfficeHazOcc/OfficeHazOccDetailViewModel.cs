/*
 * Wraps an office hazocc detail entity for an edit screen, exposing its fields as notifying,
 * dirty-tracking properties plus derived flags, lookups and validation rules. Both constructors
 * run OnInitialised, which loads roles, builds the user lookup, registers validations, fills
 * default dates and gender options and works out whether the accident party is editable. Later,
 * picking a vessel, user, role, date or work-related option writes the matching entity field,
 * while a report type change recomputes the accident flags and clears the accident party.
 * ExecuteSave sends the entity to the vessel hazocc service; Cleanup releases child view models
 * and lists.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    #region Namespaces

    using GalaSoft.MvvmLight.Threading;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ViewModel;

    #endregion Namespaces

    public partial class OfficeHazOccDetailViewModel : BaseEntityWrapper<OfficeHazOccDetail>
    {
        #region Private variables

        /// <summary>
        /// Invoked by RaiseExternalChanges after either nullable date mirror is set; as a public
        /// field any owner can assign or replace the handler, and a null value just skips the call.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Set while InitialiseUserLookup holds a busy mark for the user lookup;
        /// SetDetailsOnRefresh removes the mark and clears this flag, so only its first run
        /// releases it.
        /// </summary>
        private bool _isUserLookupBusy;

        /// <summary>
        /// While true, SelectedUser changes skip OnSelectedUserChanged; SetDetailsOnRefresh clears
        /// it at the end of every run.
        /// </summary>
        private bool _isInitialLoad;

        /// <summary>
        /// Nullable mirrors of ReportDate and IncidentDate for the date pickers; they can hold null
        /// when the user blanks a field, which the non-nullable entity dates cannot.
        /// </summary>
        private DateTime? _nullReportDate;

        private DateTime? _nullOccuranceDate;

        private string _vesselName;

        private VesselLookupWrapper _selectedVessel;

        private bool _isCrewAccidentReport;

        /// <summary>
        /// True for a TA report, or for a CA report whose person is outside the office user list;
        /// recomputed by UpdateAccidentPartyEnability.
        /// </summary>
        private bool _isAccidentPartyEditable;

        private List<Lookup> _genderList;

        private bool _isAccident;

        private UserLookupControlViewModel _userLookup;

        private BaseScrollItem<UserSearchResponse> _selectedUser;

        private List<RoleDetails> _roleList;

        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Backing flags for the two work-related radio options; OnInitialised seeds them from
        /// WorkRelated without going through their setters.
        /// </summary>
        private bool _workRelatedYes;

        private bool _workRelatedNo;

        private RoleDetails _selectedRole;

        /// <summary>
        /// Marks that the person in a CA report is entered by hand rather than picked from the user
        /// lookup; in CreateValidations it lifts the crew rule and adds the date of birth and role
        /// rules.
        /// </summary>
        private bool _notInOfficeUserList;

        #endregion Private variables

        #region Public properties

        /// <summary>
        /// Entity-backed property pattern repeated for each field below: with no Entity the getter
        /// returns the type default and the setter does nothing at all, not even notify.
        /// </summary>
        public string ClassificationId
        {
            get { return Entity != null ? Entity.ClassificationId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the incoming value by reference and may replace
                    // it before the comparison, so the stored value can differ from the one
                    // assigned.
                    OnClassificationIdChanging(ref value);

                    // Only a real change writes the entity, marks the wrapper dirty and runs the
                    // Changed hook; assigning the same value again leaves the dirty state
                    // untouched.
                    if (!object.Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();

                        OnClassificationIdChanged();
                    }

                    // Notification fires even when nothing changed, so a binding whose value was
                    // replaced by the Changing hook is refreshed with the stored value.
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);

                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();

                        OnCommentsChanged();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();

                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);

                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();

                        OnImrIdChanged();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as DateTime.MinValue; SetDefaultValues treats
        /// that default as unset and replaces it with the current time.
        /// </summary>
        public DateTime IncidentDate
        {
            get { return Entity == null ? default(DateTime) : Entity.IncidentDate; }
            set
            {
                if (Entity != null)
                {
                    OnIncidentDateChanging(ref value);

                    if (!object.Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();

                        OnIncidentDateChanged();
                    }

                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }
        public DateTime ReportDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);

                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();

                        OnReportDateChanged();
                    }

                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// A real change here calls the private OnReportTypeIdChanged below, which recomputes the
        /// accident flags and clears the accident party; any party field that held a value marks
        /// the wrapper dirty again.
        /// </summary>
        public string ReportTypeId
        {
            get { return Entity != null ? Entity.ReportTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnReportTypeIdChanging(ref value);

                    if (!object.Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();

                        OnReportTypeIdChanged();
                    }

                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        public string SeverityId
        {
            get { return Entity != null ? Entity.SeverityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnSeverityIdChanging(ref value);

                    if (!object.Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();

                        OnSeverityIdChanged();
                    }

                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }

        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);

                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();

                        OnUpdatedByChanged();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime UpdatedDate
        {
            get { return Entity == null ? default(DateTime) : Entity.UpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedDateChanging(ref value);

                    if (!object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();

                        OnUpdatedDateChanged();
                    }

                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        /// <summary>
        /// Also written by the SelectedVessel setter, which sets it to the chosen vessel's id or to
        /// null when the selection is cleared.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);

                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();

                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Three states: null means neither option was answered, which the WorkRelated validation
        /// rejects for TA and CA reports.
        /// </summary>
        public bool? WorkRelated
        {
            get { return Entity == null ? default(bool?) : Entity.WorkRelated; }
            set
            {
                if (Entity != null)
                {
                    OnWorkRelatedChanging(ref value);

                    if (!object.Equals(Entity.WorkRelated, value))
                    {
                        Entity.WorkRelated = value;
                        AddConditionalIsDirty();

                        OnWorkRelatedChanged();
                    }

                    RaisePropertyChanged(() => WorkRelated);
                }
            }
        }

        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnFirstNameChanging(ref value);

                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();

                        OnFirstNameChanged();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get { return Entity != null ? Entity.LastName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnLastNameChanging(ref value);

                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();

                        OnLastNameChanged();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string RoleId
        {
            get { return Entity != null ? Entity.RoleId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);

                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();

                        OnRoleIdChanged();
                    }

                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public DateTime? DateOfBirth
        {
            get { return Entity == null ? default(DateTime?) : Entity.DateOfBirth; }
            set
            {
                if (Entity != null)
                {
                    OnDateOfBirthChanging(ref value);

                    if (!object.Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();

                        OnDateOfBirthChanged();
                    }

                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        /// <summary>
        /// Holds the id of the user picked from the lookup; it is cleared when the selection goes
        /// to null or the accident party is reset, and it is required for CA reports unless
        /// NotInOfficeUserList is set.
        /// </summary>
        public string UserId
        {
            get { return Entity != null ? Entity.UserId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnUserIdChanging(ref value);

                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();

                        OnUserIdChanged();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnNationalityChanging(ref value);

                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();

                        OnNationalityChanged();
                    }

                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string MaritalStatus
        {
            get { return Entity != null ? Entity.MaritalStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMaritalStatusChanging(ref value);

                    if (!object.Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();

                        OnMaritalStatusChanged();
                    }

                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }

        public string Gender
        {
            get { return Entity != null ? Entity.Gender : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGenderChanging(ref value);

                    if (!object.Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();

                        OnGenderChanged();
                    }

                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        public string Address
        {
            get { return Entity != null ? Entity.Address : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAddressChanging(ref value);

                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();

                        OnAddressChanged();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }

        /// <summary>
        /// Copied from SelectedRole together with RoleId by OnSelectedRoleChanged; clearing the
        /// role selection does not clear it, so UpdateAccidentPartyDetails resets it explicitly.
        /// </summary>
        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);

                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();

                        OnRoleNameChanged();
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// Set by the date picker; unlike the entity-backed properties it has no Entity guard and
        /// uses the base Set, which reports whether the value actually changed.
        /// </summary>
        public DateTime? NullReportDate
        {
            get { return _nullReportDate; }

            set
            {
                // A null value leaves ReportDate unchanged, yet the handler still marks the
                // wrapper dirty and raises ExternalChanges.
                if (Set(() => NullReportDate, ref _nullReportDate, value))
                {
                    OnNullReportDateChanged();
                }
            }
        }

        /// <summary>
        /// Compared against NullReportDate by ValidateOccuranceDate, so the two dates are checked
        /// as a pair.
        /// </summary>
        public DateTime? NullOccuranceDate
        {
            get { return _nullOccuranceDate; }

            set
            {
                if (Set(() => NullOccuranceDate, ref _nullOccuranceDate, value))
                {
                    OnNullOccuranceDateChanged();
                }
            }
        }

        /// <summary>
        /// Starts true and is exposed read-only; the SelectedVessel setter re-raises its
        /// notification on every vessel change.
        /// </summary>
        private bool _isSelectedVesselInManagement = true;

        public bool IsSelectedVesselInManagement
        {
            get
            {
                return _isSelectedVesselInManagement;
            }
        }

        /// <summary>
        /// Vessel Name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
        }

        /// <summary>
        /// Selected Vessel
        /// </summary>
        public VesselLookupWrapper SelectedVessel
        {
            get { return _selectedVessel; }

            // Assigning the same vessel again does nothing; a new vessel or null rewrites VesselId
            // through its property, so the change marks the wrapper dirty.
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (SelectedVessel != null)
                    {
                        VesselId = SelectedVessel.VesselId;
                        // The backing field is written directly because VesselName has no setter;
                        // the notification below makes bindings reread it.
                        _vesselName = SelectedVessel.VesselName;
                    }
                    else
                    {
                        VesselId = null;
                        _vesselName = null;
                    }

                    RaisePropertyChanged(() => VesselName);
                    RaisePropertyChanged(() => IsSelectedVesselInManagement);
                }
            }
        }

        /// <summary>
        /// Flag to indicate whether office hazocc type is crew accident
        /// </summary>
        public bool IsCrewAccidentReport
        {
            get { return _isCrewAccidentReport; }
        }

        /// <summary>
        /// Flag to indicate whether is able to edit Accident party details
        /// </summary>
        public bool IsAccidentPartyEditable
        {
            get { return _isAccidentPartyEditable; }
        }

        /// <summary>
        /// List containing genders
        /// </summary>
        public List<Lookup> GenderList
        {
            get { return _genderList; }
            set { Set(() => GenderList, ref _genderList, value); }
        }

        /// <summary>
        /// Flag to indicate Accident type is selected
        /// </summary>
        public bool IsAccident
        {
            get { return _isAccident; }

            set
            {
                Set(() => IsAccident, ref _isAccident, value);
            }
        }

        /// <summary>
        /// User Lookup
        /// </summary>
        public UserLookupControlViewModel UserLookup
        {
            get { return _userLookup; }
            set { Set(() => UserLookup, ref _userLookup, value); }
        }

        /// <summary>
        /// Selected user
        /// </summary>
        public BaseScrollItem<UserSearchResponse> SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                // SelectedUser is reassigned inside OnSelectedUserChanged; that inner assignment
                // reenters this setter only when it yields a different instance, and the base Set
                // stops the loop once the same instance comes back.
                if (Set(() => SelectedUser, ref _selectedUser, value))
                {
                    if (!_isInitialLoad)
                    {
                        OnSelectedUserChanged();
                    }
                }
            }
        }

        /// <summary>
        /// List containing Crew roles
        /// </summary>
        public List<RoleDetails> RoleList
        {
            get { return _roleList; }
            set { Set(() => RoleList, ref _roleList, value); }
        }

        /// <summary>
        /// OnBoard crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Flag to indicate work related true
        /// </summary>
        public bool WorkRelatedYes
        {
            get { return _workRelatedYes; }
            // Together with WorkRelatedNo this keeps WorkRelated in step with two radio buttons.
            // If a group sets Yes to false and then No to true, WorkRelated becomes false and then
            // !true = false; selecting Yes gives true and then !false = true, so either order ends
            // on the chosen answer.
            set
            {
                if (Set(() => WorkRelatedYes, ref _workRelatedYes, value))
                {
                    WorkRelated = value;
                }
            }
        }

        /// <summary>
        /// Flag to indicate work related false
        /// </summary>
        public bool WorkRelatedNo
        {
            get { return _workRelatedNo; }
            // Stores the negation, so WorkRelatedNo = true writes WorkRelated = false.
            set
            {
                if (Set(() => WorkRelatedNo, ref _workRelatedNo, value))
                {
                    WorkRelated = !value;
                }
            }
        }

        /// <summary>
        /// Selected Role
        /// </summary>
        public RoleDetails SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                // A changed selection goes to OnSelectedRoleChanged, which copies the name and id
                // only for a non-null role.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }
        }

        /// <summary>
        /// Flag to indicate crew is not in office user list
        /// </summary>
        public bool NotInOfficeUserList
        {
            get { return _notInOfficeUserList; }
            set
            {
                // A change runs the OnNotInOfficeUserListChanged hook; OnReportTypeIdChanged
                // forces this to false for any type other than CA.
                if (Set(() => NotInOfficeUserList, ref _notInOfficeUserList, value))
                {
                    OnNotInOfficeUserListChanged();
                }
            }
        }

        #endregion Public properties

        #region Constructor

        /// <summary>
        /// Constructor for new/edit office hazocc detail screen
        /// </summary>
        /// <param name="entity">Office hazocc detail object</param>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Mark as dirty at start</param>
        public OfficeHazOccDetailViewModel(OfficeHazOccDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised is async void, so the constructor returns once it reaches its first
            // incomplete await and the later steps run afterward; callers cannot await them or
            // catch their exceptions.
            OnInitialised();
        }

        /// <summary>
        /// Constructor for new office hazocc detail
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public OfficeHazOccDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty) :
            base(new OfficeHazOccDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it sets on the fresh entity is
            // already in place when the flags and default dates are computed.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructor

        #region Entity saving code

        /// <summary>
        /// Save override: forwards the entity and cancellation token to SaveOfficeHazOcc and
        /// returns its update response unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeHazOccDetail>> ExecuteSave(OfficeHazOccDetail entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveOfficeHazOcc(entity, token);
        }

        #endregion Entity saving code

        #region Initialising Method

        /// <summary>
        /// Initialise the method
        /// </summary>
        public async void OnInitialised()
        {
            // WorkRelated arrives already loaded, so the radio flags are seeded through their
            // fields; using their setters would write WorkRelated back and could mark a freshly
            // opened record dirty. A null answer leaves both options false.
            if (WorkRelated != null)
            {
                _workRelatedYes = Convert.ToBoolean(WorkRelated);
                RaisePropertyChanged(() => WorkRelatedYes);

                _workRelatedNo = !Convert.ToBoolean(WorkRelated);
                RaisePropertyChanged(() => WorkRelatedNo);
            }

           // Building the wrapper does not run the ReportTypeId setter, so these flags are
           // computed here the same way OnReportTypeIdChanged computes them, but without clearing
           // the accident party.
           _isCrewAccidentReport = ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA);
            RaisePropertyChanged(() => IsCrewAccidentReport);

            _isAccident = ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA)
                    || ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA);
            RaisePropertyChanged(() => IsAccident);

            // One token from the base covers the role load; cancelling it ends GetRoleList
            // quietly.
            var token = CreateCurrentCancelationToken();

            try
            {
                // Cancellation is absorbed inside GetRoleList; any other failure lands in the
                // catch below, so the remaining setup still runs.
                await GetRoleList(token);
            }
            catch (Exception)
            {
                // A failed role load leaves RoleList unset; the form stays open without it.
            }
            // Runs after the role load so that SetDetailsOnRefresh, the callback handed to the
            // lookup, can auto-select a role from RoleList.
            InitialiseUserLookup();
            CreateValidations();
            // SetDefaultValues runs after the validations are registered and fills the incident
            // and report dates with the current time only when they are unset.
            SetDefaultValues();
            // Builds the list only when none exists, so a second initialisation keeps the current
            // options.
            GetGenderList();
            // Reads ReportTypeId and NotInOfficeUserList as loaded and announces
            // IsAccidentPartyEditable to the view.
            UpdateAccidentPartyEnability();
            UserLookup?.Refresh();
        }

        /// <summary>
        /// Builds the user lookup once, limited to the ADMIN, PROM and Technical departments, with
        /// SetDetailsOnRefresh as its callback; _isUserLookupBusy records that the callback still
        /// has a busy mark to remove.
        /// </summary>
        private void InitialiseUserLookup()
        {
            if (UserLookup == null)
            {
                AddIsBusy();
                _isUserLookupBusy = true;

                UserLookup = new UserLookupControlViewModel(NavigationContext,
                 new List<UserDepartmentViewModel>
                 {
                     new UserDepartmentViewModel(Departments.ADMIN, NavigationContext),
                     new UserDepartmentViewModel(Departments.PROM, NavigationContext),
                     new UserDepartmentViewModel(Departments.Technical, NavigationContext)
                 },
                 null, SetDetailsOnRefresh, false);

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Callback from the user lookup. With a user, a non-empty lookup and an entity, it selects
        /// the user in the lookup, copies fore name, surname and id into the entity through their
        /// properties and auto-selects the matching role. Whatever the input, it then releases the
        /// lookup busy mark once and ends the initial-load state.
        /// </summary>
        private void SetDetailsOnRefresh(BaseScrollItem<UserSearchResponse> selectedUser)
        {
            if (selectedUser != null && UserLookup != null && UserLookup.Any() && Entity != null)
            {
                UserLookup.SelectedItem = selectedUser;

                FirstName = selectedUser.Entity.UserForeName;
                LastName = selectedUser.Entity.UserSurName;
                UserId = selectedUser.Entity.UserId;

                // A null or empty RoleList skips auto-selection; a user whose RoleIdentifier
                // matches no entry sets SelectedRole to null, which leaves RoleName and RoleId as
                // they were.
                if (RoleList != null && RoleList.Any())
                {
                    //Auto select Role
                    SelectedRole = RoleList.FirstOrDefault(x => x.RoleIdentifier == selectedUser.Entity.RoleIdentifier);
                }
            }

            // Checked so that later refreshes do not remove a busy mark that is no longer held.
            if (_isUserLookupBusy)
            {
                RemoveIsBusy();
                _isUserLookupBusy = false;
            }

            _isInitialLoad = false;
        }

        /// <summary>
        /// A null role leaves RoleName and RoleId untouched, so clearing the selection alone does
        /// not wipe them.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            if (SelectedRole != null)
            {
                RoleName = SelectedRole.RoleName;
                RoleId = SelectedRole.RoleIdentifier;
            }
        }

        /// <summary>
        /// Re-resolves the selection to the lookup's own item with the same UserId, then copies its
        /// names and id; a null selection clears only UserId and keeps the names.
        /// </summary>
        private void OnSelectedUserChanged()
        {
            if (Entity != null && _selectedUser != null)
            {
                // Reassigning SelectedUser reenters the setter and this method once if the lookup
                // returns a different instance; the second pass finds the same item and stops.
                SelectedUser = UserLookup.FirstOrDefault(x => x.Entity.UserId == SelectedUser.Entity.UserId);

                FirstName = SelectedUser.Entity.UserForeName;
                LastName = SelectedUser.Entity.UserSurName;
                UserId = SelectedUser.Entity.UserId;
            }
            else if (Entity != null && _selectedUser == null)
            {
                UserId = null;
            }
        }

        /// <summary>
        /// Copies a non-null pick into IncidentDate; a null leaves the entity date as it was, and
        /// validation then reports the blank field.
        /// </summary>
        private void OnNullOccuranceDateChanged()
        {
            if (_nullOccuranceDate.HasValue)
            {
                IncidentDate = _nullOccuranceDate.Value;
            }

            // AddIsDirty is unconditional, unlike the AddConditionalIsDirty used by entity
            // properties, so even clearing the picker marks the record dirty.
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnNullReportDateChanged()
        {
            if (_nullReportDate.HasValue)
            {
                ReportDate = _nullReportDate.Value;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Calls ExternalChanges when a handler is assigned; with none it does nothing.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Dates are stored with Unspecified kind so the local wall-clock time is kept without UTC
        /// conversion. Unset entity dates take the current time, and the nullable mirrors bound to
        /// the view copy the entity dates.
        /// </summary>
        private void SetDefaultValues()
        {
            // Writes the entity fields directly rather than through IncidentDate and ReportDate,
            // so filling defaults neither marks the record dirty nor runs the Changing hooks; the
            // notifications at the end stand in for the setters' own.
            if (Entity != null)
            {
                if (Entity.IncidentDate == default(DateTime))
                    Entity.IncidentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                if (Entity.ReportDate == default(DateTime))
                    Entity.ReportDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            }

            // With an Entity the mirrors copy its dates, which are never default after the block
            // above; without one they fall back to the current time.
            _nullReportDate = Entity != null ? Entity.ReportDate : DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            _nullOccuranceDate = Entity != null ? Entity.IncidentDate : DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

            RaisePropertyChanged(() => NullOccuranceDate);
            RaisePropertyChanged(() => NullReportDate);

            // WorkRelated is re-announced here, after CreateValidations has registered its rule.
            RaisePropertyChanged(() => WorkRelated);

            RaisePropertyChanged(() => IncidentDate);
            RaisePropertyChanged(() => ReportDate);
        }

        /// <summary>
        /// Fixed two-entry gender list, built only when none exists; Cleanup sets it back to null.
        /// </summary>
        private void GetGenderList()
        {
            if (GenderList == null)
            {
                GenderList = new List<Lookup>
                {
                    new Lookup { Description = "Male", Identifier = "M" },
                    new Lookup { Description = "Female", Identifier = "F" }
                };
            }
        }

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise. The rules read
        /// IsAccident, IsCrewAccidentReport and NotInOfficeUserList, so they depend on
        /// OnInitialised and OnReportTypeIdChanged keeping those flags current.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => NullOccuranceDate, () => ValidateOccuranceDate());

            AddPropertyValidation(() => NullReportDate, () =>
            NullReportDate == null ? "Reported date cannnot be blank." : string.Empty);

            AddPropertyValidation(() => Description, () =>
                string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);

            // Required only for TA and CA reports; any other type, or a blank type, accepts a null
            // WorkRelated.
            AddPropertyValidation(() => WorkRelated, () =>
                 !string.IsNullOrWhiteSpace(ReportTypeId) && (ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA)
                 || ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA)) && WorkRelated == null ?
                "Please select whether accident is work related or not." : string.Empty);

            // IsAccident and IsCrewAccidentReport together mean a CA report. Example: CA with no
            // user picked and NotInOfficeUserList false gives the error; setting
            // NotInOfficeUserList to true removes it, since the person is then entered by hand.
            AddPropertyValidation(() => UserId, () =>
                IsAccident && string.IsNullOrWhiteSpace(UserId) && !NotInOfficeUserList && IsCrewAccidentReport ? "Crew cannot be blank" : string.Empty);

            AddPropertyValidation(() => FirstName, () =>
                IsAccident && string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty);

            AddPropertyValidation(() => LastName, () =>
                IsAccident && string.IsNullOrWhiteSpace(LastName) ? "Last name cannot be blank." : string.Empty);

            // Required for every TA accident, and for a CA accident only when the person is not in
            // the office user list. Example: CA with a lookup user and a null DateOfBirth passes;
            // the same with NotInOfficeUserList true fails.
            AddPropertyValidation(() => DateOfBirth, () =>
                IsAccident && DateOfBirth == null && !string.IsNullOrWhiteSpace(ReportTypeId) && (ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA) || NotInOfficeUserList) ? "Date of birth cannot be blank." : string.Empty);

            // Only for CA reports entered by hand; a user picked from the lookup gets its role
            // from SetDetailsOnRefresh instead.
            AddPropertyValidation(() => SelectedRole, () =>
                !string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA) && SelectedRole == null && NotInOfficeUserList ?
                "Role cannot be blank." : string.Empty);
        }

        /// <summary>
        /// A blank occurrence date is reported first; otherwise the occurrence date is cut to
        /// midnight and compared with the full report date and time.
        /// </summary>
        private string ValidateOccuranceDate()
        {
            if (NullOccuranceDate == null)
            {
                return "Occurrence date cannot be blank";
            }
            else if (NullReportDate != null && NullOccuranceDate != null && NullOccuranceDate != null
                && new DateTime(NullOccuranceDate.Value.Year, NullOccuranceDate.Value.Month, NullOccuranceDate.Value.Day) > NullReportDate)
            {
                // Example: an occurrence on day 10 at 15:00 against a report on day 10 at 09:00
                // becomes day 10 at 00:00, not later than the report, so it passes; an occurrence
                // on day 11 at 08:00 against a report on day 10 at 23:00 becomes day 11 at 00:00,
                // which is later, so this message is returned.
                return "Occurrence date and time cannnot greater than reported date.";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Method to update details enability for accident party
        /// </summary>
        private void UpdateAccidentPartyEnability()
        {
            // Example: a TA report is always editable; a CA report is editable only when
            // NotInOfficeUserList is true, since otherwise the details come from the selected
            // user; any other type is not editable.
            _isAccidentPartyEditable = ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA) ||
                (_isCrewAccidentReport && NotInOfficeUserList);

            RaisePropertyChanged(() => IsAccidentPartyEditable);
        }

        /// <summary>
        /// Get the role list data
        /// </summary>
        private async Task GetRoleList(CancellationToken token)
        {
            // The busy mark is removed in finally so a failed or cancelled load cannot leave the
            // screen busy.
            AddIsBusy();

            try
            {
                // Loads all roles, not only vessel roles; on cancellation RoleList keeps its
                // previous value, while other exceptions pass to the caller after the finally
                // block.
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest { RoleName = null, LoadOnlyVesselRoles = false }, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore operation cancel exception
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to clear accident party details
        /// </summary>
        private void ClearAccidentPartyValues()
        {
            // Clears the lookup selection before the party fields, so the lookup no longer shows a
            // person whose details are gone.
            if (UserLookup != null)
            {
                UserLookup.SelectedItem = null;
            }

            UpdateAccidentPartyDetails();
        }

        /// <summary>
        /// Method to update accident details
        /// </summary>
        private void UpdateAccidentPartyDetails()
        {
            // RoleName and RoleId are cleared before SelectedRole is set to null because
            // OnSelectedRoleChanged ignores a null role. Each property marks the record dirty only
            // if it held a value.
            FirstName = null;
            LastName = null;
            DateOfBirth = null;
            RoleName = null;
            RoleId = null;
            SelectedRole = null;
            UserId = null;
        }

        /// <summary>
        /// Method to update Office Hazocc type
        /// </summary>
        private void OnReportTypeIdChanged()
        {
            // Same flag logic as in OnInitialised; both places must agree on which type codes
            // count as accidents.
            _isCrewAccidentReport = ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA);
            RaisePropertyChanged(() => IsCrewAccidentReport);

            _isAccident = ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA)
                || ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA);
            RaisePropertyChanged(() => IsAccident);

            // Leaving CA resets the hand-entry flag, which every validation rule and the
            // editability check read only for CA reports.
            if (!_isCrewAccidentReport)
            {
                NotInOfficeUserList = false;
            }

            // Editability is recomputed before the party is cleared, and the party is cleared on
            // every real type change, even between TA and CA, so details entered under one type
            // never carry over.
            UpdateAccidentPartyEnability();
            ClearAccidentPartyValues();
        }

        #endregion Initialising Method

        #region Cleanup

        /// <summary>
        /// Releases what this view model holds: child view models get their own Cleanup, lists are
        /// emptied, each of these references is dropped, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }

            if (_userLookup != null)
            {
                _userLookup.Cleanup();
                _userLookup = null;
            }

            if (_selectedUser != null)
            {
                _selectedUser.Cleanup();
                _selectedUser = null;
            }

            if (_roleList != null)
            {
                _roleList.Clear();
                _roleList = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_selectedRole != null)
            {
                _selectedRole = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
        /// <summary>
        /// Hooks around the entity-backed setters: each Changing hook gets the incoming value by
        /// reference before the comparison, and each Changed hook runs only after a real change.
        /// ReportTypeId has only a Changing hook in this list; its Changed call goes to the private
        /// OnReportTypeIdChanged above.
        /// </summary>
        partial void OnClassificationIdChanging(ref string value);
        partial void OnClassificationIdChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnIncidentDateChanging(ref DateTime value);
        partial void OnIncidentDateChanged();
        partial void OnReportDateChanging(ref DateTime value);
        partial void OnReportDateChanged();
        partial void OnReportTypeIdChanging(ref string value);
        partial void OnSeverityIdChanging(ref string value);
        partial void OnSeverityIdChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedDateChanging(ref DateTime value);
        partial void OnUpdatedDateChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnWorkRelatedChanging(ref bool? value);
        partial void OnWorkRelatedChanged();
        partial void OnFirstNameChanging(ref string value);
        partial void OnFirstNameChanged();
        partial void OnLastNameChanging(ref string value);
        partial void OnLastNameChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnDateOfBirthChanging(ref DateTime? value);
        partial void OnDateOfBirthChanged();
        partial void OnUserIdChanging(ref string value);
        partial void OnUserIdChanged();
        partial void OnNationalityChanging(ref string value);
        partial void OnNationalityChanged();
        partial void OnMaritalStatusChanging(ref string value);
        partial void OnMaritalStatusChanged();
        partial void OnGenderChanging(ref string value);
        partial void OnGenderChanged();
        partial void OnAddressChanging(ref string value);
        partial void OnAddressChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        /// <summary>
        /// Runs after NotInOfficeUserList changes, including when OnReportTypeIdChanged resets it
        /// to false.
        /// </summary>
        partial void OnNotInOfficeUserListChanged();
    }
}
