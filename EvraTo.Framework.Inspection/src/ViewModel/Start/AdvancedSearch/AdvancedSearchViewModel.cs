/*
 * Builds an InspectionsOverviewForVesselsRequest filter in a navigable dialog and hands it to a
 * caller-supplied callback when the dialog closes. Initialise starts three asynchronous list loads
 * (inspection types, vessel types, vessel flags) and creates the company, user and port lookup
 * controls. When all three lists have arrived, IsLoaded turns true and any incoming request is
 * copied into the filter properties. Each filter pairs a value with an "all" flag and an enabled
 * flag, and the single PropertyChanged handler keeps them in step. Search replaces the request
 * with one built from the current filters and runs CloseCommand; the Closed handler passes
 * whichever request is held.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Start.AdvancedSearch {
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ViewModel;
    using VesselType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselType;

    public class AdvancedSearchViewModel : BaseNavigationViewModel {
        #region Fields

        /// <summary>
        /// Callback run by the Closed handler with the current request; stays null when the view
        /// model is built without parameters, and then nothing is reported on close.
        /// </summary>
        private Action<InspectionsOverviewForVesselsRequest> _closeAction = null;
        /// <summary>
        /// Starts as the caller's request and is applied to the filters once IsLoaded turns true;
        /// Search replaces it, so the close callback receives either the new request or, if Search
        /// never ran, the one passed in.
        /// </summary>
        private InspectionsOverviewForVesselsRequest _request = null;
        /// <summary>
        /// Turned true only by IsPageLoaded, once all three asynchronous lists are present.
        /// </summary>
        private bool _isLoaded = false;

        private DateTime? _fromDate = null;
        private DateTime? _toDate = null;
        /// <summary>
        /// Each filter has an "all" flag and an "enabled" flag; the handler sets the enabled flag
        /// to the negation of the all flag whenever the all flag changes, so these initial values
        /// hold only until the first change.
        /// </summary>
        private bool _isAllDates = true;
        private bool _isAllDatesEnabled = false;

        private List<InspectionTypeDetailResponse> _inspectionTypes = null;
        private InspectionTypeDetailResponse _inspectionType = null;
        private bool _isAllInspectionTypes = true;
        private bool _isAllInspectionTypesEnabled = true;

        private CompanyLookupControlViewModel _companyList = null;
        private bool _isAllCompanies = true;
        private bool _isAllCompaniesEnabled = true;

        private UserLookupControlViewModel _userLookupData = null;
        private bool _isAllDepartmentMembers = true;
        private bool _isAllDepartmentMembersEnabled = false;

        private string _inspectorName = null;
        private bool _isAllInspectors = true;
        private bool _isAllInspectorsEnabled = false;

        private List<Lookup> _vesselTypes = null;
        private Lookup _vesselType = null;
        private bool _isAllVesselTypes = true;
        private bool _isAllVesselTypesEnabled = true;

        private List<Lookup> _vesselFlags = null;
        private Lookup _vesselFlag = null;
        private bool _isAllVesselFlags = true;
        private bool _isAllVesselFlagsEnabled = true;

        private PortLookupControlViewModel _portLookupControl = null;
        private bool _isAllPorts = true;
        private bool _isAllPortsEnabled = true;

        private string _where = null;
        private bool _isAllWhere = true;
        private bool _isAllWhereEnabled = true;

        private RelayCommand _searchCommand = null;

        #endregion

        #region Properties

        public bool IsLoaded {
            get {
                return _isLoaded;
            }

            set {
                Set(() => IsLoaded, ref _isLoaded, value);
            }
        }

        public DateTime? FromDate {
            get {
                return _fromDate;
            }

            set {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate {
            get {
                return _toDate;
            }

            set {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public bool IsAllDates {
            get {
                return _isAllDates;
            }

            set {
                Set(() => IsAllDates, ref _isAllDates, value);
            }
        }

        public bool IsAllDatesEnabled {
            get {
                return _isAllDatesEnabled;
            }

            set {
                Set(() => IsAllDatesEnabled, ref _isAllDatesEnabled, value);
            }
        }

        public List<InspectionTypeDetailResponse> InspectionTypes {
            get {
                return _inspectionTypes;
            }

            set {
                Set(() => InspectionTypes, ref _inspectionTypes, value);
            }
        }

        public InspectionTypeDetailResponse InspectionType {
            get {
                return _inspectionType;
            }

            set {
                Set(() => InspectionType, ref _inspectionType, value);
            }
        }

        public bool IsAllInspectionTypes {
            get {
                return _isAllInspectionTypes;
            }

            set {
                Set(() => IsAllInspectionTypes, ref _isAllInspectionTypes, value);
            }
        }

        public bool IsAllInspectionTypesEnabled {
            get {
                return _isAllInspectionTypesEnabled;
            }

            set {
                Set(() => IsAllInspectionTypesEnabled, ref _isAllInspectionTypesEnabled, value);
            }
        }

        public CompanyLookupControlViewModel CompanyList {
            get {
                return _companyList;
            }

            set {
                Set(() => CompanyList, ref _companyList, value);
            }
        }

        public bool IsAllCompanies {
            get {
                return _isAllCompanies;
            }

            set {
                Set(() => IsAllCompanies, ref _isAllCompanies, value);
            }
        }

        public bool IsAllCompaniesEnabled {
            get {
                return _isAllCompaniesEnabled;
            }

            set {
                Set(() => IsAllCompaniesEnabled, ref _isAllCompaniesEnabled, value);
            }
        }

        public UserLookupControlViewModel UserLookupData {
            get {
                return _userLookupData;
            }

            set {
                Set(() => UserLookupData, ref _userLookupData, value);
            }
        }

        public bool IsAllDepartmentMembers {
            get {
                return _isAllDepartmentMembers;
            }

            set {
                Set(() => IsAllDepartmentMembers, ref _isAllDepartmentMembers, value);
            }
        }

        public bool IsAllDepartmentMembersEnabled {
            get {
                return _isAllDepartmentMembersEnabled;
            }

            set {
                Set(() => IsAllDepartmentMembersEnabled, ref _isAllDepartmentMembersEnabled, value);
            }
        }

        /// <summary>
        /// The setter turns an empty string into null, so ToggleAll treats a cleared text box the
        /// same as no inspector name.
        /// </summary>
        public string InspectorName {
            get {
                return _inspectorName;
            }

            set {
                if(string.IsNullOrEmpty(value)) {
                    value = null;
                }

                Set(() => InspectorName, ref _inspectorName, value);
            }
        }

        public bool IsAllInspectors {
            get {
                return _isAllInspectors;
            }

            set {
                Set(() => IsAllInspectors, ref _isAllInspectors, value);
            }
        }

        public bool IsAllInspectorsEnabled {
            get {
                return _isAllInspectorsEnabled;
            }

            set {
                Set(() => IsAllInspectorsEnabled, ref _isAllInspectorsEnabled, value);
            }
        }

        public List<Lookup> VesselTypes {
            get {
                return _vesselTypes;
            }

            set {
                Set(() => VesselTypes, ref _vesselTypes, value);
            }
        }

        public Lookup VesselType {
            get {
                return _vesselType;
            }

            set {
                Set(() => VesselType, ref _vesselType, value);
            }
        }

        public bool IsAllVesselTypes {
            get {
                return _isAllVesselTypes;
            }

            set {
                Set(() => IsAllVesselTypes, ref _isAllVesselTypes, value);
            }
        }

        public bool IsAllVesselTypesEnabled {
            get {
                return _isAllVesselTypesEnabled;
            }

            set {
                Set(() => IsAllVesselTypesEnabled, ref _isAllVesselTypesEnabled, value);
            }
        }

        public List<Lookup> VesselFlags {
            get {
                return _vesselFlags;
            }

            set {
                Set(() => VesselFlags, ref _vesselFlags, value);
            }
        }

        public Lookup VesselFlag {
            get {
                return _vesselFlag;
            }

            set {
                Set(() => VesselFlag, ref _vesselFlag, value);
            }
        }

        public bool IsAllVesselFlags {
            get {
                return _isAllVesselFlags;
            }

            set {
                Set(() => IsAllVesselFlags, ref _isAllVesselFlags, value);
            }
        }

        public bool IsAllVesselFlagsEnabled {
            get {
                return _isAllVesselFlagsEnabled;
            }

            set {
                Set(() => IsAllVesselFlagsEnabled, ref _isAllVesselFlagsEnabled, value);
            }
        }

        public PortLookupControlViewModel PortLookupControl {
            get {
                return _portLookupControl;
            }

            set {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }

        public bool IsAllPorts {
            get {
                return _isAllPorts;
            }

            set {
                Set(() => IsAllPorts, ref _isAllPorts, value);
            }
        }

        public bool IsAllPortsEnabled {
            get {
                return _isAllPortsEnabled;
            }

            set {
                Set(() => IsAllPortsEnabled, ref _isAllPortsEnabled, value);
            }
        }

        /// <summary>
        /// Empty input is stored as null for the same reason as InspectorName, so an empty Where
        /// leaves IsAllWhere true.
        /// </summary>
        public string Where {
            get {
                return _where;
            }

            set {
                if(string.IsNullOrEmpty(value)) {
                    value = null;
                }

                Set(() => Where, ref _where, value);
            }
        }

        public bool IsAllWhere {
            get {
                return _isAllWhere;
            }

            set {
                Set(() => IsAllWhere, ref _isAllWhere, value);
            }
        }

        public bool IsAllWhereEnabled {
            get {
                return _isAllWhereEnabled;
            }

            set {
                Set(() => IsAllWhereEnabled, ref _isAllWhereEnabled, value);
            }
        }

        /// <summary>
        /// Created lazily on first access; CanSearch returns true, so the command can always run.
        /// </summary>
        public RelayCommand SearchCommand {
            get {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the parameterless constructor first so the event subscriptions exist before
        /// the callback and request are stored; null parameters leave both fields null.
        /// </summary>
        public AdvancedSearchViewModel(AdvancedSearchParameters parameters) : this() {
            if(parameters != null) {
                _closeAction = parameters.CloseAction;
                _request = parameters.SearchParameters;
            }
        }

        /// <summary>
        /// Subscribing to its own PropertyChanged means every Set call, including those made inside
        /// the handler, runs the handler again, so changes cascade.
        /// </summary>
        public AdvancedSearchViewModel() : base("Advanced Search", "Advanced Search", new ResourceIcon("InspectionGeometry")) {
            PropertyChanged += AdvancedSearchViewModel_PropertyChanged;
            Closed += AdvancedSearchViewModel_Closed;
        }

        #endregion

        #region Events

        /// <summary>
        /// Keeps each value, its all flag and its enabled flag consistent. Setting a value
        /// recomputes the all flag through ToggleAll; setting an all flag to true clears the value
        /// and disables the control, and false enables it. Set only raises on an actual change,
        /// which stops the recursion. Example: FromDate set to a date gives ToggleAll(date) =
        /// false, so IsAllDates becomes false, and that re-entry sets IsAllDatesEnabled true.
        /// </summary>
        private void AdvancedSearchViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch(e.PropertyName) {
                case nameof(FromDate):
                    // Dates count as "all" only when both ends are null, so clearing one date
                    // while the other is set keeps IsAllDates false.
                    IsAllDates = ToggleAll(FromDate ?? ToDate);
                    break;
                case nameof(ToDate):
                    IsAllDates = ToggleAll(ToDate ?? FromDate);
                    break;
                case nameof(IsAllDates):
                    // Clearing FromDate while ToDate is still set briefly re-enters with
                    // IsAllDates false; clearing ToDate then makes both null and restores
                    // IsAllDates true, so the final state is both dates null and the flag true.
                    if(IsAllDates) {
                        FromDate = null;
                        ToDate = null;
                        IsAllDatesEnabled = false;
                    }
                    else {
                        IsAllDatesEnabled = true;
                    }
                    break;
                case nameof(InspectionType):
                    IsAllInspectionTypes = ToggleAll(InspectionType);
                    break;
                case nameof(IsAllInspectionTypes):
                    if(IsAllInspectionTypes) {
                        InspectionType = null;
                        IsAllInspectionTypesEnabled = false;
                    }
                    else {
                        IsAllInspectionTypesEnabled = true;
                    }
                    break;
                // Company selection changes reach this flag through the ToggleAllCompanies
                // callback given to the lookup control, not through a property case here.
                case nameof(IsAllCompanies):
                    if(IsAllCompanies) {
                        // The null checks cover flag changes that happen before Initialise has
                        // created the lookup control.
                        if(CompanyList != null) {
                            CompanyList.SelectedItem = null;
                        }
                        IsAllCompaniesEnabled = false;
                    }
                    else {
                        IsAllCompaniesEnabled = true;
                    }
                    break;
                // Department member selection is driven by the ToggleAlllDepartmentMembers
                // callback given to the user lookup.
                case nameof(IsAllDepartmentMembers):
                    if(IsAllDepartmentMembers) {
                        if(UserLookupData != null) {
                            UserLookupData.SelectedItem = null;
                        }
                        IsAllDepartmentMembersEnabled = false;
                    }
                    else {
                        IsAllDepartmentMembersEnabled = true;
                    }
                    break;
                case nameof(InspectorName):
                    IsAllInspectors = ToggleAll(InspectorName);
                    break;
                case nameof(IsAllInspectors):
                    if(IsAllInspectors) {
                        InspectorName = null;
                        IsAllInspectorsEnabled = false;
                    }
                    else {
                        IsAllInspectorsEnabled = true;
                    }
                    break;
                case nameof(VesselType):
                    IsAllVesselTypes = ToggleAll(VesselType);
                    break;
                case nameof(IsAllVesselTypes):
                    if(IsAllVesselTypes) {
                        VesselType = null;
                        IsAllVesselTypesEnabled = false;
                    }
                    else {
                        IsAllVesselTypesEnabled = true;
                    }
                    break;
                case nameof(VesselFlag):
                    IsAllVesselFlags = ToggleAll(VesselFlag);
                    break;
                case nameof(IsAllVesselFlags):
                    if(IsAllVesselFlags) {
                        VesselFlag = null;
                        IsAllVesselFlagsEnabled = false;
                    }
                    else {
                        IsAllVesselFlagsEnabled = true;
                    }
                    break;
                // Turning on "all ports" also clears Where. That re-enters through the Where case
                // and sets IsAllWhere true.
                case nameof(IsAllPorts):
                    if(IsAllPorts) {
                        if(PortLookupControl != null) {
                            PortLookupControl.SelectedItem = null;
                        }

                        Where = null;
                        IsAllPortsEnabled = false;
                    }
                    else {
                        IsAllPortsEnabled = true;
                    }
                    break;
                case nameof(IsAllWhere):
                    if(IsAllWhere) {
                        Where = null;
                        IsAllWhereEnabled = false;
                    }
                    else {
                        IsAllWhereEnabled = true;
                    }
                    break;
                // Where recomputes its own all flag like the other value filters; an empty string
                // has already become null in the setter.
                case nameof(Where):
                    IsAllWhere = ToggleAll(Where);
                    break;
                // Each of the three asynchronous lists triggers IsPageLoaded on arrival, and
                // IsLoaded only turns true once all three are non-null, whatever order they finish
                // in.
                case nameof(InspectionTypes):
                    IsPageLoaded();
                    break;
                case nameof(VesselTypes):
                    IsPageLoaded();
                    break;
                case nameof(VesselFlags):
                    IsPageLoaded();
                    break;
                // Runs when IsLoaded changes, which in practice is its single false-to-true
                // transition, so the incoming request is applied once the lists it is matched
                // against exist.
                case nameof(IsLoaded):
                    if(_request != null) {
                        // Assigning the request values goes through the property setters, so each
                        // assignment cascades into the matching all and enabled flags; a null
                        // value leaves that filter on "all".
                        FromDate = _request.StartDate;
                        ToDate = _request.EndDate;
                        // Matches by id against the loaded list; FirstOrDefault yields null when
                        // no item matches, which keeps IsAllInspectionTypes true.
                        InspectionType = InspectionTypes.Where(x => x.InspectiontypeId == _request.InspectiontypeId)?.FirstOrDefault();
                        // Lookup selections are restored only for non-empty ids; the controls
                        // resolve the id themselves through UpdateSelectionFromId.
                        if(!string.IsNullOrEmpty(_request.CompanyId)) {
                            CompanyList.UpdateSelectionFromId(_request.CompanyId);
                        }
                        if(!string.IsNullOrEmpty(_request.DepartmentMemberId)) {
                            UserLookupData.UpdateSelectionFromId(_request.DepartmentMemberId);
                        }
                        InspectorName = _request.InspectorName;
                        // Vessel type and flag are matched by Identifier against the lists loaded
                        // in GetVesselTypes and GetVesselFlags; no match leaves the selection
                        // null.
                        VesselType = VesselTypes.Where(x => x.Identifier == _request.VesselType)?.FirstOrDefault();
                        VesselFlag = VesselFlags.Where(x => x.Identifier == _request.VesselFlag)?.FirstOrDefault();
                        if(!string.IsNullOrEmpty(_request.PortId)) {
                            PortLookupControl.UpdateSelectionFromId(_request.PortId);
                        }
                        Where = _request.Where;
                    }
                    break;
            }
            // Runs after every property change, whichever case matched, so bound controls re-query
            // CanSearch.
            SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Passes the held request, which is either the one Search built or the caller's original,
        /// to the callback.
        /// </summary>
        private void AdvancedSearchViewModel_Closed(object sender, EventArgs e) {
            if(_closeAction != null) {
                _closeAction(_request);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called from each list's property case; the check needs all three lists, so the first two
        /// arrivals do nothing.
        /// </summary>
        private void IsPageLoaded() {
            if(InspectionTypes != null
                && VesselTypes != null
                && VesselFlags != null) {
                IsLoaded = true;
            }
        }

        /// <summary>
        /// Builds a fresh request rather than editing the incoming one, so filters the user left on
        /// "all" end up null in the result.
        /// </summary>
        private void Search() {
            _request = new InspectionsOverviewForVesselsRequest();
            _request.StartDate = FromDate;
            _request.EndDate = ToDate;
            // Null-conditional reads turn an unset selection into a null id in the request.
            _request.InspectiontypeId = InspectionType?.InspectiontypeId;
            _request.CompanyId = CompanyList.SelectedItem?.Entity?.CompanyId;
            _request.DepartmentMemberId = UserLookupData.SelectedItem?.Entity?.UserId;
            _request.InspectorName = InspectorName;
            _request.VesselType = VesselType?.Identifier;
            _request.VesselFlag = VesselFlag?.Identifier;
            // The port id comes from the wrapper's Entity; each step can be null, which gives a
            // null PortId.
            _request.PortId = PortLookupControl?.SelectedItem?.Entity?.PortIdentifier;
            _request.Where = Where;

            // _request has to be assigned before this call, because the Closed handler reads it
            // when the dialog closes.
            CloseCommand.Execute(null);
        }

        private bool CanSearch() {
            return true;
        }

        /// <summary>
        /// Returns true when nothing is selected, which means "all"; any non-null value returns
        /// false. Example: ToggleAll(null) gives true and ToggleAll("abc") gives false.
        /// </summary>
        private bool ToggleAll(object newValue) {
            if(newValue != null) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passed to the company lookup as its selection callback; clearing the selection sets
        /// IsAllCompanies true, which the handler turns into a disabled control.
        /// </summary>
        private void ToggleAllCompanies(BaseScrollItem<CompanySearchResponse> selectedItem) {
            IsAllCompanies = ToggleAll(selectedItem);
        }

        /// <summary>
        /// Selection callback for the user lookup, driving IsAllDepartmentMembers the same way.
        /// </summary>
        private void ToggleAlllDepartmentMembers(BaseScrollItem<UserSearchResponse> selectedItem) {
            IsAllDepartmentMembers = ToggleAll(selectedItem);
        }

        /// <summary>
        /// Selection callback for the port lookup; when IsAllPorts turns true the handler also
        /// clears Where.
        /// </summary>
        private void ToggleAllPorts(PortLookupWrapper selectedItem) {
            IsAllPorts = ToggleAll(selectedItem);
        }

        /// <summary>
        /// Async void, so Initialise does not wait for it; the result is published by assigning
        /// InspectionTypes, which starts the IsPageLoaded check.
        /// </summary>
        private async void GetInspectionTypes() {
            CancellationToken token = new CancellationToken();
            try {
                // IsManualCreation is set to false in the request for inspection type details.
                List<InspectionTypeDetailResponse> inspectionTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest() { IsManualCreation = false }, token);

                // Sorting by the InspectionType text before assignment fixes the order shown in
                // the list.
                InspectionTypes = inspectionTypes.OrderBy(x => x.InspectionType)?.ToList();
            }
            catch(OperationCanceledException) { }
        }

        /// <summary>
        /// The assigned list is later matched by Identifier against the request's VesselType and
        /// read back in Search.
        /// </summary>
        private async void GetVesselTypes() {
            CancellationToken token = new CancellationToken();
            try {
                VesselTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselTypeGroups(token);
            }
            catch(OperationCanceledException) { }
        }

        /// <summary>
        /// Countries returned here become the flag list; as with the other loads, the assignment
        /// triggers IsPageLoaded.
        /// </summary>
        private async void GetVesselFlags() {
            CancellationToken token = new CancellationToken();
            try {
                VesselFlags = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch(OperationCanceledException) { }
        }

        /// <summary>
        /// Each async loader runs until its first await and then returns, so the three loads
        /// overlap while the lookups are created; base.Initialise runs last.
        /// </summary>
        protected override void Initialise() {
            GetInspectionTypes();

            CompanyLookupParameters companyParameters = new CompanyLookupParameters();
            // Limits the company lookup to these company types.
            companyParameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.FleetManager, CompanyTypeEnum.RegisteredOwner, CompanyTypeEnum.Classification, CompanyTypeEnum.TechnicalManager, CompanyTypeEnum.ISM, CompanyTypeEnum.LicenseSupport, CompanyTypeEnum.DPAdivisor, CompanyTypeEnum.DOC, CompanyTypeEnum.OilMajor, CompanyTypeEnum.NominatedSuperintendent, CompanyTypeEnum.Owner, CompanyTypeEnum.Manager, CompanyTypeEnum.ClassificationCo, CompanyTypeEnum.QualityAssurance, CompanyTypeEnum.Agent, CompanyTypeEnum.ChemicalMajor, CompanyTypeEnum.BankInsuranceCo, CompanyTypeEnum.BareboatCharterer };
            // ToggleAllCompanies is passed as the selection callback so the company "all" flag
            // follows the lookup.
            CompanyList = new CompanyLookupControlViewModel(NavigationContext, companyParameters, new Action<BaseScrollItem<CompanySearchResponse>>(ToggleAllCompanies), false);

            // The two null arguments are passed to the user lookup as they stand; the callback
            // links its selection to IsAllDepartmentMembers.
            UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, new Action<BaseScrollItem<UserSearchResponse>>(ToggleAlllDepartmentMembers));

            GetVesselTypes();
            GetVesselFlags();

            // The port lookup is set up like the user lookup, with ToggleAllPorts as its callback.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, new Action<PortLookupWrapper>(ToggleAllPorts));

            base.Initialise();
        }

        /// <summary>
        /// Writes fields directly instead of going through the properties, so no PropertyChanged is
        /// raised and the handler does not cascade during cleanup.
        /// </summary>
        public override void Cleanup() {
            // Dropping the command means a later SearchCommand access builds a new one.
            if(_searchCommand != null) {
                _searchCommand = null;
            }
            if(_fromDate != null) {
                _fromDate = null;
            }
            if(_toDate.HasValue) {
                _toDate = null;
            }
            if(_inspectionTypes != null) {
                _inspectionTypes = null;
            }
            if(_inspectionType != null) {
                _inspectionType = null;
            }
            // The lookup controls get their own Cleanup before being released, while plain lists
            // and selections are only nulled.
            if(_companyList != null) {
                _companyList.Cleanup();
                _companyList = null;
            }
            if(_userLookupData != null) {
                _userLookupData.Cleanup();
                _userLookupData = null;
            }
            if(_vesselTypes != null) {
                _vesselTypes = null;
            }
            if(_vesselType != null) {
                _vesselType = null;
            }
            if(_vesselFlags != null) {
                _vesselFlags = null;
            }
            if(_vesselFlag != null) {
                _vesselFlag = null;
            }
            if(_portLookupControl != null) {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
