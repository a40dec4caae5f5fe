/*
 * Backs a view for adding spare-part lines to a vessel requisition. It shows a system-area and
 * component tree rooted at the vessel, loads the spare parts for the selected tree node or typed
 * search text into a scrolling list, and opens other views to edit, add, suggest or
 * catalogue-check parts. GetViewData starts the chain: it reads one vessel attribute to set
 * _useTreeWithComponentHierarchy, then seeds the tree with a single root node, and selecting that
 * node runs GetChildComponents. That method refreshes the node's children, walks down to the
 * requested component while _locateComponent is set, then loads parts. The commands read PartList,
 * SelectedCategoryComponent and SharedData, and pass OrderLineParameters to the navigation
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// This class is used for Add Sparesss Order Line.
    /// </summary>
    public class AddSparesOrderLineViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Copied from the constructor's parameters. _vesselName also names the root tree node, and
        /// several CanExecute checks compare a node's Name with it to recognise the root.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Held by reference rather than copied. ValidateFromCatalogueAsync writes into it, and
        /// GetSpareParts later reads its ComponentId, so those writes affect later part loads.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        /// <summary>
        /// Requisition-wide data read by most commands: component details, currency, order number,
        /// order type and the marketplace flags. GetChildComponents and RefreshComponentTree
        /// dereference it, so it must be set before the tree loads.
        /// </summary>
        private CreateRequisitionRequestViewModelWrapper _sharedData;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// Component the tree should open at. When null or blank, GetChildComponents skips the
        /// locate walk.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Set by GetViewData and cleared only when the locate walk ends on a node. While it is
        /// set, every run of GetChildComponents tries the walk again.
        /// </summary>
        private bool _locateComponent;
        /// <summary>
        /// Path from the vessel to _componentId, sorted by descending Index. It keeps its previous
        /// value when a new lookup returns nothing.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Taken from the vessel attribute in CheckNewSystemAreaComponentTreeApplicable. It is sent
        /// with every tree refresh request.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;
        private string _browseInventoryImportantNote;
        private string _marketPlaceActivatedText;
        private string _marketPlaceItemMappedText;
        private bool _isBelvitoCatalogueAvailable;
        private string _belvitoCatalogTagText;

        /// <summary>
        /// Column options for the parts grid. SetSelectedColumnsNumber maps each selected
        /// Identifier to one of the visibility flags below.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<DataServices.Shared.Contracts.Common.Lookup>> _additionalColumns;
        private bool _isPlateSheetNumberVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isEstimatedCostVisible;
        private bool _isMinOrderlevelVisible;
        private bool _isMaxOrderlevelVisible;
        /// <summary>
        /// Starts visible. No column option in SetSelectedColumnsNumber changes it.
        /// </summary>
        private bool _isPendingOrderVisible = true;
        private bool _isComponentModelColumnVisible;
        private string _currencyName;
        private string _partName;
        private string _makerRefNumber;
        private SparePartScrollCollectionViewModel _partList;
        #endregion Variables

        #region Properties

        public CreateRequisitionRequestViewModelWrapper SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            // Runs only when Set reports a change, and starts the child and part load without
            // awaiting it. TraverseThroughComponentAreaList writes the backing field directly so
            // that its steps do not trigger this load.
            set { if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value)) OnSelectedCategoryComponentChanged(); }
        }
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        public string BrowseInventoryImportantNote => _browseInventoryImportantNote;

        public string MarketPlaceActivatedText => _marketPlaceActivatedText;

        public string MarketPlaceItemMappedText => _marketPlaceItemMappedText;

        public bool IsBelvitoCatalogueAvailable
        {
            get => _isBelvitoCatalogueAvailable;
            set => Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value);
        }

        public string BelvitoCatalogTagText => _belvitoCatalogTagText;

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<DataServices.Shared.Contracts.Common.Lookup>> AdditionalColumns
        {
            get => _additionalColumns;
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        public bool IsPlateSheetNumberVisible
        {
            get => _isPlateSheetNumberVisible;
            set
            {
                Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value);
            }
        }

        public bool IsLastPurchaseCostVisible
        {
            get => _isLastPurchaseCostVisible;
            set
            {
                Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value);
            }
        }

        public bool IsEstimatedCostVisible
        {
            get => _isEstimatedCostVisible;
            set
            {
                Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value);
            }
        }

        public bool IsMinOrderlevelVisible
        {
            get => _isMinOrderlevelVisible;
            set
            {
                Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value);
            }
        }

        public bool IsMaxOrderlevelVisible
        {
            get => _isMaxOrderlevelVisible;
            set
            {
                Set(() => IsMaxOrderlevelVisible, ref _isMaxOrderlevelVisible, value);
            }
        }

        public bool IsPendingOrderVisible
        {
            get => _isPendingOrderVisible;
            set
            {
                Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value);
            }
        }

        public bool IsComponentModelColumnVisible
        {
            get => _isComponentModelColumnVisible;
            set
            {
                Set(() => IsComponentModelColumnVisible, ref _isComponentModelColumnVisible, value);
            }
        }

        public string CurrencyName
        {
            get => _currencyName;
            set
            {
                Set(() => CurrencyName, ref _currencyName, value);
            }
        }

        public string PartName
        {
            get => _partName;
            set
            {
                // Changing the search text only refreshes the commands' enabled state, such as
                // ClearSearchCommand. It does not run a search; SearchCommand does that.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string MakerRefNumber
        {
            get => _makerRefNumber;
            set
            {
                // Same behaviour as PartName: an edit refreshes the command states and leaves the
                // part list as it is.
                if (Set(() => MakerRefNumber, ref _makerRefNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SparePartScrollCollectionViewModel PartList
        {
            get => _partList;
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Has no CanExecute predicate, so it is always enabled. It recomputes the selected count
        /// and the column flags each time an option is checked or unchecked.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked =>
            _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(() => SetSelectedColumnsNumber()));
        RelayCommand _additionalColumnCheckUnchecked = null;

        /// <summary>
        /// Each command is built on first access. RaiseCommandChanges null-checks the fields, so
        /// commands the view never bound are skipped.
        /// </summary>
        public RelayCommand ViewHistoryCommand =>
            _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(() => ViewHistory(), () => CanViewHistory()));
        RelayCommand _viewHistoryCommand = null;

        public RelayCommand EditPartCommand =>
            _editPartCommand ?? (_editPartCommand = new RelayCommand(() => EditPart(), () => CanEditPart()));
        RelayCommand _editPartCommand = null;

        public RelayCommand AddNewPartCommand =>
            _addNewPartCommand ?? (_addNewPartCommand = new RelayCommand(() => AddNewPart(), () => CanAddNewPart()));
        RelayCommand _addNewPartCommand = null;

        public RelayCommand SuggestedOrderLineCommand =>
            _suggestedOrderLineCommand ?? (_suggestedOrderLineCommand = new RelayCommand(() => ShowSuggestedOrderLine(), () => CanShowSuggestedOrderLine()));
        RelayCommand _suggestedOrderLineCommand = null;

        public RelayCommand ValidateFromCatalogueCommand =>
            _validateFromCatalogueCommand ?? (_validateFromCatalogueCommand = new RelayCommand(() => ValidateFromCatalogue(), () => CanValidateFromCatalogue()));
        RelayCommand _validateFromCatalogueCommand = null;

        public RelayCommand SearchCommand =>
            _searchCommand ?? (_searchCommand = new RelayCommand(() => Search(), () => CanSearch()));
        RelayCommand _searchCommand = null;

        public RelayCommand ClearSearchCommand =>
            _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(() => ClearSearch(), () => CanClearSearch()));
        RelayCommand _clearSearchCommand = null;

        #endregion Commands

        #region Constructors       

        /// <summary>
        /// Works with null parameters. The vessel id, vessel name and component id then stay null,
        /// and CheckNewSystemAreaComponentTreeApplicable skips the attribute lookup.
        /// </summary>
        public AddSparesOrderLineViewModel(INavigationContext navigationContext, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters) : base(navigationContext)
        {
            SharedData = sharedObject;
            _orderLineParameters = orderLineParameters;
            if (_orderLineParameters != null)
            {
                _vesselId = _orderLineParameters.VesselId;
                _vesselName = _orderLineParameters.VesselName;
                _componentId = _orderLineParameters.ComponentId;
            }
        }

        /// <summary>
        /// Parameterless form for the designer. It sets no navigation context, shared data or
        /// parameters.
        /// </summary>
        public AddSparesOrderLineViewModel()
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Public entry point, called once the view needs data. Setting _locateComponent first
        /// makes the first tree load walk to _componentId. The load runs without being awaited, so
        /// this returns before any data arrives.
        /// </summary>
        public void GetViewData()
        {
            _locateComponent = true;
            _ = GetViewDataAsync();
        }

        private async Task GetViewDataAsync()
        {
            await CheckNewSystemAreaComponentTreeApplicable();
        }

        /// <summary>
        /// Requests only the EnableNewSystemAreaComponentTreeStructure attribute for the vessel.
        /// AddIsBusy is paired with RemoveIsBusy in finally. A cancelled call leaves the list null,
        /// so the flag becomes false. The tree is then built whatever the outcome.
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable()
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    { VesselId = _vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.EnableNewSystemAreaComponentTreeStructure } }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The attribute is matched by VlkIdLookupCode against the enum's key value. If it is
            // present with ValueBit true, the flag is true. If ValueBit is null, the attribute is
            // missing, or the vessel id is blank, the flag is false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EnableNewSystemAreaComponentTreeStructure)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EnableNewSystemAreaComponentTreeStructure));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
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

            // Runs after the flag is settled, because the tree requests built from the selection
            // read _useTreeWithComponentHierarchy.
            SetSystemAreaTree();
        }

        /// <summary>
        /// Builds one root node that carries only the vessel name, is not a component view and
        /// skips the final system-area check. The existing collection is reused: its items are
        /// cleaned up before clearing, so old nodes release their resources. Selecting the root
        /// through the property setter starts the child and part load when the selection changes.
        /// </summary>
        private void SetSystemAreaTree()
        {
            var vesselTree = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _vesselName
            }, NavigationContext, new ComponentCategoryTreeParameters
            {
                IsComponentView = false,
                IsFinalSystemAreaCheckRequired = false
            }, false)
            { IsRootNode = true };

            if (CategoryComponent == null)
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);

            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(vesselTree);
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        private void OnSelectedCategoryComponentChanged()
        {
            _ = GetChildComponents();
        }

        /// <summary>
        /// Runs the steps in a fixed order. First it refreshes the selected node's children,
        /// because the locate walk needs them. Then it may locate the component, which can change
        /// the selection. Then it loads parts for the final selection and refreshes the command
        /// states.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (_selectedCategoryComponent == null)
            {
                return;
            }

            //f16.6 - This will get the selected category component - General -> Primary Category > ComponentCategory/Systemarea
            var systemAreaSearchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = SharedData.IsMarketPlaceCatalogAvailable,
            };

            if (systemAreaSearchRequest != null)
            {
                //Ensure that the tree is being refreshed for every request
                AddIsBusy();
                // The previous token is released before the current one is taken. Each tree
                // refresh therefore gets its own token, as the comment above requires.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    await Task.WhenAll(SelectedCategoryComponent.RefreshSparesRequisitionComponentSystemAreaTree(systemAreaSearchRequest, token));
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
            // Walks only when a target component exists and the walk has not yet succeeded. Later
            // user selections therefore do not jump back to the original component.
            if (!string.IsNullOrWhiteSpace(_componentId) && _locateComponent)
            {
                await LocateComponentAsync();
            }
            // Reads SelectedCategoryComponent after any locate walk, so parts load for the located
            // node. The root node has no ComponentId, CategoryId or SyaId. With empty search text,
            // selecting it loads no parts.
            if (CanSearchSpares())
            {
                await GetSpareParts();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The path lookup must finish before the walk, because the walk iterates
        /// _componentHierarchy.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await GetSelectedComponentPathList();
            await TraverseThroughComponentAreaList();
        }

        /// <summary>
        /// Asks the service for the hierarchy of _componentId with no system area filter. A
        /// cancelled call leaves the local list empty, so _componentHierarchy is not replaced.
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = null,
                }, token);

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Descending Index puts the highest-indexed entry first. That entry is matched
                // against the root's children. For example, indexes 0, 1 and 2 are walked as 2, 1,
                // 0.
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        /// <summary>
        /// Starts at the root and, for each path entry, refreshes the current node's children, then
        /// moves to the child that matches the entry. When no child matches, the node stays put and
        /// the next entry is tried against the same children. For example, entries
        /// {TopSystemAreaId=A}, {PgrId=C} and {ParentId=P} walk root, then SyaId A, then CategoryId
        /// C, then ComponentId P.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any()) return;
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var item in _componentHierarchy)
            {
                // Refreshing before matching is needed because a node's ChildCategoryComponent is
                // only filled by a refresh.
                await RefreshComponentTree();
                if (item == null)
                {
                    // A null entry stops the walk early. _locateComponent stays set and no
                    // selection change is raised.
                    return;
                }
                
                // A top system area is used only when the entry has no PgrId. An entry that has
                // both moves on to the category or parent branches below.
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
                    // PgrId is tried against CategoryId before ParentId is tried against
                    // ComponentId. The first match wins.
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
            // Refreshes the final node so its children show, clears the locate flag, and raises
            // PropertyChanged directly. The view shows the located node without the setter
            // starting another load; GetChildComponents loads its parts afterwards.
            if (_selectedCategoryComponent != null)
            {
                await RefreshComponentTree();
                _locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Refreshes the children of whichever node _selectedCategoryComponent points to at the
        /// moment, using the same request shape as GetChildComponents. It reuses the current token
        /// instead of releasing it, so each step of one walk shares a token.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = SharedData.IsMarketPlaceCatalogAvailable,
            };
            try
            {
                await _selectedCategoryComponent.RefreshSparesRequisitionComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Re-evaluates CanExecute for the listed commands that have already been built.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_viewHistoryCommand != null)
            {
                _viewHistoryCommand.RaiseCanExecuteChanged();
            }
            if (_editPartCommand != null)
            {
                _editPartCommand.RaiseCanExecuteChanged();
            }
            if (_addNewPartCommand != null)
            {
                _addNewPartCommand.RaiseCanExecuteChanged();
            }
            if (_validateFromCatalogueCommand != null)
            {
                _validateFromCatalogueCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_clearSearchCommand != null)
            {
                _clearSearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps AdditionalColumns.SelectedItemCount equal to the number of selected options. Each
        /// known Identifier is compared as a literal string; the "{0}" is part of the key. Unknown
        /// identifiers change nothing. For example, selecting "Min Reorder Level" and "Component
        /// Model" gives a count of 2 and sets both flags true.
        /// </summary>
        void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (var v in AdditionalColumns.ToList())
                {
                    switch (v.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlateSheetNumberVisible = v.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = v.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = v.IsSelected;
                            break;
                        case "Min Reorder Level":
                            IsMinOrderlevelVisible = v.IsSelected;
                            break;
                        case "Max Reorder Level":
                            IsMaxOrderlevelVisible = v.IsSelected;
                            break;
                        case "Component Model":
                            IsComponentModelColumnVisible = v.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only when a part row is selected.
        /// </summary>
        private bool CanViewHistory()
        {
            return PartList != null && PartList.SelectedItem != null;
        }

        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                // Vessel and currency come from the original parameters, not from the CurrencyName
                // property.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, PartList.SelectedItem.Entity, _orderLineParameters.VesselId, _orderLineParameters.CurrencyName);
            }
        }

        /// <summary>
        /// Method to check if the part can be edited or not
        /// For ShipSure, the component details is passed in SharedData.ComponentDetails
        /// </summary>
        private bool CanEditPart()
        {
            // Needs a selected part and some component context, taken either from
            // SharedData.ComponentDetails or from a selected tree node.
            return PartList != null && PartList.SelectedItem != null
                && (SharedData.ComponentDetails != null || SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Builds component details from the selected tree node, then overrides them with
        /// SharedData.ComponentDetails when those exist. ComponentId comes from the selected part
        /// rather than from the node. IsEditMode tells the add-part view to edit that inventory
        /// row.
        /// </summary>
        private void EditPart()
        {
            if (PartList != null && PartList.SelectedItem != null && _orderLineParameters != null)
            {
                ComponentSearchResponse componentDetails = null;
                if (SelectedCategoryComponent != null)
                {
                    componentDetails = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }

                if (SharedData.ComponentDetails != null)
                {
                    componentDetails = SharedData.ComponentDetails;
                }

                var orderLinePara = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = componentDetails,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    VesselId = _orderLineParameters.VesselId,
                    CurrencyName = CurrencyName,
                    AccountingCompanyId = SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                    OrderType = SharedData.OrderType,
                    IsEditMode = true,
                    ParentNavigationContext = NavigationContext
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, orderLinePara);
            }
        }

        /// <summary>
        /// Method to check if a new part can be added or not
        /// For ShipSure, the component details is passed in SharedData.ComponentDetails
        /// </summary>
        private bool CanAddNewPart()
        {
            // Without shared component details, the node must not be the root, which is detected
            // by its name matching the vessel name, and it must carry a ComponentId. A system-area
            // node without a ComponentId therefore keeps this command disabled.
            return PartList != null && (SharedData.ComponentDetails != null || (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId)));
        }

        /// <summary>
        /// Component details come from the selected node, replaced by SharedData.ComponentDetails
        /// when set. They supply both ComponentId and ComponentName for the new part.
        /// </summary>
        private void AddNewPart()
        {
            if (_orderLineParameters != null)
            {
                ComponentSearchResponse componentDetails = null;
                if (SelectedCategoryComponent != null)
                {
                    componentDetails = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }

                if (SharedData.ComponentDetails != null)
                    componentDetails = SharedData.ComponentDetails;

                // Existing lines are passed reduced to inventory id, required quantity and line
                // number, keeping their IsSorted flag. An empty list is passed when there is no
                // part list or it has no rows.
                var orderLinePara3 = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = componentDetails,
                    ComponentId = componentDetails.ComponentId,
                    ComponentName = componentDetails.ComponentName,
                    VesselId = _orderLineParameters.VesselId,
                    CurrencyName = _orderLineParameters.CurrencyName,
                    AccountingCompanyId = _orderLineParameters.AccountingCompanyId,
                    OrderNumber = _orderLineParameters.OrderNumber,
                    Orderlines = (PartList != null && PartList.Any()) ?
                    PartList.Select(x => new VesselInventoryResponseWrapper(new VesselInventoryResponse
                    {
                        VesselInventoryId = x.VesselInventoryId,
                        QuantityRequired = x.QuantityRequired,
                        OrderLineNumber = x.OrderLineNumber,
                    }, NavigationContext, false) { IsSorted = x.IsSorted }).ToList() : new List<VesselInventoryResponseWrapper>(),
                    OrderType = _orderLineParameters.OrderType
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, orderLinePara3);
            }
        }

        /// <summary>
        /// Method to check if suggested order line can be viewed or not.
        /// For ShipSure, the component details is passed in SharedData.ComponentDetails
        /// </summary>
        private bool CanShowSuggestedOrderLine()
        {
            // Unlike CanAddNewPart, a non-root node is enough here, even one without a
            // ComponentId.
            return PartList != null && (SharedData.ComponentDetails != null || (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName)));
        }

        private void ShowSuggestedOrderLine()
        {
            if (_orderLineParameters != null && PartList != null)
            {
                ComponentSearchResponse componentDetails = null;
                if (SelectedCategoryComponent != null)
                {
                    componentDetails = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }

                if (SharedData.ComponentDetails != null)
                    componentDetails = SharedData.ComponentDetails;

                // Only rows that are not IsSorted are passed. Each is rewrapped around the same
                // Entity, keeping its IsDeleted flag.
                var orderLinePara = new OrderLineParameters(NavigationContext)
                {
                    Orderlines = PartList.Where(x => !x.IsSorted).Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false) { IsDeleted = x.IsDeleted }).ToList(),
                    ComponentId = componentDetails.ComponentId,
                    CurrencyName = CurrencyName,
                    VesselId = _vesselId,
                    AccountingCompanyId = _orderLineParameters.AccountingCompanyId,
                    OrderNumber = _orderLineParameters.OrderNumber,
                    CatalogueIds = _orderLineParameters.CatalogueIds,
                    IsCatalogueId = _orderLineParameters.IsCatalogueId,
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSuggestedOrderLine(NavigationContext, orderLinePara);
            }
        }

        /// <summary>
        /// The selected part must not yet be linked to a catalogue, so both CatalogueName and
        /// CatalogItemSourceId must be blank. A catalogue must be available at view or node level,
        /// and SharedData must report marketplace offers on the selected port. For example, a part
        /// that already has a CatalogueName is never enabled.
        /// </summary>
        private bool CanValidateFromCatalogue()
        {
            var query = PartList != null && PartList.SelectedItem != null
                && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogueName)
                && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogItemSourceId);

            if (IsBelvitoCatalogueAvailable ||
                (SelectedCategoryComponent != null
                && (SelectedCategoryComponent.IsBelvitoCatalogAvailable
                || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.BelvitoCategoryId))))
            {
                query = query && SharedData != null && SharedData.HasAnyMarketPlaceOffersAvailableOnSelectedPort;
            }
            else
            {
                query = false;
            }
            return query;
        }

        /// <summary>
        /// This method is used to validate the selected part against the catalogue or the market place
        /// </summary>
        private void ValidateFromCatalogue()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                // Captures the selected row before the async step, so a later change of selection
                // does not affect this validation.
                var selectedItem = PartList.SelectedItem;
                _ = ValidateFromCatalogueAsync(selectedItem);
            }
        }
        /// <summary>
        /// Writes the selected part and the node's ids into the shared _orderLineParameters instead
        /// of a copy. After this, GetSpareParts reads the node's ComponentId from the same object.
        /// </summary>
        private async Task ValidateFromCatalogueAsync(VesselInventoryResponseWrapper selectedItem)
        {
            // add orderLine here
            if (_orderLineParameters != null)
            {
                // Copies only the fields the catalogue views need into a new wrapper, so the list
                // row itself is not handed on.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse
                {
                    PartName = selectedItem.PartName,
                    MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                    DrawingPosition = selectedItem.DrawingPosition,
                    MeasurUnit = selectedItem.MeasurUnit,
                    QuantityROB = selectedItem.QuantityROB,
                    ComponentId = selectedItem.ComponentId,
                    QuantityRequired = selectedItem.QuantityRequired,
                    VesselInventoryId = selectedItem.VesselInventoryId,
                }, NavigationContext, false);
                _orderLineParameters.IsValidateFromCatalogue = true;
                _orderLineParameters.VesselInventoryId = selectedItem.VesselInventoryId;
                // The target is the marketplace flag from SharedData, or a catalogue flag or
                // category on the selected node. This assumes a node is selected, which
                // CanValidateFromCatalogue checks whenever IsBelvitoCatalogueAvailable is false.
                _orderLineParameters.IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable ||
                    SelectedCategoryComponent.IsBelvitoCatalogAvailable ||
                    !string.IsNullOrWhiteSpace(SelectedCategoryComponent.BelvitoCategoryId);
                _orderLineParameters.ComponentId = SelectedCategoryComponent.ComponentId;
                _orderLineParameters.SyaId = SelectedCategoryComponent.SyaId;
                _orderLineParameters.SystemAreaId = SelectedCategoryComponent.CategoryId;
                // The marketplace view is chosen when SharedData reports a marketplace catalogue.
                // Otherwise the catalogue view opens.
                if (SharedData.IsMarketPlaceCatalogAvailable)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);

                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddFromCatalogueView(NavigationContext, _orderLineParameters);
                }
            }
        }

        /// <summary>
        /// Always enabled. Search itself checks CanSearchSpares, so with no usable node and no text
        /// a click does nothing.
        /// </summary>
        private bool CanSearch()
        {
            return true;
        }

        private void Search()
        {
            if (this.CanSearchSpares())
            {
                _ = GetSpareParts();
            }
        }

        private bool CanClearSearch()
        {
            return !string.IsNullOrWhiteSpace(PartName) || !string.IsNullOrWhiteSpace(MakerRefNumber);
        }
        /// <summary>
        /// Clears only the text and leaves the current part list in place. The setters refresh the
        /// command states, so this command then disables itself.
        /// </summary>
        private void ClearSearch()
        {
            PartName = null;
            MakerRefNumber = null;
        }

        /// <summary>
        /// True when the node has any of ComponentId, CategoryId or SyaId, or when either search
        /// field has text. For example, the root node with PartName "pump" qualifies through the
        /// text.
        /// </summary>
        private bool CanSearchSpares()
        {
            return ((SelectedCategoryComponent != null && !(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)))
                || !(string.IsNullOrWhiteSpace(PartName) && string.IsNullOrWhiteSpace(MakerRefNumber)));
        }

        /// <summary>
        /// The parameter object is used only when PartList is first created. Later calls clear and
        /// reuse the existing list with its original parameters and update only the node and search
        /// text. ParentId is this view model's ID.
        /// </summary>
        private async Task GetSpareParts()
        {
            var parameter = new OrderLineParameters
            {
                VesselId = _vesselId,
                ComponentId = _orderLineParameters.ComponentId,
                CoyId = _orderLineParameters.AccountingCompanyId,
                OrderNumber = _orderLineParameters.OrderNumber,
                IsEditMode = false,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID,
                IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable,
                BelvitoToken = SharedData.BelvitoToken
            };
            if (PartList == null)
                PartList = new SparePartScrollCollectionViewModel(NavigationContext, parameter);
            else
                PartList.Clear();

            // The list reads these three values when it refreshes, so they must be set before
            // RefreshPartList.
            PartList.SelectedCategoryComponent = SelectedCategoryComponent;
            PartList.PartName = PartName;
            PartList.MakerRefNumber = MakerRefNumber;

            await RefreshPartList();
        }

        /// <summary>
        /// Cancellation is swallowed, and the busy counter is released in every case.
        /// </summary>
        private async Task RefreshPartList()
        {
            AddIsBusy();
            try
            {
                await PartList.RefreshAsync();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Cleans up the child view models before dropping them. The cached commands are nulled, so
        /// any later access builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            _viewHistoryCommand = null;
            _editPartCommand = null;
            _addNewPartCommand = null;
            _validateFromCatalogueCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
