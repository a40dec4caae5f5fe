/*
 * Drives one vessel's hotel-area equipment screen: a lazily loaded system-area tree, a search list
 * filtered by the selected tree node and the search fields, and a breadcrumb for the selected
 * node. Navigation (Refresh) or the side filter's Apply calls GetVesselComponentAsync, which loads
 * the position, header and tree mode, then seeds the tree with one root node. Each node selection
 * loads that node's children and re-runs the search. Add, edit, copy and delete go through dialogs
 * opened with this instance's ID, and dialogs report back through ID-keyed Messenger handlers.
 * Fields such as _vesselId, _param and _isComponentAdded carry state between these steps, and
 * Cleanup undoes the Messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DialogReferences;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using static EvraTo.Framework.HotelDefectManager.ViewModel.Data.Enumerations;
using CopyComponentRequest = EvraTo.Contracts.Custom.PlannedMaintenance.CopyComponentRequest;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component
{
    #region<<Constructor & Properties & Fields & Commands>> 

    /// <summary>
    /// Screen model for the hotel-area equipment tree of one vessel. It holds the system-area tree
    /// in CategoryComponent, the search results in ComponentList and the search filters. It talks
    /// to dialogs and child views through Messenger messages keyed by this instance's ID.
    /// </summary>
    public class HotelDefectComponentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Class to initialise Hotel Defect Managerment Window.
        /// </summary>
        public HotelDefectComponentViewModel()
            :
            base("Component", "Component", new ResourceIcon("ComponentGeometry"))
        {
            // These two handlers use shared constant tokens rather than this instance's ID. A
            // message sent on either token therefore reaches every instance registered here, and
            // each one that gets a non-null dictionary opens its own add/edit form. The matching
            // Unregister calls in Cleanup must name the same type, token and handler, or the
            // static Messenger keeps delivering to a closed screen.
            Messenger.Default.Register<Dictionary<string, object>>(this, Constant.CopyComponentToken, NavigateToCopyComponentView);
            Messenger.Default.Register<Dictionary<string, object>>(this, Constant.RetrieveComponentToken, NavigateToRetrieveComponentView);

            // The three ID-keyed handlers are told apart only by message type. A string (the saved
            // component id) updates the tree and the list selection. A tree node view model opens
            // the add form for that node. A bool asks for a full reload. A sender must use the
            // exact type and this instance's ID as token, or the message does not arrive here.
            Messenger.Default.Register<string>(this, ID, RefreshComponentTree);
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, NavigateAddComponent);
            Messenger.Default.Register<bool>(this, ID, RefreshPage);
            // Both the add-menu group and ContextOperations bind AddCommand. Reading it here
            // creates the command, so _addCommand is set from construction until Cleanup, and
            // RaiseCommandChanges re-evaluates it from the start.
            CreateAddNewComponentGroupMenu();
            ContextOperations = new SpecialisedObservableCollection<MenuItem>();
            ContextOperations.Add(new MenuItem { Label = "Add Equipment", Command = AddCommand, Icon = new ResourceIcon("PlusGeometry") });
            // This branch runs only in the designer. It fills the tree, vessel, position, side
            // filter and list with sample values so that the view renders populated controls. None
            // of it runs in the application, where IsInDesignMode is false.
            if (this.IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var cop = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "ALL" }, designContext);
                cop.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "PROPULSION PLANTS" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "ELECTRICAL POWER PLANTS" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "CARGO HANDLING EQUIPMENT" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "HULL, DECK, ACCOMMODATION & STRUCTURES" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "OPERATIONS PLANTS & MACHINERY" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "HANDLING & NAVIGATION" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "VESSEL SAFETY & MARPOL" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES" }, designContext));
                cop.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS" }, designContext));
                CategoryComponent.Add(cop);
                this.SelectedVessel = new UserMenuItem() { DisplayText = "NORDIC DAWN - 3486" };
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    VesId = "MUMB00008428",
                    VesName = "NORDIC DAWN",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,
                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"
                }, designContext);
                this.SideListFilter = new HotelDefectComponentSideFilterViewModel();
                this.ComponentList = new HotelDefectComponentCollectionViewModel(designContext, "");
                this.ComponentList.Add(new HDMComponentSearchResponseViewModel(new HDMComponentSearchResponse()
                {
                    IsCritical = true,
                    ComponentName = "Component1",
                    Maker = "Maker1",
                    Position = "Piston 1"
                }, designContext));
                // Selecting the first sample row gives the selection-dependent parts of the view
                // an item to show in the designer.
                this.ComponentList.SelectedItem = this.ComponentList.FirstOrDefault();
                this.IsAdvancedFilterApplied = true;
            }
        }
        /// <summary>
        /// Called on navigation. In the vessel view the vessel comes from the module's
        /// VesselDetails; otherwise it comes from the "UserMenuItemParam" entry. The side filter is
        /// created once, and later calls reuse its filter. The components load only when a vessel
        /// is known; otherwise the vessel picker is opened.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // _param is reset on every navigation. It is then either created fresh together with
            // the side filter or taken back from the existing filter, so a parameter from an
            // earlier navigation is reused only through the side filter.
            _param = null;
            UserMenuItem userMenuItem = null;
            var parameters = parameter as Dictionary<string, object>;
            if (this.IsVesselView)
            {
                // A missing header or a blank VesselId leaves userMenuItem null. The end of the
                // method then sets IsVesselsOpen to !IsVesselView, which is false in vessel view,
                // so in that case nothing loads and no vessel picker opens.
                if (this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = this.VMService.ModuleService.VesselDetails.VesselId;
                    // The field is set rather than the property, so OnSelectedVesselChanged does
                    // not run here.
                    _selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    userMenuItem = this.SelectedVessel;
                }
            }

            else
            {
                if (parameters != null)
                {
                    // A missing key, or a value that is not a UserMenuItem, yields null through
                    // the as cast. The vessel picker is then opened at the end of the method
                    // instead of loading components.
                    userMenuItem = parameters.ContainsKey("UserMenuItemParam") ? parameters["UserMenuItemParam"] as UserMenuItem : null;
                }
            }
            if (this.SideListFilter == null)
            {
                if (_param == null)
                {
                    _param = new HotelDefectManagerStartParameter();
                }
                // The filter gets the same _param object whose MenuItem is written a few lines
                // below.
                this.SideListFilter = new HotelDefectComponentSideFilterViewModel(_param, this.NavigationContext);
                // The side filter's Apply reloads the whole screen for the chosen vessel.
                this.SideListFilter.ApplyFilterAction += GetVesselComponent;
            }
            else
            {
                // On later navigations the filter's current parameter is reused. Its filter
                // choices therefore carry over, and only its MenuItem is replaced below.
                _param = this.SideListFilter.Filter;
            }
            if (_param != null)
            {
                _param.MenuItem = userMenuItem;
            }

            // The search inputs are cleared before the load, so a name or maker entered for the
            // previous vessel does not narrow the new vessel's list.
            ClearSearch();
            if (userMenuItem != null)
            {
                // Loading starts without being awaited. GetVesselComponentAsync reads the vessel
                // from SideListFilter.Filter.MenuItem, not from its argument.
                GetVesselComponent(null);
            }
            else
            {
                this.SideListFilter.IsVesselsOpen = !this.IsVesselView;
            }
            // This runs right after the load has been started and before it finishes. It hands the
            // filter the parameter that now carries the chosen vessel, or a null MenuItem when the
            // picker was opened.
            this.SideListFilter.Refresh(_param);
        }

        /// <summary>
        /// Re-evaluates CanExecute for every command that has already been created. The null checks
        /// skip the ones no binding has touched yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_viewComponentCommand != null)
            {
                _viewComponentCommand.RaiseCanExecuteChanged();
            }
            // This check, and the one for LocateComponentCommand, go through the property getters,
            // which create the command when it is missing. Both commands are therefore built and
            // re-evaluated on the first call, even if no binding has read them yet.
            if (ChangeSystemAreaCommand != null)
            {
                ChangeSystemAreaCommand.RaiseCanExecuteChanged();
            }
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (LocateComponentCommand != null)
            {
                LocateComponentCommand.RaiseCanExecuteChanged();
            }
            if (_refreshComponentsCommand != null)
            {
                _refreshComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }
            if (_copyCommand != null)
            {
                _copyCommand.RaiseCanExecuteChanged();
            }
            if (_regenerateEquipmentCountCommand != null)
            {
                _regenerateEquipmentCountCommand.RaiseCanExecuteChanged();
            }
            if (_removeAcrossCabinAreaCommand != null)
            {
                _removeAcrossCabinAreaCommand.RaiseCanExecuteChanged();
            }
            if (_copyMultipleComponentsCommand != null)
            {
                _copyMultipleComponentsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }




        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }


        public MenuItem AddNewComponentGroup
        {
            get => _addNewComponentGroup;
            set
            {
                Set(() => AddNewComponentGroup, ref _addNewComponentGroup, value);
            }
        }

        /// <summary>
        /// Actions is built on first read and then cached. The permission check inside GetActions
        /// therefore runs once per instance, and a later permission change does not add or remove
        /// the Regenerate item.
        /// </summary>
        public MenuItem Actions
        {
            get => _actions ?? (_actions = GetActions());
        }

        /// <summary>
        /// The context menu is built on first read and cached until Cleanup clears it. Each item
        /// binds a lazily created command whose CanExecute reads the list selection, so the items
        /// enable and disable together with the selected row.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get => _contextMenu ?? (_contextMenu = InitialiseContextMenu());
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set
            {
                // RemainingDaysStatus depends on this value, so its binding is refreshed too.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Converts the remaining days into text: 0 or less gives "Arrived", 1 gives "1 Day to go",
        /// and 14 gives "14 Days to go".
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                // The text is empty while no position is loaded. That includes the time
                // GetVesselPosition spends fetching, since it sets VesselNextPosition to null
                // before the request.
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0
                        ? "Arrived"
                        : VesselNextPosition.Entity.RemainingDaysforArrival == 1
                            ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go"
                            : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go";
                }
                else return "";
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get => _componentAreaHierarchyList;
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        public string SystemAreaPath
        {
            get => _systemAreaPath;
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        public SpecialisedObservableCollection<MenuItem> ContextOperations
        {
            get => _contextOperations;
            set
            {
                Set(() => ContextOperations, ref _contextOperations, value);
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only for a different node. Re-selecting the current node
                // therefore starts no child load, breadcrumb or search. The locate traversal
                // writes the field instead, so none of this runs for each level of that walk.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChange(false);
                }
            }
        }

        public DesignerLookupControlViewModel DesignerLookup
        {
            get => _designerLookup;
            set
            {
                Set(() => DesignerLookup, ref _designerLookup, value);
            }
        }

        public MakerLookupControlViewModel MakerLookup
        {
            get => _makerLookup;
            set
            {
                Set(() => MakerLookup, ref _makerLookup, value);
            }
        }

        public ModelLookupControlViewModel TypeLookup
        {
            get => _typeLookup;
            set
            {
                Set(() => TypeLookup, ref _typeLookup, value);
            }
        }

        public string ComponentName
        {
            get => _componentName;
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        public string ClassCode
        {
            get => _classCode;
            set
            {
                Set(() => ClassCode, ref _classCode, value);
            }
        }

        /// <summary>
        /// Decides which fields GetSearchRequestForComponent sends and which ones ClearSearch
        /// resets. Model, alternative number and the PMS-linked flag count only while it is true,
        /// and the maker is sent in both modes.
        /// </summary>
        public bool IsAdvancedFilterApplied
        {
            get => _isAdvancedFilterApplied;
            set
            {
                if (Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value))
                {
                    // The commands' CanExecute depends on the filter mode, so they are
                    // re-evaluated.
                    RaiseCommandChanges();
                }
            }
        }

        public string AlternativeNumber
        {
            get => _alternativeNumber;
            set
            {
                Set(() => AlternativeNumber, ref _alternativeNumber, value);
            }
        }

        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get => _criticality;
            set
            {
                Set(() => Criticality, ref _criticality, value);
            }
        }

        /// <summary>
        /// Null means no criticality filter and is sent as -1. GetCriticalityList sets it to the
        /// first enum member after each vessel load, and ResetListing sets it to All.
        /// </summary>
        public Criticality? SelectedCriticality
        {
            get => _selectedCriticality;
            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }
        }

        public bool OnlyUnassigned
        {
            get => _onlyUnassigned;
            set
            {
                Set(() => OnlyUnassigned, ref _onlyUnassigned, value);
            }
        }

        public bool OnlyWithClassCode
        {
            get => _onlyWithClassCode;
            set
            {
                Set(() => OnlyWithClassCode, ref _onlyWithClassCode, value);
            }
        }

        public bool IsMasterSystemAreaTreeSelected
        {
            get => _isMasterSystemAreaTreeSelected;
            set
            {
                // A change of tree source reloads the whole vessel. Nodes that have already loaded
                // were fetched with the old flag, which RefreshHDMComponentSystemAreaTree receives
                // for every child load.
                if (Set(() => IsMasterSystemAreaTreeSelected, ref _isMasterSystemAreaTreeSelected, value))
                {
                    OnSystemAreaSelectionChange();
                }
            }
        }

        public HotelDefectComponentCollectionViewModel ComponentList
        {
            get => _componentList;
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }

        public HotelDefectComponentSideFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set
            {
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                // In vessel view, Refresh writes _selectedVessel directly and so skips this
                // handler. When GetVesselComponentAsync assigns the property with a different
                // vessel, the search inputs are cleared and the commands re-evaluated.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public bool IsOnlyPMSLinked
        {
            get => _isOnlyPMSLinked;
            set
            {
                Set(() => IsOnlyPMSLinked, ref _isOnlyPMSLinked, value);
            }
        }

        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea, CanNavigateSystemArea));
            }
        }

        public RelayCommand ViewComponentCommand
        {
            get
            {
                return _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent, CanViewComponent));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent, CanSearchComponent));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                // No CanExecute is given, so Clear stays enabled even before a vessel or a tree
                // node has been chosen.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        public RelayCommand LocateComponentCommand
        {
            get
            {
                return _locateComponentCommand ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent));
            }
        }

        public RelayCommand RefreshComponentsCommand
        {
            get
            {
                // This binds the parameterless Refresh overload, which reloads the current vessel
                // with _param. The override Refresh(object) is the navigation entry point.
                return _refreshComponentsCommand ?? (_refreshComponentsCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddComponent, CanAddComponent));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteComponent, CanDeleteComponent));
            }
        }


        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(CopyComponent, CanCopyComponent));
            }
        }

        public RelayCommand<SelectionChangedEventArgs> SelectedItemChangedCommand
        {
            get
            {
                // Receives the tree's SelectionChanged arguments. GetSelectedTreeItem reads the
                // RadTreeView from OriginalSource and the clicked node from its SelectedItem.
                return _selectedItemChangedCommand ?? (_selectedItemChangedCommand = new RelayCommand<SelectionChangedEventArgs>(GetSelectedTreeItem));
            }
        }


        public RelayCommand<string> NavigateToMakerDetailsCommand
        {
            get
            {
                return _navigateToMakerDetailsCommand ?? (_navigateToMakerDetailsCommand = new RelayCommand<string>(NavigateToMakerDetails));
            }
        }

        public RelayCommand RegenerateEquipmentCodeCountCommand
        {
            get
            {
                return _regenerateEquipmentCountCommand ?? (_regenerateEquipmentCountCommand = new RelayCommand(RegenerateEquipmentCodeCount, CanRegenerateEquipmentCodeCount));
            }
        }

        public RelayCommand RemoveAcrossCabinAreaCommand
        {
            get
            {
                return _removeAcrossCabinAreaCommand ?? (_removeAcrossCabinAreaCommand = new RelayCommand(RemoveAcrossCabinArea, CanRemoveAcrossCabinArea));
            }
        }


        public RelayCommand CopyMultipleComponentsCommand
        {
            get
            {
                return _copyMultipleComponentsCommand ?? (_copyMultipleComponentsCommand = new RelayCommand(CopyMultipleComponents, CanCopyMultipleComponents));

            }
        }

        #region<<Private Fields>>

        /// <summary>
        /// False until SelectDefaultSystemArea has picked the first system area for the current
        /// load. Refresh() sets it back to false so that a manual reload picks a default again.
        /// </summary>
        private bool _isVesselChanged;
        /// <summary>
        /// The vessel id sent with delete, path, breadcrumb, regenerate and dialog requests. It is
        /// set in Refresh in vessel view, and in GetVesselComponentAsync whenever a vessel with an
        /// identifier is known.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The start parameter shared with the side filter. Refresh() and
        /// OnSystemAreaSelectionChange pass it to GetVesselComponent.
        /// </summary>
        private HotelDefectManagerStartParameter _param;
        /// <summary>
        /// The last node to which SetSelectedCategoryComponentTree subscribed. It is kept so that
        /// the next step can unsubscribe before moving one level deeper.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
        /// <summary>
        /// The system area and component ids that the breadcrumb resolves, or the target of a
        /// locate. OnSelectedCategoryComponentChange, LocateComponentAsync and
        /// SetSelectedCategoryComponentTree write them, and GetAreaPathList and
        /// GetComponentAreaHierarcyPath read them.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _selectedComponentId;
        /// <summary>
        /// The breadcrumb entries from the server. During a locate,
        /// SetSelectedCategoryComponentTree removes each entry it matches, so the list shrinks by
        /// one per level.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// The path of the located component, sorted by descending Index, which
        /// TraverseThroughComponentHierarchyList reads.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentPathList;
        /// <summary>
        /// While true, selection changes keep the target ids, skip the list search, and let each
        /// new breadcrumb drive the next step of the tree walk.
        /// </summary>
        private bool _isLocatingComponent;
        /// <summary>
        /// The parent component id that GetSelectedTreeItem carries from one tree click to the
        /// next.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// Tree mode taken from the vessel attribute and passed to every child-node load. It falls
        /// back to false when the attribute is absent.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private MenuItem _addNewComponentGroup;
        private MenuItem _actions;
        private List<MenuItem> _contextMenu;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselPostionViewModel _vesselNextPosition;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private string _systemAreaPath;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private SpecialisedObservableCollection<MenuItem> _contextOperations;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private DesignerLookupControlViewModel _designerLookup;
        private MakerLookupControlViewModel _makerLookup;
        private ModelLookupControlViewModel _typeLookup;
        private string _componentName;
        private string _classCode;
        private bool _isAdvancedFilterApplied;
        private string _alternativeNumber;
        private SpecialisedObservableCollection<Criticality> _criticality;
        private Criticality? _selectedCriticality;
        private bool _onlyUnassigned;
        private bool _onlyWithClassCode;
        private HotelDefectComponentCollectionViewModel _componentList;
        private HotelDefectComponentSideFilterViewModel _sideListFilter;
        private UserMenuItem _selectedVessel;
        private bool _isOnlyPMSLinked;
        private RelayCommand _changeSystemAreaCommand;
        private RelayCommand _viewComponentCommand;
        private RelayCommand _editCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _locateComponentCommand;
        private RelayCommand _refreshComponentsCommand;
        private RelayCommand _addCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _copyCommand;
        private RelayCommand<SelectionChangedEventArgs> _selectedItemChangedCommand;
        private RelayCommand<string> _navigateToMakerDetailsCommand;
        private RelayCommand _regenerateEquipmentCountCommand;
        private RelayCommand _removeAcrossCabinAreaCommand;
        private RelayCommand _copyMultipleComponentsCommand;
        /// <summary>
        /// Set true before the add and copy dialogs, and false before edit, view and system-area
        /// change. RefreshComponentTree(string) reads it when a dialog reports back, then resets
        /// it.
        /// </summary>
        private bool _isComponentAdded = false;
        private bool _isSystemAreaTreeOpen = true;
        private bool _isMasterSystemAreaTreeSelected = false;
        #endregion
        #endregion

        #region<<Private Methods>>

        /// <summary>
        /// Copy across cabin areas is offered only for child components, that is, those with a
        /// ParentComponentId, and only with the matching permission.
        /// </summary>
        private bool CanCopyMultipleHDMComponent()
        {
            return ComponentList != null && ComponentList.SelectedItem != null && !string.IsNullOrWhiteSpace(ComponentList.SelectedItem.ParentComponentId) && VMService.ModuleService.GetSecurityKey("HotelDefectManager", "AA903916-5CD5-4740-A91B-387F5BDE6A1F").Permission;

        }

        /// <summary>
        /// With no list selection, the dialog gets a null component id along with this screen's ID
        /// and _vesselId.
        /// </summary>
        private void CopyMultipleHDMComponent()
        {
            string componentId = (ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.ComponentId : null);
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateCopyComponentsAcrossCabinAreaDialog(this.NavigationContext, this.ID, componentId, this._vesselId);
        }
        /// <summary>
        /// Needs a selected list item and the permission behind that security key.
        /// </summary>
        private bool CanNavigateSystemArea()
        {
            return ComponentList != null && ComponentList.SelectedItem != null && VMService.ModuleService.GetSecurityKey("HotelDefectManager", "709C1A1F-E1F0-486F-95A0-B264742BA651").Permission;
        }
        private void NavigateSystemArea()
        {
            // Marked as an edit, so when the dialog reports back the tree is not reloaded and only
            // the list selection moves to the saved component.
            _isComponentAdded = false;
            string componentId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.ComponentId : null;
            string systemAreaId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.SystemAreaId : null;
            // The parent id comes from the selected tree node's HDMParentComponentId, not from the
            // list item. Both isChildToSystemArea and isEditMode are true here, which is the
            // difference from Edit.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, systemAreaId, componentId, SelectedCategoryComponent.HDMParentComponentId, SelectedVessel, null, isReadOnly: false, isChildToSystemArea: true, isEditMode: true);
        }

        private void NavigateToMakerDetails(string makerId)
        {
            VMService.ModuleNavigationService.Common.NavigateToMakerDetailsView(NavigationContext, makerId);
        }

        /// <summary>
        /// Carries the parent component id of the node clicked in the tree onto the selected node's
        /// HDMParentComponentId, but only when that value is still empty. Clicking a component node
        /// clears the carried id unless that node also has a parent.
        /// </summary>
        private void GetSelectedTreeItem(SelectionChangedEventArgs input)
        {
            if (input != null && input.OriginalSource != null)
            {
                var treeView = input.OriginalSource as RadTreeView;

                if (treeView != null && treeView.SelectedItem != null)
                {
                    var compSelected = treeView.SelectedItem as ComponentCategoryTreeResponseViewModel;
                    if (compSelected != null && !string.IsNullOrWhiteSpace(compSelected.ComponentId))
                    {
                        _parentComponentId = null;
                    }
                    // Example: clicking a component node with ComponentId C1 and ParentComponentId
                    // P1 first clears the carried id and then sets it to P1. Clicking a category
                    // node with neither value keeps the id from the previous click, so it can
                    // still be copied below.
                    if (compSelected != null && !string.IsNullOrWhiteSpace(compSelected.ParentComponentId))
                    {
                        _parentComponentId = compSelected.ParentComponentId;
                    }

                    // The value is copied only into an empty HDMParentComponentId, so a value
                    // already on the node is not overwritten. AddComponent, Edit and
                    // NavigateSystemArea later pass it to the form as the parent.
                    if (!string.IsNullOrWhiteSpace(_parentComponentId) && SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.HDMParentComponentId))
                    {
                        SelectedCategoryComponent.HDMParentComponentId = _parentComponentId;
                    }
                }
            }
        }

        private void NavigateToCopyComponentView(Dictionary<string, object> _parameters)
        {
            if (_parameters != null)
            {
                // Each key is optional, and a missing one passes null. ComponentId is null and the
                // copy request is passed, so the form receives no existing component, only the
                // category, parent, vessel and copy request.
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,
                    _parameters.ContainsKey("CategoryId") ? Convert.ToString(_parameters["CategoryId"]) : null, null,
                    _parameters.ContainsKey("ParentComponentIdKey") ? Convert.ToString(_parameters["ParentComponentIdKey"]) : null, _parameters.ContainsKey("UserMenuItemParam") ? _parameters["UserMenuItemParam"] as UserMenuItem : null, _parameters.ContainsKey("CopyComponent") ? _parameters["CopyComponent"] as CopyComponentRequest : null, isReadOnly: false, isChildToSystemArea: false, isEditMode: false);
            }
        }
        private void NavigateToRetrieveComponentView(Dictionary<string, object> _parameters)
        {
            if (_parameters != null)
            {
                // Only the component id and the vessel are passed. Category, parent and copy
                // request are all null.
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,
                   null, _parameters.ContainsKey("ComponentId") ? Convert.ToString(_parameters["ComponentId"]) : null,
                                   null, _parameters.ContainsKey("UserMenuItemParam") ? _parameters["UserMenuItemParam"] as UserMenuItem : null, null, isReadOnly: false, isChildToSystemArea: false, isEditMode: false);
            }
        }

        private MenuItem GetActions()
        {
            var actions = new MenuItem();

            var printsCommands = new MenuItemDropDownButton(
                    "Print",
                    "PrintGeometry",
                    new MenuItem("List", "List"),
                    new MenuItem("Details", "Details"),
                    new MenuItem("Critical List", "Critical List"),
                    new MenuItem("Class Listing", "Class Listing")
                )
            {
                DisplaySize = DisplaySize.Large,
                EllipseSize = 18
            };
            // Refresh is always offered. Whether it is enabled follows CanRefresh through
            // RefreshComponentsCommand.
            actions.Items.Add(new MenuItem(Constant.Refresh, Constant.Refresh, Constant.RefreshGeometry, RefreshComponentsCommand) { DisplaySize = DisplaySize.Large });

            // The Regenerate item needs the permission from that security key, which is looked up
            // with no module name.
            if (VMService.ModuleService.GetSecurityKey(null, "17B7355C-0C96-4B70-8741-65E75444DDBD").Permission)
            {
                actions.Items.Add(new MenuItem("Regenerate Equipment Count", "Regenerate Equipment Count", "RegenerateRequestGeomtery", RegenerateEquipmentCodeCountCommand) { DisplaySize = DisplaySize.Large });
            }

            return actions;
        }

        /// <summary>
        /// Adding needs a selected node. If that node requires a parent component, it must already
        /// have one.
        /// </summary>
        private bool CanAddComponent()
        {
            // Example: ParentComponentRequired false gives true at once. True with
            // ParentComponentId "P1" gives true. True with a blank ParentComponentId gives false.
            // The rule reads ParentComponentId, while AddComponent passes HDMParentComponentId to
            // the form.
            return SelectedCategoryComponent != null &&
                (!SelectedCategoryComponent.ParentComponentRequired || SelectedCategoryComponent.ParentComponentRequired && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId));
        }

        private void AddComponent()
        {
            // The same rule is checked again at execute time, since the selection may have changed
            // after CanExecute last ran.
            if (SelectedCategoryComponent != null && (!SelectedCategoryComponent.ParentComponentRequired ||
                (SelectedCategoryComponent.ParentComponentRequired &&
                 !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))))
            {
                // Marks the dialog's reply as an add, so the tree node is reloaded when the saved
                // id comes back through the string message.
                _isComponentAdded = true;
                // A node that cannot hold components opens the category/system-area tree picker
                // instead of the add form.
                if (SelectedCategoryComponent.CanAddComponent)
                {
                    // isChildToSystemArea comes from the node's IsHdmChildSystemArea, read through
                    // the backing field, which holds the same node as the property.
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, SelectedCategoryComponent.CategoryId, null,
                        SelectedCategoryComponent.HDMParentComponentId, SelectedVessel, null, isReadOnly: false, isChildToSystemArea: _selectedCategoryComponent.IsHdmChildSystemArea, isEditMode: false);
                }
                else
                {
                    // The picker receives this screen's ID, which is also the token on which
                    // NavigateAddComponent listens for a tree node.
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateComponentCategorySystemAreaTree(NavigationContext, SelectedVessel, this.ID, SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId, false, SelectedCategoryComponent.ParentComponentId, true, true, false);
                }
            }
        }

        private bool CanEdit()
        {
            return ComponentList != null && ComponentList.SelectedItem != null;
        }

        private void Edit()
        {
            // Marked as an edit, so the reply only reselects the component in the list.
            _isComponentAdded = false;
            string componentId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.ComponentId : null;
            string systemAreaId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.SystemAreaId : null;
            // Opens the same form as the add path, with the list item's system area and component
            // ids, not read-only, and with the selected tree node's HDMParentComponentId as
            // parent.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, systemAreaId, componentId, SelectedCategoryComponent.HDMParentComponentId, SelectedVessel, null, isReadOnly: false, isChildToSystemArea: false, isEditMode: false);
        }
        private void ViewComponent()
        {
            // Marked as not an add, so the reply does not reload the tree.
            _isComponentAdded = false;
            string componentId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.ComponentId : null;
            string systemAreaId = ComponentList != null && ComponentList.SelectedItem != null ? ComponentList.SelectedItem.SystemAreaId : null;
            // Opens the form read-only. Unlike Edit, the parent comes from the tree node's
            // ParentComponentId rather than HDMParentComponentId.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, systemAreaId, componentId, SelectedCategoryComponent.ParentComponentId, SelectedVessel, null, isReadOnly: true, isChildToSystemArea: false, isEditMode: false);
        }

        private bool CanViewComponent()
        {
            return ComponentList != null && ComponentList.SelectedItem != null;
        }

        private bool CanSearchComponent()
        {
            // A tree node is needed because the request is built from the selected node's ids.
            return CategoryComponent != null && SelectedCategoryComponent != null;
        }

        private void SearchComponent()
        {
            // The request is built first, so it reflects the filters at the time of the click.
            var searchRequest = GetSearchRequestForComponent();
            if (ComponentList == null)
            {
                // Created for SelectedVessel's id only when no list exists yet.
                // GetVesselComponentAsync normally creates the list during a vessel load.
                ComponentList = new HotelDefectComponentCollectionViewModel(NavigationContext, SelectedVessel.Identifier);
            }
            // Commands are re-evaluated after each completed list refresh and after each change of
            // the list's selected item.
            ComponentList.OnRefreshComplete += RaiseCommandChanges;
            ComponentList.SelectedItemChanged += RaiseCommandChanges;
            ComponentList.RefreshComponentDetails(searchRequest);
        }

        private bool CanLocateComponent()
        {
            // Also needs a ComponentId, since the path request searches by it.
            return ComponentList != null && ComponentList.SelectedItem != null && !string.IsNullOrWhiteSpace(ComponentList.SelectedItem.ComponentId);
        }

        private void LocateComponent()
        {
            // Started without being awaited. The Task is held only in a local, so the command
            // returns at once.
            var component = LocateComponentAsync();
        }

        /// <summary>
        /// Runs a locate: records the target, arranges for it to be selected in the list once the
        /// list refreshes, then fetches its path and expands the tree along it. The two awaits must
        /// stay in this order, because the traversal reads _componentPathList, which
        /// GetAreaPathList sets.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            if (ComponentList == null || ComponentList.SelectedItem == null)
                return;
            // Captured before the awaits, because the list selection can change while the path is
            // being fetched.
            _selectedComponentId = ComponentList.SelectedItem.ComponentId;
            _selectedSystemAreaId = ComponentList.SelectedItem.SystemAreaId;

            // SetSelectedComponent unsubscribes itself, so this handler fires only on the next
            // refresh.
            ComponentList.OnRefreshComplete += SetSelectedComponent;

            await GetAreaPathList();
            await TraverseThroughComponentHierarchyList();
        }

        /// <summary>
        /// Expands the tree down the path from GetAreaPathList, from the root downward. For each
        /// step it refreshes the current node's children and then descends. An entry with no PgrId
        /// descends to a top system area by SyaId. Otherwise it prefers a PtrId component match and
        /// then a CategoryId match. The walk stops at the first step with no match. Only the field
        /// is changed, so no per-level change handlers run; the property-change notification and
        /// the list refresh are raised once at the end.
        /// </summary>
        private async Task TraverseThroughComponentHierarchyList()
        {
            if (_componentPathList == null || !_componentPathList.Any() || CategoryComponent == null)
                return;
            // The walk starts at the root, which GetVesselComponentAsync places first in
            // CategoryComponent.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var componentPath in _componentPathList)
            {
                // The children must be refreshed before the lookup below, because
                // ChildCategoryComponent only holds the levels that have already loaded.
                await RefreshComponentTree();
                if (string.IsNullOrWhiteSpace(componentPath.PgrId))
                {
                    // Example path after sorting: an entry with no PgrId and TopSystemAreaId S1,
                    // then one with PgrId G2 and PtrId C7, then one with PgrId G3. The walk goes
                    // from the root to the child with SyaId S1, then to the child with ComponentId
                    // C7 (or CategoryId G2 if there is none), then to the child with CategoryId
                    // G3.
                    var topSystemArea =
                        _selectedCategoryComponent.ChildCategoryComponent
                            .FirstOrDefault(child => child.SyaId == componentPath.TopSystemAreaId);
                    if (topSystemArea == null)
                    {
                        break;
                    }
                    _selectedCategoryComponent = topSystemArea;
                }
                else if (!string.IsNullOrWhiteSpace(componentPath.PtrId) &&
                         _selectedCategoryComponent.ChildCategoryComponent.Any(child =>
                             child.ComponentId == componentPath.PtrId))
                {
                    // A PtrId match is tried before a CategoryId match. A blank PtrId goes
                    // straight to the CategoryId test.
                    _selectedCategoryComponent =
                        _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child =>
                            child.ComponentId == componentPath.PtrId);
                }
                else if (_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == componentPath.PgrId))
                {
                    _selectedCategoryComponent =
                            _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == componentPath.PgrId);

                }
                else if (!_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == componentPath.PgrId) && !_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.ComponentId == componentPath.PtrId))
                {
                    // Reached when neither a CategoryId nor a ComponentId matches. The deepest
                    // node found so far stays the selection.
                    break;
                }
            }

            // One notification after the walk makes the view show the final node. The node's own
            // change handler does not run.
            RaisePropertyChanged(() => SelectedCategoryComponent);
            if (ComponentList != null)
            {
                // The list is refreshed with a request built from the final node and the current
                // filters.
                ComponentList.RefreshComponentDetails(GetSearchRequestForComponent());
            }

        }


        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            try
            {
                if (_selectedCategoryComponent != null && _selectedVessel != null)
                {
                    // Loads the children of the node held in the field, which the traversal moves
                    // without the property setter. A cancellation is swallowed, and the busy
                    // counter is released in finally.
                    await _selectedCategoryComponent.RefreshHDMComponentSystemAreaTree(_selectedVessel.Identifier, GetCurrentCancellationToken(), IsMasterSystemAreaTreeSelected, _useTreeWithComponentHierarchy);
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

        private async Task GetAreaPathList()
        {
            // A list item without a SystemAreaId returns here before any request is made.
            if (ComponentList == null || ComponentList.SelectedItem == null || string.IsNullOrWhiteSpace(ComponentList.SelectedItem.SystemAreaId))
                return;
            List<ComponentHierarchyResponse> componentPathList = new List<ComponentHierarchyResponse>();
            AddIsBusy();
            // A new token is created so that earlier pending requests are cancelled, and the
            // request below reads it through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                componentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _selectedComponentId,
                    SystemAreaId = _selectedSystemAreaId
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentPathList != null && componentPathList.Any())
            {
                // Sorted by descending Index so that the traversal starts from the outermost
                // level. For example, Index values 0, 1, 2 are walked as 2, 1, 0. If the server
                // returns nothing, the previous path stays in place.
                _componentPathList = componentPathList.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }
        /// <summary>
        /// Runs once, when the list next refreshes after a locate, and selects the located
        /// component if it is present.
        /// </summary>
        private void SetSelectedComponent()
        {
            // Detached before anything else, so it handles exactly one refresh even when the
            // target is missing.
            ComponentList.OnRefreshComplete -= SetSelectedComponent;
            if (ComponentList.Any())
            {
                // If the target is not in the refreshed list, FirstOrDefault returns null and the
                // selection is cleared.
                ComponentList.SelectedItem =
                    ComponentList.FirstOrDefault(component => component.ComponentId == _selectedComponentId);
            }
        }

        private bool CanRefresh()
        {
            // Disabled while any load holds the busy counter, or before a tree node exists.
            return !IsBusy && SelectedCategoryComponent != null;
        }

        private void Refresh()
        {
            // Clearing the flag lets SelectDefaultSystemArea pick the first system area again
            // after the reload.
            _isVesselChanged = false;
            GetVesselComponent(_param);
        }

        private void CreateAddNewComponentGroupMenu()
        {
            AddNewComponentGroup = new MenuItem();
            // The Add button shares AddCommand with ContextOperations, so both enable and disable
            // together.
            MenuItem component = new MenuItem("Add", "Add Component", "PlusGeometry", AddCommand) { DisplaySize = DisplaySize.Large };
            AddNewComponentGroup.Items.Add(component);
        }

        /// <summary>
        /// Message handler that runs after an add or edit dialog closes. After an add the tree node
        /// is reloaded so the new item appears. In both cases the list selects the saved component.
        /// </summary>
        private void RefreshComponentTree(string addOrEditedComponentId)
        {
            if (_isComponentAdded)
            {
                // The value true asks for a forced child reload of the selected node, which also
                // re-runs the list search outside a locate.
                OnSelectedCategoryComponentChange(true);
            }

            // The list is told whether the id belongs to a newly added component or an edited one.
            ComponentList.SetComponentSeleted(addOrEditedComponentId, _isComponentAdded);
            // Reset so that a later edit is not treated as an add.
            _isComponentAdded = false;
        }

        private void RemoveComponentIsBusy()
        {
            ComponentList.OnRefreshComplete -= RemoveComponentIsBusy;
            RemoveIsBusy();
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>();
            // The items appear in the menu in this order.
            contextMenu.Add(new MenuItem() { Label = "View", Command = ViewComponentCommand, Icon = new ResourceIcon("ViewGeometry"), });
            contextMenu.Add(new MenuItem() { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });
            contextMenu.Add(new MenuItem() { Label = "Copy", Command = CopyCommand, Icon = new ResourceIcon("CopyGeometry") });
            contextMenu.Add(new MenuItem() { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry") });
            contextMenu.Add(new MenuItem() { Label = "Copy multiple components", Command = CopyMultipleComponentsCommand, Icon = new ResourceIcon("CopyGeometry") });

            return contextMenu;
        }

        /// <summary>
        /// Reassigning ComponentName and ClassCode to themselves keeps their current values. Only
        /// the advanced-filter fields are reset.
        /// </summary>
        private void ResetListing()
        {
            ComponentName = ComponentName;
            ClassCode = ClassCode;
            if (_isAdvancedFilterApplied)
            {
                if (DesignerLookup != null)
                {
                    DesignerLookup.SelectedItem = null;
                }

                if (MakerLookup != null)
                {
                    MakerLookup.SelectedItem = null;
                }

                // Reset explicitly to the All member, whereas GetCriticalityList picks the first
                // member.
                SelectedCriticality = EvraTo.Framework.HotelDefectManager.ViewModel.Data.Enumerations.Criticality.All;

                OnlyUnassigned = false;
                AlternativeNumber = null;
                OnlyWithClassCode = false;
                IsOnlyPMSLinked = false;
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // One header view model is reused across vessels, and only its VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();

            // Fills in a missing display text from the header. This happens in vessel view, where
            // Refresh creates the UserMenuItem with only Identifier and type.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Replaces the position with the earliest DateOfArrival among the vessel's current
        /// positions. If there is none, or the request is cancelled, a placeholder built from the
        /// vessel id and name is used instead.
        /// </summary>
        private async Task GetVesselPosition()
        {
            // A new token cancels requests made under the previous one. The position request below
            // reads it through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;

            if (VesselNextPosition != null)
            {
                // Cleared first, so RemainingDaysStatus reads "" during the fetch.
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }

            // Example: positions arriving on the 10th and on the 4th give the one arriving on the
            // 4th.
            if (vesselPositions != null && vesselPositions.Any()) nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // This fallback dereferences SelectedVessel, so it relies on a vessel having been
            // chosen.
            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// Builds the search request from the selected node and the filters. A node with a
        /// ParentComponentId searches under that parent instead of its own ComponentId. Model,
        /// alternative number and the PMS-linked filter are sent only while the advanced filter is
        /// on. IsCritical is -1 when no criticality is selected, and otherwise the enum key value.
        /// </summary>
        private HDMSearchComponentsRequest GetSearchRequestForComponent()
        {
            // VesselId is null when no vessel has been chosen.
            var component = new HDMSearchComponentsRequest
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null
            };
            if (SelectedCategoryComponent != null)
            {
                // A blank CategoryId is sent as null.
                component.SystemAreaId = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) ? SelectedCategoryComponent.CategoryId : null;
                component.ComponentId = SelectedCategoryComponent.ComponentId;
                // TopSystemAreaId carries the node's SyaId, which GetComponentAreaHierarcyPath
                // also uses to recognise a top system area.
                component.TopSystemAreaId = SelectedCategoryComponent.SyaId;
            }

            component.ComponentName = ComponentName;
            // The maker is sent in both filter modes. The else branch below sets it again to the
            // same value.
            component.MakerId = MakerLookup != null && MakerLookup.SelectedItem != null && MakerLookup.SelectedItem.Entity != null ? MakerLookup.SelectedItem.Entity.Identifier : null;
            if (_isAdvancedFilterApplied)
            {
                component.ModelId = TypeLookup != null && TypeLookup.SelectedItem != null && TypeLookup.SelectedItem.Entity != null ? TypeLookup.SelectedItem.Entity.Identifier : null;
                component.AlternativeNumber = !string.IsNullOrWhiteSpace(AlternativeNumber) ? AlternativeNumber : null;
                // Sent only in advanced mode; the else branch forces false.
                component.IsPMSComponentLinked = IsOnlyPMSLinked;
            }
            else
            {
                component.MakerId = MakerLookup != null && MakerLookup.SelectedItem != null && MakerLookup.SelectedItem.Entity != null ? MakerLookup.SelectedItem.Entity.Identifier : null;
                component.ModelId = null;
                component.AlternativeNumber = null;
                component.IsPMSComponentLinked = false;
            }

            // SelectedCategoryComponent is dereferenced without a check here, although the block
            // above does check it for null.
            if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
            {
                component.ComponentId = SelectedCategoryComponent.ParentComponentId;
            }

            // Example: a null SelectedCriticality gives -1. A selected member is sent as its key
            // value converted to a short.
            component.IsCritical = SelectedCriticality == null ? -1 : Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());

            return component;
        }

        private void GetCriticalityList()
        {
            // Every member of the enum, in declaration order.
            Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());

            if (Criticality != null && Criticality.Any())
            {
                // The first member becomes the selection, so a criticality chosen before the
                // reload is replaced.
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        private void OnSelectedVesselChanged()
        {
            // A new vessel clears the search inputs, and then the commands re-evaluate for it.
            ClearSearch();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs whenever the tree selection changes. It starts loading the child nodes and the
        /// component list without awaiting them. Outside a locate it records which id the
        /// breadcrumb should resolve: a component node by its ComponentId, or a category node by
        /// its CategoryId plus ParentComponentId. During a locate those ids belong to the locate
        /// and are left unchanged.
        /// </summary>
        private void OnSelectedCategoryComponentChange(bool refreshTree)
        {
            // Not awaited, so the setter that called this returns at once while the children and
            // the list load.
            var TaskChildComponent = GetChildComponents(refreshTree);
            if (!_isLocatingComponent)
            {
                if (SelectedCategoryComponent != null)
                {
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                    {
                        // A component node resolves by its own id.
                        _selectedComponentId = SelectedCategoryComponent.ComponentId;
                        _selectedSystemAreaId = null;
                    }
                    else
                    {
                        // Example: a category node with CategoryId G5 and ParentComponentId P2
                        // asks for the breadcrumb of G5 under P2.
                        _selectedSystemAreaId = SelectedCategoryComponent.CategoryId;
                        _selectedComponentId = SelectedCategoryComponent.ParentComponentId;
                    }
                }
                // Uses the current token. A later CreateCurrentCancelationToken elsewhere cancels
                // this request.
                var BreadCrumbTask = GetComponentAreaHierarcyPath(GetCurrentCancellationToken());
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the breadcrumb for the selected node. A node with a SyaId is a top system area,
        /// so its breadcrumb is built locally as a single entry and the server is not called. Any
        /// other node, or any node while locating, gets its path from GetComponentBreadcrumb. The
        /// server list is shown in descending Index order.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // Cleared first, so a skipped or cancelled request leaves no stale breadcrumb.
            _componentHierarchy = null;
            if (_isLocatingComponent || (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)))
            {
                try
                {
                    // With both ids blank, no request is made and the breadcrumb becomes null.
                    if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId) ||
                        !string.IsNullOrWhiteSpace(_selectedComponentId))
                    {
                        var treeRequest = new ComponentCategoryTreeRequest()
                        {
                            CategoryId = _selectedSystemAreaId,
                            ComponentId = _selectedComponentId,
                            VesselId = _vesselId,
                            FunctionalArea = SystemAreaFunctionalType.Hotel
                        };
                        _componentHierarchy =
                            await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest,
                                cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                if (_componentHierarchy != null && _componentHierarchy.Any())
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(_componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                    // Example: entries with Index 0, 1, 2 are shown as 2, 1, 0.
                    ComponentAreaHierarchyList = ComponentAreaHierarchyList
                        .OrderByDescending(x => x.Index)
                        .ToList();
                }
                else
                {
                    ComponentAreaHierarchyList = null;
                }

                if (_isLocatingComponent)
                {
                    // During a locate, the fresh breadcrumb drives the next step of the tree walk.
                    SetSelectedCategoryComponentTree();
                }
            }
            else
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    // Builds a single entry from the node's name and SyaId.
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>()
                    {
                        new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                        {
                            Name = SelectedCategoryComponent.Name,
                            TopSystemAreaId = SelectedCategoryComponent.SyaId
                        },NavigationContext)
                    };
                }
            }
        }

        /// <summary>
        /// Walks the tree one level at a time toward _selectedComponentId while locating. It looks
        /// among the children of SelectedCategoryComponent for the next breadcrumb entry, selects
        /// that child, and subscribes to the child's OnChildCategoryComponentLoaded so it runs
        /// again once the next level has loaded. The walk ends when the target itself is selected,
        /// which also clears _isLocatingComponent.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                // Uses the same descending Index order as the breadcrumb display. Remove below
                // keeps that order.
                _componentHierarchy = _componentHierarchy
                                        .OrderByDescending(x => x.Index)
                                        .ToList();
                if (_previousSelectedCategoryComponent != null)
                {
                    // Unsubscribes from the previous level first so that one load event cannot set
                    // off two walks.
                    _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= SetSelectedCategoryComponentTree;
                }

                ComponentCategoryTreeResponseViewModel currentCategoryComponent = null;

                // The target itself is tried first among the direct children.
                currentCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == _selectedComponentId);
                if (currentCategoryComponent == null)
                {
                    foreach (var item in _componentHierarchy)
                    {
                        // Order of precedence for each entry: a top system area (TopSystemAreaId
                        // with no PgrId) by SyaId, then a PtrId component, then a PgrId category,
                        // then a ParentId component. Entries are tried in list order until one
                        // matches a child.
                        if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId))
                        {
                            currentCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                        }
                        else if (!string.IsNullOrWhiteSpace(item.PtrId))
                        {
                            currentCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                        }
                        else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                        {
                            if (!string.IsNullOrWhiteSpace(item.PgrId))
                            {
                                currentCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                            }
                            else if (!string.IsNullOrWhiteSpace(item.ParentId))
                            {
                                currentCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                            }
                        }

                        if (currentCategoryComponent != null)
                        {
                            // Removing the matched entry means the next level does not match the
                            // same breadcrumb entry again. Breaking straight after the Remove
                            // keeps the foreach from touching the modified list.
                            _componentHierarchy.Remove(item);
                            break;
                        }

                    }

                    // Remembered only when the target was not a direct child.
                    _previousSelectedCategoryComponent = currentCategoryComponent;
                }

                if (currentCategoryComponent != null)
                {
                    if (currentCategoryComponent.ComponentId == _selectedComponentId)
                    {
                        // The target has been reached, so the locate state is cleared. Later
                        // selection changes then go back to normal search and breadcrumb handling.
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                        _isLocatingComponent = false;
                    }
                    else
                    {
                        // Re-entry point: once this node's children load, the handler runs again
                        // one level deeper.
                        currentCategoryComponent.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    }
                    // Assigning the property here, rather than the field, runs
                    // OnSelectedCategoryComponentChange, and that is what loads this node's
                    // children.
                    SelectedCategoryComponent = currentCategoryComponent;
                    // Also marks the node as selected in the tree.
                    SelectedCategoryComponent.IsSelected = true;
                }
            }

        }

        /// <summary>
        /// Loads the children of the selected node for the current vessel. The hierarchy-tree flag
        /// comes from the vessel attribute. Outside a locate it then re-runs the component search
        /// for the node. A locate refreshes the list itself once the target has been reached.
        /// </summary>
        private async Task GetChildComponents(bool refresh)
        {
            if (SelectedCategoryComponent != null)
            {
                // The current token is used, not a new one, so a later reload cancels this load.
                var token = GetCurrentCancellationToken();
                // SelectedVessel is dereferenced without a null check. This assumes a vessel has
                // been chosen before any tree node can be selected.
                if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    // refresh is true after an add or a delete, which forces the children to be
                    // fetched again.
                    await SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(SelectedVessel.Identifier, token, IsMasterSystemAreaTreeSelected, _useTreeWithComponentHierarchy, refresh);
                }

                if (!_isLocatingComponent)
                {
                    var searchRequest = GetSearchRequestForComponent();
                    // The list is refreshed with the filters for the node just selected.
                    ComponentList.RefreshComponentDetails(searchRequest);
                }
            }
            RaiseCommandChanges();
        }


        private void OnSystemAreaSelectionChange()
        {
            // Without a vessel nothing reloads; the flag then takes effect on the next load.
            if (SelectedVessel != null)
            {
                GetVesselComponent(_param);
            }
        }

        private void NavigateAddComponent(ComponentCategoryTreeResponseViewModel selectedCategoryComponent)
        {
            if (selectedCategoryComponent != null)
            {                
                // The node comes from the tree picker's message. Its IsHdmChildSystemArea decides
                // isChildToSystemArea.
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,
                    selectedCategoryComponent.CategoryId, null, selectedCategoryComponent.ParentComponentId, SelectedVessel, null,
                    isReadOnly: false, isChildToSystemArea: selectedCategoryComponent.IsHdmChildSystemArea, isEditMode: false);
            }
        }

        private void GetVesselComponent(HotelDefectManagerStartParameter parameter)
        {
            // A fire-and-forget wrapper with the signature that the side filter's
            // ApplyFilterAction subscribes.
            var vesselComponentTask = GetVesselComponentAsync(parameter);
        }

        /// <summary>
        /// Full reload for a vessel. It takes the vessel from the side filter, loads the position,
        /// then loads the header details and the hierarchy-tree attribute in parallel. After that
        /// it rebuilds the tree with a single root node named after the vessel, recreates the
        /// component list, and rebinds the lookups and the criticality list.
        /// </summary>
        private async Task GetVesselComponentAsync(HotelDefectManagerStartParameter parameter)
        {
            // When the filter has no vessel list, SelectedVessel keeps the value set in Refresh
            // and no position is loaded.
            if (SideListFilter != null && SideListFilter.Vessels != null)
            {
                // Closes the vessel picker because a vessel is now being loaded.
                SideListFilter.IsVesselsOpen = false;
                if (SideListFilter.Filter != null)
                {
                    SelectedVessel = SideListFilter.Filter.MenuItem;
                }
                // Awaited before the token below is created, since GetVesselPosition makes its own
                // token.
                await GetVesselPosition();
            }

            AddIsBusy();
            // Replaces the token from GetVesselPosition, so the attribute request and the tree
            // loads that follow share this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Both calls must finish before the tree is built. The root node's name comes from
                // the header, and the tree-mode flag comes from the attribute check.
                await Task.WhenAll(
                    GetVesselHeaderDetail(SelectedVessel.Identifier),
                    CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token)
                );
            }
            finally
            {
                RemoveIsBusy();
            }

            if (VesselHeaderDetail != null)
            {
                // The root is named after the vessel, marked as having children, and given the
                // Hotel functional area.
                var systemArea = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                        ? VesselHeaderDetail.VesselDetail.Name
                        : null,
                    HasChild = true
                }, NavigationContext, new ComponentCategoryTreeParameters
                {
                    FunctionalAreaType = SystemAreaFunctionalType.Hotel
                }, false);
                // Once the root's children load, SelectDefaultSystemArea picks the first system
                // area, and it does so only once per vessel load.
                systemArea.OnChildCategoryComponentLoaded += SelectDefaultSystemArea;

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }

                // Old nodes are cleaned up before the collection is cleared.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(systemArea);
                // Setting the property runs OnSelectedCategoryComponentChange, which loads the
                // root's children and so raises the event subscribed above.
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    _vesselId = SelectedVessel.Identifier;
                    // The list is created with a null vessel id, so the check below always finds a
                    // different vessel and takes the initial-load branch whenever the list was
                    // recreated.
                    ComponentList = new HotelDefectComponentCollectionViewModel(NavigationContext, null);
                    // Handlers are attached to the new list so that the commands follow its
                    // refreshes and selection.
                    ComponentList.OnRefreshComplete += RaiseCommandChanges;
                    ComponentList.SelectedItemChanged += RaiseCommandChanges;
                }

                if (!Equals(ComponentList.VesselId, SelectedVessel.Identifier))
                {
                    ComponentList.IsInitialLoad = true;
                    ComponentList.VesselId = SelectedVessel.Identifier;
                    ResetListing();
                }
                else if (!string.IsNullOrWhiteSpace(ComponentList.VesselId))
                {
                    // Same vessel and existing list: the list is only refreshed.
                    ComponentList.Refresh();
                }
            }

            // New lookups are created on every load, so earlier maker, designer and type choices
            // are dropped.
            BindLookups();

            GetCriticalityList();
        }

        /// <summary>
        /// Picks the first system area the first time the root's children load. After that
        /// _isVesselChanged stays true until Refresh resets it, so later child reloads do not take
        /// the selection away from the user.
        /// </summary>
        private void SelectDefaultSystemArea()
        {
            if (!_isVesselChanged)
            {
                // Only when the root already has children.
                if (SelectedCategoryComponent.ChildCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent.Any())
                {
                    // Assigning the property starts the child load and search for that system
                    // area.
                    SelectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
                }
                _isVesselChanged = true;
            }


        }

        private void BindLookups()
        {
            if (CategoryComponent != null)
            {
                // The lookups are created only once a tree exists.
                DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, null, null);
                MakerLookup = new MakerLookupControlViewModel(NavigationContext, null);
                TypeLookup = new ModelLookupControlViewModel(NavigationContext, null, null);
            }
        }



        /// <summary>
        /// Clears the search inputs. The advanced fields are reset only while the advanced filter
        /// is shown; otherwise only the maker lookup is cleared.
        /// </summary>
        private void ClearSearch()
        {
            ComponentName = null;
            ClassCode = null;
            if (IsAdvancedFilterApplied)
            {
                if (DesignerLookup != null)
                {
                    DesignerLookup.Clear();
                }
                if (MakerLookup != null)
                {
                    MakerLookup.Clear();
                }

                if (TypeLookup != null)
                {
                    TypeLookup.Clear();
                }

                // An empty string here and null in ResetListing. The request builder sends either
                // one as null.
                AlternativeNumber = string.Empty;
                OnlyWithClassCode = false;
                OnlyUnassigned = false;
                IsOnlyPMSLinked = false;
                // Example: a selected criticality resets to the first member, and a null one stays
                // null.
                if (SelectedCriticality != null)
                {
                    if (Criticality != null && Criticality.Any())
                    {
                        SelectedCriticality = Criticality.FirstOrDefault();
                    }
                    else
                    {
                        SelectedCriticality = null;
                    }
                }

            }
            else
            {
                // In simple mode only the maker is cleared, because it is the only lookup the
                // simple-mode request sends.
                if (MakerLookup != null)
                {
                    MakerLookup.Clear();
                }
            }

        }


        private bool CanDeleteComponent()
        {
            return ComponentList?.SelectedItem != null;
        }

        private void DeleteComponent()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Equals handles the boxed result. False, null or any other value does
                    // nothing.
                    if (Equals(value, true))
                    {
                        // Started without being awaited.
                        var deleteComponentTask = DeleteComponentAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }

        private bool CanCopyComponent()
        {
            return ComponentList?.SelectedItem != null;
        }

        private void CopyComponent()
        {
            // Marks the reply as an add, so the tree node is reloaded when the copied component's
            // id comes back.
            _isComponentAdded = true;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateCopyComponent(NavigationContext, ID, ComponentList.SelectedItem, SelectedVessel);
        }

        /// <summary>
        /// Deletes the selected component together with its children. On success the selected
        /// node's children and the list are reloaded. A cancelled request or a failed response
        /// leaves the screen as it is.
        /// </summary>
        private async Task DeleteComponentAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            // The id is captured before the await so that the delete targets the item that was
            // selected when the user confirmed.
            var componentId = ComponentList.SelectedItem.ComponentId;
            var request = new DeleteHDMComponentRequest()
            {
                VesselId = _vesselId,
                ComponentId = componentId,
                DeleteChildComponents = true
            };

            try
            {
                // A blank id skips the call. The response then stays null and nothing else
                // happens.
                if (!string.IsNullOrWhiteSpace(componentId))
                {
                    response = await VMService.DataService.SSHotelDefectManagerAPI.DeleteHDMComponent(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response?.OperationSuccess == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Component deleted successfully.");
                // Forces a reload of the selected node's children, which also refreshes the list
                // outside a locate.
                await GetChildComponents(true);
            }
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's HotelUsingComponentHierarchyTree
        /// attribute. A missing attribute, a null value or a cancelled request all fall back to
        /// false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.HotelUsingComponentHierarchyTree }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The attribute is found by a lookup code equal to the enum member's key value.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.HotelUsingComponentHierarchyTree.GetKeyValue()))
            {
                var defaultAttrType = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.HotelUsingComponentHierarchyTree.GetKeyValue());
                if (defaultAttrType != null && defaultAttrType.ValueBit != null)
                {
                    _useTreeWithComponentHierarchy = (bool)defaultAttrType.ValueBit;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        private bool CanRegenerateEquipmentCodeCount()
        {
            // Needs only a vessel, with no list or tree selection.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void RegenerateEquipmentCodeCount()
        {
            SaveRegenrateEquipmentCodeBackWithBackground();
        }

        /// <summary>
        /// Starts the equipment code and count fix on a BackgroundWorker. The "started" alert is
        /// shown at once, and the success alert appears only if the service returns true.
        /// </summary>
        private void SaveRegenrateEquipmentCodeBackWithBackground()
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += BackgroundWorker_DoWork;
            worker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();
            // Shown immediately, whatever the outcome.
            VMService.DialogService.AlertOnUI(MessageType.Success, "Regeneration process for Hierarchy Component count started");
        }
        /// <summary>
        /// Because this handler is async void, DoWork returns at the first await.
        /// RunWorkerCompleted can therefore fire and dispose the worker before the service call has
        /// finished.
        /// </summary>
        private async void BackgroundWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            EquipmentConfigurationFixType type = EquipmentConfigurationFixType.FixEquipmentCodeAndCountInComponentTree;
            await SaveRegenerateComponentCodeDetail(type);
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs eventArgs)
        {
            (sender as System.ComponentModel.BackgroundWorker).Dispose();
        }

        private async Task SaveRegenerateComponentCodeDetail(EquipmentConfigurationFixType type)
        {
            var response = false;

            // A default token, which is never cancelled; this request is not tied to the screen's
            // cancellation.
            System.Threading.CancellationToken token = new CancellationToken();
            try
            {
                var request = new FixEquipmentCodeAndCountRequest
                {
                    VesselId = _vesselId,
                    FixType = type
                };

                // Uses _vesselId as it stands when the call runs.
                response = await this.VMService.DataService.VesselServiceCoreAPI.FixEquipmentCodeAndCount(request, token);

            }
            catch (OperationCanceledException)
            {

            }

            // No alert is shown when the result is false or the request was cancelled.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The component count for the Hierarchy Explorer regenerated successfully.");
            }
        }

        /// <summary>
        /// Method to refresh the page
        /// </summary>
        /// <param name="isRefresh"></param>
        private void RefreshPage(bool isRefresh)
        {
            // A false value is ignored. True runs Refresh(), which resets _isVesselChanged and
            // reloads with _param.
            if (isRefresh)
            {
                Refresh();
            }
        }

        private bool CanRemoveAcrossCabinArea()
        {
            // Example: a selected item with ParentComponentId "P1" and the permission gives true.
            // An item with no parent gives false.
            return this.ComponentList?.SelectedItem != null
                && this.VMService.ModuleService.GetSecurityKey("HotelDefectManager", "47B019CE-21CD-4536-B0FB-39030D4B44CF").Permission
                && !string.IsNullOrWhiteSpace(this.ComponentList.SelectedItem.ParentComponentId);
        }

        private void RemoveAcrossCabinArea()
        {
            // Passes this screen's ID along with the vessel and component ids.
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToRemoveComponentAcrossCabinDialogView(this.NavigationContext, this._vesselId, this.ComponentList.SelectedItem.ComponentId, this.ID);
        }

        /// <summary>
        /// Also checked again at execute time, because the selection can change after CanExecute
        /// was last evaluated.
        /// </summary>
        private bool CanCopyMultipleComponents()
        {
            return ComponentList != null
                && ComponentList.SelectedItem != null
                && !string.IsNullOrWhiteSpace(ComponentList.SelectedItem.ParentComponentId)
                && this.VMService.ModuleService.GetSecurityKey("HotelDefectManager", "4E3D7A90-531F-4BB1-A8F0-70944167AD1F").Permission;
        }

        private void CopyMultipleComponents()
        {
            if (CanCopyMultipleComponents())
            {
                // Passes the list item's component, parent and system area ids, together with the
                // vessel and this screen's ID.
                this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToCopyMultipleComponentsWizardDialog(NavigationContext, this._vesselId, ComponentList.SelectedItem.ComponentId, ComponentList.SelectedItem.ParentComponentId, ComponentList.SelectedItem.SystemAreaId, this.ID);
            }
        }

        #endregion

        #region <<Cleanup>>
        /// <summary>
        /// Unregisters every Messenger handler from the constructor, detaches event handlers and
        /// releases the child view models. Without this, the static Messenger would keep this
        /// instance alive and would keep delivering messages to it.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, Constant.RetrieveComponentToken, NavigateToRetrieveComponentView);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, Constant.CopyComponentToken, NavigateToCopyComponentView);

            Messenger.Default.Unregister<string>(this, ID, RefreshComponentTree);
            Messenger.Default.Unregister<ComponentCategoryTreeResponseViewModel>(this, ID, NavigateAddComponent);
            Messenger.Default.Unregister<bool>(this, ID, RefreshPage);
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (ContextOperations != null)
            {
                ContextOperations.CleanupItems();
                ContextOperations.Clear();
                ContextOperations.Cleanup();
                ContextOperations = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (ComponentList != null)
            {
                // The handlers are detached before Cleanup, so the list holds no reference back to
                // this instance.
                ComponentList.SelectedItemChanged -= RaiseCommandChanges;
                ComponentList.OnRefreshComplete -= RaiseCommandChanges;
                ComponentList.Cleanup();
                ComponentList = null;
            }
            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SideListFilter != null)
            {
                // Detached so that the filter's Apply can no longer start a reload here.
                SideListFilter.ApplyFilterAction -= GetVesselComponent;
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            // Setting the property to null runs OnSelectedVesselChanged. That clears the search
            // using the lookups, which are cleaned up further below, and re-evaluates the
            // commands.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            // Setting the property to null runs OnSelectedCategoryComponentChange. With no node,
            // it loads nothing and only re-evaluates the commands.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            if (MakerLookup != null)
            {
                MakerLookup.Clear();
                MakerLookup.Cleanup();
                MakerLookup = null;
            }

            if (DesignerLookup != null)
            {
                DesignerLookup.Clear();
                DesignerLookup.Cleanup();
                DesignerLookup = null;
            }

            if (TypeLookup != null)
            {
                TypeLookup.Clear();
                TypeLookup.Cleanup();
                TypeLookup = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (Criticality != null)
            {
                Criticality.Cleanup();
                Criticality = null;
            }

            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }

            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.ForEach(x => x.Cleanup());
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_previousSelectedCategoryComponent != null)
            {
                _previousSelectedCategoryComponent.Cleanup();
                _previousSelectedCategoryComponent = null;
            }

            if (_componentPathList != null)
            {
                _componentPathList.Clear();
                _componentPathList = null;
            }
            // The command fields are cleared, so their getters would build new commands if read
            // after Cleanup.
            _addCommand = null;
            _clearCommand = null;
            _searchCommand = null;
            _viewComponentCommand = null;
            _refreshComponentsCommand = null;
            _editCommand = null;
            _deleteCommand = null;
            _removeAcrossCabinAreaCommand = null;
            _copyMultipleComponentsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
