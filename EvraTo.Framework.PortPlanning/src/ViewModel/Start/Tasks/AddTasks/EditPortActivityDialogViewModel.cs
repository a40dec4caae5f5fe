/*
 * Drives a dialog that adds or edits one port planning activity. RefreshAsync unpacks a parameter
 * dictionary into private ids, builds the header, attachment and company lookup view models, and
 * sets the read-only flags. It then loads the header first, and after that the lookups and the
 * activity detail in parallel. Picking an "assigned to" staff type rebuilds the company lookup,
 * the department list and the user lookup. Saving validates and saves the activity detail. Its
 * SaveExecuted event then uploads dirty attachments, broadcasts a PortPlanningMessenger and
 * closes. Cleanup detaches every handler it attached and releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using PortHeaderDetailsViewModel = EvraTo.Framework.PortPlanning.ViewModel.Data.PortHeaderDetailsViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.AddTasks
{
    /// <summary>
    /// Dialog view model for one port activity; the same instance serves both add and edit, chosen
    /// by whether a PpaId arrives in the refresh parameters.
    /// </summary>
    public class EditPortActivityDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Cached onboard department lookups for the current vessel; fetched once and reused by
        /// later Crew selections in this instance.
        /// </summary>
        private List<Lookup>
            _onboardDepartments;

        /// <summary>
        /// Cached office department lookups, shared by the Office and Contractor branches; fetched
        /// once per instance.
        /// </summary>
        private List<Lookup>
            _officeDepartments;

        /// <summary>
        /// Identifiers unpacked by ExtractParameters; _ppaId empty means a new activity, and _posId
        /// doubles as the attachment source id.
        /// </summary>
        private string _vesselId, _parentId, _posId, _ppaId;
        /// <summary>
        /// Detail handed in as "SharedObject"; used to seed a new activity when no PpaId was given
        /// or its fetch returned nothing.
        /// </summary>
        private PortPlanningActivityDetail _addEntity;
        /// <summary>
        /// Module key of the caller; when it equals the PSC inspection request key the dialog locks
        /// fields, and when it is empty the status list loses Completed and Cancelled.
        /// </summary>
        private string _vlkIdModule;

        private List<Lookup>
            _departmentList;

        private Lookup
            _department;

        private CompanyLookupControlViewModel
            _companyList;

        private CompanySearchResponse
            _selectedCompany;

        private UserLookupControlViewModel
            _userLookupData;

        private UserSearchResponse
            _selectedUser;

        /// <summary>
        /// The six flags in the first three field lines are all assigned the same value in
        /// RefreshAsync, from the PSC module test.
        /// </summary>
        private bool
            _isTitleReadOnly,
            _isCategoryInVisible,
            _isDateDisable,
            _isStatusDisable, _isCrewDetailInVisible, _isInspectorDetailsVisible;

        private DocumentDetailCollectionViewModel
            _attachments;

        private Lookup
            _selectedAssignedTo;

        private List<Lookup>
            _assignedToList;

        private bool
            _isCompanyEnabled, _isInspectorNameVisible, _isDepartMentEnabled;


        private PortHeaderDetailsViewModel
            _headerDetails;

        private List<Lookup>
            _categoryList;

        private List<Lookup>
            _currencyList;

        private List<Lookup>
            _statusList;

        private PortPlanningActivityDetailViewModel
            _activityDetails;

        private string _moduleName;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Setting the list also reselects Department from ActivityDetails.DepId, so the bound
        /// selection stays a member of the new list.
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
                DepartmentListChanged();
            }
        }

        public Lookup Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        public CompanyLookupControlViewModel CompanyList
        {
            get { return _companyList; }
            set { Set(() => CompanyList, ref _companyList, value); }
        }

        public CompanySearchResponse SelectedCompany
        {
            get { return _selectedCompany; }
            set { Set(() => SelectedCompany, ref _selectedCompany, value); }
        }

        public UserLookupControlViewModel UserLookupData
        {
            get { return _userLookupData; }
            set { Set(() => UserLookupData, ref _userLookupData, value); }
        }

        public UserSearchResponse SelectedUser
        {
            get { return _selectedUser; }
            set { Set(() => SelectedUser, ref _selectedUser, value); }
        }
        public bool IsTitleReadOnly
        {
            get { return _isTitleReadOnly; }
            set { Set(() => IsTitleReadOnly, ref _isTitleReadOnly, value); }
        }
        public bool IsCategoryInVisible
        {
            get { return _isCategoryInVisible; }
            set { Set(() => IsCategoryInVisible, ref _isCategoryInVisible, value); }
        }
        public bool IsDateDisable
        {
            get { return _isDateDisable; }
            set { Set(() => IsDateDisable, ref _isDateDisable, value); }
        }
        public bool IsStatusDisable
        {
            get { return _isStatusDisable; }
            set { Set(() => IsStatusDisable, ref _isStatusDisable, value); }
        }

        public bool IsCrewDetailInVisible
        {
            get { return _isCrewDetailInVisible; }
            set { Set(() => IsCrewDetailInVisible, ref _isCrewDetailInVisible, value); }
        }
        public bool IsInspectorDetailsVisible
        {
            get { return _isInspectorDetailsVisible; }
            set { Set(() => IsInspectorDetailsVisible, ref _isInspectorDetailsVisible, value); }
        }
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        /// <summary>
        /// The setter starts AssignedToChanged without awaiting it, so it returns before the
        /// department and company lookups finish loading.
        /// </summary>
        public Lookup SelectedAssignedTo
        {
            get { return _selectedAssignedTo; }
            set { Set(() => SelectedAssignedTo, ref _selectedAssignedTo, value); AssignedToChanged(); }
        }
        public List<Lookup> AssignedToList
        {
            get { return _assignedToList; }
            set { Set(() => AssignedToList, ref _assignedToList, value); }
        }
        public bool IsCompanyEnabled
        {
            get { return _isCompanyEnabled; }
            set { Set(() => IsCompanyEnabled, ref _isCompanyEnabled, value); }
        }
        public bool IsInspectorNameVisible
        {
            get { return _isInspectorNameVisible; }
            set { Set(() => IsInspectorNameVisible, ref _isInspectorNameVisible, value); }
        }
        public bool IsDepartMentEnabled
        {
            get { return _isDepartMentEnabled; }
            set { Set(() => IsDepartMentEnabled, ref _isDepartMentEnabled, value); }
        }


        public PortHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public List<Lookup> CategoryList
        {
            get { return _categoryList; }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        public List<Lookup> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        public PortPlanningActivityDetailViewModel ActivityDetails
        {
            get { return _activityDetails; }
            set { Set(() => ActivityDetails, ref _activityDetails, value); }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { Set(() => ModuleName, ref _moduleName, value); }
        }

        #endregion Properties

        /// <summary>
        /// Title and description start as "Edit Port Activity"; RefreshAsync later switches both to
        /// "Add Port Activity" when no PpaId is supplied.
        /// </summary>
        public EditPortActivityDialogViewModel()
            : base("Edit Port Activity", "Edit Port Activity")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// ExtractParameters must run first, because every initialiser and flag below reads the ids
        /// it stores.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseHeaderDetails();
            InitialiseAttachments();

            CompanyLookupParameters parameters = new CompanyLookupParameters();
            parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Agency, CompanyTypeEnum.Contractor };
            // This initial lookup offers Agency and Contractor companies and reports picks through
            // SelectedCompanyChanged; a staff type choice later replaces it.
            CompanyList = new CompanyLookupControlViewModel(NavigationContext, parameters, SelectedCompanyChanged, false);

            // Each flag becomes true only when a module key is present and equals the PSC
            // inspection request key; for example, an empty key sets all six to false.
            IsStatusDisable = IsInspectorDetailsVisible = IsTitleReadOnly = IsDateDisable = IsCrewDetailInVisible = IsCategoryInVisible = !string.IsNullOrWhiteSpace(_vlkIdModule) && _vlkIdModule == EnumsHelper.GetKeyValue(VesselModules.PscInspectionRequest) ? true : false;

            // A non-blank PpaId means an existing activity, so the dialog reads "Edit"; otherwise
            // it reads "Add".
            Title = Description = !string.IsNullOrWhiteSpace(_ppaId) ? "Edit Port Activity" : "Add Port Activity";
            if (!string.IsNullOrWhiteSpace(_vlkIdModule))
            {
                // Maps the module key back to its enum member and shows that member's description
                // as the module name.
                VesselModules type = EnumsHelper.GetEnumById<VesselModules>(_vlkIdModule);
                ModuleName = EnumsHelper.GetDescription<VesselModules>(type);
            }
            // Attachments exist by this point because InitialiseAttachments ran above, so this
            // refresh always runs on the first call.
            RefreshAttachments();
            await GetDetailsAsync();
        }

        /// <summary>
        /// Does nothing until both the list and the activity exist; a DepId with no match leaves
        /// Department null.
        /// </summary>
        private void DepartmentListChanged()
        {
            if (DepartmentList != null && ActivityDetails != null)
                Department = DepartmentList.Where(x => x.Identifier == ActivityDetails.DepId).FirstOrDefault();
        }

        /// <summary>
        /// Callback from the company lookup; a null pick is ignored, so the previous
        /// SelectedCompany stays in place.
        /// </summary>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
                SelectedCompany = selectedItem.Entity;
        }

        /// <summary>
        /// Returns without touching DepartmentList when no vessel id is known. Otherwise it uses
        /// the cache, or fetches once with a token that can never be cancelled, so the catch only
        /// covers cancellations raised inside the service.
        /// </summary>
        private async Task GetOnboardDepartmentDetail()
        {
            if (string.IsNullOrWhiteSpace(_vesselId))
                return;

            if (_onboardDepartments != null)
                DepartmentList = _onboardDepartments;
            else
            {
                CancellationToken token = default(CancellationToken);
                try
                {
                    _onboardDepartments = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);
                    DepartmentList = _onboardDepartments;
                }
                catch (OperationCanceledException)
                { }
            }
        }

        /// <summary>
        /// Office departments are fetched once, and each entry's LongDescription is overwritten
        /// with its Description. Because the cached objects are reused, the copy happens only on
        /// the first fetch.
        /// </summary>
        private async Task GetAllOfficeDepartments()
        {
            if (_officeDepartments != null)
                DepartmentList = _officeDepartments;
            else
            {
                CancellationToken token = default(CancellationToken);
                try
                {
                    _officeDepartments = await VMService.DataService.SSSharedAPI.GetActiveOfficeDepartments(token);
                    foreach (var item in _officeDepartments)
                    {
                        item.LongDescription = item.Description;
                    }
                    DepartmentList = _officeDepartments;
                }
                catch (OperationCanceledException)
                { }
            }
        }

        /// <summary>
        /// Reacts to a staff type pick. The identifier is first stored on the activity. Then, by
        /// type: Crew uses onboard departments with company disabled; Office uses agencies plus
        /// office departments; Contractor uses contractor, supplier or servicer companies with
        /// departments disabled. An unknown identifier only records the staff type.
        /// </summary>
        private async Task AssignedToChanged()
        {
            if (SelectedAssignedTo != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedAssignedTo.Identifier))
                {
                    // ActivityDetails is dereferenced here, so this path assumes the activity
                    // detail has already been loaded by GetActivityDetails.
                    ActivityDetails.VlkIdStaffType = SelectedAssignedTo.Identifier;
                    if (SelectedAssignedTo.Identifier == EnumsHelper.GetKeyValue(StaffType.Crew))
                    {
                        IsCompanyEnabled = false;
                        if (ActivityDetails != null && !string.IsNullOrWhiteSpace(ActivityDetails.CmpId))
                        {
                            if (SelectedCompany != null)
                            {
                                // Switching to Crew drops a company picked earlier, but only when
                                // the activity already carries a company id.
                                SelectedCompany = null;
                            }
                        }
                        await GetOnboardDepartmentDetail();
                        // An empty DepId clears the department; otherwise it is matched against
                        // the onboard cache, while the DepartmentList setter has already tried the
                        // same match.
                        if (string.IsNullOrWhiteSpace(ActivityDetails.DepId))
                            Department = null;
                        else
                            Department = _onboardDepartments.Where(x => x.Identifier == ActivityDetails.DepId).FirstOrDefault();
                        // Each department identifier is turned into a Departments member by name
                        // through ParseEnum; identifiers that match no member fall back to the
                        // enum's default value.
                        List<UserDepartmentViewModel> departments = DepartmentList != null ? DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<Departments>(x.Identifier), NavigationContext)).ToList() : new List<UserDepartmentViewModel>();
                        // A fresh user lookup, limited to these departments, replaces the previous
                        // one; crew picks flow back through SelectedInspectorChanged.
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        IsDepartMentEnabled = true;
                    }
                    else if (SelectedAssignedTo.Identifier == EnumsHelper.GetKeyValue(StaffType.Office))
                    {
                        IsCompanyEnabled = true;
                        List<CompanyTypeEnum> companyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Agency };
                        // Office staff can only be linked to agencies; the company selection is
                        // then restored from the activity's stored CmpId.
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, null, false);
                        if(!string.IsNullOrEmpty(ActivityDetails.CmpId))
                            await CompanyList.UpdateSelectionFromId(ActivityDetails.CmpId);

                        await GetAllOfficeDepartments();
                        if (ActivityDetails == null || string.IsNullOrWhiteSpace(ActivityDetails.DepId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == ActivityDetails.DepId).FirstOrDefault();
                        // Unlike the Crew branch, this line assumes DepartmentList is non-null,
                        // because GetAllOfficeDepartments has just set it unless its fetch was
                        // cancelled.
                        List<UserDepartmentViewModel> departments = DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<Departments>(x.Identifier), NavigationContext)).ToList();
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        IsDepartMentEnabled = true;
                    }
                    else if (SelectedAssignedTo.Identifier == EnumsHelper.GetKeyValue(StaffType.Contractor))
                    {
                        IsCompanyEnabled = true;
                        // Contractor staff draw from three company types, and no user lookup is
                        // rebuilt, so any existing one only has its selection cleared.
                        List<CompanyTypeEnum> companyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Contractor, CompanyTypeEnum.Supplier, CompanyTypeEnum.Servicer };
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, null, false);
                        if (!string.IsNullOrEmpty(ActivityDetails.CmpId))
                            await CompanyList.UpdateSelectionFromId(ActivityDetails.CmpId);

                        await GetAllOfficeDepartments();
                        if (ActivityDetails == null || string.IsNullOrWhiteSpace(ActivityDetails.DepId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == ActivityDetails.DepId).FirstOrDefault();
                        if (UserLookupData != null)
                            UserLookupData.SelectedItem = null;
                        // For contractors the department stays selected from the activity but
                        // cannot be changed.
                        IsDepartMentEnabled = false;
                    }

                }
                else
                {
                    // A lookup entry with a blank identifier clears the stored staff type rather
                    // than keeping the old one.
                    ActivityDetails.VlkIdStaffType = null;
                }
            }
            else
            {
                ActivityDetails.VlkIdStaffType = null;
            }
        }

        /// <summary>
        /// Copies the picked user's name into the responsible person field; a null pick leaves the
        /// previous name in place.
        /// </summary>
        private void SelectedInspectorChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {

            if (selectedItem != null && selectedItem.Entity != null)
                ActivityDetails.ResponsiblePersonName = selectedItem.Entity.UserName;
        }

        /// <summary>
        /// Matches the string against each member's name, case-sensitively. For example, a value
        /// equal to a member's name returns that member, while a number or an unknown name returns
        /// default(T), the member with value zero.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                if (item.ToString() == value) return (T)item;
            return default(T);
        }

        /// <summary>
        /// The activity validation runs first and always, so its field errors show even when base
        /// validation fails; both must pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (_activityDetails != null)
            {
                isValid = _activityDetails.Validate();
            }
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Re-evaluates CanSave; attachment events and the activity's ExternalChanges hook both
        /// call this so the Save button tracks dirty state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A non-dictionary parameter is ignored and the previous ids are kept. VesselId, ParentId,
        /// PosId and VlkIdModule are read without a key check, so a missing key throws, while PpaId
        /// and SharedObject are optional. Convert.ToString turns null values into empty strings,
        /// which the blank checks treat as absent.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> diction = parameter as Dictionary<string, object>;
                if (diction != null)
                {
                    _vesselId = Convert.ToString(diction["VesselId"]);
                    _parentId = Convert.ToString(diction["ParentId"]);
                    _posId = Convert.ToString(diction["PosId"]);
                    _ppaId = diction.ContainsKey("PpaId") ? Convert.ToString(diction["PpaId"]) : null;
                    _vlkIdModule = Convert.ToString(diction["VlkIdModule"]);
                    if (diction.ContainsKey("SharedObject"))
                    {
                        // A SharedObject of any other type leaves _addEntity null, so a blank
                        // activity is created instead.
                        _addEntity = diction["SharedObject"] as PortPlanningActivityDetail;
                    }
                }
            }
        }

        #region Initialisers

        /// <summary>
        /// Built only once; a later refresh reuses the existing header view model with the ids from
        /// the first call.
        /// </summary>
        private void InitialiseHeaderDetails()
        {
            if (_headerDetails == null)
            {
                HeaderDetails = new PortHeaderDetailsViewModel(
                    NavigationContext,
                    _vesselId,
                    _posId
                    );
            }
        }

        /// <summary>
        /// Attachments are stored under the port call id as other documents. The three handlers
        /// attached here are the same three that Cleanup removes, so both lists must change
        /// together.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(
                    NavigationContext,
                    new AttachmentParameters
                    {
                        IsFinalSave = false,
                        DocumentSubModule = SubModule.PortPlanningActivity,
                        Category = DataServices.Shared.Enumerations.Document.DocumentCategory.Other,
                        VesselId = _vesselId,
                        SourceId = _posId,
                        EtxId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Modules.TabsElement.tsepPPAHeaderAttachments)
                    }
                    );

                Attachments.OnRefreshComplete += OnAttachmentsRefreshComplete;
                Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;
                Attachments.OnPropertyValuesChanged += RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Counts as dirty if the collection itself changed or any single attachment is dirty; with
        /// no collection it reports clean.
        /// </summary>
        private bool CheckIfAttachmentsDirty()
        {
            if (Attachments != null)
            {
                return Attachments.IsDirty || Attachments.Any(attachment => attachment.IsDirty);
            }
            else
                return false;
        }

        /// <summary>
        /// Skips silently until InitialiseAttachments has created the collection.
        /// </summary>
        private void RefreshAttachments()
        {
            if (_attachments != null)
            {
                Attachments.Refresh();
            }
        }

        private void OnAttachmentsRefreshComplete()
        {

        }

        /// <summary>
        /// Any running load is cancelled through the old token before a new one is made. The header
        /// is awaited first because GetActivityDetails reads its start date. The lookups and the
        /// activity load then run concurrently, each taking the current token.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await GetHeaderDetails(token);

            await Task.WhenAll(
                GetLookups(GetCurrentCancellationToken()),
                GetActivityDetails(GetCurrentCancellationToken())
                );
        }

        /// <summary>
        /// Wraps the header fetch in the busy indicator; with no header view model it just toggles
        /// busy on and off.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            if (_headerDetails != null)
            {
                await HeaderDetails.GetHeaders(token);
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// The four lookups load concurrently, and each one keeps its own busy count.
        /// </summary>
        private async Task GetLookups(CancellationToken token)
        {
            await Task.WhenAll(
                GetCurrencyList(token),
                GetCategoryList(token),
                GetStatusList(token),
                GetAssignToList(token)
                );
        }

        /// <summary>
        /// A cancelled fetch leaves StatusList as it was; either way the current list is then
        /// filtered.
        /// </summary>
        private async Task GetStatusList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                StatusList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode> { PosAttributeLookupCode.PPAStatus }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            FilterStatuses(StatusList);
        }

        /// <summary>
        /// Only runs when no module key is present, and it edits the given list in place. For
        /// example, with three statuses of which two are Completed and Cancelled, one remains. Any
        /// keyed caller, such as the PSC flow, keeps all statuses.
        /// </summary>
        private void FilterStatuses(List<Lookup> statuses)
        {
            if (string.IsNullOrWhiteSpace(_vlkIdModule) && statuses != null && statuses.Any())
            {
                Lookup completed = statuses.FirstOrDefault(c => c.Identifier == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed));
                Lookup cancelled = statuses.FirstOrDefault(c => c.Identifier == EnumsHelper.GetKeyValue( PortPlanningStatus.Cancelled));

                if (completed != null)
                {
                    statuses.Remove(completed);
                }

                if (cancelled != null)
                {
                    statuses.Remove(cancelled);
                }
            }
        }
        /// <summary>
        /// The currency list is loaded for binding; a cancelled fetch leaves the previous list.
        /// </summary>
        private async Task GetCurrencyList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                CurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// These entries drive SelectedAssignedTo; their identifiers are compared with the Crew,
        /// Office and Contractor staff type keys.
        /// </summary>
        private async Task GetAssignToList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                AssignedToList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.PPAStaffType, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Categories are sorted by description; an empty or cancelled result leaves the existing
        /// CategoryList unchanged rather than clearing it.
        /// </summary>
        private async Task GetCategoryList(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> categoryList = null;
            try
            {
                categoryList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode>() { PosAttributeLookupCode.PPAActivityType }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (categoryList != null && categoryList.Any())
            {
                CategoryList = categoryList.OrderBy(category => category.Description).ToList();
            }
        }

        /// <summary>
        /// Chooses the activity source in order: the fetched activity when a PpaId exists, then the
        /// shared object, then a blank detail. It wires save and change hooks, restores company and
        /// crew selections, and sets the inspector name flag.
        /// </summary>
        private async Task GetActivityDetails(CancellationToken token)
        {
            AddIsBusy();

            PortPlanningActivityDetail activity = null;
            try
            {
                // New activities skip the fetch entirely, so activity stays null and the fallbacks
                // below apply.
                if (!string.IsNullOrWhiteSpace(_ppaId))
                    activity = await VMService.DataService.PortPlanningService.GetPortPlanningActivity(_ppaId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (activity != null)
            {
                ActivityDetails = new PortPlanningActivityDetailViewModel(activity, NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                if (_addEntity != null)
                {
                    ActivityDetails = new PortPlanningActivityDetailViewModel(_addEntity, NavigationContext, false)
                    {
                        ExternalChanges = RaiseCommandChanges
                    };
                }
                else
                {
                    ActivityDetails = new PortPlanningActivityDetailViewModel(NavigationContext, false)
                    {
                        ExternalChanges = RaiseCommandChanges
                    };
                }
            }

            // New and existing activities both take the port header's start date as their default
            // from-date, when the header has one.
            if (_activityDetails != null && _headerDetails != null && _headerDetails.PortHeader != null && _headerDetails.PortHeader.StartDate.HasValue)
            {
                _activityDetails.DefaultFromDate = _headerDetails.PortHeader.StartDate.Value;
            }

            // At this point CompanyList is the lookup built in RefreshAsync, unless a staff type
            // pick has already replaced it.
            if (!string.IsNullOrEmpty(ActivityDetails.CmpId) && CompanyList!=null)
                await CompanyList.UpdateSelectionFromId(ActivityDetails.CmpId);
            if (!string.IsNullOrEmpty(ActivityDetails.CrewId) && UserLookupData != null)
                await UserLookupData.UpdateSelectionFromId(ActivityDetails.CrewId);
            // Shows the free-text inspector name only when rank, forename and surname are all
            // empty but a responsible person name exists. For example, a name typed for a non-crew
            // person with no rank sets the flag.
            if (string.IsNullOrEmpty(ActivityDetails.RankName) && string.IsNullOrEmpty(ActivityDetails.InspectorForename) && string.IsNullOrEmpty(ActivityDetails.InspectorSurname) && !string.IsNullOrEmpty(ActivityDetails.ResponsiblePersonName))
                IsInspectorNameVisible = true;
            ActivityDetails.SetRankDetails();
            // Called after all restoring above, so those assignments do not count as user edits
            // for CanSave.
            ActivityDetails.SetStartMarkDirty();
            // The dialog closes only through this event; a successful save here leads on to
            // attachment upload and close.
            ActivityDetails.SaveExecuted += SaveExecuted;
        }

        #endregion Initialisers

        #region Save Command

        /// <summary>
        /// A true result starts the attachment upload without awaiting it. A false or missing
        /// result shows a critical alert and keeps the dialog open for another try.
        /// </summary>
        private void SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            if (e != null && e.Data)
            {
                Task task = SaveAttachments();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Critical, "Failed to save port activity.");
            }
        }

        /// <summary>
        /// Uploads only when some attachment is dirty and both vessel and port call ids exist.
        /// ClosingActions runs after the finally block in every case, including when the upload is
        /// cancelled.
        /// </summary>
        private async Task SaveAttachments()
        {
            AddIsBusy();
            try
            {
                if (_attachments != null && _attachments.Any(attachment => attachment.IsDirty) &&
                    !string.IsNullOrWhiteSpace(_vesselId) &&
                    !string.IsNullOrWhiteSpace(_posId))
                {
                    await _attachments.UploadAttachments(_vesselId, _posId, DataServices.Shared.Enumerations.Document.DocumentCategory.Other, null);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            ClosingActions();
        }

        /// <summary>
        /// Broadcasts the module, parent and port call ids so listening views can refresh the port
        /// planning activity, then closes the dialog.
        /// </summary>
        private void ClosingActions()
        {
            Messenger.Default.Send(
                new PortPlanningMessenger
                {
                    VlkIdModule = _vlkIdModule,
                    ParentId = _parentId,
                    IsPortPlanningActivity = true,
                    PosId = _posId
                }
                );
            CloseAfterSave();
        }

        #endregion Save Command
        #region Navigate Vessel Tasks Command
        /// <summary>
        /// Created lazily on first access and cleared in Cleanup.
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        /// <summary>
        /// Delegates to the header view model; does nothing once Cleanup has cleared the header.
        /// </summary>
        private void NavigateVessel()
        {
            if (_headerDetails != null)
            {
                _headerDetails.NavigateVessel();
            }
        }

        #endregion

        #region Command
        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily with CanSave as its guard; RaiseCommandChanges tells the UI to
                // re-query it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Enabled when an activity exists and either it or its comments are dirty, or when
        /// attachments are dirty. For example, an unchanged activity with one new attachment can
        /// still be saved.
        /// </summary>
        private bool CanSave()
        {
            return !(_activityDetails == null || !_activityDetails.IsDirty && !_activityDetails.AreAnyCommentsDirty()) || CheckIfAttachmentsDirty();
        }

        /// <summary>
        /// Invalid input stops here; the save itself starts without being awaited.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                Task task = SaveAsync();
            }
        }

        /// <summary>
        /// Only the activity is saved here. Completion is reported through SaveExecuted, which
        /// handles attachments and closing. A new activity raised from a PSC inspection request
        /// also gets a module association built before saving.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            // RelatedTo points at the PSC table when the association type is Psc, and at the port
            // call PSC table otherwise; the source is always the PPA table.
            if (string.IsNullOrWhiteSpace(_activityDetails.PpaId) && _vlkIdModule == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.VesselModules.PscInspectionRequest))
                _activityDetails.ModuleAssociationDetail = new VesModuleAssociationDetail()
                {
                    AssociationTypeId = _activityDetails.AssociationTypeId,
                    RelatedId = _activityDetails.RecordId,
                    RelatedTo = _activityDetails.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.Psc) ? EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VessPsc) : EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VessPosPsc),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VessPpa),
                    VesId = _vesselId
                };
            try
            {
                if (_activityDetails != null)
                {
                    await _activityDetails.Save();
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Command

        #region Cleanup

        /// <summary>
        /// Each child is detached before its own Cleanup and then nulled, so a late event cannot
        /// reach this dialog. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_userLookupData != null)
            {
                _userLookupData.Cleanup();
                _userLookupData = null;
            }
            if(_companyList!=null)
            {
                _companyList.Cleanup();
                _companyList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_categoryList != null)
            {
                _categoryList.Clear();
                _categoryList = null;
            }

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_activityDetails != null)
            {
                // Removed before the activity's Cleanup so a save finishing afterwards cannot
                // start the upload and close steps on a cleared dialog.
                ActivityDetails.SaveExecuted -= SaveExecuted;
                _activityDetails.Cleanup();
                _activityDetails = null;
            }

            if (_statusList != null)
            {
                _statusList.Clear();
                _statusList = null;
            }

            if (_attachments != null)
            {
                // Mirrors the three subscriptions made in InitialiseAttachments.
                Attachments.OnRefreshComplete -= OnAttachmentsRefreshComplete;
                Attachments.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Attachments.OnPropertyValuesChanged -= RaiseCommandChanges;
                _attachments.Cleanup();
                _attachments = null;
            }

            _navigateVesselCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
