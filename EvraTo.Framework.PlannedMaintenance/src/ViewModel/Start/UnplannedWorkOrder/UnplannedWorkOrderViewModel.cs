/*
 * Drives the screen for creating, editing, viewing or adding into a parent list one ship's work
 * order that is not taken from a plan, working through an UnplannedWorkOrderDetailViewModel held
 * in _unplannedWorkOrder. RefreshAsync must run first: ExtractParameters copies the navigation
 * dictionary into fields, then GetValues builds the detail for the chosen mode. It then loads the
 * component header, hierarchy path, vessel header, voyage headers and vessel configuration in
 * parallel and finally builds the tabs. SaveCommand validates the tabs and the detail and asks the
 * detail to save itself; the detail's SaveExecuted event then uploads attachments and either opens
 * the report-work-done flow or closes and broadcasts the result. AddCommand skips the server and
 * publishes the entity through the Messenger to the parent instead. The constructor registers two
 * Messenger handlers, and Cleanup unregisters them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    /// <summary>
    /// Represents the view model for the unplanned work order.
    /// </summary>
    public class UnplannedWorkOrderViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Components passed in under "ComponentListKey"; when it holds any entries they replace
        /// the single component built from the loaded header in GetValues.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> _mappedComponents;
        /// <summary>
        /// Identifiers and names below come straight from the navigation dictionary and are copied
        /// into the detail view model and into save, navigation and lookup requests.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// A blank work order id marks a new order: the linked port call, break-in and sea passage
        /// lookups all return early without it.
        /// </summary>
        private string _workOrderId;
        private string _vesselName;
        private string _componentId;
        private string _categoryId;
        private string _parentId;
        /// <summary>
        /// Detail passed under "SelectedWorkOrder"; when present GetValues wraps it, labels the add
        /// button "Update", and view mode then skips the server fetch.
        /// </summary>
        private UnplannedWorkOrderDetail _unplannedWODetail;
        /// <summary>
        /// Any non-blank origin shows the Add button in place of Save; the value "Rounds" in add
        /// mode also sets the title and a temporary work order id.
        /// </summary>
        private string _popupOrigin;
        /// <summary>
        /// Suffix for the temporary id in "Rounds" add mode, so a count of 3 gives "TempSWOId_3";
        /// it is 0 when the key is missing.
        /// </summary>
        private int _primaryKeyCount;
        private string _hierarchyTemplateId;
        /// <summary>
        /// The detail every command works on; it stays null until GetValues or
        /// GetUnplannedWorkOrderDetails creates it, so Save and Add rely on RefreshAsync having
        /// run.
        /// </summary>
        private UnplannedWorkOrderDetailViewModel _unplannedWorkOrder;
        /// <summary>
        /// GetValues checks view mode first, then add mode, then edit mode, and acts only on the
        /// first flag that is true.
        /// </summary>
        private bool _isViewMode;
        private bool _isAddMode;
        private bool _showDeleteSWOButton;
        /// <summary>
        /// Applied to the detail only when the screen is opened from a break-in passage or a port
        /// call and the detail has no name yet.
        /// </summary>
        private string _workOrderName;
        /// <summary>
        /// The spares and details tabs are kept in fields so ValidateTabsAndSetSaveData can
        /// validate them and collect their save data.
        /// </summary>
        private ShipWorkOrderMapSparesTabViewModel _mapSparesTab;
        private ShipWorkOrderDetailsTabViewModel _detailsTab;
        /// <summary>
        /// Loaded by GetVesselConfigurationDetails; when it is null, both flags derived from it are
        /// false.
        /// </summary>
        private VesselConfigurationDetails _vesselConfiguration;
        /// <summary>
        /// Decides whether InitialiseTabs adds the HSE and Safety Precautions tabs, so it must be
        /// set before the tabs are built.
        /// </summary>
        private bool _enableHseAndSafetyPrecautionsInSWO;
        /// <summary>
        /// Forwarded to the report-work-done screen as "HasWorkPlanningAccess".
        /// </summary>
        private bool _hasWorkPlanningAccess;
        private string _workPlanningId;
        /// <summary>
        /// Defaults to true when the key is absent; combined with a module security permission, it
        /// decides whether the report-work-done checkbox is visible.
        /// </summary>
        private bool _canReportShipsWorkOrderOnSave;
        /// <summary>
        /// Supplies the PosId for the sea passage lookup and is passed into the port call header
        /// when the screen is opened from a port call.
        /// </summary>
        private VoyageListParameter _voyageParameter;

        /// <summary>
        /// Represents the view model for unplanned work order header detail.
        /// </summary>
        private UnplannedWorkOrderHeaderDetailViewModel _unplannedWorkOrderHeaderDetail;

        /// <summary>
        /// Represents the view model for the vessel header detail.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Represents a list of  SystemAreaHierarchyResponse objects in the unplanned work order view model.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;

        /// <summary>
        /// Represents a list of component area hierarchy response view models.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;

        /// <summary>
        /// Represents a boolean value indicating whether the save button is shown or not.
        /// </summary>
        private bool _showSaveButton;

        /// <summary>
        /// Represents a boolean value indicating whether the "Add" button should be shown.
        /// </summary>
        private bool _showAddButton;

        /// <summary>
        /// Represents the text that will be displayed on the "Add" button.
        /// </summary>
        private string _addButtonText;

        /// <summary>
        /// Represents a boolean value indicating whether the system is in edit mode or not.
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// Represents a boolean value indicating whether the user can map other components or not.
        /// </summary>
        private bool _canMapOtherComponents;

        /// <summary>
        /// Represents a collection of tab items.
        /// </summary>
        private TabCollectionViewModel _items;

        /// Represents a list of linked break-in passage headers.
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList;

        /// Represents a sea passage header detail in the marine system.
        private SeaPassageHeaderDetailResponseViewModel _seaPassageHeader;

        /// Represents a boolean value indicating whether the page is launched from a break-in passage or not.
        private bool _isFromBreakInPassage;

        /// Represents a boolean value indicating whether the user has the privilege to edit or view.
        private bool _canEditView;

        /// <summary>
        /// Represents a tab that allows linking HSE (Health, Safety, and Environment) assessments.
        /// </summary>
        private LinkHseAssessmentTabViewModel _linkHseTab;

        /// <summary>
        /// Represents a collection of safety precautions that need to be taken.
        /// </summary>
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;

        /// <summary>
        /// Represents a portcall header detail view model.
        /// </summary>
        private PortcallHeaderDetailResponseViewModel _portCallHeader;

        /// <summary>
        /// Represents a boolean value indicating whether the view is launched from a port call.
        /// </summary>
        private bool _isFromPortCallEvent;
        /// <summary>
        /// Starts as true, and GetValues sets it to false when the screen opens in view mode.
        /// </summary>
        private bool _isEditable = true;
        /// <summary>
        /// Created lazily by the SaveCommand getter and reset to null in Cleanup, so the next
        /// access builds a new command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the command to add a ship's work order.
        /// </summary>
        /// <remarks>
        /// The command is an instance of the <see cref="RelayCommand"/> class, which encapsulates the <see cref="AddShipsWorkOrder"/> method.
        /// The <see cref="CanSave"/> method is used as the condition to determine whether the command can be executed.
        /// </remarks>
        private RelayCommand _addCommand;

        /// <summary>
        /// Represents the relay command for navigating to the component detail.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnplannedWorkOrderViewModel"/> class.
        /// </summary>
        public UnplannedWorkOrderViewModel()
            : base("Ships Work Order", "Ships Work Order", null)
        {
            // Messages sent with "SelectComponentToken" carry a component id that reloads the
            // header, and "ReportWorkDoneToken" closes this view; Cleanup unregisters both with
            // the same token and handler.
            Messenger.Default.Register<string>(this, "SelectComponentToken", GetComponentId);
            Messenger.Default.Register<bool>(this, "ReportWorkDoneToken", OnReportWorkDoneCompleted);
        }


        /// <summary>
        /// Gets or sets the UnplannedWorkOrderHeaderDetail.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel UnplannedWorkOrderHeaderDetail
        {
            get { return _unplannedWorkOrderHeaderDetail; }
            // The MvvmLight Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { Set(() => UnplannedWorkOrderHeaderDetail, ref _unplannedWorkOrderHeaderDetail, value); }
        }


        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }


        /// <summary>
        /// Gets or sets the list of system area hierarchy responses.
        /// </summary>
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }


        /// <summary>
        /// Gets or sets the list of ComponentAreaHierarchy objects.
        /// </summary>
        /// <returns>A list of ComponentAreaHierarchy objects.</returns>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }


        /// <summary>
        /// Gets a value indicating whether the save button should be shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the save button should be shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSaveButton => _showSaveButton;


        /// <summary>
        /// Gets a value indicating whether the add button should be shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the add button should be shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAddButton => _showAddButton;


        /// <summary>
        /// Gets the text displayed on the "Add" button.
        /// </summary>
        public string AddButtonText => _addButtonText;


        /// <summary>
        /// Gets a value indicating whether the work order is in edit mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the work order is in edit mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditMode => _isEditMode;


        /// <summary>
        /// Gets a value indicating whether other components can be mapped to this component.
        /// </summary>
        /// <value>
        /// <c>true</c> if other components can be mapped; otherwise, <c>false</c>.
        /// </value>
        public bool CanMapOtherComponents => _canMapOtherComponents;


        /// <summary>
        /// Gets or sets the items in the tab collection.
        /// </summary>
        public TabCollectionViewModel Items
        {
            // Created once in InitialiseTabs and refreshed there with the current detail.
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets or sets the LinkedBreakInList.
        /// </summary>
        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set { Set(() => LinkedBreakInList, ref _linkedBreakInList, value); }
        }

        /// <summary>
        /// Gets or sets the SeaPassageHeader.
        /// </summary>
        public SeaPassageHeaderDetailResponseViewModel SeaPassageHeader
        {
            get { return _seaPassageHeader; }
            set { Set(() => SeaPassageHeader, ref _seaPassageHeader, value); }
        }

        /// <summary>
        /// Gets or sets the IsFromBreakInPassage.
        /// </summary>
        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassage; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value); }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the user can edit or view.
        /// </summary>
        /// <value>
        /// True if the user can edit or view; otherwise, false.
        /// </value>
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        /// <summary>
        /// Gets or sets the LinkHseTab property.
        /// </summary>
        public LinkHseAssessmentTabViewModel LinkHseTab
        {
            get { return _linkHseTab; }
            set { Set(() => LinkHseTab, ref _linkHseTab, value); }
        }

        /// <summary>
        /// Gets or sets the SafetyPrecautionsTab property.
        /// </summary>
        public SafetyPrecautionsTabViewModel SafetyPrecautionsTab
        {
            get { return _safetyPrecautionsTab; }
            set { Set(() => SafetyPrecautionsTab, ref _safetyPrecautionsTab, value); }
        }

        /// <summary>
        /// Gets or sets the PortCallHeader property.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel PortcallHeader
        {
            // The backing field is named _portCallHeader; Cleanup clears that field directly, so
            // no PropertyChanged is raised at that point.
            get { return _portCallHeader; }
            set { Set(() => PortcallHeader, ref _portCallHeader, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsFromPortCallEvent property is true.
        /// </summary>
        /// <value>
        /// <c>true</c> if IsFromPortCallEvent is true; otherwise, <c>false</c>.
        /// </value>
        public bool IsFromPortCallEvent
        {
            get { return _isFromPortCallEvent; }
            set { Set(() => IsFromPortCallEvent, ref _isFromPortCallEvent, value); }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is only evaluated again when RaiseCommandChanges calls
                // RaiseCanExecuteChanged, which the tabs and mapped components trigger through
                // their callbacks.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                // Shares CanSave with SaveCommand, so Add is enabled only while something on the
                // screen is dirty.
                return _addCommand ?? (_addCommand = new RelayCommand(AddShipsWorkOrder, CanSave));
            }
        }

        /// <summary>
        /// Gets the NavigateComponentDetailCommand property.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // No CanExecute predicate is given, so this command is always enabled.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }


        /// <summary>
        /// Refreshes the data asynchronously.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // The order of these calls matters: GetValues reads the fields filled here, and the
            // sea passage fallback acts only if GetValues' voyage lookups left SeaPassageHeader
            // null.
            ExtractParameters(parameter);
            await GetValues();
            await GetSeaPassageHeaderDetails();
        }


        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-queries CanSave for both commands, then lets the base class refresh its own
            // commands.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #region Private Methods

        /// <summary>
        /// Extracts the parameters from the navigation data.
        /// </summary>
        /// <param name="parameter">The navigation parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // Any parameter that is not a string-to-object dictionary is ignored, leaving the
            // fields as an earlier refresh set them.
            if (parameter is Dictionary<string, object>)
            {
                var navigationData = parameter as Dictionary<string, object>;
                if (navigationData != null)
                {
                    // A missing key gives null or false, and the "as" casts also give null when
                    // the stored value has another type; CanEditView and
                    // CanReportShipsWorkOrderOnSave default to true instead.
                    _componentId = navigationData.ContainsKey("ComponentId") ? navigationData["ComponentId"] as string : null;
                    _vesselId = navigationData.ContainsKey("VesselId") ? navigationData["VesselId"] as string : null;
                    _workPlanningId = navigationData.ContainsKey("WorkPlanningId") ? navigationData["WorkPlanningId"] as string : null;
                    _categoryId = navigationData.ContainsKey("CategoryId") ? navigationData["CategoryId"] as string : null;
                    _workOrderId = navigationData.ContainsKey("WorkOrderId") ? navigationData["WorkOrderId"] as string : null;
                    _vesselName = navigationData.ContainsKey("VesselName") ? navigationData["VesselName"] as string : null;
                    _parentId = navigationData.ContainsKey("ParentId") ? navigationData["ParentId"] as string : null;
                    // Convert.ToBoolean accepts a bool or a "True"/"False" string; any other
                    // string throws FormatException.
                    _isAddMode = navigationData.ContainsKey("AddSWO") ? Convert.ToBoolean(navigationData["AddSWO"]) : false;
                    _isViewMode = navigationData.ContainsKey("ViewSWO") ? Convert.ToBoolean(navigationData["ViewSWO"]) : false;
                    CanEditView = navigationData.ContainsKey("CanEditView") ? Convert.ToBoolean(navigationData["CanEditView"]) : true;
                    _isEditMode = navigationData.ContainsKey("InEditMode") ? Convert.ToBoolean(navigationData["InEditMode"]) : false;
                    // IsEditMode has no setter, so the change is announced by hand.
                    RaisePropertyChanged(() => IsEditMode);
                    // Parsed from the value's string form, so "3" gives 3; a value outside the
                    // Int16 range throws OverflowException.
                    _primaryKeyCount = !navigationData.ContainsKey("PrimaryKeyCount") ? 0 : Convert.ToInt16(navigationData["PrimaryKeyCount"].ToString());
                    _unplannedWODetail = navigationData.ContainsKey("SelectedWorkOrder") ? navigationData["SelectedWorkOrder"] as UnplannedWorkOrderDetail : null;
                    _popupOrigin = navigationData.ContainsKey("PopUpOrigin") ? navigationData["PopUpOrigin"] as string : null;
                    _mappedComponents = navigationData.ContainsKey("ComponentListKey") ? navigationData["ComponentListKey"] as List<HierarchyExplorerMappingDetailViewModel> : null;
                    _showDeleteSWOButton = navigationData.ContainsKey("ShowDeleteButtonKey") ? Convert.ToBoolean(navigationData["ShowDeleteButtonKey"]) : false;
                    _hierarchyTemplateId = navigationData.ContainsKey("HierarchyTemplateId") ? Convert.ToString(navigationData["HierarchyTemplateId"]) : null;
                    IsFromBreakInPassage = (navigationData.ContainsKey("IsFromBreakInPassage") ? Convert.ToBoolean(navigationData["IsFromBreakInPassage"]) : false);
                    IsFromPortCallEvent = (navigationData.ContainsKey("IsFromPortCallEvent")) ? Convert.ToBoolean(navigationData["IsFromPortCallEvent"]) : false;
                    _workOrderName = navigationData.ContainsKey("WorkOrderName") ? navigationData["WorkOrderName"] as string : null;
                    // The raw voyage headers are wrapped into view models only when present, and
                    // GetVoyageHeaders later skips any lookup that one of these has already
                    // satisfied.
                    var sea = navigationData.ContainsKey("SeaPassageHeader") ? navigationData["SeaPassageHeader"] as Framework.Common.Model.Marine.VoyageReporting.SeaPassageHeaderDetailResponse : null;
                    var breakIn = navigationData.ContainsKey("BreakInPassageHeader") ? navigationData["BreakInPassageHeader"] as Framework.Common.Model.Marine.VoyageReporting.BreakInHeaderResponse : null;
                    var portCall = navigationData.ContainsKey("PortCallHeader") ? navigationData["PortCallHeader"] as Common.Model.Marine.VoyageReporting.PortcallHeaderDetailResponse : null;
                    _voyageParameter = (navigationData.ContainsKey("voyageListParameter")) ? navigationData["voyageListParameter"] as VoyageListParameter : null;
                    _canReportShipsWorkOrderOnSave = (navigationData.ContainsKey("CanReportShipsWorkOrderOnSave")) ? Convert.ToBoolean(navigationData["CanReportShipsWorkOrderOnSave"]) : true;
                    if (sea != null)
                    {
                        SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(sea, NavigationContext);
                    }
                    if (breakIn != null)
                    {
                        LinkedBreakInList = new List<BreakInHeaderResponseViewModel>() { new BreakInHeaderResponseViewModel(breakIn, NavigationContext) };
                    }
                    if (portCall != null)
                    {
                        PortcallHeader = new PortcallHeaderDetailResponseViewModel(portCall, NavigationContext, _voyageParameter);
                    }

                }
                // A non-blank origin means popup use, where AddCommand publishes to the parent;
                // otherwise SaveCommand persists the order directly and other components may be
                // mapped.
                if (!string.IsNullOrWhiteSpace(_popupOrigin))
                {
                    _showAddButton = true;
                    RaisePropertyChanged(() => ShowAddButton);
                    _showSaveButton = false;
                    RaisePropertyChanged(() => ShowSaveButton);
                }
                else
                {
                    _showAddButton = false;
                    RaisePropertyChanged(() => ShowAddButton);
                    _showSaveButton = true;
                    RaisePropertyChanged(() => ShowSaveButton);
                    _canMapOtherComponents = true;
                    RaisePropertyChanged(() => CanMapOtherComponents);
                }
            }
        }

        /// <summary>
        /// Retrieves the values asynchronously.
        /// </summary>
        /// <returns>An asynchronous task.</returns>
        private async Task GetValues()
        {
            // A work order passed in is wrapped first, so view mode finds _unplannedWorkOrder
            // already set and skips the server fetch.
            if (_unplannedWODetail != null)
            {
                _addButtonText = "Update";
                RaisePropertyChanged(() => AddButtonText);
                _unplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(_unplannedWODetail, NavigationContext, false);
            }
            // Only one branch runs; add mode replaces any wrapper built above with an empty
            // detail, and edit mode wraps the passed-in detail again.
            if (_isViewMode)
            {
                _isEditable = false;
                if (_unplannedWorkOrder == null)
                {
                    await GetUnplannedWorkOrderDetails();
                }
            }
            else if (_isAddMode)
            {
                _unplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(NavigationContext, false)
                {
                    JobDescriptions = new JobDescriptionViewModel(NavigationContext)
                };
                // In "Rounds" add mode each unsaved entry gets an id from the primary key count,
                // for example "TempSWOId_2" for a count of 2.
                if (_popupOrigin == "Rounds")
                {
                    Title = "Add Ships Work Order";
                    _addButtonText = "Add";
                    RaisePropertyChanged(() => AddButtonText);
                    if (_unplannedWorkOrder != null)
                    {
                        _unplannedWorkOrder.WorkOrderId = "TempSWOId_" + _primaryKeyCount;
                    }
                }
            }
            else if (_isEditMode)
            {
                // Edit mode needs the passed-in detail, because the detail is wrapped from
                // _unplannedWODetail and nothing is fetched from the server.
                Title = "Edit Ships Work Order";
                _addButtonText = "Update";
                RaisePropertyChanged(() => AddButtonText);
                _unplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(_unplannedWODetail, NavigationContext, false);
            }

            if (_unplannedWorkOrder != null)
            {
                // The checkbox shows only when reporting on save is allowed by navigation and the
                // PlannedMaintenance security key grants permission.
                _unplannedWorkOrder.IsRWDCheckboxVisible = (_canReportShipsWorkOrderOnSave && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission);
            }
            AddIsBusy();
            // The current cancellation token is released and replaced by a fresh one, which the
            // parallel loads below share.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Each loader except GetVesselHeaderDetail swallows OperationCanceledException,
                // and the finally removes the busy marker even if one of them throws.
                await Task.WhenAll(GetHeaderDetail(_componentId, token), GetSystemAreaPath(token), GetVesselHeaderDetail(), GetVoyageHeaders(token), GetVesselConfigurationDetails(token));
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs only after all loads finish: CreateComponent reads the loaded header, and the
            // port call lookup may have set _isFromPortCallEvent, which is checked below.
            _unplannedWorkOrder.IsAddMode = _isAddMode;
            _unplannedWorkOrder.VesselName = _vesselName;
            _unplannedWorkOrder.VesselId = _vesselId;
            _unplannedWorkOrder.ShowDeleteSWOButton = _showDeleteSWOButton;
            _unplannedWorkOrder.HierarchyTemplateId = _hierarchyTemplateId;
            _unplannedWorkOrder.CategoryId = _categoryId;
            _unplannedWorkOrder.ComponentId = _componentId;
            _unplannedWorkOrder.IsViewMode = _isViewMode;
            // The save result comes back through this event and not from Save, which does not
            // await the detail's save.
            _unplannedWorkOrder.SaveExecuted += UnplannedWorkOrderSaveExecuted;
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Each passed entry is converted with its ExternalChanges wired to
                // RaiseCommandChanges, then the detail recounts its mapped components.
                _unplannedWorkOrder.MappedComponents.AddRange(_mappedComponents.Select(component => CreateComponent(component)));
                //no work for isEnabled because user can't delete the component
                _unplannedWorkOrder.MappedComponents.FirstOrDefault().IsEnabled = false;
                _unplannedWorkOrder.UpdateMappedComponentCount();
            }
            else
            {
                // Falls back to the header's component, adding it only if no mapped entry has the
                // same ComponentId, for example when a fetched detail already includes it; a
                // missing header gives null and adds nothing.
                var component = CreateComponent();
                if (component != null && !_unplannedWorkOrder.MappedComponents.Any(x => x.ComponentId == component.ComponentId))
                {
                    _unplannedWorkOrder.MappedComponents.Add(component);
                    //no work for isEnabled because user can't delete the component
                    _unplannedWorkOrder.MappedComponents.FirstOrDefault().IsEnabled = false;
                    _unplannedWorkOrder.UpdateMappedComponentCount();
                }
            }
            // Voyage-launched orders without a name take the passed name, and HOD approval is
            // switched off for them.
            if ((_isFromBreakInPassage || _isFromPortCallEvent) && string.IsNullOrWhiteSpace(_unplannedWorkOrder.WorkOrderName))
            {
                if (_mappedComponents != null && _mappedComponents.Any())
                {
                    var component = _mappedComponents.FirstOrDefault();
                    if (component != null)
                    {
                        // PtrId takes the detail's ComponentId, not a value from the first mapped
                        // entry, which is only checked for null here.
                        _unplannedWorkOrder.PtrId = _unplannedWorkOrder.ComponentId;
                    }
                }
                _unplannedWorkOrder.WorkOrderName = _workOrderName;
                _unplannedWorkOrder.IsFromBreakInPassage = _isFromBreakInPassage;
                _unplannedWorkOrder.IsFromPortCallEvent = _isFromPortCallEvent;
                _unplannedWorkOrder.IsHODApprovalRequired = false;
            }
            // Tabs are built only after the configuration load has set
            // _enableHseAndSafetyPrecautionsInSWO; SetStartMarkDirty is called last, after every
            // setup assignment above.
            InitialiseTabs();
            _unplannedWorkOrder.SetStartMarkDirty();
        }

        /// <summary>
        /// Retrieves the sea passage header detail when launched from a port call.
        /// </summary>
        /// <returns></returns>
        private async Task GetSeaPassageHeaderDetails()
        {
            // A fallback that runs only for an existing work order with no sea passage header yet,
            // and builds a request only when the screen came from a port call.
            if (!string.IsNullOrWhiteSpace(_workOrderId) && SeaPassageHeader == null)
            {
                SeaPassageHeaderRequest seaPassageHeaderRequest = null;
                if (IsFromPortCallEvent)
                    seaPassageHeaderRequest = new SeaPassageHeaderRequest
                    {
                        VesId = _vesselId,
                        PosId = _voyageParameter?.PosId
                    };

                if (seaPassageHeaderRequest != null)
                {
                    SeaPassageHeaderDetailResponse response = null;
                    try
                    {
                        AddIsBusy();
                        // Reuses the token GetValues created instead of making a new one.
                        CancellationToken token = GetCurrentCancellationToken();
                        response = await VMService.DataService.SSMarineAPI.GetSeaPassageHeaderDetails(seaPassageHeaderRequest, token);
                    }
                    catch (OperationCanceledException ex) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (response != null)
                    {
                        SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(response, NavigationContext);
                    }
                }
            }
        }
        /// <summary>
        /// The three lookups run one after another because the sea passage request is built from
        /// the first linked break-in, or else from the port call header.
        /// </summary>
        private async Task GetVoyageHeaders(CancellationToken token)
        {
            try
            {
                if(_linkedBreakInList == null)
                {
                    await GetLinkedBreakInPassageDetails(token);
                }

                if(PortcallHeader == null)
                {
                    await GetPortCallHeaderDetail(token);
                }
                
                if(_seaPassageHeader == null)
                {
                    await GetSeaPassageHeaderDetails(token);
                }                
            }
            catch (OperationCanceledException ex) { }
        }

        private async Task GetPortCallHeaderDetail(CancellationToken token)
        {
            // A new work order has no links to look up.
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                LinkedModuleDetailRequest linkedModuleDetailPortCallRequest = GetVesModuleAssociationPortCallRequest();
                List<PortcallHeaderDetailResponse> response = null;
                try
                {
                    response = await VMService.DataService.VoyageCoreAPI.GetLinkedPortCallHeaderDetails(linkedModuleDetailPortCallRequest, token);
                }
                catch (OperationCanceledException ex) { }

                if (response != null && response.Any())
                {
                    // Only the first linked port call is used; setting IsFromPortCallEvent lets
                    // the sea passage lookup and GetValues treat the order as launched from a port
                    // call.
                    var fetchresponse = response.FirstOrDefault();
                    if (fetchresponse != null)
                    {
                        PortcallHeader = new PortcallHeaderDetailResponseViewModel(fetchresponse, NavigationContext);
                        IsFromPortCallEvent = true;
                    }
                }
            }
        }

        /// <summary>
        /// The ship work order is the source and the port call is the related table, with IsSource
        /// true.
        /// </summary>
        private LinkedModuleDetailRequest GetVesModuleAssociationPortCallRequest()
        {
            return new LinkedModuleDetailRequest()
            {
                VesselId = _vesselId,
                RelatedId = null,
                SourceId = _workOrderId,
                RelatedToName = DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.PortCall.GetKeyValue(),
                SourceName = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.ShipWorkOrder.GetKeyValue(),
                AssociationTypeId = DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.PortCall_ShipWorkOrder.GetKeyValue(),
                IsSource = true
            };
        }

        private async Task GetLinkedBreakInPassageDetails(CancellationToken token)
        {
            // An earlier list is dropped before the lookup, so a cancelled or empty lookup leaves
            // it null.
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                if (_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }
                var vesModuleAssociationRequest = GetVesModuleAssociationRequest();
                List<Common.Model.Marine.VoyageReporting.BreakInHeaderResponse> response = null;
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(vesModuleAssociationRequest, token);
                }
                catch (OperationCanceledException ex) { }

                if (response != null && response.Any())
                {
                    // Every linked break-in is wrapped, although only the first is used for the
                    // sea passage request.
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Same shape as the port call request but with a break-in association, and IsSource is
        /// false here.
        /// </summary>
        private Common.Model.Marine.VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            return new Common.Model.Marine.VesModuleAssociationDetail
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = _workOrderId,
                RelatedTo = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.BreakInPassage.GetKeyValue(),
                SourceName = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.ShipWorkOrder.GetKeyValue(),
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.ShipWorkOrder_BreakInPassage.GetKeyValue(),
                IsSource = false
            };
        }

        private async Task GetSeaPassageHeaderDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {

                // The first linked break-in takes priority; the port call header is used only if
                // there is no break-in and the port call flag is set.
                SeaPassageHeaderRequest seaPassageHeaderRequest = null;
                if (LinkedBreakInList != null && LinkedBreakInList.Any())
                {
                    var selectedBreak = LinkedBreakInList.FirstOrDefault();
                    if (selectedBreak != null)
                        seaPassageHeaderRequest = new SeaPassageHeaderRequest
                        {
                            VesId = selectedBreak.VesId,
                            PosId = selectedBreak.PosId
                        };
                }
                else if (IsFromPortCallEvent && PortcallHeader != null)
                    seaPassageHeaderRequest = new SeaPassageHeaderRequest
                    {
                        VesId = PortcallHeader.VesId,
                        PosId = PortcallHeader?.PosId
                    };

                SeaPassageHeaderDetailResponse response = null;
                // With neither source there is no request, and nothing is fetched.
                if (seaPassageHeaderRequest != null)
                {
                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.GetSeaPassageHeaderDetails(seaPassageHeaderRequest, token);
                    }
                    catch (OperationCanceledException ex) { }
                }

                if (response != null)
                {
                    SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(response, NavigationContext);
                }

            }
        }

        /// <summary>
        /// Retrieves the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // An existing header view model is reused; only its vessel id changes before it
            // refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            // Nothing here catches exceptions, so a failed refresh leaves the busy marker added
            // above in place.
            RemoveIsBusy();
        }

        /// <summary>
        /// Initializes the tabs in the UnplannedWorkOrderViewModel.
        /// </summary>
        private void InitialiseTabs()
        {
            // Without a detail no tabs are built.
            if (_unplannedWorkOrder != null)
            {
                // The tab collection is created only once per instance.
                if (Items == null)
                {
                    Items = new TabCollectionViewModel(NavigationContext, true);
                }
                // The details tab gets CloseAfterSave, the parent id and the work order id, and
                // reports command changes and editability back through the callbacks.
                _detailsTab = new ShipWorkOrderDetailsTabViewModel(NavigationContext, CloseAfterSave, _parentId, _workOrderId)
                {
                    RaiseCommandAction = RaiseCommandChanges,
                    OnIsEditableUpdated = OnIsEditableUpdated,
                };

                Items.Add(_detailsTab);
                _mapSparesTab = new ShipWorkOrderMapSparesTabViewModel(NavigationContext)
                {
                    RaiseCommandAction = RaiseCommandChanges
                };
                Items.Add(_mapSparesTab);
                // The HSE and Safety Precautions tabs exist only when the vessel configuration
                // enables them, which also decides whether their checks run at save time.
                if (_enableHseAndSafetyPrecautionsInSWO)
                {
                    LinkHseTab = new LinkHseAssessmentTabViewModel(NavigationContext)
                    {
                        Title = "HSE",
                        IsSelected = false,
                        ExternalChanges = RaiseCommandChanges,
                    };
                    Items.Add(_linkHseTab);


                    SafetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext)
                    {
                        Title = "Safety Precautions",
                        ExternalChanges = RaiseCommandChanges,
                    };
                    Items.Add(_safetyPrecautionsTab);
                }
                // The attachments tab is always added last.
                Items.Add(new ShipWorkOrderAttachmentsTabViewModel(NavigationContext)
                {
                    RaiseCommandAction = RaiseCommandChanges
                });

                if (Items != null)
                {
                    // The HSE and safety tabs get their parameters before the whole collection is
                    // refreshed with the detail.
                    RefreshHseSafetyTabs();
                    Items.Refresh(_unplannedWorkOrder);
                }
            }
        }

        /// <summary>
        /// The busy marker is cleared in the finally; with no vessel id, or when cancelled, the
        /// configuration stays as it was, which is null on a fresh instance.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException ex) { }
            finally
            {
                RemoveIsBusy();
            }

            // Both flags are false when no configuration was loaded.
            _enableHseAndSafetyPrecautionsInSWO = _vesselConfiguration != null && _vesselConfiguration.EnableHseAndSafetyPrecautionsInSWO;
            _hasWorkPlanningAccess = _vesselConfiguration != null && _vesselConfiguration.HasAccessToWorkPlanningMenu;
        }
        private void RefreshHseSafetyTabs()
        {
            // A history id on the detail selects the post-work sources; otherwise the work order
            // id is used with the pre-work-planning sources.
            var workOrderHistoryId = _unplannedWorkOrder?.WorkOrderHistoryId;
            var pmsNavigationParameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                SourceId = !string.IsNullOrWhiteSpace(workOrderHistoryId) ? workOrderHistoryId : _workOrderId,
                SourceTypeId = !string.IsNullOrWhiteSpace(workOrderHistoryId) ? RiskAssessmentSource.PostWork.GetKeyValue() : RiskAssessmentSource.PreWorkPlanning.GetKeyValue(),
                SafetyPrecautionSourceTypeId = !string.IsNullOrWhiteSpace(workOrderHistoryId) ? SafetyPrecautionSource.PostWork.GetKeyValue() : SafetyPrecautionSource.PreWorkPlanning.GetKeyValue(),
                IsInViewMode = _isViewMode,
                SkipDefault = true,
                IsFromBreakInPassage = _isFromBreakInPassage

            };

            // The tabs are null when the vessel configuration disabled them, so each one is
            // refreshed only if it exists.
            if (LinkHseTab != null)
            {
                LinkHseTab.Refresh(pmsNavigationParameter);
            }
            if (SafetyPrecautionsTab != null)
            {
                SafetyPrecautionsTab.Refresh(pmsNavigationParameter);
            }
        }

        /// <summary>
        /// Called by the details tab; the flag is passed as is to the risk assessment's and the
        /// safety precaution's IsViewMode.
        /// </summary>
        private void OnIsEditableUpdated(bool isEditable)
        {
            if (null != LinkHseTab && null != LinkHseTab.RiskAssessment)
            {
                LinkHseTab.RiskAssessment.IsViewMode = isEditable;
            }
            if (null != SafetyPrecautionsTab && null != SafetyPrecautionsTab.SafetyPrecaution)
            {
                SafetyPrecautionsTab.SafetyPrecaution.IsViewMode = isEditable;
            }
        }

        /// <summary>
        /// Retrieves the component ID.
        /// </summary>
        /// <param name="componentId">The component ID.</param>
        private void GetComponentId(string componentId)
        {
            // Handles "SelectComponentToken": it stores the new id and starts a header reload on a
            // fresh cancellation token.
            _componentId = componentId;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var headerTask = GetHeaderDetail(_componentId, token);
            RemoveIsBusy();
        }

        /// <summary>
        /// Determines whether the current status of the unplanned work order view model warrants saving.
        /// </summary>
        /// <returns>True if the current status of the unplanned work order view model warrants saving, otherwise false.</returns>
        private bool CanSave()
        {
            //Assume saving is not allowed by default.
            bool canSave = false;

            //Check item state and determine if saving of the data is allowed.
            if (IsDirty || (_unplannedWorkOrder != null && (_unplannedWorkOrder.IsDirty || (_unplannedWorkOrder.JobDescriptions != null && _unplannedWorkOrder.JobDescriptions.IsDirty)))
                || (NavigationContext != null && NavigationContext.IsDirty))
            {
                canSave = true;
            }

            //return the flag indicating if save is allowed or not.
            return canSave;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        private void Save()
        {
            // Navigation values overwrite the detail's ids; the status is forced to Active, and a
            // blank name becomes null while other names are trimmed.
            _unplannedWorkOrder.ComponentId = _componentId;
            _unplannedWorkOrder.VesselId = _vesselId;
            _unplannedWorkOrder.SystemAreaId = _categoryId;
            _unplannedWorkOrder.WorkOrderStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Active;
            _unplannedWorkOrder.WorkOrderName = !string.IsNullOrWhiteSpace(_unplannedWorkOrder.WorkOrderName) ? _unplannedWorkOrder.WorkOrderName.Trim() : null;
            // The entity's mapped list is rebuilt on every save from the entries not marked
            // deleted, so with 3 mapped and 1 deleted it holds 2.
            _unplannedWorkOrder.Entity.MappedComponents = new List<EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail>();
            if (_unplannedWorkOrder.MappedComponents != null && _unplannedWorkOrder.MappedComponents.Any(component => !component.IsDeleted))
            {
                _unplannedWorkOrder.MappedComponents.Where(component => !component.IsDeleted)
                    .ToList()
                    .ForEach(component => _unplannedWorkOrder.Entity.MappedComponents.Add(component.Entity));
            }
            else
            {
                // When no entry is left, a single component is built from the navigation ids, with
                // its descriptive fields taken from the header when it is loaded.
                EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail component = new EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail
                {
                    ComponentId = _componentId,
                    SystemAreaId = _categoryId
                };
                if (UnplannedWorkOrderHeaderDetail != null)
                {
                    component.ComponentName = UnplannedWorkOrderHeaderDetail.ComponentName;
                    component.Designer = UnplannedWorkOrderHeaderDetail.Designer;
                    component.Maker = UnplannedWorkOrderHeaderDetail.Maker;
                    component.ModelType = UnplannedWorkOrderHeaderDetail.Model;
                    component.Position = UnplannedWorkOrderHeaderDetail.Position;
                }
                _unplannedWorkOrder.Entity.MappedComponents.Add(component);
            }

            // Tab validation always runs first, so its alerts appear and its save data is written
            // into the entity even when the detail itself fails validation.
            var isTabDataValidated = ValidateTabsAndSetSaveData();
            if ((_unplannedWorkOrder != null && _unplannedWorkOrder.Validate()) && isTabDataValidated)
            {
                // The save is started without waiting; the outcome arrives through SaveExecuted.
                Task.WhenAll(SaveUnplannedWorkOrder());
            }
        }

        /// <summary>
        /// Every tab is checked independently so every failing alert is shown, and the spares and
        /// details results share one flag.
        /// </summary>
        private bool ValidateTabsAndSetSaveData()
        {
            bool isMapSparesValidated = true,
                    isLinkHSEValidated = true,
                    isSafetyPrecautionValidated = true;
            if (_mapSparesTab != null)
            {
                isMapSparesValidated = _mapSparesTab.ValidateTab() && isMapSparesValidated;
                _mapSparesTab.SetSaveData();
            }
            if (_detailsTab != null)
            {
                isMapSparesValidated = _detailsTab.Validate() && isMapSparesValidated;
            }
            if (_linkHseTab != null)
            {
                // The HSE tab passes only with a risk assessment holding at least one hazard, and
                // then its save request is written into the entity.
                isLinkHSEValidated = _linkHseTab.RiskAssessment != null && _linkHseTab.RiskAssessment.HazardCount > 0;
                if (isLinkHSEValidated && _unplannedWorkOrder != null)
                {
                    _unplannedWorkOrder.Entity.SaveRiskAssessmentDetail = _linkHseTab.RiskAssessment.GetSaveRequest();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "At least one Hazard is mandatory.");
                }
            }
            if (_safetyPrecautionsTab != null)
            {
                // Likewise, at least one selected safety precaution is required before its save
                // request is written.
                isSafetyPrecautionValidated = _safetyPrecautionsTab.SafetyPrecaution != null && _safetyPrecautionsTab.SafetyPrecaution.SelectedSafetyPrecautionsCount > 0;
                if (isSafetyPrecautionValidated && _unplannedWorkOrder != null)
                {
                    _unplannedWorkOrder.Entity.MappedSafetyPrecaution = _safetyPrecautionsTab.SafetyPrecaution.GetSaveRequest();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "At least one Safety precaution is mandatory.");

                }

            }
            return (isMapSparesValidated && isLinkHSEValidated && isSafetyPrecautionValidated);
        }

        /// <summary>
        /// Saves an unplanned work order.
        /// </summary>
        private async Task SaveUnplannedWorkOrder()
        {
            // Nothing here catches exceptions, so a failing save leaves the busy marker added here
            // in place.
            AddIsBusy();
            await _unplannedWorkOrder.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Retrieves the header detail for the unplanned work order view model.
        /// </summary>
        /// <param name="componentId">The component ID.</param>
        /// <param name="token">The cancellation token.</param>
        private async Task GetHeaderDetail(string componentId, CancellationToken token)
        {
            // A cancelled call or a null result gives an empty header view model, so the header is
            // not null after this finishes; other exceptions propagate.
            UnplannedWorkOrderHeaderDetail data = null;
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetUnplannedWOHeaderDetail(componentId, token);
            }
            catch (OperationCanceledException ex) { }
            if (data != null)
            {
                UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(data, NavigationContext);
            }
            else
            {
                UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Retrieves the system area path.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentHierarchy = null;
            try
            {
                // Without a component id nothing is fetched, and the path below becomes null.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, token);
                }
            }
            catch (OperationCanceledException ex) { }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by Index in descending order, so indexes 0, 1 and 2 end up as 2, 1 and 0;
                // each assignment raises PropertyChanged.
                ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Creates a MappedComponentViewModel based on the specified component.
        /// </summary>
        /// <param name="component">The component used to create the MappedComponentViewModel.</param>
        /// <returns>The created MappedComponentViewModel.</returns>
        private MappedComponentDetailViewModel CreateComponent(HierarchyExplorerMappingDetailViewModel component)
        {
            // Maps PtrId to ComponentId, PgrId to SystemAreaId and Model to ModelType, and wires
            // ExternalChanges so changes to the component re-query the commands.
            var mappedComponent = new MappedComponentDetailViewModel(new MappedComponentDetail()
            {
                ComponentId = component.PtrId,
                ComponentName = component.ComponentName,
                Designer = component.Designer,
                Maker = component.Maker,
                ModelType = component.Model,
                Position = component.Position,
                SystemArea = component.SystemArea,
                SystemAreaId = component.PgrId
            }, NavigationContext)
            {
                ExternalChanges = RaiseCommandChanges
            };
            return mappedComponent;
        }

        /// <summary>
        /// Creates a new instance of the MappedComponentDetailViewModel class.
        /// </summary>
        /// <returns>A new instance of the MappedComponentDetailViewModel class.</returns>
        private MappedComponentDetailViewModel CreateComponent()
        {
            // Returns null until the header has loaded; the system area id comes from the
            // navigation category, and no system area name is set.
            if (_unplannedWorkOrderHeaderDetail != null)
            {
                var mappedComponent = new MappedComponentDetailViewModel(new MappedComponentDetail()
                {
                    ComponentId = _componentId,
                    ComponentName = _unplannedWorkOrderHeaderDetail.ComponentName,
                    Designer = _unplannedWorkOrderHeaderDetail.Designer,
                    Maker = _unplannedWorkOrderHeaderDetail.Maker,
                    ModelType = _unplannedWorkOrderHeaderDetail.Model,
                    Position = _unplannedWorkOrderHeaderDetail.Position,
                    SystemAreaId = _categoryId
                }, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
                return mappedComponent;
            }
            return null;
        }

        /// <summary>
        /// Retrieves the unplanned work order details asynchronously.
        /// </summary>
        /// <returns></returns>
        private async Task GetUnplannedWorkOrderDetails()
        {
            // Used only in view mode when no detail was passed in, and it replaces the current
            // cancellation token.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UnplannedWorkOrderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselPMSService.GetUnplannedWOSpecification(_workOrderId, token);
                }
            }
            catch (OperationCanceledException ex) { }
            finally
            {
                RemoveIsBusy();
            }

            // A blank work order id, a cancellation or a null result leaves _unplannedWorkOrder as
            // it was.
            if (data != null)
            {
                _unplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(data, NavigationContext, false);
                // The edit-report-work-done button shows only when the order already has a work
                // order history id.
                _unplannedWorkOrder.ShowEditRWDButton = _unplannedWorkOrder != null && !string.IsNullOrWhiteSpace(_unplannedWorkOrder.WorkOrderHistoryId);
            }
        }

        private void AddShipsWorkOrder()
        {
            // Validate here is the inherited one and not ValidateTabsAndSetSaveData, so tab save
            // data is not written into the entity on this path.
            var isTabDataValidated = Validate();
            if ((_unplannedWorkOrder != null && _unplannedWorkOrder.Validate()) && isTabDataValidated)
            {
                // Unlike Save, the entity is built only after validation passes, and it is then
                // published to the parent instead of being saved.
                _unplannedWorkOrder.ComponentId = _componentId;
                _unplannedWorkOrder.VesselId = _vesselId;
                _unplannedWorkOrder.SystemAreaId = _categoryId;
                _unplannedWorkOrder.WorkOrderStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Active;
                _unplannedWorkOrder.WorkOrderName = !string.IsNullOrWhiteSpace(_unplannedWorkOrder.WorkOrderName) ? _unplannedWorkOrder.WorkOrderName.Trim() : null;
                _unplannedWorkOrder.Entity.MappedComponents = new List<EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail>();
                if (_unplannedWorkOrder.MappedComponents != null && _unplannedWorkOrder.MappedComponents.Any(component => !component.IsDeleted))
                {
                    _unplannedWorkOrder.MappedComponents.Where(component => !component.IsDeleted)
                        .ToList()
                        .ForEach(component => _unplannedWorkOrder.Entity.MappedComponents.Add(component.Entity));
                }
                else
                {
                    EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail component = new EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail
                    {
                        ComponentId = _componentId,
                        SystemAreaId = _categoryId
                    };
                    if (UnplannedWorkOrderHeaderDetail != null)
                    {
                        component.ComponentName = UnplannedWorkOrderHeaderDetail.ComponentName;
                        component.Designer = UnplannedWorkOrderHeaderDetail.Designer;
                        component.Maker = UnplannedWorkOrderHeaderDetail.Maker;
                        component.ModelType = UnplannedWorkOrderHeaderDetail.Model;
                        component.Position = UnplannedWorkOrderHeaderDetail.Position;
                    }
                    _unplannedWorkOrder.Entity.MappedComponents.Add(component);
                }
                _unplannedWorkOrder.WorkOrderStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Active;
                // The entity is sent with the parent id as the Messenger token, so only receivers
                // registered under that id get it.
                Messenger.Default.Send(_unplannedWorkOrder.Entity, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Handler for UnplannedWorkOrder save executed event.
        /// </summary>
        private void UnplannedWorkOrderSaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            // Starts the async follow-up and returns, because the event handler itself is
            // synchronous.
            Task.WhenAll(UnplannedWorkOrderSaveExecutedAsync(eventOccurred));
        }

        /// <summary>
        /// Executes the save operation for unplanned work orders asynchronously.
        /// </summary>
        /// <param name="eventOccurred">The event arguments containing the save result.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        private async Task UnplannedWorkOrderSaveExecutedAsync(EventArgs<bool> eventOccurred)
        {
            // Only a successful save, where Data is true, triggers the follow-up.
            if (eventOccurred != null && eventOccurred.Data && _unplannedWorkOrder != null)
            {
                //Set Shared data
                var sharedData = _unplannedWorkOrder;

                // Attachments are uploaded before the screen closes or moves on to reporting work
                // done.
                await SaveShipWorOrderDetails();

                if (sharedData.ShouldRWDAfterSave)
                {
                    OpenReportWorkDone();
                }
                else
                {
                    CloseAfterSave();
                    // The parent receives the saved entity under its id followed by
                    // "CreateShipWorkOrders".
                    Messenger.Default.Send(sharedData.Entity, _parentId + "CreateShipWorkOrders");
                }
                // Success is broadcast on "UnplannedWorkOrderToken" whether or not the
                // report-work-done flow opens.
                Messenger.Default.Send(eventOccurred.Data, "UnplannedWorkOrderToken");
            }
        }

        private void OpenReportWorkDone()
        {
            if (_unplannedWorkOrder != null && _unplannedWorkOrder.ShouldRWDAfterSave)
            {
                // From a break-in passage a dialog opens, and this view closes only through the
                // dialog's save action; otherwise the report-work-done screen opens and this view
                // closes at once.
                if (_isFromBreakInPassage)
                {
                    var param = GetShipWorkOrderRWDDialogNavigationParameter();
                    if (param != null)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToShipWorkOrderRWDDialogView(NavigationContext, param);
                    }
                }
                else
                {
                    var parameter = GetReportWorkDoneParameters();
                    if (parameter != null)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameter);
                    }
                    CloseAfterSave();
                }
            }
        }

        private Dictionary<string, object> GetReportWorkDoneParameters()
        {
            if (_unplannedWorkOrder != null)
            {
                // The vessel is passed as a menu item of type Vessel, built from the navigation
                // name and id.
                var vesselDetail = new DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    DisplayText = _vesselName,
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                var parameter = new Dictionary<string, object>
                        {
                            {"ParentId", _parentId },
                            {"WorkOrderId", _unplannedWorkOrder.WorkOrderId },
                            {"VesselDetail", vesselDetail },
                            {"WorkPlanningId", _workPlanningId },
                            {"HasWorkPlanningAccess", _hasWorkPlanningAccess }
                        };
                return parameter;
            }
            else
                return null;
        }

        private PMSNavigationParameter GetShipWorkOrderRWDDialogNavigationParameter()
        {
            if (_unplannedWorkOrder != null)
            {
                // Carries the voyage headers so the dialog can show the same sea passage and
                // break-in context, and OnUnplannedWorkOrderSaveAction as its save callback.
                return new PMSNavigationParameter
                {
                    ParentId = _parentId,
                    WorkOrderId = _unplannedWorkOrder.WorkOrderId,
                    ComponentId = _unplannedWorkOrder.ComponentId,
                    VesselId = _vesselId,
                    SaveAction = OnUnplannedWorkOrderSaveAction,
                    IsFromBreakInPassage = _isFromBreakInPassage,
                    SeaPassageHeader = _seaPassageHeader,
                    LinkedBreakInListHeader = _linkedBreakInList
                };
            }
            else
                return null;
        }
        private void OnUnplannedWorkOrderSaveAction()
        {
            // Runs when the report-work-done dialog saves, closing this view.
            CloseAfterSave();
        }

        /// <summary>
        /// Event handler for when the report work done process is completed.
        /// </summary>
        /// <param name="obj">A boolean value indicating the success or failure of the report work done process.</param>
        private void OnReportWorkDoneCompleted(bool obj)
        {
            // Handles "ReportWorkDoneToken" and closes the view whatever the bool value is.
            CloseAfterSave();
        }

        /// <summary>
        /// Saves the ship work order details.
        /// </summary>
        private async Task SaveShipWorOrderDetails()
        {
            AddIsBusy();
            try
            {
                // A cancelled upload is swallowed, and the save flow carries on to close the view
                // or open the report-work-done flow.
                await SaveAttachmentDetailsAsync();
            }
            catch (OperationCanceledException ex) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Saves the attachment details asynchronously.
        /// </summary>
        private async Task SaveAttachmentDetailsAsync()
        {
            // Uploads only when the saved entity has at least one work order id, there are
            // attachments and the vessel id is set.
            if (_unplannedWorkOrder != null && _unplannedWorkOrder.Entity != null && _unplannedWorkOrder.Entity.WorkOrderIds != null && _unplannedWorkOrder.Entity.WorkOrderIds.Any() && _unplannedWorkOrder.Attachments != null && _unplannedWorkOrder.Attachments.Any()
                && !string.IsNullOrWhiteSpace(_vesselId))
            {
                try
                {
                    // The same attachments are uploaded once for each returned work order id, one
                    // after another, so two ids give two uploads; a cancellation skips the rest.
                    foreach (string workOrder in _unplannedWorkOrder.Entity.WorkOrderIds)
                    {
                        await _unplannedWorkOrder.Attachments.UploadAttachments(_vesselId, workOrder, DocumentCategory.UnplannedWorkOrder);
                    }
                }
                catch (OperationCanceledException ex) { }
            }
        }

        /// <summary>
        /// Navigates to the component detail page.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Only the vessel identifier is set on the menu item, and this view's ID is passed as
            // the parent.
            var vesselDetail = new DataServices.Shared.Contracts.Common.UserMenuItem();
            vesselDetail.Identifier = _vesselId;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _categoryId, _componentId, null, vesselDetail, null, true, false, false, null, false);
        }

        /// <summary>
        /// Performs cleanup operations for the UnplannedWorkOrderViewModel.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and released, and the detail only has its dirty
            // state cleared.
            if (UnplannedWorkOrderHeaderDetail != null)
            {
                UnplannedWorkOrderHeaderDetail.Cleanup();
                UnplannedWorkOrderHeaderDetail = null;
            }
            if (_unplannedWorkOrder != null)
            {
                _unplannedWorkOrder.ClearIsDirty();
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }
            if (_mapSparesTab != null)
            {
                _mapSparesTab.Cleanup();
                _mapSparesTab = null;
            }
            if (_linkHseTab != null)
            {
                _linkHseTab.Cleanup();
                _linkHseTab = null;
            }
            if (_safetyPrecautionsTab != null)
            {
                _safetyPrecautionsTab.Cleanup();
                _safetyPrecautionsTab = null;
            }

            // The commands are dropped, so a later access builds new ones.
            _saveCommand = null;
            _addCommand = null;
            _navigateComponentDetailCommand = null;
            if (_voyageParameter != null)
            {
                _voyageParameter = null;
            }
            if (_portCallHeader != null)
            {
                _portCallHeader.Cleanup();
                _portCallHeader = null;
            }
            // The token and handler match the registrations in the constructor; the base cleanup
            // runs last.
            Messenger.Default.Unregister<string>(this, "SelectComponentToken", GetComponentId);
            Messenger.Default.Unregister<bool>(this, "ReportWorkDoneToken", OnReportWorkDoneCompleted);
            base.Cleanup();
        }

        #endregion
    }
}
