/*
 * Drives one step of a vessel requisition wizard. It shows the vessel's system area and component
 * tree, loads the spare parts under the selected node into PartList, and keeps
 * SharedData.SelectedItemBasket, the set of chosen order lines, in step with the quantities typed
 * into that list. Selecting a tree node runs GetChildComponents, which refreshes the node, may
 * first walk down to a preset component, and then reloads the parts. Each reload finishes in
 * PartListLoaded and SetPartListLoaded, which copy basket quantities onto the rows and hook their
 * change events. Other screens report added or edited parts through MvvmLight Messenger tokens
 * that are registered in the constructor and removed in Cleanup, and GoNext turns the basket into
 * requisition line details on the shared entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Most of the state this step reads and writes sits on SharedData rather than in its own
    /// fields. The basket and flags it leaves there are what GoNext and the later wizard steps work
    /// with. The base class receives the shared object, step title and index from the constructor.
    /// </summary>
    public class AddServicesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Fields
        /// <summary>
        /// Component the tree should be opened at. It is reloaded from _ordelineParametres each
        /// time the step is selected, and it is only walked to while _locateComponent is also true.
        /// </summary>
        private string _componentId { get; set; }
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Holds the constructor's parameters after they are overwritten with the shared vessel,
        /// currency, catalogue and edit mode. RefreshOrderLineSelected keeps its Orderlines list as
        /// a copy of the basket, and several commands build their navigation parameters from it.
        /// </summary>
        private OrderLineParameters _ordelineParametres;
        private string _ordersCoyId;
        private List<AvailableCatalogResponse> _catalogueIds;
        private List<AvailableCatalogResponse> _belvitoCatalogueIds;
        private List<MarketPlaceTextResponse> _marketPlaceTexts;
        private string _selectedCatalogId;
        /// <summary>
        /// Path to _componentId returned by the hierarchy lookup. It is ordered by descending
        /// Index, so TraverseThroughComponentAreaList consumes it from the highest Index down.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Lets PartListLoaded fetch an edit, copy or check-spares basket only on the first
        /// part-list refresh. Later refreshes only re-apply the existing basket to the new rows.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _addtoOrderLine = false;
        private bool _isRecommendedOrderLineOpen = false;
        /// <summary>
        /// Cleared at the start of PartListLoaded and set by SetPartListLoaded. This lets
        /// PartListLoaded tell whether a basket load it started already applied the basket
        /// synchronously, and skip a second pass.
        /// </summary>
        private bool _isPartListLoaded;
        /// <summary>
        /// Result of the vessel-specific attribute lookup, passed through by every tree refresh
        /// request. It falls back to false whenever the attribute is absent, has no value or the
        /// lookup is cancelled.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;
        private bool _canAddOrderLines = true;
        private int _orderSequenceCount = 0;
        /// <summary>
        /// Stays true until TraverseThroughComponentAreaList reaches a node, so the walk to
        /// _componentId happens once per load. OnSelected sets it again before asking to add parts,
        /// so a fresh tree load walks to the component again.
        /// </summary>
        private bool _locateComponent = true;

        // Boolean value to find whether the spares are added from validate spare view
        private bool isFromValidateSpares;
        /// <summary>
        /// While this is false, QuantityRequiredChanged skips all of its basket work. That method
        /// sets it back to true on every call, so UpdateSpare's false suppresses at most the next
        /// quantity notification.
        /// </summary>
        private bool _updateQuantiyChangeAction = true;

        private bool isEditDataSet = false;

        private string _supplierList;

        public bool IsAddFromInventory = true;
        public bool IsAddFromCatalogue = false;

        private CatalogueHeaderDetail _catalogueHeaderDetail;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private string _browseInventoryImportantNote;
        private string _marketPlaceActivatedText;
        private string _marketPlaceItemMappedText;
        /// <summary>
        /// Dropdown entries for optional grid columns. SetSelectedColumnsNumber maps each entry's
        /// Identifier to one of the visibility flags below.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isPlateSheetNumberVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isEstimatedCostVisible;
        private bool _isMinOrderlevelVisible;
        private bool _isMaxOrderlevelVisible;
        private bool _isSystemAreaTreeOpen = true;
        private bool _isPendingOrderVisible = true;
        private bool _isComponentModelColumnVisible;
        /// <summary>
        /// Rows shown for the selected tree node. GetSpareParts creates the list once and clears
        /// and refills it on later searches, so handlers attached to the list object stay attached
        /// across reloads.
        /// </summary>
        private SparePartScrollCollectionViewModel _partList;
        private int _partListCount;
        private SpecialisedObservableCollection<Lookup> _componentList;
        private Lookup _selectedComponent;
        private string _currencyName;
        /// <summary>
        /// Number of rows in PartList whose estimated cost is null or zero. It is recomputed after
        /// loads, quantity edits and spare updates.
        /// </summary>
        private int _excludedOrderLine;
        private decimal? _estimatedTotalCost;
        private string _partName;
        private string _makerRefNumber;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set<SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel>>(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // node does not reload its children or parts.
                if (Set<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel>(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        public string BrowseInventoryImportantNote
        {
            get
            {
                return _browseInventoryImportantNote;
            }
        }

        public string MarketPlaceActivatedText
        {
            get
            {
                return _marketPlaceActivatedText;
            }
        }

        public string MarketPlaceItemMappedText
        {
            get
            {
                return _marketPlaceItemMappedText;
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        public bool IsPlateSheetNumberVisible
        {
            get { return _isPlateSheetNumberVisible; }
            set { Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value); }
        }

        public bool IsLastPurchaseCostVisible
        {
            get { return _isLastPurchaseCostVisible; }
            set { Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value); }
        }

        public bool IsEstimatedCostVisible
        {
            get { return _isEstimatedCostVisible; }
            set { Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value); }
        }

        public bool IsMinOrderlevelVisible
        {
            get { return _isMinOrderlevelVisible; }
            set { Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value); }
        }

        public bool IsMaxOrderlevelVisible
        {
            get { return _isMaxOrderlevelVisible; }
            set { Set(() => IsMaxOrderlevelVisible, ref _isMaxOrderlevelVisible, value); }
        }

        public bool IsPendingOrderVisible
        {
            get { return _isPendingOrderVisible; }
            set { Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value); }
        }
        public bool IsComponentModelColumnVisible
        {
            get { return _isComponentModelColumnVisible; }
            set { Set(() => IsComponentModelColumnVisible, ref _isComponentModelColumnVisible, value); }
        }
        public SparePartScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }
        /// <summary>
        /// Set from PartList.ItemsCount after loads, spare updates and root selection, with an
        /// explicit change notification raised each time.
        /// </summary>
        public int PartListCount
        {
            get
            {
                return _partListCount;
            }
            set
            {
                Set(() => PartListCount, ref _partListCount, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> ComponentList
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

        public Lookup SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    if (SelectedComponent != null)
                    {
                    }
                }
            }
        }

        public string CurrencyName
        {
            get
            {
                return _currencyName;
            }
            set
            {
                Set(() => CurrencyName, ref _currencyName, value);
            }
        }

        public int ExcludedOrderLine
        {
            get
            {
                return _excludedOrderLine;
            }
            set
            {
                Set(() => ExcludedOrderLine, ref _excludedOrderLine, value);
            }
        }

        /// <summary>
        /// Sum of EstimatedCostValue over every row, recomputed only in QuantityRequiredChanged.
        /// Rows with a null cost are skipped by the nullable decimal sum.
        /// </summary>
        public decimal? EstimatedTotalCost
        {
            get
            {
                return _estimatedTotalCost;
            }
            set
            {
                Set(() => EstimatedTotalCost, ref _estimatedTotalCost, value);
            }
        }

        /// <summary>
        /// Search filter that GetSpareParts copies onto PartList. A change re-evaluates the
        /// commands, so Clear Search becomes available as soon as either search text is non-empty.
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set
            {
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        /// <summary>
        /// Second search filter, handled like PartName. ClearSearch empties both but does not
        /// reload the list.
        /// </summary>
        public string MakerRefNumber
        {
            get { return _makerRefNumber; }
            set
            {
                if (Set(() => MakerRefNumber, ref _makerRefNumber, value))
                {
                    RaiseCommandChanged();
                }
            }
        }
        #endregion
        #region commands

        private RelayCommand _additionalColumnCheckUnchecked;

        /// <summary>
        /// Commands are created on first read and then cached. RaiseCommandChanged therefore
        /// null-checks each backing field, since a command nobody has read yet has no CanExecute
        /// subscribers to notify.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _viewHistoryCommand;

        public RelayCommand ViewHistoryCommand
        {
            get
            {
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }

        private RelayCommand _editPartCommand;

        public RelayCommand EditPartCommand
        {
            get
            {
                return _editPartCommand ?? (_editPartCommand = new RelayCommand(EditPart, CanEditPart));
            }
        }

        private RelayCommand _addNewPartCommand;

        public RelayCommand AddNewPartCommand
        {
            get
            {
                return _addNewPartCommand ?? (_addNewPartCommand = new RelayCommand(AddNewPart, CanAddNewPart));
            }
        }

        private RelayCommand _suggestedOrderLineCommand;

        public RelayCommand SuggestedOrderLineCommand
        {
            get { return _suggestedOrderLineCommand ?? (_suggestedOrderLineCommand = new RelayCommand(ShowSuggestedOrderLine, CanShowSuggestedOrderLine)); }
        }

        public RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _searchCommand;

        /// <summary>
        /// CanSearch always allows this command. Search itself uses CanSearchSpares to decide
        /// whether a query is worth running.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _clearSearchCommand;

        public RelayCommand ClearSearchCommand
        {
            get { return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch)); }
        }


        private RelayCommand _viewPartImageCommand;

        public RelayCommand ViewPartImageCommand
        {
            get { return _viewPartImageCommand ?? (_viewPartImageCommand = new RelayCommand(ViewPartImage, CanViewPartImage)); }
        }



        #endregion

        /// <summary>
        /// Wires the step to the messenger tokens and copies vessel, currency, catalogue and
        /// company values into _ordelineParametres and the private fields. It then builds the
        /// optional column list and starts SharedData with an empty basket.
        /// </summary>
        public AddServicesOrderLinesWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters, int index)
            : base(context, "Add Part", raiseCommandChangesAction, sharedObject, index)
        {
            // Replies from other screens arrive by these string tokens with matching payload
            // types. Cleanup unregisters the same four pairs, so any token added here needs a
            // matching Unregister there.
            Messenger.Default.Register<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Register<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Register<bool>(this, "AddOrderlineFromValidateSpareView", AddToWorkingOrderLine);
            Messenger.Default.Register<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);

            if (orderLineParameters != null)
            {
                _ordelineParametres = orderLineParameters;
                // The incoming object is changed in place, so the caller's instance also ends up
                // with these shared vessel, currency, catalogue and edit mode values.
                _ordelineParametres.VesselId = sharedObject.VesselId;
                _ordelineParametres.CurrencyName = sharedObject.CurrencyName;
                // True only when a non-null, non-empty catalogue list was passed in. It is
                // forwarded unchanged to the suggested order line screen.
                _ordelineParametres.IsCatalogueId = orderLineParameters.CatalogueIds != null && orderLineParameters.CatalogueIds.Any();
                _ordelineParametres.ParentNavigationContext = NavigationContext;
                _ordelineParametres.CatalogueId = SharedData.CatalogId;
                _ordelineParametres.IsEditMode = SharedData.IsEditMode;
                _catalogueIds = _ordelineParametres.CatalogueIds;
                _selectedCatalogId = _ordelineParametres.CatalogueId;
                _componentId = _ordelineParametres.ComponentId;
                _vesselId = sharedObject.VesselId;
                _ordersCoyId = _ordelineParametres.CoyId;
                _vesselName = sharedObject.VesselName;

                // The dropdown is built only when the shared component list has entries, and its
                // first entry starts selected.
                if (SharedData.ComponentDetailList != null && SharedData.ComponentDetailList.Any())
                {
                    ComponentList = new SpecialisedObservableCollection<Lookup>();
                    ComponentList.AddRange(SharedData.ComponentDetailList);
                    SelectedComponent = ComponentList.FirstOrDefault();
                }
            }

            // Additional Columns prm
            CurrencyName = SharedData.CurrencyName;

            // Description shows the currency while Identifier keeps the literal placeholder. With
            // currency USD the label reads Last Purchase Cost (USD), but the switch in
            // SetSelectedColumnsNumber still matches on the unchanged identifier.
            var additionalColumns = new List<Lookup>
            {
        new Lookup()
                {
                    Description = "Component Model", Identifier = "Component Model"
                },
        new Lookup()
{
    Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No."
},
        new Lookup()
                {
                    Description = $"Last Purchase Cost ({CurrencyName})", Identifier = "Last Purchase Cost ({0})"
                },
        new Lookup()
                {
                    Description = $"Estimated Cost ({CurrencyName})", Identifier = "Estimated Cost ({0})"
                },
                new Lookup
                {
                    Description = "Max Reorder Level", Identifier = "Max Reorder Level"
                },
            };

            // Default visibility before any column is picked. SetSelectedColumnsNumber overwrites
            // these flags from the dropdown selection.
            IsMinOrderlevelVisible = true;
            IsMaxOrderlevelVisible = false;

            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionalColumns.Select(x => new MultiSelectDropdownItemViewModel<Lookup>()
            {
                Entity = x
            }).ToList());
            // A fresh, empty basket replaces whatever SharedData held. It uses the incoming
            // component and order number, the accounting company rather than CoyId, and IsEditMode
            // false. GetOrderLinesForEdit later swaps in another basket for edit, copy or
            // check-spares flows.
            OrderLineParameters orderLineParameter = new OrderLineParameters()
            {
                VesselId = _vesselId,
                ComponentId = _ordelineParametres.ComponentId,
                CoyId = _ordelineParametres.AccountingCompanyId,
                OrderNumber = _ordelineParametres.OrderNumber,
                IsEditMode = false,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID,
            };
            SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(NavigationContext, orderLineParameter);

        }

        #region commands

        /// <summary>
        /// Design-time constructor. It uses a design navigation context and no shared object, so
        /// none of the messenger registration, parameter copying or basket set-up runs.
        /// </summary>
        public AddServicesOrderLinesWizardStepViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "Add Order Lines", null, null, 2)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on entering the step. For a new order it either asks whether parts should be added
        /// or trims the basket. For edit or copy orders it only loads the tree, and only when none
        /// is loaded yet.
        /// </summary>
        protected override void OnSelected()
        {
            // Re-read on each entry so the tree walk targets the component currently held in the
            // parameters.
            _componentId = _ordelineParametres.ComponentId;

            // Check if part is already added before
            if (SharedData != null && !SharedData.IsEditMode && !SharedData.IsCopyOrder)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.OrderId) || (SharedData.SelectedItemBasket != null && !SharedData.SelectedItemBasket.Any()))
                {
                    if (SharedData.MappedComponentList != null && SharedData.MappedComponentList.Any(x => !x.IsDeleted) && SharedData.SelectedItemBasket != null && !SharedData.SelectedItemBasket.Any(x => !x.IsDeleted))
                    {
                        DialogParameters dialog = new DialogParameters
                        {
                            Content = "Do you want to add parts to this requisition?",
                            CancelButtonContent = "No",
                            Header = "Add Part",
                            OkButtonContent = "Yes",
                            Closed = value =>
                            {
                                // The dialog result is a nullable bool, and only an explicit No
                                // leaves the step. A Yes, or a result with no value, loads the
                                // tree and allows adding lines.
                                if (value.HasValue && value.Value == false)
                                {
                                    // The value sent on NavigateToWizardStep mirrors
                                    // SharedData.IsWizardStepBack, so the receiver can tell
                                    // whether the user arrived here by stepping back.
                                    if (SharedData.IsWizardStepBack)
                                    {
                                        Messenger.Default.Send<bool>(true, "NavigateToWizardStep");
                                    }
                                    else
                                    {
                                        Messenger.Default.Send<bool>(false, "NavigateToWizardStep");
                                    }
                                    _canAddOrderLines = false;
                                }
                                else
                                {
                                    GetData();
                                    _canAddOrderLines = true;
                                }
                                RaiseCommandChanged();
                            }
                        };
                        // Re-armed so that, after Yes, the tree load walks to _componentId again.
                        _locateComponent = true;
                        VMService.DialogService.Confirm(dialog);
                    }
                }
                else
                {
                    if (SharedData.MappedComponentList != null && (!SharedData.MappedComponentList.Any(x => !x.IsDeleted) && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any()))
                    {
                        // Remove Already added order lines from the selected basket
                        {
                            // Worked case: a basket holds line A with an OrderLineId and new line
                            // B without one. Because a line without an id exists, A is removed,
                            // and the next check finds no id-bearing line left. If every line has
                            // an id, nothing is removed here and all of them are flagged deleted
                            // instead.
                            if (SharedData.SelectedItemBasket.Any(x => string.IsNullOrWhiteSpace(x.OrderLineId)))
                            {
                                foreach (var part in SharedData.SelectedItemBasket.Where(x => !String.IsNullOrWhiteSpace(x.OrderLineId)).ToList())
                                {
                                    SharedData.SelectedItemBasket.Remove(part);

                                }
                            }
                            // Mark exist outgoing orderlines as deleted so they get removed
                            if (SharedData.SelectedItemBasket.Any(x => !String.IsNullOrWhiteSpace(x.OrderLineId)))
                            {
                                SharedData.SelectedItemBasket.Where(x => !String.IsNullOrWhiteSpace(x.OrderLineId)).ToList().ForEach(x => x.IsDeleted = true);
                            }
                        }
                    }
                }
            }
            else
            {
                // Edit and copy orders load the tree only the first time. Re-entering with a tree
                // present keeps the current node and rows.
                if (CategoryComponent == null || !CategoryComponent.Any())
                {
                    Task t = GetData();
                }
            }
            // The header dropdown is shown only while this step is active; GoNext and GoBack hide
            // it again.
            SharedData.ShowHeaderOrderLinesDropdown = true;
        }

        /// <summary>
        /// Every line must be either live with a positive quantity or deleted with no quantity, and
        /// at least one live line must have a positive quantity. When live lines exist, that rule
        /// decides. When none exist, a Services order may still proceed. Examples: live 2 plus
        /// deleted 0 passes, live 0 fails, and an empty basket passes only for Services.
        /// </summary>
        public override bool CanGoNext()
        {
            bool isOrderLineFound = SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any() && SharedData.SelectedItemBasket.All(x => (!x.IsDeleted && x.QuantityRequired > 0) || (x.IsDeleted && (x.QuantityRequired == null || x.QuantityRequired == 0))) && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted && x.QuantityRequired > 0);
            return (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted)) ? isOrderLineFound : (SharedData.OrderType == PurchaseOrderType.Services || isOrderLineFound);
        }
        public override void GoNext()
        {
           
            if (SharedData.Entity != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                // Per-line cost is quantity times BaseSupplierUnitCost for catalogue lines,
                // otherwise quantity times LastPurchaseCostValue. A null quantity converts to 0,
                // and quantity 3 at a unit cost of 12.5 gives 37.5. Each line is then given a new
                // starting mark.
                SharedData.SelectedItemBasket.ToList().ForEach(x => { x.EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : (Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue); x.SetStartMarkDirty(); });

                // The summed estimated cost of the live lines is what gets stored in
                // LastPurchaseCost.
                SharedData.LastPurchaseCost = SharedData.SelectedItemBasket == null ? default(decimal) : SharedData.SelectedItemBasket.Where(x => !x.IsDeleted).Sum(x => x.EstimatedCostValue);

                // Lines that already have an OrderLineId are kept even when deleted, so their
                // deletion reaches the saved order. New lines are kept only if not deleted. A copy
                // order blanks every OrderLineId, so all its lines go out as new.
                SharedData.Entity.OrderLineDetails = SharedData.SelectedItemBasket.Where(x => !string.IsNullOrWhiteSpace(x.OrderLineId) || ((string.IsNullOrWhiteSpace(x.OrderLineId)) && !x.IsDeleted)).Select(x => new CreateRequisitionLineDetails
                {
                    AccountId = SharedData.AccountId,
                    EquipmentId = x.ComponentId,
                    QuantityRemainingOnBoard = x.QuantityROB.GetValueOrDefault(),
                    OrderLineId = (SharedData.IsCopyOrder ? null : x.OrderLineId),
                    QuantityRequired = Convert.ToInt32(x.QuantityRequired),
                    VesselInventoryId = x.VesselInventoryId,
                    IsDeleted = Convert.ToBoolean(x.IsDeleted),
                    Unit = x.MeasurUnit,
                    PurchaseBasketIds = x.PurchaseBasketIds
                }).ToList();
                // Later steps get new wrappers for the non-deleted lines only, with the vessel
                // attached and the same cost formula applied. The two halves of the condition
                // reduce to IsDeleted not being true.
                SharedData.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(SharedData.SelectedItemBasket.Where(x => x.OrderLineId != null && x.IsDeleted != true || x.OrderLineId == null && x.IsDeleted != true).Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false)
                {
                    SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel,
                    },
                    QuantityRequired = x.QuantityRequired,
                    IsDeleted = x.IsDeleted,
                    EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : (Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue),
                    CatalogueName = x.CatalogueName,
                    PendingOrderCount = x.PendingOrderCount,
                    IsDangerousGood = x.IsDangerousGood
                }).ToList());
                // The requisition is flagged hazardous when any live line is a dangerous good.
                SharedData.IsHazardousMaterial = SharedData.PartList.Any(x => x.IsDangerousGood == true && !x.IsDeleted);

            }
            else if (SharedData.Entity != null && SharedData.PartList != null)
            {
                SharedData.Entity.OrderLineDetails.Clear();
                SharedData.PartList.Cleanup();
            }
            // Cleared here, so if the step is next entered from the previous step and No is
            // chosen, OnSelected sends false on NavigateToWizardStep.
            SharedData.ShowHeaderOrderLinesDropdown = false;
            SharedData.IsWizardStepBack = false;
        }

        public override void GoBack()
        {
            // The header dropdown is hidden before the base navigation runs, so it does not stay
            // visible after leaving this step.
            SharedData.ShowHeaderOrderLinesDropdown = false;
            base.GoBack();
        }

        public bool CheckIfAllInventoryPartsValidated()
        {
            bool validated = true;
            return validated;
        }

        private async Task MapComponentToExistingInventory(List<VesselInventoryRequest> mappedCatalogues)
        {
            if (PartList != null && PartList.Any() && mappedCatalogues != null && mappedCatalogues.Any())
            {
                UpdateResponse<List<MapSpareComponent>> response = null;
                List<MapSpareComponent> request = new List<MapSpareComponent>();
                request.AddRange(mappedCatalogues.Select(x => new MapSpareComponent() { VesselInventoryId = x.VesselInventoryId, ComponentId = x.ComponentId }));
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (request != null && request.Any())
                {
                    // Call API to Map in Inventory
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Only wraps the load in the busy indicator and ignores cancellation. The follow-up work
        /// is attached to the list's OnRefreshComplete event in GetSpareParts.
        /// </summary>
        private async Task RefreshPartList()
        {
            AddIsBusy();
            try
            {
                await PartList.GetSparePartsAsync();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void AddToWorkingOrderLine(bool selectedOrderLine)
        {
        }

        /// <summary>
        /// Replaces the current cancellation token, then checks the vessel attribute and rebuilds
        /// the tree. Selecting the new root starts the chain that loads children and parts.
        /// </summary>
        async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await CheckNewSysteamAreaComponentTreeApplicable(token);
        }

        /// <summary>
        /// Completion handler for a part-list refresh. On the first refresh of an edit, copy or
        /// check-spares order it loads the basket. For an order started from the purchase basket it
        /// fetches the requested lines' details. It then applies the basket to the rows, unless the
        /// basket load already did.
        /// </summary>
        void PartListLoaded()
        {
            _isPartListLoaded = false;

            if (_isInitialLoad && ((SharedData.IsEditMode || SharedData.IsCopyOrder) || SharedData.IsFromCheckSpares))
            {
                // Cleared so the order lines are fetched only on the first load.
                _isInitialLoad = false;
                Task t = GetOrderLinesForEdit();
            }
            else if (_ordelineParametres.IsFormPurchaseBasket)
            {
                if (SharedData.SelectedItemBasket != null && _ordelineParametres.OrderLinesRequest != null && _ordelineParametres.OrderLinesRequest.Any())
                {
                    Task t = GetSparePartsWithDetails(_ordelineParametres.OrderLinesRequest);
                }
            }

            // GetOrderLinesForEdit contains no await, so any call it makes to SetPartListLoaded
            // happens before it returns, and the flag is already true here.
            // GetSparePartsWithDetails awaits its request first, so the basket is applied now and
            // again once the details arrive.
            if (!_isPartListLoaded)
            {
                SetPartListLoaded();
            }
        }

        /// <summary>
        /// Applies the basket to the loaded rows and hooks the per-row and per-line change events.
        /// It then recomputes the counts, line numbering and sort order.
        /// </summary>
        void SetPartListLoaded()
        {
            _isPartListLoaded = true;

            PartList.ToList().ForEach(x =>
            {
                // Worked case: a basket line for the same inventory id with quantity 3 gives the
                // row quantity 3, its line number and IsSorted false. A quantity of 0, no
                // quantity, or a deleted line gives IsSorted true, which sends the row to the
                // bottom in GetSortedPartList.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                {
                    x.QuantityRequired = SharedData.SelectedItemBasket.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).QuantityRequired;
                    x.OrderLineNumber = SharedData.SelectedItemBasket.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).OrderLineNumber;
                    x.IsSorted = (x.QuantityRequired == null || x.QuantityRequired == 0) || Convert.ToBoolean(SharedData.SelectedItemBasket.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).IsDeleted);
                    x.IsSelected = false;
                }
                x.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
            });

            _addtoOrderLine = false;

            // Rows without a catalogue id fall back to their catalogue source id, so the cost
            // formula treats source-mapped parts as catalogue lines.
            PartList.ToList().ForEach(x => { x.CatalogueId = x.CatalogueId ?? x.CatalogueSourceId; });

            _isRecommendedOrderLineOpen = _isRecommendedOrderLineOpen || !PartList.Any(x => (Convert.ToInt32(x.QuantityRequiredasPerTech) > Convert.ToInt32(x.QuantityRequiredAsPerOPR) ? Convert.ToInt32(x.QuantityRequiredasPerTech) : Convert.ToInt32(x.QuantityRequiredAsPerOPR)) != 0);

            PartList.ToList().ForEach(x => x.SetStartMarkDirty());
            PartList.ParentRaiseNavigationChangedCommand += RaiseCommandChanged;

            ExcludedOrderLine = PartList.Count(x => (x.EstimatedCostValue == null || x.EstimatedCostValue == 0));

            RefreshOrderLineSelected();

            // Seeds the sequence that UpdateSpare continues from; an empty list resets it to 0.
            _orderSequenceCount = PartList.Any() ? PartList.Max(x => x.OrderLineNumber) : 0;

            PartListCount = PartList.ItemsCount;
            RaisePropertyChanged(() => PartListCount);

            if (PartList != null)
            {
                GetSortedPartList();
            }

            // Assign Basket Vessel Ids
            SharedData.SelectedItemBasket.ToList().ForEach(x =>
            {
                // A copy order drops every OrderLineId so all lines are saved as new. Each basket
                // line also gets the vessel and the delete and quantity callbacks that route
                // basket edits back into PartList.
                x.OrderLineId = SharedData.IsCopyOrder ? null : x.OrderLineId;
                x.SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel,
                }; x.RaiseItemDeleted += SelectedItemDeleted;
                x.RaiseSelectedQuantityRequiredChanged += SelectedItemQuantityChanged;
                x.SetStartMarkDirty();
            });

            RemoveIsBusy();
        }

        /// <summary>
        /// Reacts to a quantity edit, always on PartList.SelectedItem and only when that row is
        /// dirty. A positive quantity adds the row to the basket or updates its line, while a zero
        /// or missing quantity removes the line or flags it deleted. Totals and reorder warnings
        /// are then refreshed, and the list is always re-sorted.
        /// </summary>
        void QuantityRequiredChanged()
        {
            VesselInventoryResponseWrapper selectedItem = null;
            if (PartList != null && PartList.SelectedItem != null && _updateQuantiyChangeAction)
            {
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId))
                {
                    selectedItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId);
                }
                if (PartList.SelectedItem.IsDirty)
                {
                    if (PartList.SelectedItem.QuantityRequired != null && PartList.SelectedItem.QuantityRequired != 0)
                    {
                        if (PartList.SelectedItem.OrderLineNumber == 0)
                        {
                            int count = SharedData == null || SharedData.SelectedItemBasket == null ? 0 : SharedData.SelectedItemBasket.Count;
                            PartList.SelectedItem.OrderLineNumber = ++count;
                        }
                        // The row object itself goes into the basket, carrying the callbacks that
                        // let basket edits flow back here.
                        if (SharedData.SelectedItemBasket != null && selectedItem == null)
                        {
                            PartList.SelectedItem.RaiseItemDeleted = SelectedItemDeleted;
                            PartList.SelectedItem.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                            SharedData.SelectedItemBasket.Add(PartList.SelectedItem);
                        }
                        else if (selectedItem != null)
                        {
                            // A line already in the basket takes the new quantity and is
                            // un-deleted, so re-entering a quantity restores a line deleted
                            // earlier.
                            selectedItem.QuantityRequired = PartList.SelectedItem.QuantityRequired;
                            selectedItem.IsDeleted = false;
                            if (PartList.SelectedItem.QuantityRequired == 0)
                            {
                                PartList.SelectedItem.IsSorted = true;
                                SharedData.SelectedItemBasket.Remove(selectedItem);
                            }
                        }
                        // A row with a positive quantity moves up into the ordered group on the
                        // next sort.
                        PartList.SelectedItem.IsSorted = false;

                    }
                    else
                    {
                        // Worked case for a row set to 0 whose line is in the basket. If the row
                        // has an OrderLineId, both row and line are flagged deleted with quantity
                        // 0. If neither has an id, the line is removed. If only the basket line
                        // has one, that line is flagged deleted.
                        if (selectedItem != null && (PartList.SelectedItem.QuantityRequired == null || PartList.SelectedItem.QuantityRequired == 0))
                        {
                            if (!string.IsNullOrWhiteSpace(PartList.SelectedItem.OrderLineId))
                            {
                                PartList.SelectedItem.IsDeleted = true; selectedItem.IsDeleted = true;
                                selectedItem.QuantityRequired = 0;
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
                                {
                                    selectedItem.IsDeleted = true;
                                }
                                else
                                {
                                    SharedData.SelectedItemBasket.Remove(selectedItem);
                                }
                            }

                            PartList.SelectedItem.IsSorted = true;
                        }
                    }
                    // The total and the excluded count are recomputed over every row in PartList
                    // after each handled change.
                    EstimatedTotalCost = PartList.Sum(x => x.EstimatedCostValue);
                    ExcludedOrderLine = PartList.Count(x => (x.EstimatedCostValue == null || x.EstimatedCostValue == 0));

                    RefreshOrderLineSelected();
                    PartList.SelectedItem.RaisePropertyChangedReqQtyLessThanMinReorderLevel();
                    PartList.SelectedItem.RaisePropertyChangedReqQtyMoreThanMaxReorderLevel();
                }
            }
            // Runs even when nothing was handled, and re-enables the handler for the next
            // notification.
            GetSortedPartList();
            _updateQuantiyChangeAction = true;
        }

        /// <summary>
        /// Rows with a quantity (IsSorted false) come first, because false orders before true, then
        /// by line number and component name. The list is emptied and refilled rather than sorted
        /// in place. Dirty flags and selection are then cleared, so the next edit is detected from
        /// the new baseline.
        /// </summary>
        void GetSortedPartList()
        {
            List<VesselInventoryResponseWrapper> sortedPartList =  PartList.OrderBy(part => part.IsSorted).ThenBy(part => part.OrderLineNumber).ThenBy(part => part.ComponentName).ToList();
            PartList.RemoveRange(PartList.ToList());
            PartList.AddRange(sortedPartList);
            // Clear IsDirty Flag
            PartList.ToList().ForEach(x =>
            {
                x.ClearIsDirty();
                x.IsSelected = false;
            });
            RaiseCommandChanged();
            RefreshOrderLineSelected();
        }

        /// <summary>
        /// LinesSelectedCount counts only non-deleted lines, while the copy in
        /// _ordelineParametres.Orderlines holds every basket line, deleted ones included. An empty
        /// basket sets the count to 0 and empties that copy.
        /// </summary>
        void RefreshOrderLineSelected()
        {
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.LinesSelectedCount = SharedData.SelectedItemBasket.Where(x => !x.IsDeleted).Count();
                if (_ordelineParametres.Orderlines == null)
                {
                    _ordelineParametres.Orderlines = new List<VesselInventoryResponseWrapper>();
                }
                _ordelineParametres.Orderlines.Clear();
                _ordelineParametres.Orderlines.AddRange(SharedData.SelectedItemBasket);
            }
            else
            {
                SharedData.LinesSelectedCount = 0;
                if (_ordelineParametres.Orderlines != null)
                {
                    _ordelineParametres.Orderlines.Clear();
                }
            }
        }

        // To Refresh the Commands combindly when any of its property is changed.
        private void RaiseCommandChanged()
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
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_clearSearchCommand != null)
            {
                _clearSearchCommand.RaiseCanExecuteChanged();
            }
            if (_viewPartImageCommand != null)
            {
                _viewPartImageCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }


        /// <summary>
        /// Rebuilds the tree with a single root named after the vessel. That name is how
        /// GetChildComponents, CanAddNewPart and CanShowSuggestedOrderLine recognise the root, so
        /// any node whose Name equals the vessel name is treated the same way.
        /// </summary>
        private void SetSystemAreaTree()
        {

            // Set Category Component to vessel name as root node
            var rootTreeItem = new EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _vesselName
            }, NavigationContext, new ComponentCategoryTreeParameters()
            {
                IsComponentView = false,
                IsFinalSystemAreaCheckRequired = false
            }
                , false)
            { IsRootNode = true };

            var rootNodaeToAdd = rootTreeItem;

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // Existing nodes are cleaned up and removed before the new root goes in, so exactly
            // one root is present afterwards.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(rootNodaeToAdd);

            // Assigning through the property fires OnSelectedCategoryComponentChanged, which loads
            // the root's children.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Starts the load without awaiting it, so the setter returns at once.
        /// </summary>
        private void OnSelectedCategoryComponentChanged()
        {
            Task t = GetChildComponents();
            RaiseCommandChanged();
        }

        /// <summary>
        /// Refreshes the selected node's children and walks to _componentId if one is pending. It
        /// then loads parts for a non-root node, or empties the list for the root.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (_selectedCategoryComponent == null)
            {
                RaiseCommandChanged();
                return;
            }
            SystemAreaTreeSearchRequest systemAreaSearchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = true
            };

            if (systemAreaSearchRequest != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                try
                {
                    await Task.WhenAll(SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(systemAreaSearchRequest, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The walk changes the selection through the backing field. The root check and part
            // load below then run for the node the walk ended on.
            if (!string.IsNullOrWhiteSpace(_componentId) && _locateComponent)
            {
                await LocateComponentAsync();
            }
            // Selecting the root clears the rows instead of loading spares for the whole vessel.
            if (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName))
            {

                await GetSpareParts();

            }
            else
            {
                if (PartList != null)
                {
                    PartList.Clear();
                    PartListCount = PartList.ItemsCount;
                    RaisePropertyChanged(() => PartListCount);
                }
            }
            RaiseCommandChanged();

        }

        /// <summary>
        /// Builds the query from the current vessel, order and marketplace settings. It creates the
        /// list on first use and clears it on later calls, then passes the selected node and search
        /// text before refreshing.
        /// </summary>
        private async Task GetSpareParts()
        {
            var parameter = new OrderLineParameters()
            {
                VesselId = _vesselId,
                ComponentId = _ordelineParametres.ComponentId,
                CoyId = _ordelineParametres.AccountingCompanyId,
                OrderNumber = _ordelineParametres.OrderNumber,
                IsEditMode = false,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID,
                IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable,
                BelvitoToken = SharedData.BelvitoToken,
                MarketPlaceTexts = this._marketPlaceTexts
            };
            // The parameters only take effect when the list is first created. Later searches reuse
            // the existing list and change only the node and search text.
            if (PartList == null)
            {
                PartList = new SparePartScrollCollectionViewModel(NavigationContext, parameter);
            }
            else
            {
                PartList.Clear();
            }
            {
                PartList.SelectedCategoryComponent = SelectedCategoryComponent; PartList.PartName = PartName;
                PartList.MakerRefNumber = MakerRefNumber;
                // The handler is removed before it is added, so PartListLoaded runs once per
                // refresh.
                PartList.OnRefreshComplete -= PartListLoaded;
                PartList.OnRefreshComplete += PartListLoaded;
                await RefreshPartList();
            }
        }

        /// <summary>
        /// Loads the basket for edit, copy or check-spares flows from SharedData.PartList. A copy
        /// order uses the company of the source order; otherwise the shared accounting company is
        /// used.
        /// </summary>
        async Task GetOrderLinesForEdit()
        {
            var parameter = new OrderLineParameters()
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                CoyId = SharedData.IsCopyOrder ? _ordersCoyId : SharedData.AccountingCompanyId,
                OrderNumber = SharedData.OrderNumber,
                IsEditMode = SharedData.IsEditMode || SharedData.IsCopyOrder,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID,
            };

            // Replaces the empty basket set up in the constructor. The new basket's
            // OnRefreshComplete re-applies it to the rows.
            SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(NavigationContext, parameter);
            SharedData.SelectedItemBasket.OnRefreshComplete += SetPartListLoaded;
            // Coming from check spares, every part is taken. Otherwise lines measured in litres
            // are left out; when nothing remains, the basket stays empty and SetPartListLoaded is
            // not called here.
            if (SharedData.IsFromCheckSpares)
            {
                AddIsBusy();
                SharedData.SelectedItemBasket.AddRange(SharedData.PartList.ToList());
                SetPartListLoaded();
            }
            else
            {
                if (SharedData.PartList != null && SharedData.PartList.Any(x => x.MeasurUnit != EnumsHelper.GetKeyValue(MeasurementUnit.LITR)))
                {
                    AddIsBusy();
                    SharedData.SelectedItemBasket.AddRange(SharedData.PartList.Where(x => x.MeasurUnit != EnumsHelper.GetKeyValue(MeasurementUnit.LITR)).ToList());
                    SetPartListLoaded();
                }
            }

            // Missing details are flagged when any basket line lacks a maker reference number.
            SharedData.SetMissingDetails(SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => string.IsNullOrWhiteSpace(x.MakerReferenceNumber)));

            RemoveIsBusy();
        }

        /// <summary>
        /// Fetches inventory details for purchase-basket lines and makes them the basket. Lines are
        /// numbered from 1 in response order, and null entries are skipped without using up a
        /// number: a response of a, null, b numbers a as 1 and b as 2. PurchaseBasketIds come from
        /// the request entry with the same inventory id, or are null when none matches.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<VesselInventoryRequest> request)
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            List<VesselInventoryResponse> data = null;
            if (request != null)
            {
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The basket is replaced only for purchase-basket orders and only when the lookup
            // returned data. A cancelled or empty result leaves it unchanged.
            if (data != null && data.Any())
            {
                if (_ordelineParametres.IsFormPurchaseBasket)
                {
                    List<VesselInventoryResponseWrapper> sparePartList = new List<VesselInventoryResponseWrapper>();
                    int spareIndex = 1;
                    foreach (var item in data)
                    {
                        if (item != null)
                        {
                            var inventory = request.FirstOrDefault(x => x.VesselInventoryId == item.VesselInventoryId);
                            {
                                item.OrderLineNumber = spareIndex;
                                sparePartList.Add(new VesselInventoryResponseWrapper(item, NavigationContext, false)
                                {
                                    PurchaseBasketIds = inventory?.PurchaseBasketIds
                                });
                                spareIndex += 1;
                            }
                        }
                    }
                    if (SharedData.SelectedItemBasket != null)
                    {
                        SharedData.SelectedItemBasket.Clear();
                        SharedData.SelectedItemBasket.AddRange(sparePartList);
                        SetPartListLoaded();
                    }
                }
            }
        }

        private async Task GetSparePartDetails(VesselInventoryRequest request)
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            VesselInventoryResponse data = null;
            if (request != null)
            {
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetail(request, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (data != null)
            {
                data.OrderLineNumber = 1;
                data.QuantityRequired = 0;
                if (SharedData.SelectedItemBasket != null)
                {
                    SharedData.SelectedItemBasket.Clear();
                    SharedData.SelectedItemBasket.AddRange(new List<VesselInventoryResponseWrapper>
                    {
                        new VesselInventoryResponseWrapper(data, NavigationContext, true)
                    });
                    SharedData.SelectedItemBasket.ToList().ForEach(x => x.EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : (Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue));
                    SetPartListLoaded();
                }
            }
        }

        /// <summary>
        /// Order matters: the walk reads _componentHierarchy, which the first call fills.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await GetSelectedComponentPathList();
            await TraverseThroughComponentAreaList();
        }

        /// <summary>
        /// A cancelled or empty lookup leaves _componentHierarchy as it was, so an earlier path can
        /// be walked again.
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (componentHierarchy != null && componentHierarchy.Any())
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
        }

        /// <summary>
        /// Descends from the root one hierarchy entry at a time. The backing field is assigned
        /// instead of the property, so OnSelectedCategoryComponentChanged does not fire for every
        /// intermediate node; the view is notified once at the end.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }

            bool topPgrFound = false;
            // The walk always starts again from the tree's first node, which SetSystemAreaTree
            // makes the vessel root.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (var item in _componentHierarchy)
            {
                // Each entry first refreshes the current node so its children are present before
                // matching. An entry with no matching child repeats this refresh on the same node.
                await RefreshComponentTree();
                if (item == null)
                {
                    // A null entry stops the walk without the final refresh, so _locateComponent
                    // stays true.
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    // A system-area entry keeps only the matching child and moves into it.
                    var nodesToBeRemoved = _selectedCategoryComponent.ChildCategoryComponent.Where(x => x.SyaId != item.TopSystemAreaId);
                    if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                    {
                        _selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                    }
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // A component entry moves into the child with that component id without
                    // pruning siblings. No match leaves the current node unchanged.
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // When an entry carries both ids, a matching group wins over a matching parent
                    // component.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        // Only the first matching group entry prunes its siblings; later group
                        // entries just descend. A path with two group levels therefore trims the
                        // first level and leaves the second intact.
                        if (!topPgrFound)
                        {
                            var nodesToBeRemoved = _selectedCategoryComponent.ChildCategoryComponent.Where(x => x.CategoryId != item.PgrId);
                            if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                            {
                                _selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                            }
                        }
                        topPgrFound = true;

                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);

                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }
            if (_selectedCategoryComponent != null)
            {
                // Loads the children of the node reached and turns locating off, so later
                // selections do not repeat the walk. The change notification moves the view's
                // selection without re-running the setter.
                await RefreshComponentTree();

                _locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Always refreshes the node held in SelectedCategoryComponent, which during the walk is
        /// the node just assigned to the field.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = true
            };
            try
            {
                await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Looks up whether the vessel uses the component-hierarchy tree, then rebuilds the tree.
        /// An empty vessel id, a cancelled request, a missing attribute, or one without a bit value
        /// all leave the flag false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.New_System_Area_Component_Tree }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The attribute is matched by its lookup code; when several match, the first one
            // decides.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.New_System_Area_Component_Tree)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.New_System_Area_Component_Tree));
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
            SetSystemAreaTree();
        }


        #endregion

        #region Command Methods

        /// <summary>
        /// Counts the picked columns for the dropdown and sets each visibility flag from its
        /// entry's selection, matched by Identifier. Entries that are not ticked switch their
        /// column off.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (MultiSelectDropdownItemViewModel<Lookup> item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlateSheetNumberVisible = item.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = item.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = item.IsSelected;
                            break;
                        case "Min Reorder Level":
                            IsMinOrderlevelVisible = item.IsSelected;
                            break;
                        case "Max Reorder Level":
                            IsMaxOrderlevelVisible = item.IsSelected;
                            break;
                        case "Component Model":
                            IsComponentModelColumnVisible = item.IsSelected;
                            break;
                    }
                }
            }
        }

        // ViewHistory
        private bool CanViewHistory()
        {
            return PartList != null && PartList.SelectedItem != null;
        }

        /// <summary>
        /// Opens the order history for the selected row's inventory entity, using the vessel and
        /// currency held in _ordelineParametres.
        /// </summary>
        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(
                      NavigationContext, PartList.SelectedItem.Entity, _ordelineParametres.VesselId, _ordelineParametres.CurrencyName);
        }

        /// <summary>
        /// A row must be selected, and a component must be available from
        /// SharedData.ComponentDetails or from a tree node. Unlike in CanAddNewPart, the root node
        /// counts here.
        /// </summary>
        private bool CanEditPart()
        {
            return PartList != null && PartList.SelectedItem != null && (SharedData.ComponentDetails != null || SelectedCategoryComponent != null);
        }

        private void EditPart()
        {
            if (PartList != null && PartList.SelectedItem != null && _ordelineParametres != null)
            {
                ComponentSearchResponse component = null;
                if (SelectedCategoryComponent != null)
                {
                    component = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId,
                    };
                }
                // Shared component details, when present, take precedence over the tree node.
                if (SharedData.ComponentDetails != null)
                {
                    component = SharedData.ComponentDetails;
                }
                OrderLineParameters parameters = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = component,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    VesselId = _ordelineParametres.VesselId,
                    CurrencyName = CurrencyName,
                    AccountingCompanyId = SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                    OrderType = SharedData.OrderType,
                    CatalogueIds = GetCatalogueIds(),
                    IsEditMode = true,
                    ParentNavigationContext = NavigationContext
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Returns a new list holding the same catalogue entries, so the receiving screen works on
        /// its own list. The list is empty when no catalogues were given.
        /// </summary>
        List<AvailableCatalogResponse> GetCatalogueIds()
        {
            List<AvailableCatalogResponse> catalogueIds = new List<AvailableCatalogResponse>();
            if (_ordelineParametres != null && _ordelineParametres.CatalogueIds != null && _ordelineParametres.CatalogueIds.Any())
            {
                _ordelineParametres.CatalogueIds.ForEach(id => catalogueIds.Add(id));
            }
            return catalogueIds;
        }
        /// <summary>
        /// Handles an added or edited spare sent on AddEditSpare. A part not yet listed is appended
        /// with the next line number. The matching row then takes the sent part's details, quantity
        /// and catalogue data, and counts, numbering and commands are refreshed.
        /// </summary>
        private void UpdateSpare(VesselInventoryResponse selectedPart)
        {
            if (selectedPart != null)
            {
                _updateQuantiyChangeAction = false;
                var isNewSpare = true;
                // A new row starts in the bottom group until its quantity is checked below.
                VesselInventoryResponseWrapper part = new VesselInventoryResponseWrapper(selectedPart, NavigationContext, false) { IsSorted = true };
                if (!PartList.Any(x => x.VesselInventoryId == selectedPart.VesselInventoryId))
                {
                    part.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                    part.OrderLineNumber = ++_orderSequenceCount;
                    isNewSpare = false;
                    PartList.Add(part);
                }
                _addtoOrderLine = true;
                var addSelectedItem = PartList.FirstOrDefault(x => x.VesselInventoryId == part.VesselInventoryId);
                if (addSelectedItem != null)
                {
                    addSelectedItem.IsInitialLoad = false;
                    addSelectedItem.SetStartMarkDirty();
                    addSelectedItem.PartName = part.PartName;
                    addSelectedItem.MakerReferenceNumber = part.MakerReferenceNumber;
                    addSelectedItem.DrawingPosition = part.DrawingPosition;
                    addSelectedItem.PlateSheetNumber = part.PlateSheetNumber;
                    addSelectedItem.IsDangerousGood = part.IsDangerousGood;
                    addSelectedItem.EstimatedPrice = part.EstimatedPrice;
                    addSelectedItem.LastPurchaseCost = part.LastPurchaseCost;
                    addSelectedItem.IsCritical = part.IsCritical;
                    addSelectedItem.TechnicalMinimumQuantity = part.TechnicalMinimumQuantity;
                    addSelectedItem.OperationalMinimumQuantity = part.OperationalMinimumQuantity;
                    addSelectedItem.MinimunStock = part.MinimunStock;
                    addSelectedItem.RecommendedQuantity = part.RecommendedQuantity;
                    addSelectedItem.ReorderLevel = part.ReorderLevel;
                    addSelectedItem.QuantityRequired = part.QuantityRequired;
                    addSelectedItem.IsInitialLoad = true;
                    addSelectedItem.NewROBQuantity = part.NewROBQuantity;
                    addSelectedItem.ReconditionedROBQuantity = part.ReconditionedROBQuantity;
                    addSelectedItem.QuantityROB = part.QuantityROB;
                    // By the flag set above, a part that was just appended ends selected, and one
                    // that was already listed ends unselected.
                    addSelectedItem.IsSelected = !isNewSpare;
                    addSelectedItem.CatalogueId = part.CatalogueId;
                    addSelectedItem.CatalogueItemId = part.CatalogueItemId;
                    addSelectedItem.CatalogueName = part.CatalogueName;
                    // A missing or non-positive quantity moves the row to the bottom on the next
                    // sort. The cost uses the same formula as GoNext.
                    addSelectedItem.IsSorted = part.QuantityRequired == null || part.QuantityRequired <= 0;
                    addSelectedItem.EstimatedCostValue = !string.IsNullOrWhiteSpace(part.CatalogueId) ? Convert.ToDecimal(part.QuantityRequired) * Convert.ToDecimal(part.BaseSupplierUnitCost) : (Convert.ToDecimal(part.QuantityRequired) * part.LastPurchaseCostValue);
                }
                _addtoOrderLine = false;
                ExcludedOrderLine = PartList.Count(x => (x.EstimatedCostValue == null || x.EstimatedCostValue == 0));
                RefreshOrderLineSelected();
                _orderSequenceCount = PartList.Any() ? PartList.Max(x => x.OrderLineNumber) : 0;
                PartListCount = PartList.ItemsCount;
                RaisePropertyChanged(() => PartListCount);
                RaiseCommandChanged();
            }
        }

        private bool CanAddNewPart()
        {
            // Besides a list and a non-root component source, the user needs the permission behind
            // this planned-maintenance security key.
            return PartList != null && (SharedData.ComponentDetails != null || (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName))) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }

        private void AddNewPart()
        {
            Task t = NavigateNewPart();
        }

        /// <summary>
        /// Opens the add-part screen with the shared component details or the selected node. It
        /// also passes a snapshot of every row's inventory id, quantity, line number and sort
        /// group, so that screen knows what is already in use. CanAddNewPart requires one of the
        /// two component sources before the command runs this.
        /// </summary>
        private async Task NavigateNewPart()
        {
            if (_ordelineParametres != null)
            {
                ComponentSearchResponse selectedComponent = null;
                if (SelectedCategoryComponent != null)
                    selectedComponent = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId,
                    };
                if (SharedData.ComponentDetails != null)
                {
                    selectedComponent = SharedData.ComponentDetails;
                }
                OrderLineParameters ordelineParametres = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = selectedComponent,
                    ComponentId = selectedComponent.ComponentId,
                    ComponentName = selectedComponent.ComponentName,
                    VesselId = _ordelineParametres.VesselId,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    AccountingCompanyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    Orderlines = (PartList != null && PartList.Any()) ? PartList.Select(x => new VesselInventoryResponseWrapper(new VesselInventoryResponse() { VesselInventoryId = x.VesselInventoryId, QuantityRequired = x.QuantityRequired, OrderLineNumber = x.OrderLineNumber }, NavigationContext, false)
                    {
                        IsSorted = x.IsSorted
                    }).ToList() : new List<VesselInventoryResponseWrapper>(),
                    OrderType = _ordelineParametres.OrderType
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, ordelineParametres);
            }
        }

        /// <summary>
        /// Handles parts added from other screens, and parts not yet listed are appended. Outside
        /// the validate-spares flow, each sent part takes its details from the first sent entry
        /// with the same inventory id, gets the quantity handler, and is added to the basket if
        /// absent. Every row is then pushed through SelectedItemQuantityChanged and the list is
        /// re-sorted.
        /// </summary>
        private void AddToWorkingOrderLine(List<VesselInventoryResponseWrapper> selectedParts)
        {
            if (selectedParts != null && selectedParts.Any())
            {
                PartList.AddRange(selectedParts.Where(x => !PartList.Any(y => y.VesselInventoryId == x.VesselInventoryId)).Select(x => x));
                if (!isFromValidateSpares)
                {
                    selectedParts.ForEach(x =>
                    {
                        VesselInventoryResponseWrapper selectedItem = selectedParts.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId);
                        if (selectedParts != null && selectedParts.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                        {
                            x.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                            x.IsInitialLoad = false;
                            x.SetStartMarkDirty();
                            x.PartName = selectedItem.PartName;
                            x.MakerReferenceNumber = selectedItem.MakerReferenceNumber;
                            x.DrawingPosition = selectedItem.DrawingPosition;
                            x.PlateSheetNumber = selectedItem.PlateSheetNumber;
                            x.IsDangerousGood = selectedItem.IsDangerousGood;
                            x.EstimatedPrice = selectedItem.EstimatedPrice;
                            x.LastPurchaseCost = selectedItem.LastPurchaseCost;
                            x.IsCritical = selectedItem.IsCritical;
                            x.TechnicalMinimumQuantity = selectedItem.TechnicalMinimumQuantity;
                            x.OperationalMinimumQuantity = selectedItem.OperationalMinimumQuantity;
                            x.MinimunStock = selectedItem.MinimunStock;
                            x.RecommendedQuantity = selectedItem.RecommendedQuantity;
                            x.ReorderLevel = selectedItem.ReorderLevel;
                            x.QuantityRequired = isFromValidateSpares ? x.QuantityRequired : selectedItem.QuantityRequired;
                            x.IsInitialLoad = true;
                            x.NewROBQuantity = selectedItem.NewROBQuantity;
                            x.ReconditionedROBQuantity = selectedItem.ReconditionedROBQuantity;
                            x.QuantityROB = selectedItem.QuantityROB;
                            x.IsSelected = x.IsSorted;
                            x.OrderLineNumber = isFromValidateSpares ? x.OrderLineNumber : selectedItem.OrderLineNumber;
                            x.EstimatedCostValue = !string.IsNullOrWhiteSpace(selectedItem.CatalogueId) ? (isFromValidateSpares ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(selectedItem.BaseSupplierUnitCost) : Convert.ToDecimal(selectedItem.QuantityRequired) * Convert.ToDecimal(selectedItem.BaseSupplierUnitCost)) : (isFromValidateSpares ? (Convert.ToDecimal(x.QuantityRequired) * selectedItem.LastPurchaseCostValue) : (Convert.ToDecimal(selectedItem.QuantityRequired) * selectedItem.LastPurchaseCostValue));
                            x.CatalogueId = selectedItem.CatalogueId;
                            x.CatalogueItemId = selectedItem.CatalogueItemId;
                            x.CatalogueName = selectedItem.CatalogueName;
                            x.UnitCost = selectedItem.UnitCost;
                            if (SharedData.SelectedItemBasket != null && !SharedData.SelectedItemBasket.Any(a => a.VesselInventoryId == x.VesselInventoryId))
                            {
                                SharedData.SelectedItemBasket.Add(x);
                            }
                        }
                    });
                }

                _addtoOrderLine = true;
                // Each row becomes PartList.SelectedItem in turn and has its quantity reassigned.
                // QuantityRequiredChanged, which works on the selected row, can then reconcile it
                // with the basket.
                PartList.ToList().ForEach(x => SelectedItemQuantityChanged(x));
                _addtoOrderLine = false;
                GetSortedPartList();
                // Reset after each batch, so the next message is handled as an ordinary add.
                isFromValidateSpares = false;
            }
        }

        /// <summary>
        /// Handles catalogue edits sent on SparePartEditedToken for a row already in the list. With
        /// a catalogue source, the row is mapped to it, optionally takes the catalogue name,
        /// reference and drawing position, and is re-run through AddToWorkingOrderLine. Without
        /// one, it takes the catalogue details directly. Unknown inventory ids are ignored.
        /// </summary>
        private void UpdateEditedSpare(ValidateCatalogueResponse updatedSpare)
        {
            if (updatedSpare != null)
            {
                if (PartList.Any(x => x.VesselInventoryId == updatedSpare.VivId))
                {
                    var spare = PartList.FirstOrDefault(x => x.VesselInventoryId == updatedSpare.VivId);
                    if (spare != null)
                    {
                        if (!string.IsNullOrWhiteSpace(updatedSpare.VlkIdCatalogSource))
                        {
                            spare.CatalogueSourceId = updatedSpare.CatalogueSourceId;
                            spare.VlkIdCatalogSource = updatedSpare.VlkIdCatalogSource;
                            spare.CatalogItemSourceId = updatedSpare.CatalogItemSourceId;
                            spare.IsBelvitoCatalogItemMapped = true;
                            if (updatedSpare.OverwriteDetails)
                            {
                                spare.PartName = updatedSpare.CatalogueItemName;
                                spare.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                                spare.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            }
                            AddToWorkingOrderLine(new List<VesselInventoryResponseWrapper>() { spare });

                        }
                        else
                        {
                            spare.PartName = updatedSpare.CatalogueItemName;
                            spare.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                            spare.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            spare.PlateSheetNumber = updatedSpare.CataloguePlateSheetNumber;
                            spare.CatalogueName = updatedSpare.CatalogueItemName;
                            spare.CatalogueItemId = updatedSpare.CatalogueItemId;
                            spare.CatalogueName = updatedSpare.ComponentName;
                            spare.Suppliers = _supplierList;
                        }
                    }
                }
                RaiseCommandChanged();

            }
        }

        private bool CanShowSuggestedOrderLine()
        {
            return PartList != null && (SharedData.ComponentDetails != null || (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName)));
        }

        /// <summary>
        /// Opens the suggested order line screen with the rows in the ordered group and their
        /// deleted flags, then announces on the messenger that the suggestion view is open. The
        /// command's CanExecute ensures a component source exists before component is read.
        /// </summary>
        private void ShowSuggestedOrderLine()
        {
            if (_ordelineParametres != null && PartList != null)
            {
                string orderNumber = string.Empty;
                ComponentSearchResponse component = null;
                if (SelectedCategoryComponent != null)
                {
                    component = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }
                if (SharedData.ComponentDetails != null)
                {
                    component = SharedData.ComponentDetails;
                }
                OrderLineParameters parameters = new OrderLineParameters(NavigationContext)
                {
                    Orderlines = PartList.Where(x => !x.IsSorted).Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false)
                    {
                        IsDeleted = x.IsDeleted
                    }).ToList(),
                    ComponentId = component.ComponentId,
                    CurrencyName = CurrencyName,
                    VesselId = _vesselId,
                    AccountingCompanyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    CatalogueIds = _ordelineParametres.CatalogueIds,
                    IsCatalogueId = _ordelineParametres.IsCatalogueId
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSuggestedOrderLine(NavigationContext, parameters);
                _isRecommendedOrderLineOpen = true;
                Messenger.Default.Send(true, "Is Recommended Order Line Open");
            }
        }

        /// <summary>
        /// Pushes a basket-side quantity change into the matching row. QuantityRequiredChanged only
        /// works on PartList.SelectedItem, so the row is selected before its quantity is set. Lines
        /// without a row are ignored.
        /// </summary>
        private void SelectedItemQuantityChanged(VesselInventoryResponseViewModel inventoryItem)
        {
            if (PartList.Any(x => x.VesselInventoryId == inventoryItem.VesselInventoryId))
            {
                PartList.SelectedItem = PartList.FirstOrDefault(x => x.VesselInventoryId == inventoryItem.VesselInventoryId);
                PartList.FirstOrDefault(x => x.VesselInventoryId == inventoryItem.VesselInventoryId).QuantityRequired = inventoryItem.QuantityRequired;
            }
        }

        /// <summary>
        /// Deleting from the basket sets the row's quantity to 0 after selecting it, so
        /// QuantityRequiredChanged removes the line or flags it deleted. A line whose part is not
        /// in the loaded list is removed or flagged deleted here.
        /// </summary>
        private void SelectedItemDeleted(VesselInventoryResponseWrapper selectedItem)
        {
            VesselInventoryResponseWrapper basketSelectedItem = null;
            // Selecting first lets the zero quantity set below be handled for this row. The
            // selection becomes null when the part is not listed.
            PartList.SelectedItem = PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == selectedItem.VesselInventoryId))
            {
                basketSelectedItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
            }
            if (PartList.Any(x => x.VesselInventoryId == selectedItem.VesselInventoryId))
            {
                PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId).QuantityRequired = 0;
            }
            else if (basketSelectedItem != null)
            {
                // Worked case: a line with an OrderLineId stays in the basket, flagged deleted
                // with quantity 0, so the saved line can be removed. A line without one is simply
                // taken out of the basket.
                if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
                {
                    basketSelectedItem.IsDeleted = true;
                    basketSelectedItem.QuantityRequired = 0;
                }
                else
                {
                    SharedData.SelectedItemBasket.Remove(basketSelectedItem);
                }
                RefreshOrderLineSelected();
            }
        }

        private void NavigateComponentDetail()
        {
            // Opens the component screen only when the shared component details carry a component
            // id; the tree selection is not used here.
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem vessel = new UserMenuItem();
                vessel.Identifier = SharedData.VesselId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, vessel, null, true, false, false, null, false);
            }
        }

        private bool CanSearch()
        {
            return true;
        }

        private bool CanSearchSpares()
        {
            // A search runs when the selected node carries a component, category or system-area
            // id, or when either search text is filled in. Otherwise Search does nothing.
            return (SelectedCategoryComponent != null && (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)) || (!string.IsNullOrWhiteSpace(PartName) || !string.IsNullOrWhiteSpace(MakerRefNumber)));
        }

        private void Search()
        {
            if (CanSearchSpares())
            {
                Task t = GetSpareParts();
            }
        }

        private bool CanClearSearch()
        {
            return !string.IsNullOrWhiteSpace(PartName) || !string.IsNullOrWhiteSpace(MakerRefNumber);
        }

        /// <summary>
        /// Both setters re-check the commands, so Clear Search disables itself. The rows stay until
        /// the next search.
        /// </summary>
        private void ClearSearch()
        {
            PartName = null;
            MakerRefNumber = null;
        }


        private bool CanViewPartImage()
        {
            // Needs a selected row that reports an image; a null PartHasImage counts as no image.
            return PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.PartHasImage == true;
        }

        private void ViewPartImage()
        {
            // Passes the vessel and the selected row's inventory id; without a selected row, the
            // id is null.
            PMSNavigationParameter param = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                VivId = PartList != null && PartList.SelectedItem != null ? PartList.SelectedItem.VesselInventoryId : null
            };
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, param);

        }



        #endregion


        /// <summary>
        /// Detaches this step from the messenger and from the part list's events before cleaning up
        /// the collections and nodes. It also drops the cached commands, so RaiseCommandChanged has
        /// nothing left to notify.
        /// </summary>
        public override void Cleanup()
        {
            // Unregister all the Messages used and registered in this view
            Messenger.Default.Unregister<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Unregister<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Unregister<bool>(this, "AddOrderlineFromValidateSpareView", AddToWorkingOrderLine);
            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_partList != null) 
            {
                // Row and list handlers are removed first, so no row edit or list refresh reaches
                // this step after it is torn down.
                _partList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);
                _partList.OnRefreshComplete -= PartListLoaded;
                _partList.ParentRaiseNavigationChangedCommand -= RaiseCommandChanged;
                _partList.Cleanup();
                _partList = null;
            }
            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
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
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            _viewHistoryCommand = null;
            _editPartCommand = null;
            _addNewPartCommand = null;
            _navigateComponentDetailCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _viewPartImageCommand = null;

            base.Cleanup();
        }
    }
}
