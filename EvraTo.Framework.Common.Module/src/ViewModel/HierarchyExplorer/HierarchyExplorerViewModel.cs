/*
 * Runs a dialog in which the user picks a tree node, a component, or several components from one
 * vessel's system-area tree. RefreshAsync reads the parameter, builds an empty result list and
 * reads one vessel attribute. It may then load a path to a preselected component and the
 * marketplace texts, and finally builds a one-node tree. Each change of SelectedCategoryComponent
 * starts OnSelectedSystemAreaChanged, which loads that node's children through a call chosen by
 * the origin module, may move the selection further down, and may rerun the search. Select builds
 * the result for the selection type, sends it through the messenger under the caller's ParentId,
 * and closes. The selection-change logic shares _componentHierarchy, the location flags and a
 * single cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer
{
    public partial class HierarchyExplorerViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Path entries from the selected node up to the vessel as returned by the server.
        /// GetSelectedComponentPathList stores them sorted by Index from high to low.
        /// GetSelectedCategory stores them unsorted, and CreateBreadCrumb sorts its own copy.
        /// SetSelectedCategoryComponentTree and TraverseThroughComponentAreaList read them to find
        /// the next node on the way to a component.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Components the caller passed in when several may be picked, each starting ticked.
        /// OnSelectionChanged keeps their tick in step with the dialog. On Select, the unticked
        /// ones are flagged IsDeleted and still returned, so the caller can tell which of its own
        /// entries were dropped.
        /// </summary>
        private List<HierarchyExplorerSearchResponseViewModel> _receivedComponents;
        /// <summary>
        /// PtrId values of the caller's components. They are handed to the result list and skipped
        /// when rows are re-ticked from the side list. The field is only assigned when the caller
        /// passed some.
        /// </summary>
        private List<string> _selectedComponents;
        /// <summary>
        /// True until the first search runs or the walk to a preselected component gives up. While
        /// it is true and the vessel root is selected, OnSelectedSystemAreaChanged does not search.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// Set by RefreshAsync whenever a parameter is present. While true, each node change takes
        /// the default-location branch of OnSelectedSystemAreaChanged and steps one level towards
        /// _componentId. The flag is cleared when the target is reached or no path node matches;
        /// after that, node changes load children through GetChildComponents.
        /// </summary>
        private bool _isSetDefaultLocation;
        /// <summary>
        /// Value of the vessel's UseTreeWithComponentHierarchy attribute, read in
        /// CheckNewSysteamAreaComponentTreeApplicable. It is passed to every tree refresh call so
        /// that the server returns the matching tree form.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Makes SetDefaultTopSystemArea move the selection only once per dialog, so the user can
        /// later leave that top system area without being pulled back to it.
        /// </summary>
        private bool _selectedDefaultTopSystemArea;
        /// <summary>
        /// Component the tree should open at, taken from the parameter. When it is set,
        /// RefreshAsync loads its path, and the default-location logic walks the tree until a child
        /// with this ComponentId is selected.
        /// </summary>
        private string _componentId = null;
        private string _componentName;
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


        private string _classCode;
        public string ClassCode
        {
            get
            {
                return _classCode;
            }
            set
            {
                Set(() => ClassCode, ref _classCode, value);
            }
        }


        private string _alternativeNumber;
        public string AlternativeNumber
        {
            get
            {
                return _alternativeNumber;
            }
            set
            {
                Set(() => AlternativeNumber, ref _alternativeNumber, value);
            }
        }


        private bool _onlyUnassigned;
        public bool OnlyUnassigned
        {
            get
            {
                return _onlyUnassigned;
            }
            set
            {
                Set(() => OnlyUnassigned, ref _onlyUnassigned, value);
            }
        }


        private bool _onlyWithClassCode;
        public bool OnlyWithClassCode
        {
            get
            {
                return _onlyWithClassCode;
            }
            set
            {
                Set(() => OnlyWithClassCode, ref _onlyWithClassCode, value);
            }
        }


        private DesignerLookupControlViewModel _designerLookup;
        public DesignerLookupControlViewModel DesignerLookup
        {
            get
            {
                return _designerLookup;
            }
            set
            {
                Set(() => DesignerLookup, ref _designerLookup, value);
            }
        }


        private MakerLookupControlViewModel _makerLookup;
        public MakerLookupControlViewModel MakerLookup
        {
            get
            {
                return _makerLookup;
            }
            set
            {
                Set(() => MakerLookup, ref _makerLookup, value);
            }
        }


        private ModelLookupControlViewModel _typeLookup;
        public ModelLookupControlViewModel TypeLookup
        {
            get
            {
                return _typeLookup;
            }
            set
            {
                Set(() => TypeLookup, ref _typeLookup, value);
            }
        }


        private ComponentDetailsCollectionViewModel _componentList;
        public ComponentDetailsCollectionViewModel ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }


        /// <summary>
        /// Holds exactly one root node after InitialiseCategoryComponent or
        /// SetParentComponentAsTree. The view binds the tree to it.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }


        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Set returns true only when the node actually changes, so selecting the same node
                // again does not reload it. Before a parameter exists nothing loads. The returned
                // task is discarded, so the setter returns before the child load and the search
                // finish. Assignments made inside OnSelectedSystemAreaChanged come back through
                // here and start a further run for the new node.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value) && _parameter is not null)
                {
                    _ = OnSelectedSystemAreaChanged();
                }
            }
        }


        /// <summary>
        /// A plain property; assigning it triggers no loading. ExtractParameters sets it at the
        /// start of each refresh.
        /// </summary>
        private HierarchyExplorerParameter _parameter;
        public HierarchyExplorerParameter Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }


        /// <summary>
        /// When false, GetSearchRequestForComponent sends neutral values for the designer, maker,
        /// model, criticality, unassigned, alternative number and class-code filters, even if their
        /// fields still hold values.
        /// </summary>
        private bool _isAdvancedFilterApplied;
        public bool IsAdvancedFilterApplied
        {
            get
            {
                return _isAdvancedFilterApplied;
            }
            set
            {
                Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value);
            }
        }


        private string _breadCrumb;
        public string BreadCrumb
        {
            get
            {
                return _breadCrumb;
            }
            set
            {
                Set(() => BreadCrumb, ref _breadCrumb, value);
            }
        }


        private SpecialisedObservableCollection<Criticality> _criticality;
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get
            {
                return _criticality;
            }
            set
            {
                Set(() => Criticality, ref _criticality, value);
            }
        }


        /// <summary>
        /// Null sends -1 as the criticality filter. GetCriticalityList preselects the first enum
        /// member, so the filter starts on that member rather than on null.
        /// </summary>
        private Criticality? _selectedCriticality;
        public Criticality? SelectedCriticality
        {
            get
            {
                return _selectedCriticality;
            }
            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }
        }


        /// <summary>
        /// Derived in ExtractParameters from SelectType Multiple. It switches CanSelect to the side
        /// list, turns on side-list upkeep in OnSelectionChanged and turns on sorting of the result
        /// rows.
        /// </summary>
        private bool _isMultiSelectComponents;
        public bool IsMultiSelectComponents
        {
            get
            {
                return _isMultiSelectComponents;
            }
            set
            {
                Set(() => IsMultiSelectComponents, ref _isMultiSelectComponents, value);
            }
        }


        private ComponentCategoryTreeResponseViewModel _systemAreaTree;
        public ComponentCategoryTreeResponseViewModel SystemAreaTree
        {
            get
            {
                return _systemAreaTree;
            }
            set
            {
                Set(() => SystemAreaTree, ref _systemAreaTree, value);

            }
        }


        /// <summary>
        /// Only ever set from the parameter when that value is true; otherwise it stays at its
        /// default. It marks the root node in InitialiseCategoryComponent and is copied into every
        /// search request.
        /// </summary>
        private bool? _showMarketPlaceIcon;
        public bool? ShowMarketPlaceIcon
        {
            get
            {
                return _showMarketPlaceIcon;
            }
            set
            {
                Set(() => ShowMarketPlaceIcon, ref _showMarketPlaceIcon, value);
            }
        }


        private string _marketPlaceEnableText;
        public string MarketPlaceEnableText
        {
            get
            {
                return _marketPlaceEnableText;
            }
            set
            {
                Set(() => MarketPlaceEnableText, ref _marketPlaceEnableText, value);
            }
        }


        private string _marketPlaceActivatedText;
        public string MarketPlaceActivatedText
        {
            get
            {
                return _marketPlaceActivatedText;
            }
            set
            {
                Set(() => MarketPlaceActivatedText, ref _marketPlaceActivatedText, value);
            }
        }


        private string _marketPlaceItemMappedText;
        public string MarketPlaceItemMappedText
        {
            get
            {
                return _marketPlaceItemMappedText;
            }
            set
            {
                Set(() => MarketPlaceItemMappedText, ref _marketPlaceItemMappedText, value);
            }
        }


        /// <summary>
        /// Texts returned by the marketplace text service. GetMarketPlaceTexts picks three of them
        /// by VlkId into the text properties.
        /// </summary>
        private List<MarketPlaceTextResponse> _marketPlaceTexts;

        /// <summary>
        /// Side list of ticked components when several may be picked. Each entry is a separate view
        /// model over the same Entity as its result row, with its own selection callback, so it
        /// survives the result list being cleared on every search.
        /// </summary>
        private SpecialisedObservableCollection<HierarchyExplorerSearchResponseViewModel> _selectedComponentsList;
        public SpecialisedObservableCollection<HierarchyExplorerSearchResponseViewModel> SelectedComponentsList
        {
            get
            {
                return _selectedComponentsList;
            }
            set
            {
                Set(() => SelectedComponentsList, ref _selectedComponentsList, value);
            }
        }


        /// <summary>
        /// When true, the view shows the side list in place of the search results. ResetList sets
        /// it back to false on every search.
        /// </summary>
        private bool _isShowSelectedComponentsSelected;
        public bool IsShowSelectedComponentsSelected
        {
            get
            {
                return _isShowSelectedComponentsSelected;
            }
            set
            {
                Set(() => IsShowSelectedComponentsSelected, ref _isShowSelectedComponentsSelected, value);
            }
        }




        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Built lazily on first read. Cleanup nulls the field, so a later read builds a
                // fresh command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponents));
            }
        }


        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // CanSelect is evaluated again only when RaiseCommandChanges raises
                // CanExecuteChanged. Every method that changes a tick or the node calls it for
                // that reason.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }


        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchParameters));
            }
        }


        private RelayCommand _showSelectedComponentsCommand;
        public RelayCommand ShowSelectedComponentsCommand
        {
            get
            {
                return _showSelectedComponentsCommand ?? (_showSelectedComponentsCommand = new RelayCommand(ShowSelectedComponents, CanShowSelectedComponents));
            }
        }


        private RelayCommand _showAllComponentsCommand;
        public RelayCommand ShowAllComponentsCommand
        {
            get
            {
                return _showAllComponentsCommand ?? (_showAllComponentsCommand = new RelayCommand(ShowAllComponents, CanShowAllComponents));
            }
        }

        /// <summary>
        /// The base receives empty strings and null. The real setup happens in RefreshAsync with
        /// the navigation parameter.
        /// </summary>
        public HierarchyExplorerViewModel() : base("", "", null)
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = Services.Default.NavigationContext.DesignContext();

                // Design-time sample so the designer has a vessel root to draw. The tree task is
                // not awaited because a constructor cannot await.
                Parameter = new HierarchyExplorerParameter("", "Sample Vessel", "", HierarchySelection.SystemArea);
                ComponentList = new ComponentDetailsCollectionViewModel();
                InitialiseCategoryComponent();
            }
        }

        /// <summary>
        /// Order matters here. The parameter must be read before the title and before the caller's
        /// components are collected. The caller's component ids must exist before
        /// InitialiseComponents hands them to the new list. The tree attribute and the component
        /// path must be loaded before the tree is built, because setting its root starts the first
        /// child load and the walk to the preselected component.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();
            if (IsMultiSelectComponents)
            {
                // Only reached in multi-select mode, which ExtractParameters can only set from a
                // non-null parameter. That is why _parameter is dereferenced without a check.
                AddReceivedComponents();
            }
            InitialiseComponents();
            if (Parameter is not null)
            {
                // Set before the tree exists, so the first root selection takes the
                // default-location branch of OnSelectedSystemAreaChanged.
                _isSetDefaultLocation = true;
                if (!string.IsNullOrWhiteSpace(Parameter.VesselId))
                {
                    await CheckNewSysteamAreaComponentTreeApplicable(Parameter.VesselId);
                }

                // Skipped when ShowSelectedComponent is set. In that case the tree is rooted at
                // SelectedComponentId directly and no walk from the vessel root is needed.
                if (!string.IsNullOrWhiteSpace(_componentId) && !_parameter.ShowSelectedComponent)
                {
                    await GetSelectedComponentPathList(_componentId);
                }

                // The flag is copied only when true, and before the tree is built, so that
                // InitialiseCategoryComponent can mark the root node.
                if (Parameter.ShowMarketPlaceIcon == true)
                {
                    ShowMarketPlaceIcon = Parameter.ShowMarketPlaceIcon;
                    await GetMarketPlaceTexts();
                }
            }
            // Building the tree assigns SelectedCategoryComponent, which starts the child load and
            // the first search. Lookups and criticality are bound afterwards, so that first
            // request has no lookup selections.
            await InitialiseCategoryComponent();
            BindLookups();
            GetCriticalityList();
        }

        /// <summary>
        /// A parameter of another type leaves Parameter null. In that case IsMultiSelectComponents
        /// and _componentId keep whatever values they had before.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            Parameter = parameter as HierarchyExplorerParameter;
            if (_parameter is not null)
            {
                IsMultiSelectComponents = _parameter.SelectType == HierarchySelection.Multiple;
                _componentId = _parameter.ComponentId;
            }
        }

        /// <summary>
        /// Each command's availability depends on selection state held here, so the view only greys
        /// buttons correctly after this runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand is not null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (ShowAllComponentsCommand is not null)
            {
                ShowAllComponentsCommand.RaiseCanExecuteChanged();
            }
            if (ShowSelectedComponentsCommand is not null)
            {
                ShowSelectedComponentsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Callback from the result list once its rows are loaded. In multi-select mode it moves
        /// ticked rows to the top, and it then refreshes the command states.
        /// </summary>
        private void ComponentListRefreshComplete()
        {
            if (IsMultiSelectComponents)
            {
                SortComponentList();
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// True only when a caller-passed component with this id is still ticked; false when
        /// nothing was passed in.
        /// </summary>
        private bool IsReceivedComponent(string componentId)
        {
            return _receivedComponents is not null && _receivedComponents.Any(receivedComponent => receivedComponent.IsComponentSelected && receivedComponent.ComponentId == componentId);
        }

        /// <summary>
        /// Shared by result rows and side-list entries. In multi-select mode it adds or removes the
        /// side-list entry. It then copies the tick onto the matching caller-passed component, so
        /// GetSelectedComponents knows which of them to flag as deleted.
        /// </summary>
        private void OnSelectionChanged(HierarchyExplorerSearchResponseViewModel selectedcomponent)
        {
            if (IsMultiSelectComponents)
            {
                UpdateSelectedComponentList(selectedcomponent);
            }
            if (_receivedComponents is not null && _receivedComponents.Any())
            {
                var receivedComponent = _receivedComponents.FirstOrDefault(component => component.ComponentId == selectedcomponent.ComponentId);
                if (receivedComponent is not null)
                {
                    if (receivedComponent.IsComponentSelected != selectedcomponent.IsComponentSelected)
                    {
                        receivedComponent.IsComponentSelected = selectedcomponent.IsComponentSelected;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the caller's title when given. Otherwise the title is built from the enum
        /// description; for example, SelectType Component gives "Select " followed by that value's
        /// description.
        /// </summary>
        private void SetDialogTitle()
        {
            if (_parameter is not null)
            {
                Title = !string.IsNullOrWhiteSpace(_parameter.Title) ? _parameter.Title : $"Select {EnumsHelper.GetDescription(_parameter.SelectType)}";
            }
        }

        /// <summary>
        /// Builds the tree's single root node in one of three ways. With ShowSelectedComponent and
        /// an id, the root is the server node for that component. For the health data module, the
        /// root is a vessel node flagged HasChild with the component functional type. For every
        /// other case, the root is a vessel node whose two flags follow ShowMasterTree.
        /// </summary>
        private async Task InitialiseCategoryComponent()
        {
            ComponentCategoryTreeResponseViewModel categoryComponent;

            if (_parameter is not null && _parameter.ShowSelectedComponent &&
                !string.IsNullOrWhiteSpace(_parameter.SelectedComponentId))
            {
                // May return null when the call is cancelled; the node is then built over null.
                var entity = await GetComponentHeirarchyNode();

                categoryComponent = new ComponentCategoryTreeResponseViewModel(entity, NavigationContext);
            }
            else
            {
                categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = Parameter.VesselName }, NavigationContext,
                    new ComponentCategoryTreeParameters
                    {
                        IsComponentView = Parameter is not null ? Parameter.ShowMasterTree : false,
                        IsFinalSystemAreaCheckRequired = Parameter is not null ? Parameter.ShowMasterTree : false
                    });

                // Replaces the vessel node built just above. Only the functional type is set in
                // its parameters, so ShowMasterTree does not affect this root.
                if (_parameter is not null && _parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HDMHealthDataManagement))
                    categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = Parameter.VesselName, HasChild = true }, NavigationContext,
                        new ComponentCategoryTreeParameters
                        {
                            FunctionalAreaType = SystemAreaFunctionalType.Component
                        });
            }

            if (CategoryComponent is null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            // Old nodes are cleaned before they are removed, so nodes from an earlier refresh do
            // not stay attached.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();

            if (ShowMarketPlaceIcon == true && categoryComponent is not null)
            {
                categoryComponent.IsRootNode = true;
            }

            CategoryComponent.Add(categoryComponent);

            // A new root instance always differs from the old one, so the setter fires and
            // OnSelectedSystemAreaChanged loads the root's children.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Returns null when there is no SelectedComponentId or the call is cancelled. Busy is
        /// counted for the call and released in finally, whatever happens.
        /// </summary>
        private async Task<ComponentCategoryTreeResponse> GetComponentHeirarchyNode()
        {
            AddIsBusy();

            // Drops the shared token and makes a new one, so this call does not run on a token
            // belonging to an earlier request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            ComponentCategoryTreeResponse result = null;

            try
            {
                if (_parameter is not null && !string.IsNullOrWhiteSpace(_parameter.SelectedComponentId))
                {

                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeirarchyNodeDetails(_parameter.SelectedComponentId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Fetches the path of one component and keeps it sorted by Index from high to low. For
        /// example, entries with Index 0, 1 and 2 are stored as 2, 1 and 0. It uses the current
        /// token, which CheckNewSysteamAreaComponentTreeApplicable created just before in
        /// RefreshAsync.
        /// </summary>
        private async Task GetSelectedComponentPathList(string componentId)
        {
            AddIsBusy();

            List<ComponentHierarchyResponse> componentHierarchy = new();

            try
            {
                if (_parameter is not null && !string.IsNullOrWhiteSpace(_parameter.VesselId) && !string.IsNullOrWhiteSpace(componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _parameter.VesselId, ComponentId = componentId, SystemAreaId = null }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null reply leaves any earlier _componentHierarchy untouched.
            if (componentHierarchy is not null && componentHierarchy.Any())
            {
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index)
                                                         .ToList();
            }
        }

        /// <summary>
        /// Walks down from the root along _componentHierarchy. For each entry it refreshes the
        /// current node's children and steps into the matching child: a top system area when the
        /// entry has no PgrId; otherwise a component by PtrId; otherwise a category by PgrId or a
        /// component by ParentId. If nothing matches, it stays on the current node. It writes the
        /// backing field so that no load starts for each step, and raises one change at the end. A
        /// null entry stops the walk without raising.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy is null || !_componentHierarchy.Any())
            {
                return;
            }

            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (ComponentHierarchyResponse item in _componentHierarchy)
            {
                await RefreshComponentTree();
                if (item is null)
                {
                    return;
                }
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }

            if (_selectedCategoryComponent is not null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Turns the selected node into the only root by building a new node over its Entity.
        /// Assigning that root through the property starts a child load for it.
        /// </summary>
        private void SetParentComponentAsTree()
        {
            if (_categoryComponent is not null && _selectedCategoryComponent is not null)
            {
                ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(_selectedCategoryComponent.Entity, NavigationContext);
                CategoryComponent.Clear();
                CategoryComponent.Add(categoryComponent);
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            }
        }

        /// <summary>
        /// Always uses the planned-maintenance component tree with that module's id and no master
        /// tree, whatever module opened the dialog. It runs on the current token without replacing
        /// it, so the walk that calls it shares one token.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _parameter.VesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                ModuleId = EnumsHelper.GetKeyValue(VesselModules.POTAddEditView),
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };

            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                await _selectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the selected node's children by origin module. Category selection uses the
        /// system-area-only calls; every other selection type uses the component variants. The
        /// health data module is handled only in the component branch. An origin module not listed
        /// here loads nothing, and the node keeps whatever children it had.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent is not null)
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                try
                {
                    // No vessel or no origin module means nothing is loaded, but busy is still
                    // counted and released.
                    if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselId) && !string.IsNullOrWhiteSpace(Parameter.PopupOriginModule))
                    {
                        if (_parameter.SelectType == HierarchySelection.Category)
                        {
                            if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INSPSafetyInspectionView))
                            {
                                await _selectedCategoryComponent.RefreshInspectionSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HAZOCCHazardsObservationView))
                            {
                                await _selectedCategoryComponent.RefreshHazOccSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.POTAddEditView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = Parameter.ShowMasterTree,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                                };
                                await _selectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INVInventoryView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = false,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                                };
                                await _selectedCategoryComponent.RefreshInventorySystemAreaTree(searchRequest, token);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.DEFDefectsView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = false,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                                };
                                await _selectedCategoryComponent.RefreshDefectSystemAreaTree(searchRequest, token);
                            }
                        }
                        else
                        {
                            if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INSPSafetyInspectionView))
                            {
                                await _selectedCategoryComponent.RefreshInspectionComponentSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HAZOCCHazardsObservationView))
                            {
                                await _selectedCategoryComponent.RefreshHazOccComponentSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.POTAddEditView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = false,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                                };
                                await _selectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INVInventoryView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = false,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                                };
                                await _selectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.DEFDefectsView))
                            {
                                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                                {
                                    VesselId = Parameter.VesselId,
                                    ShowMasterTree = false,
                                    RefreshTree = false,
                                    HierarchyTemplateId = Parameter.HierarchyTemplateId,
                                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                                };
                                await _selectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token);
                            }
                            else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HDMHealthDataManagement))
                            {
                                // Health data passes ShowMasterTree here, while the
                                // default-location branch of OnSelectedSystemAreaChanged sends
                                // false for the same module.
                                await _selectedCategoryComponent.RefreshHDMComponentSystemAreaTree(Parameter.VesselId, token, Parameter.ShowMasterTree, _useTreeWithComponentHierarchy);
                            }
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds the search from the name, class code and selected node. A node with a SyaId is
        /// sent as TopSystemAreaId with SystemAreaId null. A node without one sends its CategoryId
        /// as SystemAreaId. For example, a node with SyaId "X" gives TopSystemAreaId "X" and
        /// SystemAreaId null, while a node with an empty SyaId and CategoryId "C" gives
        /// SystemAreaId "C".
        /// </summary>
        private HierarchyExplorerSearchRequest GetSearchRequestForComponent()
        {
            HierarchyExplorerSearchRequest searchRequest = new HierarchyExplorerSearchRequest
            {
                VesselId = Parameter.VesselId,
                ComponentName = ComponentName,
                ClassCode = ClassCode,
                GetActive = true
            };

            if (SelectedCategoryComponent is not null)
            {
                searchRequest.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                searchRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                searchRequest.TopSystemAreaId = SelectedCategoryComponent.SyaId;
            }
            if (_isAdvancedFilterApplied)
            {
                // Each lookup may be unset at any level, and a missing selection sends null for
                // that id.
                searchRequest.DesignerId = DesignerLookup != null && DesignerLookup.SelectedItem != null && DesignerLookup.SelectedItem.Entity != null ? DesignerLookup.SelectedItem.Entity.Identifier : null;
                searchRequest.MakerId = MakerLookup != null && MakerLookup.SelectedItem != null && MakerLookup.SelectedItem.Entity != null ? MakerLookup.SelectedItem.Entity.Identifier : null;
                searchRequest.ModelId = TypeLookup != null && TypeLookup.SelectedItem != null && TypeLookup.SelectedItem.Entity != null ? TypeLookup.SelectedItem.Entity.Identifier : null;
                // Flags use -1 when off. OnlyUnassigned on sends 0 and OnlyWithClassCode on sends
                // 1. A chosen criticality sends its enum key converted to a short.
                searchRequest.IsCritical = SelectedCriticality == null ? -1 : Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality.Value));
                searchRequest.IsUnAssigned = OnlyUnassigned ? 0 : -1;
                searchRequest.AlternativeNumber = !string.IsNullOrWhiteSpace(AlternativeNumber) ? AlternativeNumber : null;
                searchRequest.OnlyWithClassCode = OnlyWithClassCode ? 1 : -1;
            }
            else
            {
                searchRequest.DesignerId = null;
                searchRequest.MakerId = null;
                searchRequest.ModelId = null;
                searchRequest.IsCritical = -1;
                searchRequest.IsUnAssigned = -1;
                searchRequest.AlternativeNumber = null;
                searchRequest.OnlyWithClassCode = -1;
            }

            // A node with a ParentComponentId searches under that parent, overriding the
            // ComponentId set above.
            if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
            {
                searchRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
            }

            searchRequest.ShowMarketPlaceIcon = ShowMarketPlaceIcon;

            return searchRequest;
        }

        /// <summary>
        /// Lookups are rebuilt on every refresh, so earlier lookup selections do not carry over to
        /// a new opening.
        /// </summary>
        private void BindLookups()
        {
            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, default, default);
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, default);
            TypeLookup = new ModelLookupControlViewModel(NavigationContext, default, default);
        }

        private void GetCriticalityList()
        {
            // Lists every member of the enum in declaration order, and the first one becomes the
            // starting filter.
            Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            if (Criticality is not null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Clears the inputs but does not rerun the search or change IsAdvancedFilterApplied.
        /// Criticality returns to the first member only if one was chosen; if it was null, it stays
        /// null.
        /// </summary>
        private void ClearSearchParameters()
        {
            ComponentName = null;
            ClassCode = null;
            if (DesignerLookup is not null)
            {
                DesignerLookup.Clear();
            }
            if (MakerLookup is not null)
            {
                MakerLookup.Clear();
            }
            if (TypeLookup is not null)
            {
                TypeLookup.Clear();
            }
            if (SelectedCriticality.HasValue && Criticality is not null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
            else
            {
                SelectedCriticality = null;
            }
            AlternativeNumber = null;
            OnlyWithClassCode = false;
            OnlyUnassigned = false;
        }

        /// <summary>
        /// Empties the rows and returns to the result view before the refresh, so rows from the
        /// previous node never mix with the new ones. The request is built from the values at this
        /// moment.
        /// </summary>
        private void SearchComponents()
        {
            ResetList();
            if (ComponentList is not null)
            {
                ComponentList.RefreshComponentDetails(GetSearchRequestForComponent());
            }
        }

        /// <summary>
        /// Rebuilds the list of caller-passed components as ticked view models. _selectedComponents
        /// is only replaced when the caller passed some.
        /// </summary>
        private void AddReceivedComponents()
        {
            _receivedComponents = new List<HierarchyExplorerSearchResponseViewModel>();
            if (_parameter.SelectedComponents != null && _parameter.SelectedComponents.Any())
            {
                _selectedComponents = _parameter.SelectedComponents.Select(x => x.PtrId).ToList();
                foreach (var item in _parameter.SelectedComponents)
                {
                    _receivedComponents.Add(TransformToComponentList(item.Entity));
                }
            }
        }

        /// <summary>
        /// Maps field names across: PtrId becomes ComponentId, PgrId becomes SystemAreaId and Model
        /// becomes ComponentType. TransformToMappingDetail reverses this mapping, so a passed-in
        /// component goes back to the caller with the same ids.
        /// </summary>
        private HierarchyExplorerSearchResponseViewModel TransformToComponentList(HierarchyExplorerMappingDetail entity)
        {
            HierarchyExplorerSearchResponseViewModel component = new HierarchyExplorerSearchResponseViewModel(new HierarchyExplorerSearchResponse
            {
                ComponentId = entity.PtrId,
                SystemAreaId = entity.PgrId,
                ComponentName = entity.ComponentName,
                ComponentType = entity.Model,
                Designer = entity.Designer,
                IsCritical = entity.IsCritical,
                Maker = entity.Maker,
                Position = entity.Position,
                SystemArea = entity.SystemArea
            }, NavigationContext)
            {
                IsComponentSelected = true,
                HemId = entity.HemId
            };
            return component;
        }

        /// <summary>
        /// Async void because RelayCommand takes a plain action. For Component, the first ticked
        /// row is sent, or the tree node if no row is ticked. Category, Hierarchy and Folder send
        /// the tree node with its breadcrumb. Multiple sends the merged list. Other types send the
        /// first ticked row.
        /// </summary>
        private async void Select()
        {
            object sendObject = null;
            if (_parameter.SelectType == HierarchySelection.Component && ComponentList is not null)
            {
                if (!ComponentList.Any(component => component.IsComponentSelected))
                {
                    sendObject = await GetSelectedCategory();
                }
                else if (ComponentList.Any(component => component.IsComponentSelected))
                    sendObject = TransformToMappingDetail(ComponentList.FirstOrDefault(component => component.IsComponentSelected));
            }
            else if (_parameter.SelectType == HierarchySelection.Category)
            {
                sendObject = await GetSelectedCategory();
            }
            else if (_parameter.SelectType == HierarchySelection.Multiple)
            {
                sendObject = GetSelectedComponents();
            }
            else if(_parameter.SelectType == HierarchySelection.Hierarchy || _parameter.SelectType == HierarchySelection.Folder)
            {
                sendObject = await GetSelectedCategory();
            }
            else
                sendObject = TransformToMappingDetail(ComponentList.FirstOrDefault(component => component.IsComponentSelected));

            // Sent with ParentId as the messenger token, so only recipients registered under that
            // token receive the result. The dialog closes after sending.
            Messenger.Default.Send(sendObject, _parameter.ParentId);
            Close();
        }

        /// <summary>
        /// Returns every caller-passed component plus each newly ticked side-list entry not already
        /// among them, sorted by name. For example, if A and B were passed in and B was unticked,
        /// and C was ticked in the side list, the output is A, B flagged IsDeleted, then C.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            List<HierarchyExplorerMappingDetailViewModel> transformedList = new List<HierarchyExplorerMappingDetailViewModel>();
            if (_receivedComponents != null && _receivedComponents.Any())
            {
                // Unticked caller components are flagged rather than dropped, so the caller can
                // remove its own mapping for them.
                _receivedComponents.Where(component => !component.IsComponentSelected).ToList().ForEach(component => component.IsDeleted = true);
                _receivedComponents.ForEach(receivedComponent => transformedList.Add(TransformToMappingDetail(receivedComponent)));
            }
            if (SelectedComponentsList != null && SelectedComponentsList.Any())
            {
                if (_receivedComponents != null && _receivedComponents.Any())
                {
                    foreach (var component in SelectedComponentsList.Where(component => component.IsComponentSelected &&
                        !_receivedComponents.Any(receivedComponent => receivedComponent.ComponentId == component.ComponentId)))
                    {
                        transformedList.Add(TransformToMappingDetail(component));
                    }
                }
                else
                {
                    foreach (var component in SelectedComponentsList.Where(component => component.IsComponentSelected))
                    {
                        transformedList.Add(TransformToMappingDetail(component));
                    }
                }
            }
            transformedList = transformedList.OrderBy(x => x.ComponentName).ToList();
            return transformedList;
        }

        private HierarchyExplorerMappingDetailViewModel TransformToMappingDetail(HierarchyExplorerSearchResponseViewModel source)
        {
            return new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail
            {
                ComponentName = source.ComponentName,
                Designer = source.Designer,
                IsCritical = source.IsCritical,
                IsDeleted = source.IsDeleted,
                Maker = source.Maker,
                Model = source.ComponentType,
                PgrId = source.SystemAreaId,
                Position = source.Position,
                PtrId = source.ComponentId,
                HemId = source.HemId,
                SystemArea = source.SystemArea
            }, NavigationContext);
        }

        /// <summary>
        /// In multi-select mode, one entry in the side list is enough. Otherwise Select needs a
        /// ticked row, or a system-area node for Component, Category or Hierarchy, or a
        /// component-type node for Folder.
        /// </summary>
        private bool CanSelect()
        {
            if (IsMultiSelectComponents)
            {
                return SelectedComponentsList != null && SelectedComponentsList.Any();
            }
            return (ComponentList is not null && ComponentList.Any(component => component.IsComponentSelected)) ||
                (_parameter is not null && (_parameter.SelectType == HierarchySelection.Component || _parameter.SelectType == HierarchySelection.Category || _parameter.SelectType == HierarchySelection.Hierarchy) && IsSystemArea()) ||
                    (_parameter is not null && _parameter.SelectType == HierarchySelection.Folder && IsComponentFromHierarchy());
        }

        /// <summary>
        /// A node counts here only when it is not the vessel, has no SyaId, and is neither a child
        /// system area nor any kind of component, so top system areas are excluded.
        /// </summary>
        private bool IsSystemArea()
        {
            return SelectedCategoryComponent is not null && !SelectedCategoryComponent.IsVessel && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) && !SelectedCategoryComponent.IsChildSystemArea && !SelectedCategoryComponent.IsComponent
                && !SelectedCategoryComponent.IsLastComponent;
        }

        /// <summary>
        /// Any node other than the vessel that is a child system area, a component or a last
        /// component.
        /// </summary>
        private bool IsComponentFromHierarchy()
        {
            return SelectedCategoryComponent is not null && !SelectedCategoryComponent.IsVessel && (SelectedCategoryComponent.IsChildSystemArea || SelectedCategoryComponent.IsComponent || SelectedCategoryComponent.IsLastComponent);
        }

        /// <summary>
        /// Fetches the selected node's path and stores a breadcrumb on the node before returning
        /// it. When the node has no ComponentId, its ParentComponentId is used.
        /// </summary>
        private async Task<ComponentCategoryTreeResponseViewModel> GetSelectedCategory()
        {
            if (_selectedCategoryComponent is null)
            {
                return null;
            }

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                {
                    VesselId = Parameter.VesselId,
                    ComponentId = _selectedCategoryComponent.ComponentId ?? _selectedCategoryComponent.ParentComponentId,
                    SystemAreaId = _selectedCategoryComponent.CategoryId
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_componentHierarchy is not null && _componentHierarchy.Any())
            {
                CreateBreadCrumb();
            }

            return SelectedCategoryComponent;
        }


        /// <summary>
        /// Joins names from highest Index to lowest. For example, entries "Pump" with Index 0,
        /// "Engine" with 1 and "Machinery" with 2 give "Machinery &gt; Engine &gt; Pump".
        /// </summary>
        private void CreateBreadCrumb()
        {
            SelectedCategoryComponent.BreadCrumb = string.Join(" > ", _componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
        }

        /// <summary>
        /// Runs after each node change. In default-location mode (except for Hierarchy), it loads
        /// children with the module's call and then moves one level along the path. Otherwise it
        /// loads children through GetChildComponents. It then applies the default top system area
        /// once, and searches unless the type is Category, Hierarchy or Folder, or this is the
        /// first load on the vessel root.
        /// </summary>
        private async Task OnSelectedSystemAreaChanged()
        {
            if (_isSetDefaultLocation && SelectedCategoryComponent is not null && !(_parameter.SelectType == HierarchySelection.Hierarchy))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // This branch uses the component tree for health data, planned maintenance and
                // inventory, and the system-area tree for inspection, hazard and defect,
                // regardless of SelectType.
                if (_parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HDMHealthDataManagement))
                {
                    await SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                }
                else if (_parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.POTAddEditView))
                {
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = Parameter.VesselId,
                        ShowMasterTree = Parameter.ShowMasterTree,
                        RefreshTree = false,
                        HierarchyTemplateId = Parameter.HierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                        ModuleId = Parameter.PopupOriginModule
                    };
                    await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                }
                else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INSPSafetyInspectionView))
                {
                    await SelectedCategoryComponent.RefreshInspectionSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                }
                else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HAZOCCHazardsObservationView))
                {
                    await SelectedCategoryComponent.RefreshHazOccSystemAreaTree(Parameter.VesselId, token, false, _useTreeWithComponentHierarchy);
                }
                else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.INVInventoryView))
                {
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = Parameter.VesselId,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = Parameter.HierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                    };
                    await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                }
                else if (Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.DEFDefectsView))
                {
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = Parameter.VesselId,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = Parameter.HierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };
                    await SelectedCategoryComponent.RefreshDefectSystemAreaTree(searchRequest, token);
                }
                // May assign a child to SelectedCategoryComponent. The setter then starts another
                // run of this method for that child, so the selection walks down one level per
                // run.
                SetSelectedCategoryComponentTree();
            }
            else
            {
                await GetChildComponents();
            }

            if (!string.IsNullOrWhiteSpace(_parameter.SelectedTopSystemAreaId) && !_selectedDefaultTopSystemArea)
            {
                SetDefaultTopSystemArea();
            }

            // For example, on the first load with the vessel root selected and SelectType
            // Component, no search runs. Once the selection moves to a child, the search runs and
            // _isInitialLoad becomes false.
            if (!(_isInitialLoad && SelectedCategoryComponent.IsVessel) && (_parameter.SelectType != HierarchySelection.Category && _parameter.SelectType != HierarchySelection.Hierarchy 
                    && _parameter.SelectType != HierarchySelection.Folder))
            {
                SearchComponents();
                _isInitialLoad = false;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Moves the selection to the child whose SyaId matches the requested top system area, if
        /// the current node has one.
        /// </summary>
        private void SetDefaultTopSystemArea()
        {
            if (_parameter is not null && !string.IsNullOrWhiteSpace(_parameter.SelectedTopSystemAreaId)
                && SelectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == _parameter.SelectedTopSystemAreaId))
            {
                // Set before the assignment, because the assignment re-enters
                // OnSelectedSystemAreaChanged, which would otherwise try this move again.
                _selectedDefaultTopSystemArea = true;
                SelectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == _parameter.SelectedTopSystemAreaId);
                SelectedCategoryComponent.IsSelected = true;
            }
        }

        /// <summary>
        /// Chooses the next node on the way to _componentId. It takes the child with that exact
        /// ComponentId first. Failing that, it takes a child whose SyaId is a path TopSystemAreaId
        /// and whose ComponentId is a path ParentId, or whose CategoryId is a path PgrId
        /// (&amp;&amp; binds tighter than ||).
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            if (_componentHierarchy is not null && _componentHierarchy.Any() && !string.IsNullOrWhiteSpace(_componentId))
            {
                ComponentCategoryTreeResponseViewModel componentCategory = null;

                componentCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == _componentId);
                if (componentCategory is null && SelectedCategoryComponent.ChildCategoryComponent is not null && SelectedCategoryComponent.ChildCategoryComponent.Any())
                {
                    componentCategory = SelectedCategoryComponent.ChildCategoryComponent.Where
                                        (x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.TopSystemAreaId)).Select(b => b.TopSystemAreaId).ToList().Contains(x.SyaId) &&
                                              _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId) ||
                                              _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }

                if (componentCategory is not null)
                {
                    // Reaching the target itself ends default-location mode, so later clicks load
                    // children through GetChildComponents. An intermediate node keeps the mode on,
                    // so the next run continues the walk.
                    if (componentCategory.ComponentId == _componentId)
                    {
                        _isSetDefaultLocation = false;
                    }
                    SelectedCategoryComponent = componentCategory;
                    SelectedCategoryComponent.IsSelected = true;
                }
                else
                {
                    // No child on the path means the walk stops here. Clearing _isInitialLoad lets
                    // the next run search even from the vessel root.
                    _isSetDefaultLocation = false;
                    _isInitialLoad = false;
                }
            }
        }

        /// <summary>
        /// Asks the server for this one vessel attribute and stores its bit. The result is false
        /// when the reply is empty or cancelled, lacks a matching entry, or has no ValueBit. The
        /// token made here is also used by the following path request in RefreshAsync.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId)
        {
            AddIsBusy();

            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseTreeWithComponentHierarchy }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                if (specificAttribute is not null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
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

        /// <summary>
        /// Fills the three marketplace captions by VlkId. A missing entry leaves that caption at
        /// its previous value.
        /// </summary>
        private async Task GetMarketPlaceTexts()
        {
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                _marketPlaceTexts = await VMService.DataService.SSMarineAPI.GetMarketPlaceText(token);
            }
            catch (OperationCanceledException) { }

            if (_marketPlaceTexts != null && _marketPlaceTexts.Any())
            {
                MarketPlaceTextResponse marketPlaceEnabledTag = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceEnabledTag));
                if (marketPlaceEnabledTag is not null)
                {
                    MarketPlaceEnableText = marketPlaceEnabledTag.VlkDescription;
                }

                MarketPlaceTextResponse marketPlaceActivatedText = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceActivatedTag));
                if (marketPlaceActivatedText is not null)
                {
                    MarketPlaceActivatedText = marketPlaceActivatedText.VlkDescription;
                }

                MarketPlaceTextResponse marketPlaceItemMappedText = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceItemMappedText));
                if (marketPlaceItemMappedText is not null)
                {
                    MarketPlaceItemMappedText = marketPlaceItemMappedText.VlkDescription;
                }
            }
        }

        /// <summary>
        /// A ticked row adds a new view model over the same Entity to the side list, unless that id
        /// is already there. An unticked row removes the entry with its id. The new entry's
        /// callback is SelectedComponentSelectionChanged, so unticking in the side list flows back
        /// to the results.
        /// </summary>
        private void UpdateSelectedComponentList(HierarchyExplorerSearchResponseViewModel component)
        {
            if (component != null)
            {
                if (component.IsComponentSelected)
                {
                    if (SelectedComponentsList is null)
                    {
                        SelectedComponentsList = new SpecialisedObservableCollection<HierarchyExplorerSearchResponseViewModel>(NavigationContext);
                    }

                    if (!SelectedComponentsList.Any(x => string.Equals(x.ComponentId, component.ComponentId)))
                    {
                        HierarchyExplorerSearchResponseViewModel component1 = new HierarchyExplorerSearchResponseViewModel(component.Entity, NavigationContext);
                        component1.IsComponentSelected = true;
                        component1.SelectionChanged = SelectedComponentSelectionChanged;
                        SelectedComponentsList.Add(component1);
                    }
                }
                else
                {
                    if (SelectedComponentsList != null && SelectedComponentsList.Any(x => string.Equals(x.ComponentId, component.ComponentId)))
                    {
                        HierarchyExplorerSearchResponseViewModel responseViewModel = SelectedComponentsList.FirstOrDefault(x => string.Equals(x.ComponentId, component.ComponentId));
                        if (responseViewModel is not null)
                        {
                            SelectedComponentsList.Remove(responseViewModel);
                        }
                    }
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Unticking in the side list removes the entry and unticks the matching result row. It
        /// then passes the entry to OnSelectionChanged, which updates the caller-passed list; its
        /// own removal attempt finds nothing left to remove. Ticking in the side list only
        /// refreshes the commands.
        /// </summary>
        private void SelectedComponentSelectionChanged(HierarchyExplorerSearchResponseViewModel component)
        {
            if (component is not null && !component.IsComponentSelected)
            {
                SelectedComponentsList.Remove(component);
                if (ComponentList is not null && ComponentList.Any(x => string.Equals(x.ComponentId, component.ComponentId)))
                {
                    var componentDetail = ComponentList.FirstOrDefault(x => string.Equals(x.ComponentId, component.ComponentId));
                    if (componentDetail is not null)
                    {
                        componentDetail.IsComponentSelected = false;
                    }
                }
                OnSelectionChanged(component);
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Callback from the result list for newly loaded rows. It re-ticks each selectable row
        /// that is in the side list, which keeps ticks across searches. Ids the caller passed in
        /// are skipped here.
        /// </summary>
        private void SetCurrentInstanceComponentSelection(List<HierarchyExplorerSearchResponseViewModel> data)
        {
            if (_selectedComponentsList is not null && _selectedComponentsList.Any() && data is not null && data.Any())
            {
                data.Where(y => (_selectedComponents is null || !_selectedComponents.Contains(y.ComponentId)) &&
                            _selectedComponentsList.Any(c => string.Equals(c.ComponentId, y.ComponentId))).
                            ToList().ForEach(x => { if (x.IsComponentSelectable) { x.IsComponentSelected = true; } });
            }
        }

        /// <summary>
        /// The side-list view is only offered once something has been ticked.
        /// </summary>
        private bool CanShowSelectedComponents() => SelectedComponentsList is not null && SelectedComponentsList.Any();

        /// <summary>
        /// Shows the side list of ticked components in place of the search results.
        /// </summary>
        private void ShowSelectedComponents()
        {
            IsShowSelectedComponentsSelected = true;
            // Both show commands depend on the flag, so their availability must be raised after it
            // changes.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Goes back from the ticked components to the search results.
        /// </summary>
        private void ShowAllComponents()
        {
            IsShowSelectedComponentsSelected = false;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Going back is only offered while the side list is being shown.
        /// </summary>
        private bool CanShowAllComponents() => IsShowSelectedComponentsSelected;

        /// <summary>
        /// Builds the search result list for the vessel and joins its callbacks to this dialog.
        /// </summary>
        private void InitialiseComponents()
        {
            if (ComponentList is not null)
            {
                // The old list's callbacks and rows are released before it is replaced on each
                // refresh.
                ComponentList.Cleanup();
            }

            // Gets the caller's component ids, which AddReceivedComponents must have set first. It
            // also gets whether components are disabled and whether the dialog comes from the
            // health data module.
            ComponentList = new ComponentDetailsCollectionViewModel(NavigationContext, Parameter?.VesselId, _selectedComponents,
                Parameter is not null && Parameter.IsDisableComponent,
                Parameter is not null && Parameter.PopupOriginModule == EnumsHelper.GetKeyValue(VesselModules.HDMHealthDataManagement));
            // The three callbacks tie the list back to this dialog: tick changes, re-ticking new
            // rows, and finishing a load.
            ComponentList.SelectionChanged = OnSelectionChanged;
            ComponentList.SetCurrentInstanceSelection = SetCurrentInstanceComponentSelection;
            ComponentList.OnRefreshComplete = ComponentListRefreshComplete;
        }

        /// <summary>
        /// Empties the search results and goes back to showing them.
        /// </summary>
        private void ResetList()
        {
            IsShowSelectedComponentsSelected = false;
            if (ComponentList is not null)
            {
                ComponentList.Clear();
            }
            // Clearing the rows changes what CanSelect sees, so the commands are raised again.
            RaiseCommandChanges();
        }

        /// <summary>
        /// false sorts before true, so ticked rows come first, then by name, then by position. For
        /// example, rows B unticked, C ticked and A ticked become A, C, B. The rows are removed and
        /// re-added so that the collection's order changes.
        /// </summary>
        private void SortComponentList()
        {
            List<HierarchyExplorerSearchResponseViewModel> sortedComponents = ComponentList.OrderBy(cp => !cp.IsComponentSelected).ThenBy(cp => cp.ComponentName).ThenBy(cp => cp.Position).ToList();
            ComponentList.RemoveRange(ComponentList.ToList());
            ComponentList.AddRange(sortedComponents);
        }

        public override void Cleanup()
        {
            // Each owned view model is cleaned before its field is nulled. The commands are nulled
            // so their getters build new ones if the dialog is used again.
            if (_designerLookup is not null)
            {
                _designerLookup.Cleanup();
                _designerLookup = null;
            }
            if (_makerLookup is not null)
            {
                _makerLookup.Cleanup();
                _makerLookup = null;
            }
            if (_typeLookup is not null)
            {
                _typeLookup.Cleanup();
                _typeLookup = null;
            }
            if (_parameter is not null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            if (_categoryComponent is not null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }
            if (_selectedCategoryComponent is not null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_marketPlaceTexts is not null)
            {
                _marketPlaceTexts.Clear();
                _marketPlaceTexts = null;
            }
            if (_selectedComponentsList is not null)
            {
                _selectedComponentsList.Cleanup();
                _selectedComponentsList = null;
            }
            _componentHierarchy = null;
            _searchCommand = null;
            _selectCommand = null;
            _clearCommand = null;
            _showAllComponentsCommand = null;
            _showSelectedComponentsCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Raises a change even when the value is the same. RefreshAsync overwrites it from the
        /// vessel attribute whenever the parameter has a vessel id.
        /// </summary>
        public bool UseTreeWithComponentHierarchy
        {
            get { return _useTreeWithComponentHierarchy; }
            set
            {
                _useTreeWithComponentHierarchy = value;
                RaisePropertyChanged(() => UseTreeWithComponentHierarchy);
            }
        }

        /// <summary>
        /// ExtractParameters replaces this with the parameter's ComponentId whenever a
        /// HierarchyExplorerParameter arrives.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }
    }
}
