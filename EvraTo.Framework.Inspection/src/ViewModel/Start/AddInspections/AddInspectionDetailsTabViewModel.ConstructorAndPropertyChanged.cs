/*
 * Holds the constructor, change handling, validation routing and type-detail loading for the
 * details tab of an inspection being added or edited. The constructor stores the inspection
 * entity, a vessel-mapping flag and an owner callback, then Initialise sets visibility flags from
 * the entity, subscribes the view model to its own PropertyChanged event and starts loading
 * without awaiting it. From then on one handler reacts to radio choices, port or sea passage,
 * inspection type, department and detention by rebuilding company and user lookups and clearing
 * dependent fields. After each notification it calls the owner callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {

        #region Members
        private bool _isOldInspType = true;
        public bool _isScreeningExists = true;
        private string _companyLabel = "Company";
        private bool _isInspectionVisible = true;
        /// <summary>
        /// Owner callback that runs at the end of every PropertyChanged notification this view
        /// model handles, including names no case matches, so the owner can react to any edit on
        /// the tab.
        /// </summary>
        private Action ExternalChanges { get { return _externalChanges; } set { _externalChanges = value; } }
        #endregion

        #region Constructor
        /// <summary>
        /// The tab header is "DETAILS". The entity and flag are assigned before Initialise because
        /// Initialise reads the entity's fields, so the inspection passed in must not be null.
        /// </summary>
        public AddInspectionDetailsTabViewModel(INavigationContext context, EvraTo.Contracts.DtoClasses.Inspection inspection, Action externalChanges, bool vesselMappingEnabled) : base(context, "DETAILS", false)
        {
            _entity = inspection;
            _vesselMappingEnabled = vesselMappingEnabled;
            ExternalChanges = externalChanges;
            Initialise();
        }

        /// <summary>
        /// IsTabValid is reset to true before the base result is ANDed in, so it ends up equal to
        /// the base result and is also kept on the property.
        /// </summary>
        public override bool Validate()
        {
            IsTabValid = true;
            IsTabValid &= base.Validate();
            return IsTabValid;
        }
        #endregion

        /// <summary>
        /// Because this is async void, cases that await finish after control returns to whoever
        /// raised the event. Property setters called here raise further notifications that re-enter
        /// this same handler, and nested cases with no await run to completion before the outer
        /// case continues.
        /// </summary>
        private async void AddInspectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsInternalInspectionChecked):
                    // Internal and third party are mutually exclusive. Clearing third party
                    // re-enters this handler, and its case does nothing when the value is false.
                    if (IsInternalInspectionChecked && IsThirdPartyChecked)
                        IsThirdPartyChecked = false;

                    // Keeps types whose IsInternalType matches the backing field or is null, so
                    // null-typed entries appear in both modes, sorted by name. The assignment
                    // re-enters the InspectionTypes case, which reselects the entity's type.
                    if (AllInspectionTypes != null)
                        InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked || x.IsInternalType == null).OrderBy(x => x.InspectionType).ToList();

                    //check Office or Vessel radio buttons if Internal inspection
                    if (IsInternalInspectionChecked)
                    {
                        // Office is chosen when the entity has a company, or when its department
                        // is among the loaded office departments. Otherwise the vessel radio is
                        // checked.
                        if (!string.IsNullOrEmpty(_entity.CompanyId) || (_officeDepartments != null && _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).Any()))
                        {
                            IsOfficeChecked = true;
                        }
                        else
                        {
                            IsVesselChecked = true;
                        }
                    }
                    break;
                case nameof(IsExternalInspectionChecked):
                    if (IsExternalInspectionChecked)
                    {
                        // Third party simply mirrors the external choice.
                        IsThirdPartyChecked = true;
                    }
                    else
                    {
                        IsThirdPartyChecked = false;
                    }
                    break;
                case nameof(IsAtSeaChecked):
                    if (!IsAtSeaChecked)
                    {
                        // Leaving sea passage clears the destination port. If the entity also
                        // lacks a port, GetInspectionPort is called to fill one in.
                        ToPortLookupControl.SelectedItem = null;
                        if (_entity != null && string.IsNullOrEmpty(_entity.PortId))
                        {
                            GetInspectionPort();
                        }
                    }
                    else
                    {
                        // At sea, the entity's saved destination port is restored. Only when none
                        // is saved is the sea-passage lookup used.
                        if (_entity != null && !string.IsNullOrEmpty(_entity.ToPortId))
                        {
                            await ToPortLookupControl.UpdateSelectionFromId(_entity.ToPortId);
                        }
                        else if (_entity != null && string.IsNullOrEmpty(_entity.ToPortId))
                        {
                            GetInspectionSeaPassage();
                        }
                    }
                    break;
                case nameof(InspectionTypes):
                    if (InspectionTypes != null && InspectionTypes.Count > 0)
                    {
                        if (_entity != null)
                        {
                            // FirstOrDefault yields null when the entity's type was filtered out
                            // by the internal/external switch, which clears InspectionType and
                            // re-enters its case.
                            InspectionType = InspectionTypes.Where(x => x.InspectiontypeId == _entity.InspectionTypeId).FirstOrDefault();
                        }
                    }
                    break;
                case nameof(InspectionType):
                    // Only the type ids "08" and "12" require a rating, and the visibility flags
                    // are then raised after IsRatingRequired is set.
                    if (InspectionType != null && (InspectionType.InspectiontypeId.Equals("08") || InspectionType.InspectiontypeId.Equals("12")))
                        IsRatingRequired = true;
                    else
                        IsRatingRequired = false;
                    RaiseVisibilityChanges();
                    break;
                case nameof(IsVesselChecked):
                    if (IsVesselChecked)
                    {
                        // Vessel mode disables the company choice, clears the current user and
                        // drops any company selected for the entity.
                        IsCompanyEnabled = false;
                        ClearCurrentUser();
                        if (_entity != null && !string.IsNullOrWhiteSpace(_entity.CompanyId))
                        {
                            if (SelectedCompany != null)
                            {
                                SelectedCompany = null;
                            }
                        }
                        // Awaited first so that _onboardDepartments is loaded before the entity's
                        // department is looked up in it.
                        await GetOnboardDepartmentDetail();
                        if (string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                        {
                            Department = _onboardDepartments != null ? _onboardDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault() : null;

                        }
                        // Each DepartmentList identifier is parsed into the Departments enum for
                        // the user lookup, giving an empty list when DepartmentList is null.
                        var departments = DepartmentList != null ? DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<DataServices.Shared.Enumerations.Common.Departments>(x.Identifier), NavigationContext)).ToList() : new List<UserDepartmentViewModel>();
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        IsDepartMentEnabled = true;
                        IsDepartMentMemberEnabled = true;
                        // Crew details are enabled only in vessel mode. The office and third-party
                        // cases disable and clear them.
                        IsCrewDetailEnabled = true;
                    }
                    break;
                case nameof(IsOfficeChecked):
                    if (IsOfficeChecked)
                    {
                        IsCompanyEnabled = true;
                        // Office mode limits the company lookup to crew providers. Third party
                        // uses agent, insurance company and third-party types instead.
                        var companyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.CREW_PROVIDER };
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, SelectedCompanyChanged, false);
                        if (!string.IsNullOrEmpty(_entity.CompanyId))
                            await CompanyList.UpdateSelectionFromId(_entity.CompanyId);
                        await GetAllOfficeDepartments();
                        if (_entity == null || string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();

                        var departments = DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<DataServices.Shared.Enumerations.Common.Departments>(x.Identifier), NavigationContext)).ToList();
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        IsDepartMentEnabled = true;
                        IsDepartMentMemberEnabled = true;

                        if (CrewLookup != null && CrewLookup.SelectedItem != null)
                        {
                            ClearCrew();
                        }
                        IsCrewDetailEnabled = false;
                        CrewNotFound = false;
                        // The inspector defaults to the current user only when the entity has
                        // none. The display name is split on spaces: "First Last" gives forename
                        // First and surname Last, one word gives a null surname, and "First Middle
                        // Last" gives surname Middle and drops Last.
                        if (String.IsNullOrWhiteSpace(_entity.UsrIdInspector))
                        {
                            await GetUserDetails();
                            SetCurrentUser();
                            if (_currentUser != null)
                            {
                                var inputStringArray = _currentUser.UserDisplayName.Split(' ');
                                UserLookupData.SelectedItem = (new Framework.Common.ViewModel.BaseScrollItem<DataServices.Shared.Contracts.Common.UserSearchResponse> { Entity = new DataServices.Shared.Contracts.Common.UserSearchResponse { UserId = _currentUser.UserId, UserName = _currentUser.UserDisplayName, UserForeName = inputStringArray[0], UserSurName = inputStringArray.Length > 1 ? inputStringArray[1] : null, UserPrimaryRoleName = _currentUser.PrimaryRole.RoleDescription } });
                            }
                        }
                    }
                    break;
                case nameof(IsThirdPartyChecked):
                    if (IsThirdPartyChecked)
                    {
                        IsCompanyEnabled = true;
                        ClearCurrentUser();

                        var companyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.AGENT, CompanyTypeEnum.INS_COM, CompanyTypeEnum.THIRD_PARTY };
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, SelectedCompanyChanged, false);
                        if (!string.IsNullOrEmpty(_entity.CompanyId))
                            await CompanyList.UpdateSelectionFromId(_entity.CompanyId); await GetAllOfficeDepartments();
                        if (_entity == null || string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        // Third-party inspections have no department or department member to pick.
                        IsDepartMentEnabled = false;
                        IsDepartMentMemberEnabled = false;

                        if (CrewLookup.SelectedItem != null)
                        {
                            ClearCrew();
                        }
                        IsCrewDetailEnabled = false;
                        CrewNotFound = false;
                    }
                    break;
                case nameof(DepartmentList):
                    // A reloaded list reselects the entity's department, or null when the
                    // department is absent. That assignment re-enters the Department case.
                    if (DepartmentList != null)
                        if (_entity != null)
                            Department = DepartmentList.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                    break;
                case nameof(Department):
                    if (Department != null && Department.Identifier != null)
                    {
                        // TryGetEnumById returns a nullable value. In office mode with a known
                        // department, the user lookup is limited to that department and preselects
                        // it. Otherwise the lookup gets no department list.
                        var dp = DataServices.Shared.Enumerations.EnumsHelper.TryGetEnumById<DataServices.Shared.Enumerations.Common.Departments>(Department.Identifier);
                        if (dp != null && IsOfficeChecked)
                        {
                            var selectedDep = new UserDepartmentViewModel(dp.Value, NavigationContext);
                            var departments = new List<UserDepartmentViewModel> { selectedDep };
                            UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, selectedDep, SelectedInspectorChanged);
                        }
                        else
                        {
                            UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedInspectorChanged);
                        }
                    }
                    else
                    {
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedInspectorChanged);
                    }
                    {
                        // In office mode, any department change clears the inspector selection,
                        // the entity's inspector id and the inspector name fields. This case has
                        // no await, so when the office case assigns Department it finishes before
                        // that case selects the current user.
                        if (UserLookupData != null && IsOfficeChecked)
                        {
                            UserLookupData.SelectedItem = null;
                            if (_entity != null)
                            {
                                _entity.UsrIdInspector = null;
                            }
                            InspectorName = null;
                            InspectorForename = null;
                            InspectorSurname = null;
                            InspectorTitle = null;
                        }
                    }
                    break;
                case nameof(UserLookupData):
                    break;
                case nameof(VesselDetained):
                    // The days-detained field is enabled only while the vessel is marked detained.
                    if (VesselDetained.Value)
                        IsDaysDetainedEnabled = true;
                    else
                        IsDaysDetainedEnabled = false;
                    break;
                case nameof(InspectionStatuses):
                    if (InspectionStatuses != null)
                        await GetScreeningStatus(_entity.InspectionId);
                    break;
                case nameof(SelectedVessel):
                    if(SelectedVessel != null)
                    {
                    }
                    break;
                case nameof(DaysDetained):
                    // More than 3 days asks for confirmation, and declining restores the entity's
                    // saved value or 0. For example, entering 5 with a saved 2 prompts; declining
                    // sets 2, which re-enters this case but stays under the limit.
                    if (DaysDetained > 3)
                    {

                        VMService.DialogService.Confirm($"Days Detained is larger than is typical, is {DaysDetained} days correct?", confirm =>
                        {
                            if (confirm != true)
                            {
                                DaysDetained = _entity.DaysDetained == null ? 0 : (DaysDetained = Convert.ToInt32(_entity.DaysDetained));
                            }
                        });
                    }
                    break;
            }

            // Runs after any awaits in the matched case have completed.
            ExternalChanges?.Invoke();
        }

        #region Global Methods
        /// <summary>
        /// Backing fields are written directly and raised by hand. For example, VrpAbbr " yes "
        /// makes the next visit date mandatory; an interval of 12 then makes the date read-only and
        /// shows the due interval, while an interval of null or 0 instead shows the next-due
        /// message.
        /// </summary>
        public override void Initialise()
        {
            if (_entity != null)
            {
                // The vessel rating is shown only when VrpOther1 equals 1.
                _isVesselRatingVisible = _entity.VrpOther1 == 1 ? true : false; RaisePropertyChanged(() => IsVesselRatingVisible);
                _isNextVisitDateMandatory = !string.IsNullOrWhiteSpace(_entity.VrpAbbr) && _entity.VrpAbbr.ToUpper().Trim() == "YES" ? true : false; RaisePropertyChanged(() => IsNextVisitDateMandatory);
                _isNextVisitDateReadonly = _entity.InspectionTypeDefaultInterval != null && _entity.InspectionTypeDefaultInterval != 0 ? true : false; RaisePropertyChanged(() => IsNextVisitDateReadonly);
                // This reads IsNextVisitDateMandatory, so it depends on that flag having been set
                // on the line above.
                _isDueIntervalVisible = _entity.InspectionTypeDefaultInterval != null && _entity.InspectionTypeDefaultInterval != 0 && IsNextVisitDateMandatory ? true : false; RaisePropertyChanged(() => IsDueIntervalVisible);
                _isNextDueDateMessageVisible = IsNextVisitDateMandatory && (_entity.InspectionTypeDefaultInterval == null || _entity.InspectionTypeDefaultInterval == 0) ? true : false; RaisePropertyChanged(() => IsNextDueDateMessageVisible);
                if (!string.IsNullOrWhiteSpace(_entity.TplId))
                {
                    // An inspection that already has a template id cannot change its template.
                    IsTemplateListEnabled = false;
                }
                else
                {
                    IsTemplateListEnabled = true;
                }
                this.Inspection = new Data.InspectionLiteViewModel(_entity, NavigationContext);
            }
            // A non-blank id means an existing inspection, so the tab switches to edit mode.
            if (!string.IsNullOrWhiteSpace(_entity.InspectionId))
            {
                IsNewInspection = false;
                IsInEditMode = true;
            }
            SetInspectionTypeVisibility(_entity.InspectionTypeId);
            CreateValidation();
            // Subscribing before InitializeInspection starts means values set during loading reach
            // the handler. InitializeInspection is not awaited, so Initialise returns before
            // loading finishes.
            PropertyChanged += AddInspectionViewModel_PropertyChanged;
            var _initializeOp = InitializeInspection();
            _nextDueDateMessage = "Please enter Next Due Date";
            RaisePropertyChanged(() => NextDueDateMessage);
        }

        #endregion

        #region Validation
        public override string Error => base.Error;

        /// <summary>
        /// Returns the error text for a property. The four date properties have their own range
        /// checks and every other name goes to the base.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(FromDate):
                        return ValidateFromDateRange();
                    case nameof(ToDate):
                        return ValidateToDateRange();
                    case nameof(NextDueDate):
                        return ValidateNextDueDateRange();
                    case nameof(ClientReportIssuedDate):
                        return ValidateReportIssueDate();
                    default:
                        return base[columnName];
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The busy counter is raised around the fetch and lowered in finally even when an
        /// exception propagates. A blank id skips the call, and cancellation is swallowed, so in
        /// both cases the detail stays null and nothing after the try is applied.
        /// </summary>
        private async Task GetInspectionTypeMaintainerDetailsById(string inspectiontypeId, System.Threading.CancellationToken token)
        {
            AddIsBusy();

            InspectionTypeMaintainerDetail inspectionTypeMaintainerDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(inspectiontypeId))
                {
                    inspectionTypeMaintainerDetail = await VMService.DataService.MaintainerService.GetInspectionTypeMaintainerDetailsById(inspectiontypeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (inspectionTypeMaintainerDetail != null)
            {
                // The cached detail is replaced only when a result arrived, so a skipped or
                // cancelled fetch keeps the previous one.
                _inspectionTypeMaintainerDetail = inspectionTypeMaintainerDetail;

                if (_inspectionTypeMaintainerDetail != null && !string.IsNullOrWhiteSpace(_inspectionTypeMaintainerDetail.IalIdInspectionRequiredDateType))
                {
                    AssignInspectionRequiredAttribute(_inspectionTypeMaintainerDetail.IalIdInspectionRequiredDateType);
                }

                // Vessel view checks the all-ranks flag and office view the all-roles flag. Only
                // an explicit false starts the unawaited mapped-role load, while null or true skip
                // it.
                if (base.IsVesselView && inspectionTypeMaintainerDetail.IsApplicableForAllRanks.HasValue && inspectionTypeMaintainerDetail.IsApplicableForAllRanks.HasValue && !inspectionTypeMaintainerDetail.IsApplicableForAllRanks.Value)
                {
                    var task = GetMappedRolesByInspectionTypeId(inspectiontypeId, token);
                }
                else if (!base.IsVesselView && inspectionTypeMaintainerDetail.IsApplicableForAllRoles.HasValue && inspectionTypeMaintainerDetail.IsApplicableForAllRoles.HasValue && !inspectionTypeMaintainerDetail.IsApplicableForAllRoles.Value)
                {
                    var task = GetMappedRolesByInspectionTypeId(inspectiontypeId, token);
                }
            }
        }
        #endregion
    }
}
