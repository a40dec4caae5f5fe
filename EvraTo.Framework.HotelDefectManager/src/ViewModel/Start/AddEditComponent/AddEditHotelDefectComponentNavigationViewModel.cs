/*
 * Runs one navigation page that adds, views, edits or copies a vessel component and shows its data
 * on tabs. RefreshAsync reads the navigation dictionary, loads the breadcrumb and vessel header
 * together, then builds ComponentDetails from a copy request, an empty record with the parent's
 * defaults, or the stored record. It then wires events on ComponentDetails and creates the tabs,
 * all of which share that same ComponentDetails instance. Save validates every tab and the
 * details, tells each tab to save, then saves the details. When that save reports success, the
 * component id is broadcast on the parent's messenger token, attachments are uploaded and the page
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.HotelDefectManager;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// Page view model that owns the component details, the tab collection and the edit-mode
    /// toggle. Its state is rebuilt on each RefreshAsync and released in Cleanup.
    /// </summary>
    public class AddEditHotelDefectComponentNavigationViewModel : BaseNavigationViewModel
    {
        #region Sub Properties
        /// <summary>
        /// Read from the navigation parameters; this flag and the next are only forwarded to the
        /// general tab's constructor.
        /// </summary>
        private bool _isFromComponentsView;
        private bool _isChildSystemArea;
        /// <summary>
        /// A non-null request sends RefreshAsync down the copy path, and its CopySpares and
        /// CopyMaintenance flags decide how the spares and maintenance tabs are built.
        /// </summary>
        private CopyComponentRequest _request;

        /// <summary>
        /// Kept only so Cleanup can clear the dictionary it received.
        /// </summary>
        private Dictionary<string, object> _parameters;

        private string _vesselId;
        private string _systemAreaId;
        private string _parentComponentId;
        /// <summary>
        /// Used as the Messenger token when a successful save broadcasts the component id.
        /// </summary>
        private string _parentNavigationId;
        /// <summary>
        /// Reset to null on each hierarchy load, then set to the PtrId of the first breadcrumb
        /// entry that has one, taking entries by descending Index.
        /// </summary>
        private string _parentCounterComponentId;

        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Filled only when adding a component under a parent. RefreshAsync clears it first so a
        /// previous parent's maker, model and designer are not reused.
        /// </summary>
        private ComponentSearchResponse _parentComponentDetail;
        private AddEditComponentGeneralTabViewModel _generalTab;
        private AddEditComponentCounterTabViewModel _counterDetailsTab;
        private AddEditComponentSparesTabViewModel _sparesTab;
        private AddEditComponentMaintenanceTabViewModel _maintenanceTab;
        /// <summary>
        /// Built by InitToggleEditButton; it is null whenever the page is not in view mode.
        /// </summary>
        private MenuItem _toggleEditModeButton;
        private HdmMaintenanceHistoryTabViewModel _maintenanceHistoryTab;


        /// <summary>
        /// The tab's IsVisible follows ComponentDetails.IsCaptureCounterReadings, both when the
        /// tabs are built and when that flag changes.
        /// </summary>
        public AddEditComponentCounterTabViewModel CounterDetailsTab
        {
            get => _counterDetailsTab;
            set => Set(() => CounterDetailsTab, ref _counterDetailsTab, value);
        }
        /// <summary>
        /// Has no setter, so InitToggleEditButton raises the change notification by hand after
        /// replacing the backing field.
        /// </summary>
        public MenuItem ToggleEditModeButton
        {
            get => _toggleEditModeButton;
        }

        #region Public Properties

        /// <summary>
        /// The <see cref="ComponentId" /> property's name.
        /// </summary>
        private string _componentId;
        public string ComponentId
        {
            get => _componentId;
            set
            {
                // Commands are re-evaluated only when the value actually changes.
                // ExtractParameters writes _componentId directly and skips this.
                if (Set(() => ComponentId, ref _componentId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The <see cref="Items" /> property's name.
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// The <see cref="VesselNextPosition" /> property's name.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set => Set(() => VesselNextPosition, ref _vesselNextPosition, value);
        }

        /// <summary>
        /// The <see cref="ComponentName" /> property's name.
        /// </summary>
        private string _componentName;
        public string ComponentName
        {
            get => _componentName;
            set => Set(() => ComponentName, ref _componentName, value);
        }

        /// <summary>
        /// The <see cref="ComponentDetails" /> property's name.
        /// </summary>
        private HDMComponentDetailsViewModel _componentDetails;
        public HDMComponentDetailsViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// The <see cref="VesselName" /> property's name.
        /// </summary>
        private string _vesselName;
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        /// <summary>
        /// The <see cref="VesselHeaderDetail" /> property's name.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// The <see cref="ComponentHierarchy" /> property's name.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        /// <summary>
        /// The <see cref="IsInViewMode" /> property's name.
        /// </summary>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }
        #endregion
        #region Commands

        /// <summary>
        /// The <see cref="SaveCommand" />.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first use. Its CanSave state is re-queried through RaiseCommandChanges
            // whenever the details or a tab change.
            get => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        }

        /// <summary>
        /// The <see cref="CancelCommand" />.
        /// </summary>
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
        }

        /// <summary>
        /// The <see cref="ToggleEditCommand" />.
        /// </summary>
        private RelayCommand _toggleEditCommand;
        public RelayCommand ToggleEditCommand
        {
            // Asks for confirmation first, and Confirm does the switch. The command is enabled
            // only while IsInViewMode is true.
            get => _toggleEditCommand ?? (_toggleEditCommand = new RelayCommand(() => VMService.DialogService.Confirm("Do you want to switch to edit mode?", Confirm), CanToggleEdit));
        }


        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Both titles start as "Add Component". In the designer the page is filled with sample
        /// vessel, component and position data instead of loading anything.
        /// </summary>
        public AddEditHotelDefectComponentNavigationViewModel() : base("Add Component", "Add Component")
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                VesselName = "CHAMPION PRINCESS - 3225";
                ComponentDetails = new HDMComponentDetailsViewModel(new HDMComponentDetails { ComponentName = "PROPULSION PLANTS - MAIN ENGINE" }, navigationContext);
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition { CountryName = "Singapore OPL" }, navigationContext);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the whole page from the navigation parameter.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Dirty flags left from a previous load are cleared so Save does not start enabled.
            if (IsDirty)
                RemoveIsDirty();

            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();

            if (_parentComponentDetail != null)
                _parentComponentDetail = null;

            // ExtractParameters must run first, because SetTitle, the header loads and every later
            // step read the ids it stores.
            ExtractParameters(parameter);
            SetTitle();

            await GetHeaderDetails();

            // Copy path: the title is forced to "Add Component", because the copy is saved as a
            // new component.
            if (_request != null)
            {
                Title = "Add Component";
                await CopyComponentDetail();
            }
            else
            {
                // No component id means a new component: start from empty details and take maker,
                // model and designer defaults from the parent, if there is one.
                if (String.IsNullOrWhiteSpace(_componentId))
                {
                    InitComponentDetails();
                    await GetParentComponentDetails();
                    SetParentComponentDetails();
                }
                else
                {
                    // Existing component: loading it also overwrites _systemAreaId and
                    // _parentComponentId from the stored record before the tabs are built.
                    await GetComponentDetails();
                }
            }

            // Handlers are attached only after one of the paths above has settled which
            // ComponentDetails instance is used, because each path may replace it.
            ComponentDetails.OnIsCaptureCounterReadingsChange += OnIsCaptureCounterReadingsChange;
            ComponentDetails.PropertyChanged += ComponentDetails_PropertyChanged;
            ComponentDetails.SaveExecuted += ComponentDetails_SaveExecuted;
            // Tabs are created after the details exist, because every tab receives
            // ComponentDetails and the current ids.
            InitialiseItems();
            InitToggleEditButton();
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // The null-conditional leaves the save command uncreated if nothing has asked for it
            // yet. The ToggleEditCommand getter creates its command on demand.
            _saveCommand?.RaiseCanExecuteChanged();
            ToggleEditCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only an explicit Yes leaves view mode; No or a dismissed dialog (null) changes nothing.
        /// </summary>
        private void Confirm(bool? confirmEditMode)
        {
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                DisableViewMode();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Disables Edit once the page is editable, so the switch only goes one way.
        /// </summary>
        private bool CanToggleEdit()
        {
            return IsInViewMode;
        }

        /// <summary>
        /// Copies the new edit state to the details and to each tab that exists. SetTitle then
        /// shows "Edit Component" when a component id is set.
        /// </summary>
        private void DisableViewMode()
        {
            IsInViewMode = false;
            SetTitle();
            if (ComponentDetails != null)
                ComponentDetails.IsInViewMode = _isInViewMode;

            if (_generalTab != null)
            {
                _generalTab.IsInViewMode = _isInViewMode;
                _generalTab.UpdateViewMode();
            }

            if (CounterDetailsTab != null)
            {
                // The counter and spares tabs switch through their own method instead of taking
                // the IsInViewMode flag.
                CounterDetailsTab.DisableSubTabViewMode();
            }

            if (_sparesTab != null)
            {
                _sparesTab.DisableSubTabViewMode();
            }

            if (_maintenanceTab != null)
            {
                _maintenanceTab.IsInViewMode = IsInViewMode;
                _maintenanceTab.UpdateViewMode();
            }
        }

        private void InitToggleEditButton()
        {
            _toggleEditModeButton = GetToggleEditModeButton();
            RaisePropertyChanged(() => ToggleEditModeButton);
        }

        /// <summary>
        /// In view mode, returns a menu holding one small Edit entry bound to ToggleEditCommand;
        /// otherwise returns null and no button is shown.
        /// </summary>
        private MenuItem GetToggleEditModeButton()
        {
            if (_isInViewMode)
            {
                return new MenuItem
                {
                    Items = { new MenuItem("Edit", "Edit", new ResourceIcon("EditGeometry"), ToggleEditCommand) { DisplaySize = DisplaySize.Small } }
                };
            }
            return null;
        }

        /// <summary>
        /// Load empty component details to start adding new component.
        /// </summary>
        private void InitComponentDetails()
        {
            // An existing instance is kept, so reusing the page does not replace a details object
            // that is already wired up.
            if (ComponentDetails == null)
            {
                this.ComponentDetails = new HDMComponentDetailsViewModel(NavigationContext, false) { IsActive = true };
            }
        }

        /// <summary>
        /// Set parent component details when addding new component.
        /// </summary>
        private void SetParentComponentDetails()
        {
            // Maker, model and designer, with their ids, are taken from the parent as defaults.
            // SetStartMarkDirty runs even when there is no parent.
            if (_parentComponentDetail != null)
            {
                ComponentDetails.MakerName = _parentComponentDetail.MakerName;
                ComponentDetails.MakerId = _parentComponentDetail.MakerId;
                ComponentDetails.ModelType = _parentComponentDetail.Model;
                ComponentDetails.ModelTypeId = _parentComponentDetail.ModelId;
                ComponentDetails.Designer = _parentComponentDetail.Designer;
                ComponentDetails.DesignerId = _parentComponentDetail.DesignerId;
            }
            ComponentDetails.SetStartMarkDirty();
        }

        /// <summary>
        /// Get Component header details.
        /// </summary>
        private async Task GetHeaderDetails()
        {
            // The previous load's cancellation token is released and a new one is created. Only
            // the hierarchy request is given this token.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both loads run at the same time. The finally block removes the busy state even
                // if either one throws.
                Task[] taskArray = {
                    GetComponentHierarchyPath(cancelToken),
                    GetVesselHeaderDetail()
                };

                await Task.WhenAll(taskArray);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Extracts parameters from dictionary format to properties:
        /// UserMenuItem, ComponentId, ParentComponentIdKey, CategoryId.
        /// </summary>
        /// <param name="parameter">Received parameter from navigation.</param>
        private void ExtractParameters(object parameter)
        {
            // A parameter that is not a dictionary leaves every field as the previous load set it.
            // A missing key gives null or false. The bool casts throw InvalidCastException when a
            // present key holds a value that is not a bool.
            _parameters = parameter as Dictionary<string, object>;

            if (_parameters != null)
            {
                _selectedVessel = _parameters.ContainsKey("UserMenuItemParam") ? _parameters["UserMenuItemParam"] as UserMenuItem : null;
                // Convert.ToString accepts any id type, so for example {"ComponentId": 42} stores
                // "42".
                _componentId = _parameters.ContainsKey("ComponentId") ? Convert.ToString(_parameters["ComponentId"]) : null;
                _systemAreaId = _parameters.ContainsKey("CategoryId") ? Convert.ToString(_parameters["CategoryId"]) : null;
                _parentComponentId = _parameters.ContainsKey("ParentComponentIdKey") ? Convert.ToString(_parameters["ParentComponentIdKey"]) : null;
                _parentNavigationId = _parameters.ContainsKey("ParentNavigationIdKey") ? Convert.ToString(_parameters["ParentNavigationIdKey"]) : null;
                _request = _parameters.ContainsKey("CopyComponent") ? _parameters["CopyComponent"] as CopyComponentRequest : null;
                IsInViewMode = _parameters.ContainsKey("IsInViewMode") ? (bool)_parameters["IsInViewMode"] : false;
                _isChildSystemArea = _parameters.ContainsKey("IsChildSystemArea") ? (bool)_parameters["IsChildSystemArea"] : false;
                _isFromComponentsView = _parameters.ContainsKey("isFromComponentsView") ? (bool)_parameters["isFromComponentsView"] : false;

                // The vessel id and name come only from the menu item. Without one, _vesselId
                // keeps the value it already had.
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                    VesselName = _selectedVessel.DisplayText;
                }
            }
        }

        /// <summary>
        /// Sets the navigation title according to add, view or edit mode.
        /// </summary>
        private void SetTitle()
        {
            // For example, an empty id gives "Add Component"; id "42" in view mode gives "View
            // Component"; id "42" while editing gives "Edit Component".
            if (String.IsNullOrWhiteSpace(_componentId))
            {
                Title = "Add Component";
            }
            else if (_isInViewMode)
            {
                Title = "View Component";
            }
            else
            {
                Title = "Edit Component";
            }
        }

        /// <summary>
        /// Runs only after the component save has reported success. The page closes once the upload
        /// finishes, or is skipped or cancelled.
        /// </summary>
        private async Task SaveAttachments()
        {
            await SaveComponentAttachments();
            CloseAfterSave();
        }

        private async Task SaveComponentAttachments()
        {
            // Attachments are stored against the saved component's PtrId. Nothing is uploaded when
            // the general tab has no items, or when the vessel id or component id is blank.
            var componentId = ComponentDetails != null ? ComponentDetails.PtrId : null;
            if (_generalTab != null && _generalTab.Items != null && _generalTab.Items.Any() && !String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(componentId))
            {
                AddIsBusy();
                try
                {
                    await _generalTab.Items.UploadAttachments(_vesselId, componentId, DocumentCategory.Equipments, null);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds the tabs, which share ComponentDetails. Their ValuesChanged callbacks re-evaluate
        /// Save and Edit whenever a tab's values change.
        /// </summary>
        private void InitialiseItems()
        {
            var copySpares = _request != null && _request.CopySpares;
            var copyMaintenance = _request != null && _request.CopyMaintenance;

            _generalTab = new AddEditComponentGeneralTabViewModel(NavigationContext, _selectedVessel, _systemAreaId, _componentId, ComponentDetails, _parentComponentId, IsInViewMode, _isChildSystemArea, _isFromComponentsView) { ValuesChanged = RaiseCommandChanges };
            _sparesTab = new AddEditComponentSparesTabViewModel(NavigationContext, _componentDetails, _selectedVessel?.Identifier, _componentId, IsInViewMode, copySpares) { ValuesChanged = RaiseCommandChanges };
            CounterDetailsTab = new AddEditComponentCounterTabViewModel(NavigationContext, _vesselId, _systemAreaId, _componentId, ComponentDetails, _parentComponentId, IsInViewMode, false);

            _maintenanceHistoryTab = new HdmMaintenanceHistoryTabViewModel(NavigationContext, _componentId, _vesselId);
            // Initial order: general, counter, spares, maintenance history. The true argument is
            // passed through to the tab collection as it stands.
            Items = new TabCollectionViewModel(NavigationContext, true,
                _generalTab,
                CounterDetailsTab,
                _sparesTab,
                _maintenanceHistoryTab);

            // The maintenance tab exists for an already saved component, or for a copy that copies its maintenance; it
            // comes before the maintenance history.
            if (!String.IsNullOrWhiteSpace(_componentId) || copyMaintenance)
            {
                _maintenanceTab = new AddEditComponentMaintenanceTabViewModel(NavigationContext, _systemAreaId, _componentId, ComponentDetails, _selectedVessel, IsInViewMode) { ValuesChanged = RaiseCommandChanges };
                // Inserting at the index of the history tab gives general, counter, spares,
                // maintenance, history.
                Items.Insert(Items.IndexOf(_maintenanceHistoryTab), _maintenanceTab);
            }

            if (!String.IsNullOrWhiteSpace(_componentId))
            {
                // The logs tab is appended last, and only for a component that already has an id.
                Items.Add(new AddEditComponentLogsTabViewModel(NavigationContext, _componentId));
            }

            // The counter tab is hidden when there are no details or when counter capture is off.
            CounterDetailsTab.IsVisible = ComponentDetails != null ? ComponentDetails.IsCaptureCounterReadings : false;

            // Each tab is handed the same ComponentDetails to load from.
            foreach (var item in Items)
                item.Refresh(ComponentDetails);
        }

        /// <summary>
        /// Loads the stored component for _vesselId and _componentId. Cancellation is ignored;
        /// other failures propagate to RefreshAsync after the busy state is removed.
        /// </summary>
        private async Task GetComponentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            HDMComponentDetails componentDetail = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselHDMService.GetHDMComponent(new GetHDMComponentRequest { VesselId = _vesselId, ComponentId = _componentId }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A returned record also supplies the category id (PgrId) and parent id (PtrParentId)
            // used later by the tabs.
            if (componentDetail != null)
            {
                ComponentDetails = new HDMComponentDetailsViewModel(componentDetail, NavigationContext) { IsInViewMode = IsInViewMode };
                _systemAreaId = ComponentDetails.PgrId;
                _parentComponentId = ComponentDetails.PtrParentId;
            }
            else
            {
                // With nothing loaded, the page falls back to empty details in the current view
                // mode.
                ComponentDetails = new HDMComponentDetailsViewModel(NavigationContext) { IsInViewMode = IsInViewMode };
            }
        }

        /// <summary>
        /// Reacts only to a successful save (Data true). The new PtrId is sent to recipients
        /// registered with _parentNavigationId as token, then the attachment upload and close run
        /// without being awaited.
        /// </summary>
        private void ComponentDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs?.Data == true)
            {
                Messenger.Default.Send(ComponentDetails.PtrId, _parentNavigationId);
                _ = SaveAttachments();
            }
        }

        /// <summary>
        /// Any change on the details re-evaluates Save and Edit.
        /// </summary>
        private void ComponentDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads hierachy path according to category/component id.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            string componentId = null;
            string componentCategoryId = null;

            // For a new component the breadcrumb is anchored on the category, optionally below the
            // parent component. For an existing one it is anchored on the component itself.
            if (String.IsNullOrWhiteSpace(_componentId))
            {
                componentCategoryId = _systemAreaId;
                if (!String.IsNullOrWhiteSpace(_parentComponentId))
                {
                    componentId = _parentComponentId;
                }
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentId = _componentId;
                }
            }

            try
            {
                // This branch tests _componentId, so only existing components are looked up by
                // component id alone. New components go through the category branch below.
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    var treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.EquipmentSpare
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
                else if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(componentCategoryId))

                {
                    var treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = componentId,
                        CategoryId = componentCategoryId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.EquipmentSpare
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            _parentCounterComponentId = null;
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Entries are wrapped and then sorted by descending Index. For example, Index 0,
                // 1, 2 is shown as 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
                // Using the same order as above, the first entry with a PtrId becomes
                // _parentCounterComponentId. For example, if the entry with Index 2 has no PtrId
                // and the one with Index 1 has "P7", the result is "P7".
                var parentComponentCounter = componentHierarchy.OrderByDescending(x => x.Index).FirstOrDefault(x => !String.IsNullOrWhiteSpace(x.PtrId));
                if (parentComponentCounter != null)
                {
                    _parentCounterComponentId = parentComponentCounter.PtrId;
                }
            }
            else
            {
                // An empty or null result clears the breadcrumb instead of keeping the previous
                // one.
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Loads vessel header details to display top right corner.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; each refresh only changes its
            // vessel id and reloads it.
            VesselHeaderDetail = VesselHeaderDetail ?? new VesselHeaderDetailViewModel(NavigationContext, ID);
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void Cancel()
        {
            Close();
        }

        /// <summary>
        /// Loads component details by component id.
        /// </summary>
        private async Task GetParentComponentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                if (!String.IsNullOrWhiteSpace(_parentComponentId))
                {
                    _parentComponentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_parentComponentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Loads component details to copy.
        /// </summary>
        private async Task CopyComponentDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            HDMComponentDetails componentDetail = null;

            try
            {
                if (_request != null && !String.IsNullOrWhiteSpace(_request.ComponentId))
                {
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Starts from empty details, as a new component does.
            ComponentDetails = new HDMComponentDetailsViewModel(NavigationContext, false);
            if (componentDetail != null)
            {
                ComponentDetails = new HDMComponentDetailsViewModel(componentDetail, NavigationContext, false, true)
                {
                    IsCaptureCounterReadings =
                        Convert.ToBoolean(componentDetail.IsRunningHoursCounter) == true ||
                        Convert.ToBoolean(componentDetail.IsRevolutionCounter) == true ||
                        Convert.ToBoolean(componentDetail.IsEventCounter) == true
                };
            }

            // The copy is marked active and as a copy. The last-reading fields of all three
            // counters are hidden, and the warranty field enablement is recomputed.
            ComponentDetails.IsActive = true;
            ComponentDetails.IsInViewMode = IsInViewMode;
            ComponentDetails.IsRunningHoursLastCounterReadingVisible = false;
            ComponentDetails.IsRevolutionLastCounterReadingVisible = false;
            ComponentDetails.IsEventsCounterReadingVisible = false;
            ComponentDetails.IsCopyComponent = true;
            ComponentDetails.UpdateWarrantyDetailsEnability();

            // Called last, after every property above has been set.
            ComponentDetails.SetStartMarkDirty();
        }
        /// <summary>
        /// Clears each tab's dirty flag and then the navigation context's. Nothing is cleared when
        /// Items is null.
        /// </summary>
        public void ClearIsDirtyFromAllTabs()
        {
            if (Items != null)
            {
                foreach (var t in Items)
                    t.ClearIsDirty();

                if (NavigationContext != null)
                    NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Save is enabled when any tab is dirty, any maintenance sub-tab has a dirty detail, or
        /// the details or navigation context are dirty.
        /// </summary>
        private bool CanSave()
        {
            var maintIsDirty = false;
            if (Items != null && Items.Any())
            {
                foreach (var t in Items)
                {
                    if (t.IsDirty)
                    {
                        maintIsDirty = true;
                        break;
                    }
                    else
                    {
                        // An exact type match, so only AddEditComponentMaintenanceTabViewModel
                        // itself has its sub-tabs inspected.
                        if (t.GetType() == typeof(AddEditComponentMaintenanceTabViewModel))
                        {
                            foreach (var y in ((AddEditComponentMaintenanceTabViewModel)t).Items)
                            {
                                if (y.GetType() == typeof(HotelDefectMaintenanceSubTabViewModel))
                                {
                                    var maintSub = ((HotelDefectMaintenanceSubTabViewModel)y);
                                    // For example, a clean maintenance tab whose sub-tab holds one
                                    // dirty detail among three still enables Save.
                                    if (maintSub != null && maintSub.ComponentMaintenanceDetails != null && maintSub.ComponentMaintenanceDetails.Any(x=> x.IsDirty))
                                    {
                                        maintIsDirty = true;
                                        break;
                                    }
                                }
                            }
                            // Leaves the outer loop as soon as one dirty maintenance detail is
                            // found.
                            if(maintIsDirty)                               
                                break;
                        }
                    }
                }
            }

            var isCompDirty = (ComponentDetails != null && ComponentDetails.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty);
            return isCompDirty || maintIsDirty;
        }

        /// <summary>
        /// Does nothing when there are no tabs. Otherwise it saves only when every tab and the
        /// details pass validation.
        /// </summary>
        private void Save()
        {
            if (Items != null && Items.Any())
            {
                var valid = true;
                foreach (var tab in Items)
                    valid &= tab.Validate();

                // The details are validated even when a tab has already failed.
                if (ComponentDetails.Validate() && valid)
                {
                    foreach (var t in Items)
                    {
                        // Each tab type is matched exactly and told to prepare its save before the
                        // component itself is saved.
                        if (t.GetType() == typeof(AddEditComponentGeneralTabViewModel))
                        {
                            ((AddEditComponentGeneralTabViewModel)t).SetSave();
                        }
                        if (t.GetType() == typeof(AddEditComponentSparesTabViewModel))
                        {
                            ((AddEditComponentSparesTabViewModel)t).SetSave();
                        }
                        if (t.GetType() == typeof(AddEditComponentCounterTabViewModel))
                        {
                            ((AddEditComponentCounterTabViewModel)t).SetSave();
                        }
                        if (t.GetType() == typeof(AddEditComponentMaintenanceTabViewModel))
                        {
                            ((AddEditComponentMaintenanceTabViewModel)t).SetSave();
                        }
                    }
                    // Not awaited. The result comes back through the SaveExecuted event handled in
                    // ComponentDetails_SaveExecuted.
                    var _ = SaveComponent();
                }
            }
        }

        /// <summary>
        /// Stores the vessel id on the details, trims the text fields, then saves. Blank fields are
        /// left as they are; for example, " Pump A " becomes "Pump A".
        /// </summary>
        private async Task SaveComponent()
        {
            AddIsBusy();
            ComponentDetails.VesId = _vesselId;

            if (!String.IsNullOrWhiteSpace(ComponentDetails.ComponentName))
                ComponentDetails.ComponentName = ComponentDetails.ComponentName.Trim();

            if (!String.IsNullOrWhiteSpace(ComponentDetails.Position))
                ComponentDetails.Position = ComponentDetails.Position.Trim();

            if (!String.IsNullOrWhiteSpace(ComponentDetails.SerialNumber))
                ComponentDetails.SerialNumber = ComponentDetails.SerialNumber.Trim();

            if (!String.IsNullOrWhiteSpace(ComponentDetails.AlternateName))
                ComponentDetails.AlternateName = ComponentDetails.AlternateName.Trim();

            if (!String.IsNullOrWhiteSpace(ComponentDetails.AlternativeNumber))
                ComponentDetails.AlternativeNumber = ComponentDetails.AlternativeNumber.Trim();

            await ComponentDetails.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Shows or hides the counter tab to match the capture flag. Turning capture off on a
        /// component that already has a PtrId asks whether to reset its readings.
        /// </summary>
        private void OnIsCaptureCounterReadingsChange()
        {
            CounterDetailsTab.IsVisible = ComponentDetails != null ? ComponentDetails.IsCaptureCounterReadings : false;
            if (!CounterDetailsTab.IsVisible && ComponentDetails != null && !String.IsNullOrWhiteSpace(ComponentDetails.PtrId))
            {
                VMService.DialogService.Confirm("Do you want to reset counter readings?", ResetCounterReadings);
            }
        }

        /// <summary>
        /// Yes clears all three counter types. No or a dismissed dialog (null) switches capture
        /// back on instead.
        /// </summary>
        private void ResetCounterReadings(bool? confirmReset)
        {
            if (confirmReset.HasValue && confirmReset.Value)
            {
                ComponentDetails.IsRevolutionCounter = false;
                ComponentDetails.IsEventCounter = false;
                ComponentDetails.IsRunningHoursCounter = false;
            }
            else if (!confirmReset.HasValue || !confirmReset.Value)
            {
                ComponentDetails.IsCaptureCounterReadings = true;
            }
        }

        /// <summary>
        /// Generic override
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (_request != null)
            {
                _request = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.OnIsCaptureCounterReadingsChange -= OnIsCaptureCounterReadingsChange;
                ComponentDetails.PropertyChanged -= ComponentDetails_PropertyChanged;
                ComponentDetails.SaveExecuted -= ComponentDetails_SaveExecuted;
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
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

            if (_saveCommand != null)
            {
                _saveCommand = null;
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

            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (_parentComponentDetail != null)
            {
                _parentComponentDetail = null;
            }

            if (_generalTab != null)
            {
                _generalTab.Cleanup();
                _generalTab = null;
            }

            if (CounterDetailsTab != null)
            {
                CounterDetailsTab.Cleanup();
                CounterDetailsTab = null;
            }

            if (_sparesTab != null)
            {
                _sparesTab.Cleanup();
                _sparesTab = null;
            }

            if (_maintenanceTab != null)
            {
                _maintenanceTab.Cleanup();
                _maintenanceTab = null;
            }

            if (_toggleEditModeButton != null)
            {
                _toggleEditModeButton.Cleanup();
                _toggleEditModeButton = null;
            }

            if (_maintenanceHistoryTab != null)
            {
                _maintenanceHistoryTab.Cleanup();
                _maintenanceHistoryTab = null;
            }

            // Dropped so that the next RefreshAsync creates a new toggle command.
            _toggleEditCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
