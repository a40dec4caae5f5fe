/*
 * Drives a screen for viewing or reviewing an HSE assessment and its safety precautions for a work
 * order or defect. RefreshAsync copies a PMSNavigationParameter into fields, sets the title, and
 * picks a work-order header or a defect header from the source type. It then loads the header data
 * from the vessel and PMS services under one cancellation token, and finally builds the two tabs
 * and refreshes them with that same parameter. Save awaits both tabs' saves in turn and then
 * closes the screen. Cleanup releases the child view models and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance {
    public partial class LinkHseAssessmentViewModel : BaseNavigationViewModel {

        #region Field
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;
        private string _scheduleTaskId;
        private string _workOrderId;
        /// <summary>
        /// Holds the parameter's SourceTypeId and is compared with RiskAssessmentSource keys to
        /// choose which header, if any, is shown.
        /// </summary>
        private string _mlaIdSource;
        private bool _isSafetyPrecautionsHidden;
        /// <summary>
        /// Kept whole because both tabs receive it, once when they are created and again on every
        /// refresh.
        /// </summary>
        PMSNavigationParameter _param;
        private bool _hideHseHeader;
        /// <summary>
        /// Used as the defect id when the defect details are fetched for the defect header.
        /// </summary>
        private string _sourceId;
        /// <summary>
        /// Filled by GetDropdownData; a list stays null, or keeps an earlier value, when a response
        /// holds no entries of its kind.
        /// </summary>
        private List<DefectWorkOrderAttribute> _siteTypeList;
        private List<DefectWorkOrderAttribute> _staffTypeList;
        private List<DefectWorkOrderAttribute> _priorityList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ComponentSearchResponseViewModel _componentDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ReportWorkOrderViewModel _workOrderDetail;
        private bool _isViewMode;
        private bool _isShowWorkOrderHeader;
        private bool _isShowDefectHeader;
        private LinkHseAssessmentTabViewModel _linkHseTab;
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;
        private TabCollectionViewModel _tabItems;
        private DefectWorkOrderViewModel _defectDetails;

        #endregion Field
        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail {
            get {
                return _vesselHeaderDetail;
            }
            set {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetail {
            get {
                return _componentDetail;
            }

            set {
                Set(() => ComponentDetail, ref _componentDetail, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy {
            get {
                return _componentHierarchy;
            }

            set {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public ReportWorkOrderViewModel WorkOrderDetail {
            get {
                return _workOrderDetail;
            }

            set {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        /// <summary>
        /// Read-only; ExtractParameters sets the field and raises the notification on every
        /// refresh.
        /// </summary>
        public bool IsViewMode {
            get {
                return _isViewMode;
            }
        }

        /// <summary>
        /// Set only by RefreshAsync, from the source type, and read by InitialiseHeaders to choose
        /// which loads run.
        /// </summary>
        public bool IsShowWorkOrderHeader {
            get {
                return _isShowWorkOrderHeader;
            }
        }

        public bool IsShowDefectHeader {
            get {
                return _isShowDefectHeader;
            }
        }
        public LinkHseAssessmentTabViewModel LinkHseTab {
            get {
                return _linkHseTab;
            }
            set {
                Set(() => LinkHseTab, ref _linkHseTab, value);
            }
        }
        public SafetyPrecautionsTabViewModel SafetyPrecautionsTab {
            get {
                return _safetyPrecautionsTab;
            }
            set {
                Set(() => SafetyPrecautionsTab, ref _safetyPrecautionsTab, value);
            }
        }
        public TabCollectionViewModel TabItems {
            get {
                return _tabItems;
            }
            set {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        public DefectWorkOrderViewModel DefectDetails {
            get {
                return _defectDetails;
            }

            set {
                Set(() => DefectDetails, ref _defectDetails, value);
            }
        }
        #endregion Properties

        #region Commands

        private RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// Each command is created on first access and cached; Cleanup nulls the fields, so a later
        /// access builds a new instance.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); } }

        private RelayCommand _saveCommand;
        /// <summary>
        /// CanSave is re-evaluated whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

        private RelayCommand _viewSafetyPrecautionCommand;
        public RelayCommand ViewSafetyPrecautionCommand { get { return _viewSafetyPrecautionCommand ?? (_viewSafetyPrecautionCommand = new RelayCommand(ViewSafetyPrecaution)); } }

        private RelayCommand _viewHseCommand;
        public RelayCommand ViewHseCommand { get { return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse)); } }

        #endregion Commands

        #region Init Constructor
        /// <summary>
        /// The title passed here is replaced by SetTitle on each refresh.
        /// </summary>
        public LinkHseAssessmentViewModel() : base("View/Link HSE Assessment", "View/Link HSE Assessment") {
            if (IsInDesignMode) {

            }
        }
        #endregion Init Constructor
        #region Functions
        /// <summary>
        /// Overriden to create operation for view
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter) {
            // Must run first, because SetTitle and the header choice below read the fields it
            // fills.
            ExtractParameters(parameter);

            SetTitle();

            // ChangeRequest, PlannedMaintenance and SafetyObservation sources get the work-order
            // header, and Defect gets the defect header. HideHseHeader suppresses both. Any other
            // source shows neither, and InitialiseHeaders then loads only the vessel header.
            if (!_hideHseHeader && (_mlaIdSource == EnumsHelper.GetKeyValue(RiskAssessmentSource.ChangeRequest) || _mlaIdSource == EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenance) || _mlaIdSource == EnumsHelper.GetKeyValue(RiskAssessmentSource.SafetyObservation))) {
                _isShowWorkOrderHeader = true;
                this.RaisePropertyChanged(() => IsShowWorkOrderHeader);
            } else if(!_hideHseHeader && _mlaIdSource == EnumsHelper.GetKeyValue(RiskAssessmentSource.Defect)) {
                _isShowDefectHeader = true;
                this.RaisePropertyChanged(() => IsShowDefectHeader);
            }

            // Awaited before the tabs are built, so the header data is loaded before the tabs are
            // created or refreshed.
            await InitialiseHeaders();

            // Tabs are created only on the first refresh, while RefreshTabs pushes the current
            // parameter to them on every refresh.
            InitialiseTab();
            RefreshTabs();
        }

        public override void RaiseCommandChanges() {
            // The command is created lazily, so if it was never read there is nothing to notify.
            if (_saveCommand != null) {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter) {
            // For any other parameter type, the fields keep the values from the previous refresh,
            // or their defaults.
            if (parameter is PMSNavigationParameter) {
                _param = parameter as PMSNavigationParameter;
                if (_param != null) {
                    _scheduleTaskId = _param.ScheduleTaskId;
                    _vesselId = _param.VesselId;
                    _componentId = _param.ComponentId;
                    _workOrderId = _param.WorkOrderId;
                    _systemAreaId = _param.SystemAreaId;
                    _mlaIdSource = _param.SourceTypeId;
                    _isViewMode = _param.IsInViewMode;
                    _isSafetyPrecautionsHidden = _param.IsSafetyPrecautionsHidden;
                    _hideHseHeader = _param.HideHseHeader;
                    _sourceId = _param.SourceId;
                }
            }
            this.RaisePropertyChanged(() => IsViewMode);
        }

        private void SetTitle() {
            // For example, hidden precautions in view mode give "View HSE", while shown
            // precautions in edit mode give "Review HSE / Safety Precautions".
            if (_isSafetyPrecautionsHidden){
                Title = IsViewMode ? "View HSE" : "Review HSE";
            }else{
                Title = IsViewMode ? "View HSE / Safety Precautions" : "Review HSE / Safety Precautions";
            }
        }

        private async Task InitialiseHeaders() {
            // Replaces the current token with a fresh one that every load in this pass shares.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try {
                if (_isShowWorkOrderHeader) {
                    // The three loads run concurrently, and each one writes only its own property.
                    await Task.WhenAll(new List<Task> { GetComponentDetails(token), GetComponentHierarchy(token), GetWorkOrderDetails(token) });
                } else if (_isShowDefectHeader) {
                    // The lookup lists load before the defect details.
                    // GetDefectDetails matches selections against whatever lists are present when
                    // its own call returns.
                    await GetDropdownData(token);
                    await Task.WhenAll(new List<Task> { GetComponentDetails(token), GetComponentHierarchy(token),GetDefectDetails(token) });
                }
                // Runs after the other loads, without the token, and also when neither header flag
                // is set.
                await GetVesselHeaderDetail();
            } catch (OperationCanceledException) {
            } finally {
                // Runs after cancellation or any failure, balancing the AddIsBusy above.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds the two tabs once, the HSE assessment first, then the safety precautions.
        /// </summary>
        private void InitialiseTab() {
            // Guarded on _tabItems; because Cleanup nulls it, a refresh after cleanup would
            // rebuild all three objects.
            if (_tabItems == null) {
                LinkHseTab = new LinkHseAssessmentTabViewModel(NavigationContext, _param);
                SafetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext, _param);
                TabItems = new TabCollectionViewModel(NavigationContext, _linkHseTab, _safetyPrecautionsTab);
            }
        }

        private void RefreshTabs() {
            if (_linkHseTab != null) {
                // Receives _param, which is still null if no PMSNavigationParameter has arrived
                // yet.
                _linkHseTab.Refresh(_param);
            }

            if (_safetyPrecautionsTab != null) {
                _safetyPrecautionsTab.Refresh(_param);
            }

        }

        private async Task GetVesselHeaderDetail() {

            // The header view model is created once and reused, with only its VesselId reassigned
            // before each RefreshDetail.
            if (VesselHeaderDetail == null) {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try {
                // Adds its own busy count, nested inside the one held by InitialiseHeaders.
                await VesselHeaderDetail.RefreshDetail();
            } finally {
                RemoveIsBusy();
            }
        }

        private async Task GetComponentDetails(CancellationToken cancelToken) {
            ComponentSearchResponse componentDetail = null;
            try {
                // A blank component id skips the call. Both that and cancellation leave
                // ComponentDetail at its previous value.
                if (!string.IsNullOrWhiteSpace(_componentId)) {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            } catch (OperationCanceledException) {

            }

            if (componentDetail != null) {
                ComponentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken) {

            string componentId = null;
            string componentCategoryId = null;
            // The component id takes precedence, and the system area is used only when that id is
            // blank, so the request carries exactly one of the two.
            if (!string.IsNullOrWhiteSpace(_componentId)) {
                componentId = _componentId;
            } else {
                componentCategoryId = _systemAreaId;
            }

            // Starts as an empty list, so a cancelled call falls into the else branch below and
            // clears the property.
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = componentCategoryId }, cancelToken);
            } catch (OperationCanceledException) {
            }

            if (componentHierarchy != null && componentHierarchy.Any()) {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reorders by Index, highest first; for example, indices 0, 1, 2 become 2, 1, 0.
                // This raises a second change notification.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            } else {
                // Set to null rather than an empty list when nothing is returned or the call is
                // cancelled.
                ComponentHierarchy = null;
            }
        }

        private async Task GetDefectDetails(CancellationToken token) {
            AddIsBusy();
            DefectWorkOrder data = null;
            try {
                // Looks up the defect by _sourceId, taken from the navigation parameter.
                data = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderForEdit(_sourceId, token);
            } catch (OperationCanceledException) {

            } finally {
                RemoveIsBusy();
            }

            if (data != null) {
                DefectDetails = new DefectWorkOrderViewModel(data, NavigationContext, false);
            } else {
                // A missing or cancelled result still yields an empty view model, so the header
                // bindings have an object to read.
                DefectDetails = new DefectWorkOrderViewModel(NavigationContext);
            }

            if (DefectDetails != null) {
                // A selection is filled only when an id is present, nothing is selected yet and
                // the list is loaded. For example, SiteTypeId "S1" selects the entry whose DalId
                // is "S1", and with no match FirstOrDefault leaves it null.
                if(!string.IsNullOrWhiteSpace(DefectDetails.SiteTypeId) && DefectDetails.SelectedSiteType == null && _siteTypeList != null && _siteTypeList.Any() ) {
                    DefectDetails.SelectedSiteType = _siteTypeList.FirstOrDefault(x => x.DalId == DefectDetails.SiteTypeId);
                }
                if (!string.IsNullOrWhiteSpace(DefectDetails.StaffTypeId) && DefectDetails.SelectedStaffType == null && _staffTypeList != null && _staffTypeList.Any()) {
                    DefectDetails.SelectedStaffType = _staffTypeList.FirstOrDefault(x => x.DalId == DefectDetails.StaffTypeId);
                }
                if (!string.IsNullOrWhiteSpace(DefectDetails.PriorityId) && DefectDetails.SelectedPriority == null && _priorityList != null && _priorityList.Any()) {
                    DefectDetails.SelectedPriority = _priorityList.FirstOrDefault(x => x.DalId == DefectDetails.PriorityId);
                }
            }

        }

        private async Task GetDropdownData(CancellationToken token) {
            List<DefectWorkOrderAttribute> filters = null;
            // One request asks for all three attribute kinds, and the response is then split by
            // LookupCode.
            var filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.SiteType);
            filterRequest.Add(DefectAttribute.StaffType);
            filterRequest.Add(DefectAttribute.Priority);

            AddIsBusy();
            try {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            } catch (OperationCanceledException) {

            } finally {
                RemoveIsBusy();
            }

            if (filters != null && filters.Any()) {
                // Entries are matched against each enum value's description string, and entries
                // with any other code are ignored. A list is assigned only when at least one entry
                // matches.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString()))) {
                    _siteTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString()))) {
                    _staffTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString()))) {
                    _priorityList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString())).ToList();
                }
            }
        }

        private async Task GetWorkOrderDetails(CancellationToken token) {

            AddIsBusy();
            ReportWorkOrder data = null;
            try {
                if (!string.IsNullOrWhiteSpace(_workOrderId)) {
                    // A blank schedule task id fetches the unplanned work order report, otherwise
                    // the job report. A blank work order id fetches nothing and yields an empty
                    // view model below.
                    if (string.IsNullOrWhiteSpace(_scheduleTaskId)) {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWODetailForReport(_workOrderId, token);
                    } else{
                        data = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(_workOrderId, token);
                    }
                }
            } catch (OperationCanceledException) {

            } finally {
                RemoveIsBusy();
            }

            if (data != null) {
                WorkOrderDetail = new ReportWorkOrderViewModel(data, NavigationContext);
            } else {
                WorkOrderDetail = new ReportWorkOrderViewModel(NavigationContext);
            }
        }

        private void NavigateComponentDetail() {

            if (GetSelectedVessel() != null) {
                // Runs only once the vessel header has loaded its vessel detail. The component id
                // passed may be null if component details did not load.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentDetail?.ComponentId, ID, GetSelectedVessel(), null, true, false, false, null,false);
            }
        }

        private UserMenuItem GetSelectedVessel() {
            // Builds a new UserMenuItem on each call from the loaded vessel detail, or returns
            // null while that detail is absent.
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null) {
                return new UserMenuItem() {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            } else return null;
        }

        private bool CanSave() {
            // Save is enabled only while the navigation context is marked dirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async Task SaveAsync() {
            // The HSE tab saves first. An exception there skips the safety precautions save and
            // the close.
            if (_linkHseTab != null) {
                await _linkHseTab.SaveAsync();
            }

            if (_safetyPrecautionsTab != null) {
                await _safetyPrecautionsTab.SaveAsync();
            }


            // Reached only after both awaited saves finish.
            CloseAfterSave();
        }

        private void ViewSafetyPrecaution() {
            if (_safetyPrecautionsTab != null) {
                // Switches the displayed tab through the tab's own IsSelected flag.
                _safetyPrecautionsTab.IsSelected = true;
            }
        }

        private void ViewHse() {
            if (_linkHseTab != null) {
                _linkHseTab.IsSelected = true;
            }
        }

        public override void Cleanup() {
            
            // Each child is cleaned up, then its field is nulled directly, bypassing Set, so no
            // change notifications are raised.
            if (_vesselHeaderDetail != null) {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentDetail != null) {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }
            if (_componentHierarchy != null) {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_workOrderDetail != null) {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_tabItems != null) {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            // Nulling the cached commands lets their getters build fresh ones if the view model is
            // used again.
            _viewHseCommand = null;
            _viewSafetyPrecautionCommand = null;
            _saveCommand = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion Functions

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Writes and notifies without an equality check. ExtractParameters writes the
                // field directly, so refreshes do not raise this notification.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        private void Save()
        {
            // Starts SaveAsync and returns without waiting, so the saves and the close finish
            // after the command has returned.
            var task = SaveAsync();
        }
    }
}
