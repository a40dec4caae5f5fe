/*
 * Runs the screen that adds, edits, views, copies or approves a planned-maintenance component. The
 * navigation input picks the mode. Then a component model is loaded or built, several lookups run
 * in parallel, and the tab set and action menu are built from their results. ComponentDetails is
 * the shared state: every tab gets it, and its dirty flags plus the tabs' own flags decide whether
 * save and cancel are enabled. Saving validates, pushes tab values into the model, checks for a
 * duplicate alternative number, saves, and then uploads images and attachments once the save
 * reports success and the component has an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class ComponentAddEditNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        private bool _isApproved;
        /// <summary>
        /// Set when the screen was opened from the pending-request list. It hides the normal save
        /// buttons, limits the menu to Process Request, leaves out the maintenance group of tabs
        /// and switches the save message to the approval text.
        /// </summary>
        private bool _isFromPendingDialog;
        /// <summary>
        /// _parentNavigationId is the messenger token of the opening screen, which receives the
        /// saved component id. _systemAreaId and _parentComponentId start from navigation but are
        /// replaced by the stored values when an existing component is loaded, or by a new tree
        /// selection.
        /// </summary>
        private string _vesselId, _parentNavigationId, _systemAreaId, _parentComponentId, _parentCounterComponentId;
        /// <summary>
        /// Holds the dictionary form of the navigation input. Cancel uses it in preference to
        /// _pmsParameters when it reloads the screen.
        /// </summary>
        private Dictionary<string, object> _parameters;
        /// <summary>
        /// Last parameter list received through the messenger; it is handed to the parameter tab as
        /// is.
        /// </summary>
        private List<ComponentParameter> _componentParamterList;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Header of the parent component, loaded only when adding a child under a parent. It
        /// supplies maker, model and designer defaults and is reset at the start of every refresh.
        /// </summary>
        private ComponentSearchResponse _parentComponentDetail;
        /// <summary>
        /// Non-null only when the screen was opened to copy another component. It selects the copy
        /// path in RefreshAsync, and its CopySpares and CopyMaintenance flags are passed to the
        /// spares, counter and maintenance tabs.
        /// </summary>
        private CopyComponentRequest _request;
        private PurchasingDetailsTabViewModel _purchasingTab;
        private SparesTabViewModel _sparesTab;
        private AttachmentsAndLinksTabViewModel _attachmentAndLinksTab;
        /// <summary>
        /// Created only for an existing component or for a copy that brings maintenance, and never
        /// when opened from the pending dialog, so every use checks it for null.
        /// </summary>
        private MaintenanceTabViewModel _maintenanceTab;
        private HDMComponentsParameterTabViewModel _hdmParametersTab;
        /// <summary>
        /// When true, saving clears the Deleted flag so that a removed component is brought back.
        /// </summary>
        private bool _retriveComponent;
        /// <summary>
        /// Filled by the parallel lookups in RefreshAsync and read when the tabs are built, so
        /// InitialiseTabs must run after those lookups finish.
        /// </summary>
        private string _hierarchyTemplateId, _sfiCode, _topLevelComponentId;
        /// <summary>
        /// The typed form of the navigation input. Only one of _parameters and _pmsParameters is
        /// read per refresh, depending on the shape of the input.
        /// </summary>
        private PMSNavigationParameter _pmsParameters;
        /// <summary>
        /// Starts from the navigation parameter and is overwritten by the system-area attribute
        /// lookup whenever that returns a result.
        /// </summary>
        private bool _isDuelFuelTypeApplicableForSystemArea;
        private bool _isFromComponentsView;
        /// <summary>
        /// Needed for the selection that EditComponentCode passes on and for reloading child
        /// components after a code change.
        /// </summary>
        private AddEditComponentHierarchyTabViewModel _componentHierarchyTab;
        private ProgressIndicator _progress;
        /// <summary>
        /// 80 for a normal save and 100 when the button reads 'Send to Office'.
        /// </summary>
        private int _saveButtonWidth = 80;
        private bool _isRequestMode;
        private string _saveButtonLabel;
        private bool _showPendingRequestButtons;
        private bool _showButtons;
        private string _componentId;
        private TabCollectionViewModel _items;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private VesselPostionViewModel _vesselNextPosition;
        private string _componentName;
        private ComponentMainViewModel _componentDetails;
        private string _vesselName;
        private CounterTabViewModel _counterDetailsTab;
        private ParameterDetailsTabViewModel _parameterDetailsTab;
        private GeneralTabViewModel _generalTab;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private bool _isHDMComponent;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private bool _isInViewMode;
        /// <summary>
        /// Built by GetActions at the end of each refresh and edited in place by DisableViewMode.
        /// The Actions property has no setter, so every change raises its notification by hand.
        /// </summary>
        private MenuItem _actions;
        private string _systemAreaPath;
        private bool _componentCodeEditable;
        private RelayCommand _approveCommand;
        private RelayCommand _rejectCommand;
        private RelayCommand _cancelRequestCommand;
        private RelayCommand _saveOnOfficeCommand;
        private RelayCommand _saveOnVesselCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _toggleEditCommand;
        private RelayCommand _printCommand;
        private RelayCommand _copySparesCommand;
        private RelayCommand _enableApproveModeCommand;
        private RelayCommand _editComponentCodeCommand;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Exists only while a report export runs; CreateProgess sets it and CleanupProgess clears
        /// it.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        public int SaveButtonWidth
        {
            get
            {
                return _saveButtonWidth;
            }
            set
            {
                Set(() => SaveButtonWidth, ref _saveButtonWidth, value);
            }
        }
        /// <summary>
        /// True when a new component is being added from the vessel view. Saving then asks for
        /// confirmation and stores the component as a pending request for the office.
        /// </summary>
        public bool IsRequestMode
        {
            get
            {
                return _isRequestMode;
            }
            set
            {
                Set(() => IsRequestMode, ref _isRequestMode, value);
            }
        }
        public string SaveButtonLabel
        {
            get
            {
                return _saveButtonLabel;
            }
            set
            {
                Set(() => SaveButtonLabel, ref _saveButtonLabel, value);
            }
        }
        /// <summary>
        /// Controls the approve, reject and cancel-request buttons. They show for a pending request
        /// outside view mode, or after the user confirms Process Request.
        /// </summary>
        public bool ShowPendingRequestButtons
        {
            get
            {
                return _showPendingRequestButtons;
            }
            set
            {
                Set(() => ShowPendingRequestButtons, ref _showPendingRequestButtons, value);
            }
        }
        public bool ShowButtons
        {
            get
            {
                return _showButtons;
            }
            set
            {
                Set(() => ShowButtons, ref _showButtons, value);
            }
        }
        /// <summary>
        /// Command availability depends on whether a component id exists (printing needs one, for
        /// example), so a changed id re-evaluates every command.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                if (Set(() => ComponentId, ref _componentId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        /// <summary>
        /// The model shared by every tab. It is replaced on each refresh, and the handlers for
        /// counter capture, property changes and save completion are attached to the new instance.
        /// </summary>
        public ComponentMainViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public CounterTabViewModel CounterDetailsTab
        {
            get
            {
                return _counterDetailsTab;
            }
            set
            {
                Set(() => CounterDetailsTab, ref _counterDetailsTab, value);
            }
        }
        public ParameterDetailsTabViewModel ParameterDetailsTab
        {
            get
            {
                return _parameterDetailsTab;
            }
            set
            {
                Set(() => ParameterDetailsTab, ref _parameterDetailsTab, value);
            }
        }
        public GeneralTabViewModel GeneralTab
        {
            get
            {
                return _generalTab;
            }
            set
            {
                Set(() => GeneralTab, ref _generalTab, value);
            }
        }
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
        /// Hierarchy entries ordered by Index, highest first. CheckIsHDMComponent reads it, and
        /// GetComponentHeader copies it.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        /// <summary>
        /// Decides in InitialiseTabs whether the HDM parameters tab replaces the parameters,
        /// purchasing and counters tabs.
        /// </summary>
        public bool IsHDMComponent
        {
            get
            {
                return _isHDMComponent;
            }
            set
            {
                Set(() => IsHDMComponent, ref _isHDMComponent, value);
            }
        }
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }
        /// <summary>
        /// View mode makes the model and every tab read-only. Leaving it goes through a
        /// confirmation and DisableViewMode.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        public MenuItem Actions
        {
            get
            {
                return _actions;
            }
        }
        /// <summary>
        /// Text path such as 'A &gt; B &gt; C' built from the hierarchy; it is passed to the
        /// printed report.
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Combines a vessel-specific attribute with a security key. CheckIfComponentCodeEditable
        /// writes the field directly and raises the change itself, and GetActions reads it to
        /// decide on the Edit Component Code item.
        /// </summary>
        public bool ComponentCodeEditable
        {
            get
            {
                return _componentCodeEditable;
            }

            set
            {
                Set(() => ComponentCodeEditable, ref _componentCodeEditable, value);
            }
        }

        #endregion Properties

        #region RelayCommands
        public RelayCommand ApproveCommand
        {
            get
            {
                // Approve, reject and cancel-request report themselves as always executable, since
                // their can-execute methods return true.
                return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }
        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(NavigateReject, CanReject));
            }
        }
        public RelayCommand CancelRequestCommand
        {
            get
            {
                return _cancelRequestCommand ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequest));
            }
        }
        public RelayCommand SaveOnOfficeCommand
        {
            get
            {
                // Office and vessel saves share the same dirty test; the vessel save also needs
                // the vessel view.
                return _saveOnOfficeCommand ?? (_saveOnOfficeCommand = new RelayCommand(SaveOnOffice, CanSaveOnOffice));
            }
        }
        public RelayCommand SaveOnVesselCommand
        {
            get
            {
                return _saveOnVesselCommand ?? (_saveOnVesselCommand = new RelayCommand(SaveOnVessel, CanSaveOnVessel));
            }
        }
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        public RelayCommand ToggleEditCommand
        {
            get
            {
                // Asks for confirmation first, and Confirm leaves view mode only when the user
                // answers yes. The command is available only while the screen is in view mode.
                return _toggleEditCommand ?? (_toggleEditCommand = new RelayCommand(() => VMService.DialogService.Confirm("Do you want to switch to edit mode?", Confirm), CanToggleEdit));
            }
        }
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }
        public RelayCommand CopySparesCommand
        {
            get
            {
                // The availability check reads ComponentDetails and IsInViewMode, so
                // RaiseCommandChanges must follow changes to either.
                return _copySparesCommand ?? (_copySparesCommand = new RelayCommand(CopySpares, CanCopySpares));
            }
        }
        public RelayCommand EnableApproveModeCommand
        {
            get
            {
                // Offered in the menu only for a screen opened from the pending dialog.
                return _enableApproveModeCommand ?? (_enableApproveModeCommand = new RelayCommand(EnableApproveMode, CanEnableApproveMode));
            }
        }

        public RelayCommand EditComponentCodeCommand
        {
            get
            {
                return _editComponentCodeCommand ?? (_editComponentCodeCommand = new RelayCommand(EditComponentCode, CanEditComponentCode));
            }
        }


        /// <summary>
        /// Depends only on a PlannedMaintenance security key. The menu item itself appears only
        /// when ComponentCodeEditable, which also needs the vessel setting, is true.
        /// </summary>
        private bool CanEditComponentCode()
        {
            bool canEdit = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C6F04B39-174B-4024-A852-FD0187B500C8").Permission;
            return canEdit;
        }

        /// <summary>
        /// Opens the edit-component-code dialog for this component. The category, system-area and
        /// parent ids come from the component selected in the hierarchy tab, or are null when that
        /// tab is missing or nothing is selected. RefreshComponentList is passed so that the
        /// hierarchy reloads after the code changes.
        /// </summary>
        private void EditComponentCode()
        {
            PMSNavigationParameter parameters = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                SystemAreaId = (_componentHierarchyTab != null && _componentHierarchyTab.SelectedCategoryComponent != null) ? _componentHierarchyTab.SelectedCategoryComponent.CategoryId : null,
                SyaId = (_componentHierarchyTab != null && _componentHierarchyTab.SelectedCategoryComponent != null) ? _componentHierarchyTab.SelectedCategoryComponent.SyaId : null,
                ParentComponentId = (_componentHierarchyTab != null && _componentHierarchyTab.SelectedCategoryComponent != null) ? _componentHierarchyTab.SelectedCategoryComponent.ParentComponentId : null,
                OnComponentCodeUpdated = RefreshComponentList
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToEditComponentDialogView(NavigationContext, parameters);
        }
        #endregion RelayCommands

        #region Constructor
        /// <summary>
        /// Registers the messenger handlers before any refresh. System-area selections and reject
        /// comments arrive on this instance's own ID, which is handed to child dialogs so that only
        /// this screen reacts. Cleanup unregisters the same four handlers.
        /// </summary>
        public ComponentAddEditNavigationViewModel() : base("Component", "Component", new ResourceIcon("ComponentGeometry"))
        {
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, SetSystemAreaPath);
            Messenger.Default.Register<List<ComponentParameter>>(this, Constant.ComponentParameterRefreshToken, SetComponentParameterList);
            Messenger.Default.Register<string>(this, Constant.SetTopLevelComponetIdToken, (SetTopLevelComponentId));
            Messenger.Default.Register<string>(this, ID, Reject);

            // Design time only: fills sample tabs and values so the designer shows a populated
            // screen without calling services.
            if (IsInDesignMode)
            {
                CounterDetailsTab = new CounterTabViewModel();
                Items = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), new GeneralTabViewModel { IsRequestMode = _isRequestMode }, new ParameterDetailsTabViewModel(),
                    new PurchasingDetailsTabViewModel(), CounterDetailsTab, new SparesTabViewModel(), new MaintenanceTabViewModel(), new MaintenanceHistorySubTabViewModel(), new AuditTabViewModel());
                CounterDetailsTab.IsVisible = false;
                VesselName = "SAMPLE VESSEL - 1000";
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse { SystemArea = "Main Engine" });
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse { SystemArea = "Cylinder Units" });
                ComponentDetails = new ComponentMainViewModel(Common.Services.Default.NavigationContext.DesignContext()) { ComponentName = "PROPULSION PLANTS - MAIN ENGINE" };
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition { CountryName = "Singapore OPL" }, Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion Constructor

        #region Primary Methods
        /// <summary>
        /// Rebuilds the whole screen from a navigation parameter; Cancel also calls it to discard
        /// edits. The component model comes from one of three sources: a copy request, a blank
        /// model for a new component (prefilled when a parent is given), or the stored component.
        /// Lookups that only need ids then run in parallel. Everything that depends on their
        /// results (the HDM check, the tabs and the menu) runs afterwards, in that order.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // Dirty state from a previous load is dropped first so that the reload does not start
            // out as modified.
            if (IsDirty)
            {
                RemoveIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // Reset so that a parent loaded on an earlier refresh cannot prefill a component added
            // under a different parent.
            if (_parentComponentDetail != null)
            {
                _parentComponentDetail = null;
            }

            // The setters below read the fields that ExtractParameters fills, so they must follow
            // it. SetViewTitle, for example, needs both _request and _componentId.
            ExtractParameters(parameter);
            SetRequestMode();
            SetSaveButtonLabel();
            SetSaveButtonWidth();
            SetButtonsVisibilities();
            SetViewTitle();
            if (_request != null)
            {
                await CopyComponentDetail();
            }
            else if (string.IsNullOrWhiteSpace(_componentId))
            {
                if (!string.IsNullOrWhiteSpace(_parentComponentId))
                {
                    await GetParentComponentDetails();
                }
                // New component, so there is no service call. Example: adding under a parent whose
                // maker is set copies the maker name and id, the model and the designer into the
                // blank model.
                ComponentDetails = new ComponentMainViewModel(NavigationContext, false)
                {
                    IsActive = true,
                    IsInViewMode = this.IsInViewMode,
                    HasGeneralTabRights = true
                };
                if (_parentComponentDetail != null)
                {
                    ComponentDetails.MakerName = _parentComponentDetail.MakerName;
                    ComponentDetails.PtrManufacturerId = _parentComponentDetail.MakerId;
                    ComponentDetails.ModelType = _parentComponentDetail.Model;
                    ComponentDetails.PptId = _parentComponentDetail.ModelId;
                    ComponentDetails.Designer = _parentComponentDetail.Designer;
                    ComponentDetails.EdtId = _parentComponentDetail.DesignerId;
                }

                ComponentDetails.SetClassSocietyEnability();
            }
            else
            {
                // Also replaces _systemAreaId and _parentComponentId with the stored values, which
                // the parallel lookups below then use.
                await GetComponentDetails(_componentId);
            }
            // A fresh token is made here because the loaders above replace the current token
            // themselves. All six lookups share this token, so a later refresh can cancel them
            // together.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            await Task.WhenAll(
                GetComponentHierarchyPath(cancelToken),
                GetVesselHeaderDetail(_vesselId),
                GetVesselSpecificAttributes(cancelToken),
                GetSystemAreaAttributeDetailsAsync(cancelToken),
                GetTopParentComponentIdAsync(cancelToken),
                CheckIfComponentCodeEditable(cancelToken)
                );

            // Reads the hierarchy loaded by GetComponentHierarchyPath, so it must come after the
            // parallel batch.
            CheckIsHDMComponent();

            // Only a new component (no PtrId) gets the vessel built date as its installation date;
            // an existing one keeps its stored date.
            if (ComponentDetails != null && VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.VesselBuiltDate.HasValue)
            {
                ComponentDetails.VesselBuiltDate = VesselHeaderDetail.VesselDetail.VesselBuiltDate.Value;
                if (string.IsNullOrWhiteSpace(ComponentDetails.PtrId))
                {
                    ComponentDetails.DateOfInstallation = VesselHeaderDetail.VesselDetail.VesselBuiltDate.Value;
                }
            }
            SetSaveMessage();
            ComponentDetails.SetStartMarkDirty();
            // Each refresh builds a new model, so these handlers are attached to the instance
            // created during this refresh.
            ComponentDetails.OnIsCaptureCounterReadingsChange += OnIsCaptureCounterReadingsChange;
            ComponentDetails.PropertyChanged += ComponentDetails_PropertyChanged;
            ComponentDetails.SaveExecuted += ComponentDetails_SaveExecuted;
            // Needs the template id, the top-level id, the dual-fuel flag, the vessel header and
            // the HDM flag gathered above.
            InitialiseTabs();
            // GetActions reads ComponentCodeEditable, which the parallel batch has just set.
            _actions = GetActions();
            RaisePropertyChanged(() => Actions);
            RaiseCommandChanges();
        }

        /// <summary>
        /// A copy request counts as adding, even if it names a source component. Example: no id and
        /// no request gives 'Add Component', and an id in view mode gives 'View Component'.
        /// </summary>
        private void SetViewTitle()
        {
            if (_request != null || string.IsNullOrWhiteSpace(_componentId))
            {
                Title = "Add Component";
            }
            else if (IsInViewMode)
            {
                Title = "View Component";
            }
            else
            {
                Title = "Edit Component";
            }
        }

        /// <summary>
        /// Re-evaluates can-execute for the save, cancel, spares, print, edit and process-request
        /// commands; tabs call this through their change callbacks. Reading each property builds
        /// its command on first use. Approve, reject and cancel-request are left out because their
        /// checks return a constant true.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveOnOfficeCommand != null)
            {
                SaveOnOfficeCommand.RaiseCanExecuteChanged();
            }
            if (SaveOnVesselCommand != null)
            {
                SaveOnVesselCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (CopySparesCommand != null)
            {
                CopySparesCommand.RaiseCanExecuteChanged();
            }
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            if (ToggleEditCommand != null)
            {
                ToggleEditCommand.RaiseCanExecuteChanged();
            }
            if (EnableApproveModeCommand != null)
            {
                EnableApproveModeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns true only when every tab and the component model pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            foreach (TabItemViewModel item in Items)
            {
                // The tab's Validate is called before the &&, so every tab runs its checks even
                // after one fails and all errors show at once. Example: if the first tab fails,
                // isValid becomes false but the remaining tabs still validate.
                isValid = item.Validate() && isValid;
            }

            return (this.ComponentDetails.Validate() && isValid);
        }

        #endregion Primary Methods

        #region Secondary Methods
        /// <summary>
        /// Creates the progress indicator once per export and hooks its completion event, which
        /// clears the indicator again through CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Accepts three shapes of navigation input. A string is resolved through ContextDataHelper
        /// into a dictionary, using the keys and typed defaults listed below, and then handled by a
        /// recursive call. A PMSNavigationParameter and a dictionary are read field by field, and
        /// both register the page source with the module and view name first.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                Dictionary<string, object> contextParameters = new Dictionary<string, object>()
                {
                    { "UserMenuItemParam", new UserMenuItem() },
                    { "CopyComponent", new CopyComponentRequest() },
                    { "IsInViewMode", false },
                    { "RetrieveComponent", false },
                    { "PendingDialogParameter", false },
                    { "isFromComponentsView", false }
                };
                // If the helper does not return a dictionary, no field changes and the values from
                // the previous load stay.
                var allParameters = ContextDataHelper.GetAllSourceParameters(contextParameters, parameter as string) as Dictionary<string, object>;
                if (allParameters != null)
                {
                    ExtractParameters(allParameters);
                }
            }
            else if (parameter.GetType() == typeof(PMSNavigationParameter))
            {
                _pmsParameters = parameter as PMSNavigationParameter;
                if (_pmsParameters != null)
                {
                    SetURL(new PageSourceParameters
                    {
                        PageTags = ContextDataHelper.GenerateSourceTags(_pmsParameters),
                        NavigationDetails = new PageSourceNavigationDetails { ModuleName = "PlannedMaintenance", ViewName = "ComponentAddEditView", Param = _pmsParameters }
                    });
                    _selectedVessel = _pmsParameters.SelectedVessel;
                    // Set through the property so that command availability updates.
                    ComponentId = _pmsParameters.ComponentId;
                    _systemAreaId = _pmsParameters.SystemAreaId;
                    _parentComponentId = _pmsParameters.ParentComponentId;
                    _parentNavigationId = _pmsParameters.ParentId;
                    _request = _pmsParameters.ComponentRequest;
                    // Written to the field, so no change notification is raised here. SetViewTitle
                    // and the later steps read IsInViewMode.
                    _isInViewMode = _pmsParameters.IsInViewMode;
                    _retriveComponent = _pmsParameters.IsRetrieveComponent;
                    _isFromPendingDialog = _pmsParameters.IsFromPendingDialog;
                    _sfiCode = _pmsParameters.SFICodeKey;
                    _isDuelFuelTypeApplicableForSystemArea = _pmsParameters.IsDuelFuelTypeApplicableForSystemArea;
                    // The vessel id and name come only from the selected vessel; without one, the
                    // previous values stay.
                    if (_selectedVessel != null)
                    {
                        _vesselId = _selectedVessel.Identifier;
                        VesselName = _selectedVessel.DisplayText;
                    }
                }
            }
            else
            {
                _parameters = parameter as Dictionary<string, object>;
                if (_parameters != null)
                {
                    SetURL(new PageSourceParameters
                    {
                        PageTags = ContextDataHelper.GenerateSourceTags(_parameters),
                        NavigationDetails = new PageSourceNavigationDetails { ModuleName = "PlannedMaintenance", ViewName = "ComponentAddEditView", Param = _parameters }
                    });
                    _selectedVessel = _parameters.ContainsKey("UserMenuItemParam") ? (_parameters["UserMenuItemParam"] as UserMenuItem) : null;
                    ComponentId = _parameters.ContainsKey("ComponentId") ? (_parameters["ComponentId"] as string) : null;
                    _systemAreaId = _parameters.ContainsKey("CategoryId") ? (_parameters["CategoryId"] as string) : null;
                    _parentComponentId = _parameters.ContainsKey("ParentComponentIdKey") ? (_parameters["ParentComponentIdKey"] as string) : null;
                    _parentNavigationId = _parameters.ContainsKey("ParentNavigationIdKey") ? (_parameters["ParentNavigationIdKey"] as string) : null;
                    _request = _parameters.ContainsKey("CopyComponent") ? (_parameters["CopyComponent"] as CopyComponentRequest) : null;
                    // A present key must hold a boxed bool, because the cast unboxes; a missing
                    // key means false.
                    _isInViewMode = _parameters.ContainsKey("IsInViewMode") ? (bool)_parameters["IsInViewMode"] : false;
                    _retriveComponent = _parameters.ContainsKey("RetrieveComponent") ? (bool)_parameters["RetrieveComponent"] : false;
                    _isFromPendingDialog = _parameters.ContainsKey("PendingDialogParameter") ? (bool)_parameters["PendingDialogParameter"] : false;
                    _sfiCode = _parameters.ContainsKey("SFICodeKey") ? Convert.ToString(_parameters["SFICodeKey"]) : null;
                    if (_selectedVessel != null)
                    {
                        _vesselId = _selectedVessel.Identifier;
                        VesselName = _selectedVessel.DisplayText;
                    }
                    // Only the dictionary form sets this flag, and only the PMSNavigationParameter
                    // form sets the dual-fuel flag, so each flag keeps its earlier value on the
                    // other path.
                    _isFromComponentsView = _parameters.ContainsKey("isFromComponentsView") ? (bool)_parameters["isFromComponentsView"] : false;
                }
            }
        }
        /// <summary>
        /// Example: a vessel user adding a new component sees 'Send to Office'; every other case
        /// shows 'Save'.
        /// </summary>
        private void SetSaveButtonLabel()
        {
            SaveButtonLabel = IsRequestMode ? "Send to Office" : "Save";
        }
        private void SetSaveButtonWidth()
        {
            SaveButtonWidth = IsRequestMode ? 100 : 80;
        }
        /// <summary>
        /// Request mode applies only to adding a new component from the vessel view. Editing an
        /// existing component, or any office view, saves directly.
        /// </summary>
        private void SetRequestMode()
        {
            IsRequestMode = IsVesselView && string.IsNullOrWhiteSpace(_componentId);
        }
        /// <summary>
        /// From the pending dialog the normal buttons are hidden. The approve and reject buttons
        /// show only outside view mode, and EnableApproveMode turns them on later.
        /// </summary>
        private void SetButtonsVisibilities()
        {
            ShowButtons = !_isFromPendingDialog;
            ShowPendingRequestButtons = !_isInViewMode && _isFromPendingDialog;
        }

        /// <summary>
        /// Outside view mode, a new component may copy spares without further checks; an existing
        /// one needs a PlannedMaintenance security key.
        /// </summary>
        private bool CanCopySpares()
        {
            return !this.IsInViewMode && (((ComponentDetails != null && string.IsNullOrWhiteSpace(ComponentDetails.PtrId))) ||
                VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9DCC3C92-6330-4ED1-9CB9-049107350115").Permission);
        }
        /// <summary>
        /// Hands the dialog the spares already added in the spares tab, this screen's ID as
        /// ParentId, and the vessel and component ids.
        /// </summary>
        private void CopySpares()
        {
            List<string> addedSparesList = new List<string>();
            if (_sparesTab != null)
            {
                addedSparesList = _sparesTab.GetAddedSpares();
            }
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                ComponentId = _componentId,
                IsFromComponent = true,
                SparesList = addedSparesList
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCopySparesDialog(NavigationContext, parameter);
        }
        private CopyComponentHeaderViewModel GetComponentHeader()
        {
            CopyComponentHeaderViewModel copyComponentHeader = new CopyComponentHeaderViewModel(NavigationContext);
            if (ComponentDetails != null)
            {
                copyComponentHeader.AlternateName = ComponentDetails.AlternateName;
                copyComponentHeader.AlternativeNumber = ComponentDetails.AlternativeNumber;
                copyComponentHeader.ComponentCode = ComponentDetails.ComponentCode;
                copyComponentHeader.ComponentHierarchy = ComponentHierarchy;
                copyComponentHeader.ComponentName = ComponentDetails.ComponentName;
                copyComponentHeader.MakerName = ComponentDetails.MakerName;
                copyComponentHeader.ModelType = ComponentDetails.ModelType;
                copyComponentHeader.Position = ComponentDetails.Position;
                copyComponentHeader.WarrantyEndDate = ComponentDetails.WarrantyEndDate;
            }
            return copyComponentHeader;
        }
        /// <summary>
        /// Printing needs a stored component id for the report's component parameter.
        /// </summary>
        private bool CanPrint()
        {
            return !string.IsNullOrWhiteSpace(_componentId);
        }
        /// <summary>
        /// Fire-and-forget: PrintAsync manages its own busy state and ignores cancellation.
        /// </summary>
        private void Print()
        {
            Task printTask = PrintAsync();
        }
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Loads the report definition for the components report. Its parameters are then
                // filled by name and it is exported as PDF.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.ComponentsReport.GetKeyValue(),token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Matching is by substring: any parameter whose name contains '@sVES_ID' gets
                    // the vessel id, '@sPTR_ID' gets the component id, and 'SystemArea' gets the
                    // path text held in SystemAreaPath.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _componentId };
                        }
                        if (reportParameter.ParameterName.Contains("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object> { SystemAreaPath };
                        }
                    }
                    // The indicator is created just before export and cleared in finally, or
                    // earlier by its completion event. CleanupProgess does nothing when the
                    // indicator is already null.
                    CreateProgess();
                    await new EvraTo.Framework.Common.Module.ViewModel.VesselReports.VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition only produces a warning; nothing is exported.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Fetches the parent's header so that a new child can inherit maker, model and designer. A
        /// cancelled call leaves _parentComponentDetail null, and the child starts blank.
        /// </summary>
        private async Task GetParentComponentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                _parentComponentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_parentComponentId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Any property change on the component model can change dirty state, so command
        /// availability is recomputed.
        /// </summary>
        private void ComponentDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reopens this component through the add/edit navigation. It does nothing unless the
        /// system area, the component id and the vessel are all known.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_componentId) && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, _selectedVessel, null, true, false);
            }
        }
        /// <summary>
        /// Switches a viewed component into edit mode and pushes that to the model and each tab. It
        /// expects InitialiseTabs to have run: only the maintenance tab, which may not exist, is
        /// null-checked. The menu is then changed in place: Edit is removed, and Copy Spares is
        /// placed ahead of Print by taking Print out and appending it again after Copy Spares.
        /// </summary>
        private void DisableViewMode()
        {
            Title = "Edit Component";
            IsInViewMode = false;
            RaiseCommandChanges();
            ComponentDetails.IsInViewMode = IsInViewMode;
            _generalTab.SetEditMode();
            _attachmentAndLinksTab.SetEditMode();
            _purchasingTab.IsInViewMode = false;
            _parameterDetailsTab.IsInViewMode = false;
            _sparesTab.IsInViewMode = false;
            _parameterDetailsTab.CheckIsControlEnabled();
            _sparesTab.DisableSubTabViewMode();
            CounterDetailsTab.DisableSubTabViewMode();
            if (_maintenanceTab != null)
            {
                _maintenanceTab.IsInViewMode = false;
                _maintenanceTab.DisableSubTabViewMode();
            }
            MenuItem editItem = null;
            // These checks read the field, which the IsInViewMode setter above has just set to
            // false.
            if (!_isInViewMode && _actions != null && _actions.Items != null && _actions.Items.Any(x => x.Label == "Edit"))
            {
                _actions.Items.Remove(_actions.Items.FirstOrDefault(x => x.Label == "Edit"));
            }
            if (!_isInViewMode && _actions != null && _actions.Items != null && _actions.Items.Any(x => x.Label == "Print"))
            {
                editItem = _actions.Items.FirstOrDefault(x => x.Label == "Print");
                _actions.Items.Remove(_actions.Items.FirstOrDefault(x => x.Label == "Print"));
            }
            if (!_isInViewMode && _actions != null && _actions.Items != null && !_actions.Items.Any(x => x.Label == "Copy Spares"))
            {
                // Example: a view-mode menu of Edit, Print becomes Copy Spares, Print.
                MenuItem copySparesItem = new MenuItem("Copy Spares", "Copy Spares", new ResourceIcon("CopyGeometry"), CopySparesCommand) { DisplaySize = DisplaySize.IconWithLabel };
                _actions.Items.Add(copySparesItem);
                _actions.Items.Add(editItem);
            }
            RaisePropertyChanged(() => Actions);
        }
        /// <summary>
        /// Dialog callback: only an explicit yes switches to edit mode. No, or closing the dialog
        /// (null), keeps view mode.
        /// </summary>
        private void Confirm(bool? confirmEditMode)
        {
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                DisableViewMode();
                RaiseCommandChanges();
            }
        }
        private bool CanToggleEdit()
        {
            return IsInViewMode;
        }
        private void SetTopLevelComponentId(string topLevelComponentId)
        {
        }
        /// <summary>
        /// Messenger handler for a refreshed parameter list. The parameter tab shows only when the
        /// list has entries, and the old parameter details are cleaned up before being rebuilt from
        /// the new list.
        /// </summary>
        private void SetComponentParameterList(List<ComponentParameter> componentParameterList)
        {
            _componentParamterList = componentParameterList;
            if (GeneralTab != null)
            {
                GeneralTab.IsParameterTabVisible = ParameterDetailsTab.IsVisible = _componentParamterList != null && _componentParamterList.Any();
            }
            if (ParameterDetailsTab != null)
            {
                if (ParameterDetailsTab.ParameterDetails != null)
                {
                    ParameterDetailsTab.ParameterDetails.Cleanup();
                    ParameterDetailsTab.ParameterDetails = null;
                }
                ParameterDetailsTab.ComponentParamterList = _componentParamterList;
                ParameterDetailsTab.InitialiseParameterDetails();
            }
        }
        /// <summary>
        /// Builds every tab around the shared ComponentDetails in display order. First come General
        /// and Attachments and Links. Next come HDM parameters for an HDM component, or Parameters,
        /// Purchasing and Counters otherwise, then Spares. Maintenance, Hierarchy, Maintenance
        /// History and Audit follow only for an existing component or a copy with maintenance,
        /// never from the pending dialog. Each tab is then refreshed with the model, and the
        /// system-area parameters load in the background.
        /// </summary>
        private void InitialiseTabs()
        {
            // Both are false unless a copy request asks for them. They are passed to the spares,
            // counter and maintenance tabs to bring over the source data.
            bool canCopySpares = _request != null && _request.CopySpares;
            bool canCopyMaintenance = _request != null && _request.CopyMaintenance;
            // A missing vessel header or an unset flag counts as false.
            bool componentDualMode = (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.ComponentDualModeApplicable.HasValue) ? VesselHeaderDetail.VesselDetail.ComponentDualModeApplicable.Value : false;
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId,
                ParentComponentId = _parentComponentId,
                IsInViewMode = IsInViewMode,
            };
            // The callbacks let the general tab jump to other tabs. Its component-request save is
            // wired to Cancel, which reloads the screen.
            GeneralTab = new GeneralTabViewModel(NavigationContext, _selectedVessel, _systemAreaId, _componentId, ComponentDetails, RaiseCommandChanges, _parentComponentId,
                _hierarchyTemplateId, _topLevelComponentId, _isDuelFuelTypeApplicableForSystemArea, componentDualMode, _isFromComponentsView, NavigateToAttachmentAndLinksTab, NavigateToInspectionFindingsSection)
            {
                IsInViewMode = IsInViewMode,
                IsRequestMode = _isRequestMode,
                SFICode = _sfiCode,
                OnSelected = NavigateToComponentRotation,
                OnComponentRequestSave = Cancel
            };
            GeneralTab.CheckIsControlEnabled();
            GeneralTab.CheckIsODSSectionEnabled();
            GeneralTab.SetEquipmentCategoryEnablity();

            // The counter tab is created even for an HDM component but is added to Items only for
            // a non-HDM one.
            CounterDetailsTab = new CounterTabViewModel(NavigationContext, navigationParameter, ComponentDetails, canCopyMaintenance, componentDualMode)
            {
                ExternalChange = RaiseCommandChanges
            };
            ParameterDetailsTab = new ParameterDetailsTabViewModel(NavigationContext, _vesselId, _systemAreaId, _componentId, ComponentDetails)
            {
                IsInViewMode = IsInViewMode,
                ValuesChanged = RaiseValuesChanged
            };
            _parameterDetailsTab.CheckIsControlEnabled();
            _purchasingTab = new PurchasingDetailsTabViewModel(NavigationContext, _componentId, ComponentDetails, _vesselId, RaiseCommandChanges)
            {
                IsInViewMode = IsInViewMode
            };
            _sparesTab = new SparesTabViewModel(NavigationContext, _vesselId, _componentId, ComponentDetails, canCopySpares, IsInViewMode)
            {
                ValuesChanged = RaiseValuesChanged
            };
            Items = new TabCollectionViewModel(NavigationContext);
            Items.Add(_generalTab);
            _attachmentAndLinksTab = new AttachmentsAndLinksTabViewModel(NavigationContext, _selectedVessel, _componentId, ComponentDetails, RaiseCommandChanges)
            {
                IsInViewMode = IsInViewMode
            };
            _attachmentAndLinksTab.CheckIsControlEnabled();
            Items.Add(_attachmentAndLinksTab);
            // The HDM flag comes from CheckIsHDMComponent, which RefreshAsync runs just before
            // this method.
            if (_isHDMComponent)
            {
                _hdmParametersTab = new HDMComponentsParameterTabViewModel(NavigationContext, _componentDetails, _vesselId)
                {
                    ExternalChanges = RaiseValuesChanged
                };
                Items.Add(_hdmParametersTab);
            }
            else
            {
                Items.Add(_parameterDetailsTab);
                Items.Add(_purchasingTab);
                Items.Add(_counterDetailsTab);
            }
            Items.Add(_sparesTab);
            // Passenger vessels are detected by comparing the vessel's generic type id with the
            // Passenger key.
            _componentHierarchyTab = new AddEditComponentHierarchyTabViewModel(NavigationContext, _hierarchyTemplateId)
            {
                IsPassengerVessel = (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.VgtId == VesselGenericType.Passenger.GetKeyValue())
            };
            // Example: a new component with no copy request gets no maintenance tab, so
            // _maintenanceTab keeps whatever value it had before.
            if ((!string.IsNullOrWhiteSpace(_componentId) || (_request != null && _request.CopyMaintenance)) && !_isFromPendingDialog)
            {
                _maintenanceTab = new MaintenanceTabViewModel(NavigationContext, _systemAreaId, _componentId, ComponentDetails, _selectedVessel, IsInViewMode, _hierarchyTemplateId)
                {
                    ValuesChanged = RaiseValuesChanged
                };
                Items.Add(_maintenanceTab);
                Items.Add(_componentHierarchyTab);
                Items.Add(new MaintenanceHistorySubTabViewModel(NavigationContext, _componentId, _selectedVessel, ComponentDetails.LinkedHDMComponentId, ComponentDetails.LinkedHDMComponentName, "LINKS"));
                Items.Add(new AuditTabViewModel(NavigationContext));
            }
            // Visible only while the model captures counter readings;
            // OnIsCaptureCounterReadingsChange keeps this in step afterwards.
            CounterDetailsTab.IsVisible = ComponentDetails != null && ComponentDetails.IsCaptureCounterReadings;
            if (!IsInViewMode)
            {
                _purchasingTab.SetControlEnabilities();
            }
            // Each tab receives the same model instance, so its edits go straight into what gets
            // saved.
            foreach (TabItemViewModel item in Items)
            {
                item.Refresh(ComponentDetails);
            }
            // Not awaited: the parameter tab fills in after the refresh returns, using the token
            // created in RefreshAsync.
            Task getComponentParameters = GetSystemAreaParameters();
        }
        /// <summary>
        /// Callback from the edit-component-code dialog. It reloads the child components so that
        /// the hierarchy tab shows the new code, without waiting for the reload.
        /// </summary>
        private void RefreshComponentList()
        {
            if (_componentHierarchyTab != null)
            {
                Task getChildComponents = _componentHierarchyTab.GetChildComponents();
            }
        }

        /// <summary>
        /// Called when the general tab asks for component rotation. It selects the maintenance tab
        /// and lets it move to that section, and does nothing when there is no maintenance tab.
        /// </summary>
        private void NavigateToComponentRotation()
        {
            if (_maintenanceTab != null)
            {
                _maintenanceTab.IsSelected = true;
                _maintenanceTab.NavigateToComponentRotation();
            }
        }

        /// <summary>
        /// Builds the action menu from the mode flags. From the pending dialog only Process Request
        /// is offered. Otherwise Edit appears in view mode when a security key allows and the
        /// buttons are shown, and Copy Spares appears in edit mode for a stored component. Print is
        /// always added, plus Edit Component Code when ComponentCodeEditable is true. Example:
        /// viewing a stored component with the key gives Edit, Print.
        /// </summary>
        private MenuItem GetActions()
        {
            MenuItem actions = new MenuItem();
            if (_isFromPendingDialog)
            {
                MenuItem processRequestMode = new MenuItem("Process Request", "Process Request", new ResourceIcon("ProcessRequestGeometry"), EnableApproveModeCommand)
                { DisplaySize = DisplaySize.IconWithLabel };
                actions.Items.Add(processRequestMode);
            }
            else
            {
                if (_isInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D086FD5F-7D47-48A3-8648-09E1D49D084C").Permission && _showButtons)
                {
                    MenuItem editItem = new MenuItem("Edit", "Edit", new ResourceIcon("EditGeometry"), ToggleEditCommand)
                    { DisplaySize = DisplaySize.IconWithLabel };
                    actions.Items.Add(editItem);
                }
                if (!_isInViewMode && ComponentDetails != null && !string.IsNullOrWhiteSpace(ComponentDetails.PtrId))
                {
                    MenuItem copySparesItem = new MenuItem("Copy Spares", "Copy Spares", new ResourceIcon("CopyGeometry"), CopySparesCommand)
                    { DisplaySize = DisplaySize.IconWithLabel };
                    actions.Items.Add(copySparesItem);
                }
            }
            MenuItem printItem = new MenuItem("Print", "Print", new ResourceIcon("PrintGeometry"), PrintCommand)
            { DisplaySize = DisplaySize.IconWithLabel };
            actions.Items.Add(printItem);
            if (ComponentCodeEditable)
            {
                MenuItem editComponentCode = new MenuItem("Edit Component Code", "Edit Component Code", new ResourceIcon("EditGeometry"), EditComponentCodeCommand)
                { DisplaySize = DisplaySize.IconWithLabel };
                actions.Items.Add(editComponentCode);
            }
            return actions;
        }
        /// <summary>
        /// Process Request is enabled only in view mode and with a PlannedMaintenance security key.
        /// </summary>
        private bool CanEnableApproveMode()
        {
            return (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D9885A05-70CD-411E-BD2D-5FBAF977A0D5").Permission && _isInViewMode);
        }
        private void EnableApproveMode()
        {
            VMService.DialogService.Confirm("Do you want to switch to edit mode?", ConfirmApproveRequest);
        }
        /// <summary>
        /// After a yes, the screen enters edit mode and shows the approve and reject buttons, which
        /// SetButtonsVisibilities hid while the screen was in view mode.
        /// </summary>
        private void ConfirmApproveRequest(bool? confirmEditMode)
        {
            if (confirmEditMode != null && confirmEditMode.Value)
            {
                DisableViewMode();
                ShowPendingRequestButtons = true;
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Adapter that lets tabs with a parameterless callback trigger command re-evaluation.
        /// </summary>
        private void RaiseValuesChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Loads the parameter definitions for the system area, then the dropdown values they need,
        /// then sets the parameter tab's list and visibility. For a stored component the tab also
        /// shows when the equipment uses lube oil; for a new one it follows whether any parameters
        /// exist. Without a system area the list stays null.
        /// </summary>
        private async Task GetSystemAreaParameters()
        {
            AddIsBusy();
            List<ComponentParameter> equipmentParameters = null;
            // Uses the token that RefreshAsync created, so a newer refresh cancels this load too.
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    equipmentParameters = await VMService.DataService.VesselServiceCoreAPI.GetComponentParameter(_systemAreaId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Only dropdown parameters with a lookup name in Param1 need extra values, and only
            // those names are passed on.
            if (equipmentParameters != null && equipmentParameters.Any(x => x.ComponentParameterDatatype == ComponentParameterDataType.Dropdown && !string.IsNullOrWhiteSpace(x.Param1)))
            {
                await GetParameterDropdowns(equipmentParameters.Where(x => x.ComponentParameterDatatype == ComponentParameterDataType.Dropdown && !string.IsNullOrWhiteSpace(x.Param1)).Select(x => x.Param1).ToList(), token);
            }
            GeneralTab.IsParameterTabVisible = equipmentParameters != null && equipmentParameters.Any();
            ParameterDetailsTab.ComponentParamterList = equipmentParameters;
            if (ComponentDetails != null && !string.IsNullOrWhiteSpace(ComponentDetails.PtrId))
            {
                SetParametersTabVisibility();
            }
            else
            {
                ParameterDetailsTab.IsVisible = GeneralTab.IsParameterTabVisible;
            }
            // Runs last, so the details are built from the list and dropdown values set above.
            ParameterDetailsTab.InitialiseParameterDetails();
        }
        /// <summary>
        /// Turns parameter lookup names into VesselAttributeLookup values and fetches their entries
        /// in one call. Enum.IsDefined with a string matches member names exactly, so unknown names
        /// are dropped. Example: names A, A, B become A, B after Distinct; if neither is a member,
        /// nothing is requested and DropdownValues becomes null. A cancelled fetch also leaves it
        /// null.
        /// </summary>
        private async Task GetParameterDropdowns(List<string> parameterNames, CancellationToken token)
        {
            if (parameterNames != null && parameterNames.Any())
            {
                List<VesselAttributeDetail> res = null;
                try
                {
                    List<VesselAttributeLookup> lookupList = new List<VesselAttributeLookup>();
                    parameterNames.Distinct().ToList().ForEach(x =>
                    {
                        if (Enum.IsDefined(typeof(VesselAttributeLookup), x))
                        {
                            lookupList.Add(x.GetEnumById<VesselAttributeLookup>());
                        }
                    });
                    if (lookupList != null && lookupList.Any())
                    {
                        res = await VMService.DataService.VesselServiceCoreAPI.GetVesselAttributeDetail(new GetVesselAttributeDetailRequest { LookupCodes = lookupList }, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                ParameterDetailsTab.DropdownValues = res;
            }
        }
        /// <summary>
        /// Loads the component's place in the system-area hierarchy and builds the path text. An
        /// existing component is looked up by its own id; a new one by its system area together
        /// with its parent, if any. Example: a new child under parent P in area S asks for
        /// component P in area S. With no vessel id, or with neither id nor area, the hierarchy
        /// becomes null and the path empty.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            AddIsBusy();
            string componentId = null, componentCategoryId = string.IsNullOrWhiteSpace(_componentId) ? _systemAreaId : null;
            if (string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_parentComponentId))
            {
                componentId = _parentComponentId;
            }
            else if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = null }, cancelToken);
                }
                else if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(componentCategoryId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = componentCategoryId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            _parentCounterComponentId = null;
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Entries are sorted by Index, highest first, before they are wrapped in view
                // models.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>((componentHierarchy.OrderByDescending(sya => sya.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext))));
                if (componentHierarchy.Any(x => !string.IsNullOrWhiteSpace(x.PtrId)))
                {
                    _parentCounterComponentId = componentHierarchy.OrderByDescending(x => x.Index).Where(x => !string.IsNullOrWhiteSpace(x.PtrId)).FirstOrDefault().PtrId;
                }
            }
            else
            {
                ComponentHierarchy = null;
            }
            string systemAreaPathAppending = "";
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                int hirerachialCount = _componentHierarchy.Count();
                // Example: entries with Index 2, 1 and 0 named A, B and C give 'A > B > C'. This
                // text feeds the print report's SystemArea parameter.
                systemAreaPathAppending = string.Join(" > ", _componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
            }
            SystemAreaPath = systemAreaPathAppending;
        }
        /// <summary>
        /// Uses the first hierarchy entry that has a top system area: the component is HDM when
        /// that area is Safety Equipment. If no entry has one, IsHDMComponent keeps its previous
        /// value, and the result is copied onto the model either way.
        /// </summary>
        private void CheckIsHDMComponent()
        {
            if (_componentHierarchy != null && _componentHierarchy.Any(sya => !string.IsNullOrWhiteSpace(sya.TopSystemAreaId)))
            {
                IsHDMComponent = _componentHierarchy.FirstOrDefault(sya => !string.IsNullOrWhiteSpace(sya.TopSystemAreaId)).TopSystemAreaId == HDMSystemArea.SafetyEquipment.GetKeyValue();
            }
            if (_componentDetails != null)
            {
                _componentDetails.IsHDMComponent = _isHDMComponent;
            }
        }
        /// <summary>
        /// Loads the stored component for editing and wraps it in a new model. HasGeneralTabRights
        /// is true for a new component or when a PlannedMaintenance security key allows. If nothing
        /// comes back, a blank model is used so the rest of the refresh still has ComponentDetails.
        /// </summary>
        private async Task GetComponentDetails(string componentId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Replaces the current token, which is why RefreshAsync creates another one before its
            // parallel batch.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            ComponentMain componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForEdit(componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentMainViewModel(componentDetail, NavigationContext)
                {
                    IsInViewMode = IsInViewMode,
                    HasGeneralTabRights = string.IsNullOrWhiteSpace(componentId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission,
                    OnEquipmentUsesLubeOilChangedAction = SetParametersTabVisibility
                };
                // The stored system area and parent take the place of the navigation values for
                // the later lookups and tabs.
                _systemAreaId = ComponentDetails.PgrId;
                _parentComponentId = ComponentDetails.PtrParentId;
            }
            else
            {
                ComponentDetails = new ComponentMainViewModel(NavigationContext)
                {
                    IsInViewMode = IsInViewMode,
                    HasGeneralTabRights = string.IsNullOrWhiteSpace(componentId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission
                };
            }
            ComponentDetails.SetClassSocietyEnability();
        }
        /// <summary>
        /// Request mode takes priority over the pending-dialog message; a normal save keeps the
        /// model's own message.
        /// </summary>
        private void SetSaveMessage()
        {
            if (ComponentDetails != null)
            {
                if (_isRequestMode)
                {
                    ComponentDetails.SaveMessage = "New component request sent successfully.";
                }
                else if (_isFromPendingDialog)
                {
                    ComponentDetails.SaveMessage = "Component approved successfully.";
                }
            }
        }
        /// <summary>
        /// Runs when the model reports a save. On success it sends the new component id to the
        /// opening screen's token and asks listeners to refresh the missing-detail and pending
        /// counts. It then uploads images and attachments, which need the id the save produced.
        /// </summary>
        private void ComponentDetails_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send(ComponentDetails.PtrId, _parentNavigationId);
                Messenger.Default.Send<bool>(true, "RefreshMissingDetailsToken");
                Messenger.Default.Send<bool>(true, "RefreshPendingCount");
                Messenger.Default.Send<bool>(true, _parentNavigationId);
                Task saveAttachments = SaveAttachments();
            }
        }
        /// <summary>
        /// Messenger handler for a new system-area selection sent to this screen's ID. It moves the
        /// component to that area and parent, and reloads the hierarchy path, the dual-fuel flag
        /// and the top-level id in the background; the tabs are not rebuilt.
        /// </summary>
        private void SetSystemAreaPath(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
            _systemAreaId = selectedSystemArea.CategoryId;
            _parentComponentId = selectedSystemArea.ParentComponentId;
            var cancelToken = GetCurrentCancellationToken();
            Task getComponentParameters = Task.WhenAll(
                GetComponentHierarchyPath(cancelToken),
                GetSystemAreaAttributeDetailsAsync(cancelToken),
            GetTopParentComponentIdAsync(cancelToken));
        }
        #region Save Methods
        /// <summary>
        /// An office save only requires that something has changed.
        /// </summary>
        private bool CanSaveOnOffice()
        {
            return CheckCanSave();
        }
        /// <summary>
        /// True when anything on the screen is modified: a dirty tab, a dirty maintenance job (its
        /// values, its attachments or a new image), the component model, the navigation context, or
        /// any attachment in the attachments tab. Example: changing only a maintenance job's image
        /// leaves every tab clean but still enables save through the nested check.
        /// </summary>
        private bool CheckCanSave()
        {
            bool isMaintenancesDirty = false;

            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel item in Items)
                {
                    if (item.IsDirty)
                    {
                        isMaintenancesDirty = true;
                        break;
                    }
                    else if (item.GetType() == typeof(MaintenanceTabViewModel))
                    {
                        foreach (var mappedJobs in ((MaintenanceTabViewModel)item).Items)
                        {
                            if (mappedJobs.GetType() == typeof(MaintainanceSubTabViewModel))
                            {
                                MaintainanceSubTabViewModel component = mappedJobs as MaintainanceSubTabViewModel;
                                if (component != null && component.ComponentMaintenanceDetails != null && component.ComponentMaintenanceDetails.Any(x => x.IsDirty || (x.Attachments != null && x.Attachments.Any(y => y.IsDirty)) || (!string.IsNullOrWhiteSpace(x.ImagePath) && x.IsImageChanged)))
                                {
                                    isMaintenancesDirty = true;
                                    break;
                                }
                            }
                        }
                        if (isMaintenancesDirty)
                        {
                            break;
                        }
                    }
                }
            }
            bool canSave = (ComponentDetails != null && ComponentDetails.IsDirty || NavigationContext != null && NavigationContext.IsDirty) || isMaintenancesDirty
                || (_attachmentAndLinksTab != null && _attachmentAndLinksTab.AttachmentAndLinksCollection != null && _attachmentAndLinksTab.AttachmentAndLinksCollection.Any(x => x.IsDirty));
            return canSave;
        }
        /// <summary>
        /// The same test as CheckCanSave, except that the attachments clause also needs the general
        /// tab to exist. Cancel is offered only when there is something to discard.
        /// </summary>
        private bool CanCancel()
        {
            bool isMaintenancesDirty = false;
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel item in Items)
                {
                    if (item.IsDirty)
                    {
                        isMaintenancesDirty = true;
                        break;
                    }
                    else if (item.GetType() == typeof(MaintenanceTabViewModel))
                    {
                        foreach (var mappedJobs in ((MaintenanceTabViewModel)item).Items)
                        {
                            if (mappedJobs.GetType() == typeof(MaintainanceSubTabViewModel))
                            {
                                MaintainanceSubTabViewModel component = mappedJobs as MaintainanceSubTabViewModel;
                                if (component != null && component.ComponentMaintenanceDetails != null && component.ComponentMaintenanceDetails.Any(x => x.IsDirty || (x.Attachments != null && x.Attachments.Any(y => y.IsDirty)) || (!string.IsNullOrWhiteSpace(x.ImagePath) && x.IsImageChanged)))
                                {
                                    isMaintenancesDirty = true;
                                    break;
                                }
                            }
                        }
                        if (isMaintenancesDirty)
                        {
                            break;
                        }
                    }
                }
            }
            bool canSave = (ComponentDetails != null && ComponentDetails.IsDirty ||
                NavigationContext != null && NavigationContext.IsDirty) || isMaintenancesDirty
                || (GeneralTab != null && _attachmentAndLinksTab != null && _attachmentAndLinksTab.AttachmentAndLinksCollection != null && _attachmentAndLinksTab.AttachmentAndLinksCollection.Any(x => x.IsDirty));
            return canSave;
        }
        /// <summary>
        /// Needs built tabs and a passing validation. Tab values are then pushed into the model,
        /// and the duplicate alternative-number check decides whether and how to save.
        /// </summary>
        private void SaveOnOffice()
        {
            if (Items != null && Items.Any())
            {
                if (Validate())
                {
                    SetSaveDetails();
                    Task task = CheckComponentExistsByAlternativeNumber(true);
                }
            }
        }
        /// <summary>
        /// Asks each tab to copy its values into the shared model. Matching uses the exact runtime
        /// type, so a subclass of one of these tabs would not match.
        /// </summary>
        private void SetSaveDetails()
        {
            foreach (TabItemViewModel item in Items)
            {
                if (item.GetType() == typeof(GeneralTabViewModel))
                {
                    (item as GeneralTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(ParameterDetailsTabViewModel))
                {
                    (item as ParameterDetailsTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(CounterTabViewModel))
                {
                    (item as CounterTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(PurchasingDetailsTabViewModel))
                {
                    (item as PurchasingDetailsTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(SparesTabViewModel))
                {
                    (item as SparesTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(MaintenanceTabViewModel))
                {
                    (item as MaintenanceTabViewModel).SetSave();
                }
                if (item.GetType() == typeof(HDMComponentsParameterTabViewModel))
                {
                    (item as HDMComponentsParameterTabViewModel).SetSave();
                }
            }
        }
        /// <summary>
        /// Request mode goes through a confirmation dialog first; otherwise the component is saved
        /// directly.
        /// </summary>
        private void SaveComponentFromVessel()
        {
            if (_isRequestMode)
            {
                RequestComponent();
            }
            else
            {
                Task saveComponent = SaveOnVesselAsync();
            }
        }
        /// <summary>
        /// Saving as the vessel needs the vessel view as well as changes.
        /// </summary>
        private bool CanSaveOnVessel()
        {
            return IsVesselView && CheckCanSave();
        }
        private void SaveOnVessel()
        {
            if (Items != null && Items.Any())
            {
                if (Validate())
                {
                    SetSaveDetails();
                    Task task = CheckComponentExistsByAlternativeNumber(false);
                }
            }
        }
        private bool CanReject()
        {
            return true;
        }       
        /// <summary>
        /// Opens the reject dialog with this screen's ID; the comment entered there comes back
        /// through the messenger to Reject.
        /// </summary>
        private void NavigateReject()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRejectComponentDialog(NavigationContext, ID);
        }
        private void Reject(string comment)
        {
            Task rejectTask = RejectAsync(comment);
        }
        /// <summary>
        /// Sets the stored request to Rejected with the comment. It needs a saved component id.
        /// Without one, or on failure or cancellation, the user sees the failure warning and the
        /// screen stays open. On success the pending count refreshes, dirty state is cleared and
        /// the screen closes.
        /// </summary>
        private async Task RejectAsync(string comment)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                if (ComponentDetails != null && !string.IsNullOrWhiteSpace(_componentDetails.PtrId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.UpdateAddEditComponentRequest(new ApproveComponentRequest { ComponentId = _componentDetails.PtrId, RequestStatus = PMSRequestStatus.Rejected.GetKeyValue(), Comment = comment }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Component rejected successfully.");
                Messenger.Default.Send(true, "RefreshPendingCount");
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Component rejection failed.");
            }
        }
        private bool CanApprove()
        {
            return true;
        }
        /// <summary>
        /// Validation runs only when the model has an entity. The entity is marked not deleted and
        /// Approved before saving, which reverses the Deleted and Pending values a vessel request
        /// is saved with.
        /// </summary>
        private void Approve()
        {
            _isApproved = true;
            if (ComponentDetails != null && ComponentDetails.Entity != null && Validate())
            {
                ComponentDetails.Entity.Deleted = false;
                ComponentDetails.Entity.RequestStatus = PMSRequestStatus.Approved.GetKeyValue();
                var task = ApproveAsync();
            }
        }
        private bool CanCancelRequest()
        {
            return true;
        }
        /// <summary>
        /// Leaves the request unchanged and closes. Dirty flags are cleared first so the close does
        /// not see unsaved changes.
        /// </summary>
        private void CancelRequest()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// New components from the vessel go to the office as requests, so the user must confirm
        /// before SaveOnVesselAsync runs.
        /// </summary>
        private void RequestComponent()
        {
            VMService.DialogService.Confirm("PLEASE NOTE: Component cannot be utilized until this request is approved by the office.\n\nPlease confirm that you want to send this request for approval.",
                OnRequestDialogClosed);
        }
        private void OnRequestDialogClosed(bool? isClosed)
        {
            // Only an explicit yes sends the request; null from a closed dialog does not.
            if (isClosed == true)
            {
                Task task = SaveOnVesselAsync();
            }

        }
        /// <summary>
        /// Stamps the vessel id and saves. A retrieved component is undeleted. A new one (no PtrId)
        /// is stored with Deleted set and Pending status, so it stays out of use until Approve
        /// changes both. An existing component keeps its flags. Cancellation is ignored, and the
        /// screen closes either way.
        /// </summary>
        private async Task SaveOnVesselAsync()
        {
            AddIsBusy();

            ComponentDetails.VesId = _vesselId;
            if (_retriveComponent)
            {
                ComponentDetails.Deleted = false;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(ComponentDetails.PtrId))
                {
                    ComponentDetails.Deleted = true;
                    ComponentDetails.RequestStatus = PMSRequestStatus.Pending.GetKeyValue();
                }
            }
            TrimDetails();
            try
            {
                await ComponentDetails.Save();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Office save: no pending status is set, so a new component is stored directly; only a
        /// retrieved one is undeleted.
        /// </summary>
        private async Task SaveOnOfficeAsync()
        {
            AddIsBusy();

            ComponentDetails.VesId = _vesselId;
            if (_retriveComponent)
            {
                ComponentDetails.Deleted = false;
            }
            TrimDetails();
            try
            {
                await ComponentDetails.Save();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Approval save: Approve has already set the deleted flag and the request status on the
        /// entity.
        /// </summary>
        private async Task ApproveAsync()
        {
            AddIsBusy();

            ComponentDetails.VesId = _vesselId;
            TrimDetails();
            try
            {
                await ComponentDetails.Save();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Trims leading and trailing whitespace from the text fields users type; null or
        /// whitespace-only values are left as they are. Mass is rounded to two decimals, so 12.3456
        /// becomes 12.35.
        /// </summary>
        private void TrimDetails()
        {
            if (!string.IsNullOrWhiteSpace(ComponentDetails.ComponentName))
            {
                ComponentDetails.ComponentName = ComponentDetails.ComponentName.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.Position))
            {
                ComponentDetails.Position = ComponentDetails.Position.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.SerialNumber))
            {
                ComponentDetails.SerialNumber = ComponentDetails.SerialNumber.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.AlternateName))
            {
                ComponentDetails.AlternateName = ComponentDetails.AlternateName.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.AlternativeNumber))
            {
                ComponentDetails.AlternativeNumber = ComponentDetails.AlternativeNumber.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.ClassCode))
            {
                ComponentDetails.ClassCode = ComponentDetails.ClassCode.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.ClassSerialNumber))
            {
                ComponentDetails.ClassSerialNumber = ComponentDetails.ClassSerialNumber.Trim();
            }
            if (!string.IsNullOrWhiteSpace(ComponentDetails.ClassName))
            {
                ComponentDetails.ClassName = ComponentDetails.ClassName.Trim();
            }
            if (ComponentDetails.Mass.HasValue)
            {
                ComponentDetails.Mass = Math.Round(ComponentDetails.Mass.Value, 2);
            }
        }
        /// <summary>
        /// Discards edits by clearing the tab dirty flags and reloading from the same navigation
        /// input. The copy request is removed first so the reload shows the plain add or edit
        /// screen instead of copying again.
        /// </summary>
        private void Cancel()
        {
            AddIsBusy();
            if (Items != null)
            {
                ClearIsDirtyFromAllTabs();
            }
            RemoveIsBusy();
            // The dictionary input is checked first; the typed parameter is used only when no
            // dictionary was given.
            if (_parameters != null)
            {
                if (_parameters.ContainsKey("CopyComponent"))
                {
                    _parameters["CopyComponent"] = null;
                }
                Task refreshTask = RefreshAsync(_parameters);
            }
            else if (_pmsParameters != null)
            {
                if (_pmsParameters.ComponentRequest != null)
                {
                    _pmsParameters.ComponentRequest = null;
                }
                Task refreshTask = RefreshAsync(_pmsParameters);
            }
        }
        #endregion
        /// <summary>
        /// When counter capture is switched off on a stored component, the user chooses between
        /// resetting its counter types and keeping capture on.
        /// </summary>
        private void OnIsCaptureCounterReadingsChange()
        {
            CounterDetailsTab.IsVisible = ComponentDetails != null && ComponentDetails.IsCaptureCounterReadings;
            if (CounterDetailsTab.IsVisible == false && ComponentDetails != null && !string.IsNullOrWhiteSpace(ComponentDetails.PtrId))
            {
                VMService.DialogService.Confirm("Do you want to reset counter readings?", ResetCounterReadings);
            }
        }
        /// <summary>
        /// Yes clears all three counter types; no, or closing the dialog, turns capture back on.
        /// </summary>
        private void ResetCounterReadings(bool? confirmReset)
        {
            if (confirmReset != null && confirmReset.Value)
            {
                ComponentDetails.IsRevolutionCounter = false;
                ComponentDetails.IsEventCounter = false;
                ComponentDetails.IsRunningHoursCounter = false;
            }
            else if (confirmReset == null || !confirmReset.Value)
            {
                ComponentDetails.IsCaptureCounterReadings = true;
            }
        }
        /// <summary>
        /// The navigation context is cleared only when tabs exist.
        /// </summary>
        public void ClearIsDirtyFromAllTabs()
        {
            if (Items != null)
            {
                foreach (TabItemViewModel item in Items)
                {
                    item.ClearIsDirty();
                }
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
            }
        }
        /// <summary>
        /// The header view model is kept across refreshes, and only its vessel id changes. It
        /// supplies the built date, the dual-mode flag and the vessel type used in RefreshAsync and
        /// InitialiseTabs.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// Runs after a successful save. Tabs are handled one at a time, and each upload uses the
        /// component id the save produced: the general tab's images, the attachments tab's files
        /// and the maintenance tab's job files. It then clears dirty state and closes the screen.
        /// </summary>
        private async Task SaveAttachments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = GetCurrentCancellationToken();
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel item in Items)
                {
                    if (item.GetType() == typeof(GeneralTabViewModel))
                    {
                        await SaveComponentImage(item, ComponentDetails.PtrId, cancellationToken);
                    }
                    else if (item.GetType() == typeof(AttachmentsAndLinksTabViewModel))
                    {
                        await SaveComponentAttachments(item, ComponentDetails.PtrId, cancellationToken);
                    }
                    else if (item.GetType() == typeof(MaintenanceTabViewModel))
                    {
                        await SaveCBMAttachments(item);
                    }
                }
            }
            RemoveIsBusy();
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Uploads the general tab's images only when there are some and both the vessel and
        /// component ids are known.
        /// </summary>
        private async Task SaveComponentImage(TabItemViewModel item, string componentId, CancellationToken cancellationToken)
        {
            GeneralTabViewModel items = item as GeneralTabViewModel;
            if (items != null && items.ImageCollection != null && items.ImageCollection.Any() && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(componentId))
            {
                AddIsBusy();
                try
                {
                    await items.ImageCollection.UploadAttachments(_vesselId, componentId, DocumentCategory.PMS_PMSCOMP_ImageFile, null);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Uploads the attachments tab's files under the same conditions as the images.
        /// </summary>
        private async Task SaveComponentAttachments(TabItemViewModel item, string componentId, CancellationToken cancellationToken)
        {
            AttachmentsAndLinksTabViewModel items = item as AttachmentsAndLinksTabViewModel;
            if (items != null && items.AttachmentAndLinksCollection != null && items.AttachmentAndLinksCollection.Any() && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(componentId))
            {
                AddIsBusy();
                try
                {
                    await items.AttachmentAndLinksCollection.UploadAttachments(_vesselId, componentId, DocumentCategory.PMS_PMSCOMP_ImageFile, null);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Uploads files for condition-based maintenance jobs that changed. Each changed job row is
        /// matched by PjbId to a schedule task in the saved entity to get its PstId, the id the
        /// files are stored under; rows without a match are skipped. Thermographic jobs upload
        /// their dirty attachments. Vibration jobs upload their dirty attachments and, when a new
        /// image was picked, the image itself.
        /// </summary>
        private async Task SaveCBMAttachments(TabItemViewModel item)
        {
            MaintenanceTabViewModel items = item as MaintenanceTabViewModel;
            if (items != null)
            {
                // There is nothing to attach to when the saved entity has no schedule tasks.
                if (this.ComponentDetails != null && ComponentDetails.Entity != null && ComponentDetails.Entity.ScheduleTask != null && ComponentDetails.Entity.ScheduleTask.Any())
                {
                    AddIsBusy();
                    try
                    {
                        foreach (var mappedJobs in items.Items)
                        {
                            if (mappedJobs.GetType() == typeof(MaintainanceSubTabViewModel))
                            {
                                MaintainanceSubTabViewModel componentsMappedTab = mappedJobs as MaintainanceSubTabViewModel;
                                if (componentsMappedTab != null && componentsMappedTab.ComponentMaintenanceDetails != null && componentsMappedTab.ComponentMaintenanceDetails.Any())
                                {
                                    // Loop the modified components
                                    foreach (ComponentScheduleTaskViewModel component in componentsMappedTab.ComponentMaintenanceDetails.Where(x => x.IsDirty || (x.Attachments != null && x.Attachments.Any(y => y.IsDirty)) || (!string.IsNullOrWhiteSpace(x.ImagePath) && x.IsImageChanged)))
                                    {
                                        string pstId = null;
                                        if (ComponentDetails != null && ComponentDetails.Entity != null && ComponentDetails.Entity.ScheduleTask != null && ComponentDetails.Entity.ScheduleTask.Any())
                                        {
                                            ComponentScheduleTask selectedJob = ComponentDetails.Entity.ScheduleTask.FirstOrDefault(x => component.PjbId == x.PjbId);
                                            if (selectedJob != null)
                                            {
                                                pstId = selectedJob.PstId;
                                            }
                                        }
                                        if (!string.IsNullOrWhiteSpace(pstId))
                                        {
                                            if (component.SelectedJobType is ThermographicDetailsViewModel)
                                            {
                                                // Upload thermographic images
                                                var thermographicImages = component.SelectedJobType as ThermographicDetailsViewModel;
                                                if (thermographicImages != null && thermographicImages.SelectedJob != null && thermographicImages.SelectedJob.Attachments != null
                                                    && thermographicImages.SelectedJob.Attachments.Any(x => x.IsDirty))
                                                {
                                                    // Dirty attachments are stamped with the schedule
                                                    // task id and the vessel id before upload.
                                                    thermographicImages.SelectedJob.Attachments.Where(x => x.IsDirty).ToList().ForEach(x =>
                                                    {
                                                        x.SourceId = pstId;
                                                        x.VesId = _vesselId;
                                                    });
                                                    await thermographicImages.SelectedJob.Attachments.UploadAttachments(_vesselId, pstId, DocumentCategory.PMS_PMSJBSCH_Thermographic, null);
                                                }
                                            }
                                            else if (component.SelectedJobType is VibrationDetailsViewModel)
                                            {
                                                // Upload vibration images
                                                var vibrationJob = component.SelectedJobType as VibrationDetailsViewModel;
                                                if (vibrationJob != null)
                                                {
                                                    if (vibrationJob.SelectedJob != null && vibrationJob.SelectedJob.Attachments != null
                                                        && vibrationJob.SelectedJob.Attachments.Any(x => x.IsDirty))
                                                    {
                                                        vibrationJob.SelectedJob.Attachments.Where(x => x.IsDirty).ToList().ForEach(x =>
                                                        {
                                                            x.SourceId = pstId;
                                                            x.VesId = _vesselId;
                                                        });
                                                        await vibrationJob.SelectedJob.Attachments.UploadAttachments(_vesselId, pstId, DocumentCategory.PMS_PMSCOMP_VIBRATIONJOBIMAGE,
                                                    null);
                                                    }

                                                    // A changed image is uploaded as a new document
                                                    // marked for sync. Any previous image is added to
                                                    // the same collection flagged as deleted.
                                                    if (!string.IsNullOrWhiteSpace(component.ImagePath) && component.IsImageChanged)
                                                    {
                                                        AttachmentParameters attachmentParameters = new AttachmentParameters()
                                                        {
                                                            DocumentSubModule = SubModule.PlannedMaintenance,
                                                            Category = DocumentCategory.PMS_PMSJBSCH_Thermographic,
                                                            EtxId = "GLAS00000085",
                                                            DctId = DocumentCategoryType.File.GetKeyValue(),
                                                            VesselId = _vesselId,
                                                            SourceId = pstId
                                                        };
                                                        DocumentDetailCollectionViewModel documents = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters)
                                                        {
                                                            new DocumentDetailViewModel(NavigationContext, attachmentParameters, component.ImagePath, ID)
                                                            {
                                                                RequiredToSync = true
                                                            }
                                                        };
                                                        if (component.PreviousComponentImage != null)
                                                        {
                                                            component.PreviousComponentImage.IsDeleted = true;
                                                            documents.Add(new DocumentDetailViewModel(component.PreviousComponentImage, NavigationContext));
                                                        }
                                                        if (documents != null && documents.Any())
                                                        {
                                                            await documents.GetModuleDetailForAttachment();
                                                            await documents.UploadAttachments(null, pstId, DocumentCategory.PMS_PMSJBSCH_Thermographic, null);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // An exception anywhere in the loop ends the remaining uploads without a
                        // message; busy state is still released here.
                        RemoveIsBusy();
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new model from a copy of the requested source component. The copy starts
        /// active, with last counter readings hidden and IsCopyComponent set. Without a source id,
        /// or if the call returns nothing, a blank model is used with the same settings.
        /// </summary>
        private async Task CopyComponentDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken canceltoken = CreateCurrentCancelationToken();
            ComponentMain componentDetail = null;
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.ComponentId))
                {
                    componentDetail = await VMService.DataService.VesselPMSService.CopyComponentDetails(_request, canceltoken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            ComponentDetails = new ComponentMainViewModel(NavigationContext, false);
            if (componentDetail != null)
            {
                ComponentDetails.Entity = componentDetail;
                // Capture is on when the source has any of the three counters. Example: a source
                // with only a running-hours counter turns capture on, which later shows the
                // counter tab.
                ComponentDetails.IsCaptureCounterReadings = Convert.ToBoolean(componentDetail.IsRunningHoursCounter) || Convert.ToBoolean(componentDetail.IsRevolutionCounter) || Convert.ToBoolean(componentDetail.IsEventCounter);
            }
            ComponentDetails.IsActive = true;
            ComponentDetails.IsInViewMode = IsInViewMode;
            // Rights follow the same rule as GetComponentDetails: no PtrId, or the security key.
            ComponentDetails.HasGeneralTabRights = (ComponentDetails != null && string.IsNullOrWhiteSpace(ComponentDetails.PtrId)) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission;
            ComponentDetails.IsRunningHoursLastCounterReadingVisible = false;
            ComponentDetails.IsRevolutionLastCounterReadingVisible = false;
            ComponentDetails.IsEventsCounterReadingVisible = false;
            ComponentDetails.IsCopyComponent = true;
            ComponentDetails.SetClassSocietyEnability();
            ComponentDetails.SetStartMarkDirty();
            ComponentDetails.UpdateWarrantyDetailsEnability();
        }
        /// <summary>
        /// Reads the vessel's component hierarchy template id. An empty result clears it; a result
        /// without that attribute detail keeps the earlier value.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.ComponentHierarcyTemplateId };
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = vesselSpecificAttributeTypes }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ComponentHierarcyTemplateId.GetKeyValue());
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
            {
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Reads whether dual fuel types apply to the system area. Without a system area or a
        /// result, the navigation value stays.
        /// </summary>
        private async Task GetSystemAreaAttributeDetailsAsync(CancellationToken cancelToken)
        {
            SystemAreaAttributeDetails systemAreaAttribute = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    systemAreaAttribute = await VMService.DataService.VesselPMSService.GetSystemAreaAttributeDetails(_systemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            if (systemAreaAttribute != null)
            {
                _isDuelFuelTypeApplicableForSystemArea = systemAreaAttribute.IsDualFuelTypesApplicable;
            }
        }
        /// <summary>
        /// Picks the same id as GetComponentHierarchyPath (the component's own id, else its
        /// parent's) to find the top-level component. When neither exists, the previous value
        /// stays.
        /// </summary>
        private async Task GetTopParentComponentIdAsync(CancellationToken cancelToken)
        {
            string componentId = null;
            if (string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_parentComponentId))
            {
                componentId = _parentComponentId;
            }
            else if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            try
            {
                if (!string.IsNullOrWhiteSpace(componentId))
                {
                    _topLevelComponentId = await VMService.DataService.VesselServiceCoreAPI.GetTopParentComponent(new GetTopParentComponentRequest { VesselId = _vesselId, ComponentId = componentId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
        }
        /// <summary>
        /// Visible when the list has any entry or the equipment uses lube oil. The model also calls
        /// this when that lube-oil flag changes.
        /// </summary>
        private void SetParametersTabVisibility()
        {
            if (ParameterDetailsTab != null)
            {
                ParameterDetailsTab.IsVisible = !(ParameterDetailsTab.ComponentParamterList == null || !ParameterDetailsTab.ComponentParamterList.Any()) || ComponentDetails.EquipmentUsesLubeOil;
            }
        }
        /// <summary>
        /// General-tab callback that brings the attachments tab to the front.
        /// </summary>
        private void NavigateToAttachmentAndLinksTab()
        {
            if (_attachmentAndLinksTab != null)
            {
                _attachmentAndLinksTab.IsSelected = true;
            }
        }
        /// <summary>
        /// General-tab callback that selects the maintenance tab; it does nothing when that tab was
        /// not built.
        /// </summary>
        private void NavigateToInspectionFindingsSection()
        {
            if (_maintenanceTab != null)
            {
                _maintenanceTab.IsSelected = true;
            }
        }


        /// <summary>
        /// Before saving, checks whether the alternative number chosen for copying into the
        /// component code is already used by another component on the vessel. The check runs only
        /// when the general tab's copy option is on and a non-deleted number of the chosen type
        /// exists; otherwise the save goes straight ahead. A match asks the user to proceed or go
        /// back.
        /// </summary>
        private async Task CheckComponentExistsByAlternativeNumber(bool isSaveFromOffice)
        {
            AddIsBusy();
            // A default token, so the screen's token cannot cancel this check.
            CancellationToken cancellationToken = new CancellationToken();
            bool componentExists = false;
            string alternativeNumberToCheck = null;
            string alternativeNumberType = null;
            GeneralTabViewModel generalTab = null;
            foreach (TabItemViewModel item in Items)
            {
                if (item.GetType() == typeof(GeneralTabViewModel))
                {
                    generalTab = item as GeneralTabViewModel;
                    if (generalTab != null && generalTab.CopyAlternativeNumberToComponentCode && !string.IsNullOrWhiteSpace(generalTab.AlternativeNumberTypeIdToCopy)
                        && generalTab.AlternativeNumbersList != null && generalTab.AlternativeNumbersList.Any(x => !x.Deleted && x.AlternateNumberId == generalTab.AlternativeNumberTypeIdToCopy))
                    {
                        alternativeNumberType = generalTab.AlternativeNumberTypeToCopy;
                        ComponentAlternateNumberDetailViewModel alternativeNumber = generalTab.AlternativeNumbersList.FirstOrDefault(x => !x.Deleted && x.AlternateNumberId == generalTab.AlternativeNumberTypeIdToCopy);
                        if (alternativeNumber != null)
                        {
                            alternativeNumberToCheck = alternativeNumber.AlternateNumber;
                        }
                    }
                }
            }
            ComponentCheckRequest request = new ComponentCheckRequest
            {
                AlternativeNumberTypeId = generalTab.AlternativeNumberTypeIdToCopy,
                AlternativeNumber = alternativeNumberToCheck,
                VesselId = _vesselId,
                ComponentId = _componentId
            };
            try
            {
                // No server call without a vessel id and a number to check; componentExists then
                // stays false.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.AlternativeNumber))
                {
                    componentExists = await VMService.DataService.VesselPMSService.CheckComponentExistsByAlternativeNumber(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // isSaveFromOffice chooses the office save or the vessel route, and the vessel route
            // may itself ask for request confirmation.
            if (componentExists)
            {
                string confirmationMessage = string.Format("The added {0} alternative number is already available in other component(s).\r\nClick 'Proceed to Save' or 'Cancel' to edit the record.", alternativeNumberType);

                VMService.DialogService.Confirm(new DialogParameters
                {
                    Content = string.Format(confirmationMessage),
                    CancelButtonContent = "Cancel",
                    OkButtonContent = "Proceed to Save",
                    Closed = (bool? save) =>
                    {
                        if (save == true)
                        {
                            if (isSaveFromOffice)
                            {
                                var task = SaveOnOfficeAsync();
                            }
                            else
                            {
                                SaveComponentFromVessel();
                            }
                        }
                    }
                });
            }
            else
            {
                if (isSaveFromOffice)
                {
                    Task task = SaveOnOfficeAsync();
                }
                else
                {
                    SaveComponentFromVessel();
                }
            }
        }

        /// <summary>
        /// Decides whether Edit Component Code is offered: the vessel attribute must be true and
        /// the user must hold a PlannedMaintenance security key. The attribute's bit value is used
        /// when present; otherwise its global value is parsed as text. For example, 'True' gives
        /// true, while text that does not parse leaves false. The field is written directly, so the
        /// change is raised by hand at the end.
        /// </summary>
        private async Task CheckIfComponentCodeEditable(CancellationToken token)
        {
            _componentCodeEditable = false;
            List<VesselAttributeSpecificValue> attributes = null;
            VesselAttributeSpecificValueReq vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string> { VesSpecificAttributeType.ComponentCodeEditable.GetKeyValue<VesSpecificAttributeType>() }
            };
            try
            {
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            { }
            if (attributes != null)
            {
                var componentCodeEditable = attributes.FirstOrDefault(x => x.VlkId == VesSpecificAttributeType.ComponentCodeEditable.GetKeyValue<VesSpecificAttributeType>());
                if (componentCodeEditable != null)
                {
                    if (componentCodeEditable.BitValue.HasValue)
                    {
                        _componentCodeEditable = componentCodeEditable.BitValue.Value;
                    }
                    else
                    {
                        // bool.TryParse sets the out value to false when parsing fails.
                        bool.TryParse(componentCodeEditable.GlobalValue, out _componentCodeEditable);
                    }
                }
            }
            _componentCodeEditable = _componentCodeEditable && (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C6F04B39-174B-4024-A852-FD0187B500C8").Permission);
            RaisePropertyChanged(() => ComponentCodeEditable);
        }
        #endregion

        #region Cleanup Methods
        /// <summary>
        /// Unhooks the completion handler before dropping the indicator; a second call does
        /// nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        /// <summary>
        /// Unregisters the messenger handlers so that messages sent later to these tokens no longer
        /// reach this instance. It also detaches the model events, cleans up the tabs and child
        /// view models, and drops the commands and references. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<ComponentParameter>>(this, Constant.ComponentParameterRefreshToken, SetComponentParameterList);
            Messenger.Default.Unregister<ComponentCategoryTreeResponseViewModel>(this, ID, SetSystemAreaPath);
            Messenger.Default.Unregister<string>(this, Constant.SetTopLevelComponetIdToken, (SetTopLevelComponentId));
            Messenger.Default.Unregister<string>(this, ID, Reject);
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (ComponentDetails != null)
            {
                // Detached before the model's own cleanup so that no handler here runs against a
                // model being torn down.
                ComponentDetails.OnIsCaptureCounterReadingsChange -= OnIsCaptureCounterReadingsChange;
                ComponentDetails.PropertyChanged -= ComponentDetails_PropertyChanged;
                ComponentDetails.SaveExecuted -= ComponentDetails_SaveExecuted;
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (ParameterDetailsTab != null)
            {
                ParameterDetailsTab.Cleanup();
                ParameterDetailsTab = null;
            }
            if (GeneralTab != null)
            {
                GeneralTab.Cleanup();
                GeneralTab = null;
            }
            if (_attachmentAndLinksTab != null)
            {
                _attachmentAndLinksTab.Cleanup();
                _attachmentAndLinksTab = null;
            }
            if (CounterDetailsTab != null)
            {
                CounterDetailsTab.Cleanup();
                CounterDetailsTab = null;
            }
            if (_componentParamterList != null)
            {
                _componentParamterList.Clear();
                _componentParamterList = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            if (_parameters != null)
            {
                _parameters.Clear();
                _parameters = null;
            }
            if (_saveOnOfficeCommand != null)
            {
                _saveOnOfficeCommand = null;
            }
            if (_saveOnVesselCommand != null)
            {
                _saveOnVesselCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            if (HeaderDetails != null)
            {
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }
            if (_request != null)
            {
                _request = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_purchasingTab != null)
            {
                _purchasingTab.Cleanup();
                _purchasingTab = null;
            }
            if (_parentComponentDetail != null)
            {
                _parentComponentDetail = null;
            }
            if (_pmsParameters != null)
            {
                _pmsParameters = null;
            }
            if (_hdmParametersTab != null)
            {
                _hdmParametersTab.Cleanup();
                _hdmParametersTab = null;
            }
            if (_componentHierarchyTab != null)
            {
                _componentHierarchyTab.Cleanup();
                _componentHierarchyTab = null;
            }
            _toggleEditCommand = null;
            _printCommand = null;
            _copySparesCommand = null;
            _approveCommand = null;
            _rejectCommand = null;
            _cancelRequestCommand = null;
            _enableApproveModeCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
