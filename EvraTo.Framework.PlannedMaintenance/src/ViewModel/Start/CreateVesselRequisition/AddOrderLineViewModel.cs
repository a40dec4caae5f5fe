using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    [Obsolete("Not used anymore")]
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        #region Private Members
        private bool _useTreeWithComponentHierarchy = false;
        private OrderLineParameters _ordelineParametres;
        private int _orderSequenceCount;
        private SparePartScrollCollectionViewModel _localPartList;
        private bool _addtoOrderLine;
        private bool _isPartListLoaded;
        private bool _locateComponent = true;
        private bool _isRecommendedOrderLineOpen;
        private ComponentSearchResponse _componentDetails;
        private bool isFromValidateSpares;
        private ValidateCatalogueRequest _request;
        private bool _isCatalogueIdMapped;
        private bool _isOrderLineViewClosing;
        private string _supplierList;
        private string _vesselId;
        private string _vesselName;
        #endregion

        #region Properties

        private string _componentId;

        /// <summary>
        /// Gets or sets the list of component hierarchy items.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;


        private SpecialisedObservableCollection<Lookup> _componentList;
        /// <summary>
        /// Obtains or set the list of components
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        private Lookup _selectedComponent;

        /// <summary>
        /// Obtains or sets the selected component
        /// </summary>
        public Lookup SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Set returns true only when the value actually changed, so re-selecting the same
                // component does not reload the spare parts.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    // Clearing the selection to null keeps the current part list and starts no
                    // load.
                    if (SelectedComponent != null)
                    {
                        // The returned task is not awaited, so the setter returns at once while
                        // parts load in the background, and any exception from the load is not
                        // observed here.
                        var task = GetSpareParts();
                    }
                }
            }
        }

        private SparePartScrollCollectionViewModel _partList; 

        /// <summary>
        /// Gets or sets the list of spare parts for the selected component
        /// </summary>
        public SparePartScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        private ConsumablePartScrollCollectionViewModel _consumablePartList;

        /// <summary>
        /// Obtains or sets the consumable parts list
        /// </summary>
        public ConsumablePartScrollCollectionViewModel ConsumablePartList
        {
            get { return _consumablePartList; }
            set { Set(() => ConsumablePartList, ref _consumablePartList, value); }
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;

        /// <summary>
        /// Gets or sets the additional dropdown values.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }

        private bool _isPlateSheetNumberVisible;
        /// <summary>
        /// Obtains or sets whether plate sheet number is visible
        /// </summary>
        public bool IsPlateSheetNumberVisible
        {
            get { return _isPlateSheetNumberVisible; }
            set { Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value); }
        }

        private bool _isLastPurchaseCostVisible;
        /// <summary>
        /// Obtains or set whether column "Last Purchase Cost" is visible
        /// </summary>
        public bool IsLastPurchaseCostVisible
        {
            get { return _isLastPurchaseCostVisible; }
            set { Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value); }
        }

        private bool _isEstimatedCostVisible;
        /// <summary>
        /// Obtains or set whether column "Estimated Cost" is visible
        /// </summary>
        public bool IsEstimatedCostVisible
        {
            get { return _isEstimatedCostVisible; }
            set { Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value); }
        }

        private bool _isMinOrderlevelVisible;
        /// <summary>
        /// Obtains or sets whether "Min Order level" columns is visible
        /// </summary>
        public bool IsMinOrderlevelVisible
        {
            get { return _isMinOrderlevelVisible; }
            set { Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value); }
        }

        private bool _isPendingOrderVisible;
        /// <summary>
        /// Obtains or sets whether column "Pending order" is visible
        /// </summary>
        public bool IsPendingOrderVisible
        {
            get { return _isPendingOrderVisible; }
            set { Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value); }
        }

        private string _currencyName;

        /// <summary>
        /// Gets or sets the current Currency
        /// </summary>
        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set(() => CurrencyName, ref _currencyName, value); }
        }

        private decimal? _estimatedTotalCost;

        /// <summary>
        /// Gets or sets the estimated total cost
        /// </summary>
        public decimal? EstimatedTotalCost
        {
            get { return _estimatedTotalCost; }
            set { Set(() => EstimatedTotalCost, ref _estimatedTotalCost, value); }
        }

        private int _excludedOrderLine;

        /// <summary>
        /// Obtains or sets the number of order line and can't be change
        /// </summary>
        public int ExcludedOrderLine
        {
            get { return _excludedOrderLine; }
            set { Set(() => ExcludedOrderLine, ref _excludedOrderLine, value); }
        }

        private bool _isIncludeChildComponent = true;
        /// <summary>
        /// Obtains or sets the include child component option
        /// </summary>
        public bool IsIncludeChildComponent
        {
            get { return _isIncludeChildComponent; }
            set
            {
                // Toggling the option re-filters the part list with the new value, and only when
                // the value actually changes.
                if (Set(() => IsIncludeChildComponent, ref _isIncludeChildComponent, value))
                {
                    UpdatePartList(IsIncludeChildComponent);
                }
            }
        }

        private bool _isCritical;

        /// <summary>
        /// Obtains or sets the critical option
        /// </summary>
        public bool IsCritical
        {
            get { return _isCritical; }
            set
            {
                // Changing the critical filter refreshes the list using the current
                // include-child-component setting.
                if (Set(() => IsCritical, ref _isCritical, value))
                {
                    UpdatePartList(IsIncludeChildComponent);
                }
            }
        }

        private int _linesSelectedCount;
        /// <summary>
        /// Gets or sets the count of spare parts added to order line.
        /// Includes parts added in the current session and the previous line count (parts added to order line before this session)
        /// </summary>
        public int LinesSelectedCount
        {
            get { return _linesSelectedCount; }
            set { Set(() => LinesSelectedCount, ref _linesSelectedCount, value); }
        }

        private bool _showSelectedLinesParts;

        /// <summary>
        /// Gets or sets whether only the current session order lines parts are visible
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get { return _showSelectedLinesParts; }
            set { Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value); }
        }

        private int _partListCount;

        /// <summary>
        /// Gets or sets the internal count of spare parts, doesn't affect processes.
        /// </summary>
        public int PartListCount
        {
            get { return _partListCount; }
            set
            {
                Set(
                    () => PartListCount,
                    ref _partListCount,
                    value);
            }
        }

        /// <summary>
        /// Gets if the purchase type is consumable
        /// </summary>
        public bool IsConsumable
        {
            get
            {
                // False while the order line parameters are unset, so a view built before
                // parameters arrive treats the order as neither consumable nor services.
                return _ordelineParametres != null && _ordelineParametres.OrderType == PurchaseOrderType.Consumable;
            }
        }

        /// <summary>
        /// Gets if the purchase type is add services
        /// </summary>
        public bool IsServices
        {
            get
            {
                return _ordelineParametres != null && _ordelineParametres.OrderType == PurchaseOrderType.Services;
            }
        }

        private ConsumableLookupControlViewModel _consumableLookup;

        /// <summary>
        /// Obtains or sets the consumable lookup control
        /// </summary>
        public ConsumableLookupControlViewModel ConsumableLookup
        {
            get { return _consumableLookup; }
            set { Set(() => ConsumableLookup, ref _consumableLookup, value); }
        }

        /// <summary>
        /// Gets whether to show the component combo box
        /// </summary>
        public bool IsComponentComboBoxVisible
        {
            // The combo box appears only when there is more than one component to choose from;
            // with a single component, that component is used without a choice.
            get { return ComponentList != null && ComponentList.Count > 1; }
        }

        private string _consumableName;

        /// <summary>
        /// Obtains or sets the consumable name
        /// </summary>
        public string ConsumableName
        {
            get { return _consumableName; }
            // Add-order-line availability depends on this value, so command states are
            // re-evaluated whenever it changes.
            set { if (Set(() => ConsumableName, ref _consumableName, value)) RaiseCommandChanges(); }
        }

        private string _makersRefNumber;

        /// <summary>
        /// Obtains or sets the maker's referece number
        /// </summary>
        public string MakersRefNumber
        {
            get { return _makersRefNumber; }
            // Add-order-line availability depends on this value, so command states are
            // re-evaluated whenever it changes.
            set { if (Set(() => MakersRefNumber, ref _makersRefNumber, value)) RaiseCommandChanges(); }
        }

        /// <summary>
        /// Obtains whether to show the include child component option
        /// </summary>
        public bool IsChildComponentVisible
        {
            get
            {
                // Precedence is !IsConsumable && (!IsServices || (SelectedComponent != null &&
                // Description != All)). For a services order the option appears only when a
                // specific component other than the "All" entry is selected. For a consumable
                // order it never appears.
                return !IsConsumable && (!IsServices || SelectedComponent != null && SelectedComponent.Description != Constant.All);
            }
        }


        /// <summary>
        /// Obtains whether the catalog is available
        /// </summary>
        public bool IsCatalogueAvailble
        {
            // True when either catalogue flag is set on the parameters, and false while the
            // parameters are null.
            get { return _ordelineParametres != null && (_ordelineParametres.IsCatalogueId || _ordelineParametres.IsBelvitoCatalogAvailable); }
        }

        private ValidateCatalogueResponseScrollCollection _validatePartList;


        /// <summary>
        /// Gets or sets the list of edited spare parts (from Validate spare part view)
        /// </summary>
        public ValidateCatalogueResponseScrollCollection ValidatePartList
        {
            get { return _validatePartList; }
            set { Set(() => ValidatePartList, ref _validatePartList, value); }
        }


        private HierarchyExplorerControlViewModel _hierarchyExplorer;

        /// <summary>
        /// Gets or sets the hierarchy explorer control
        /// </summary>
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        private bool _isBelvitoCatalogueAvailable;

        /// <summary>
        /// Obtains or sets whether the BELVITO catalog is available
        /// </summary>
        public bool IsBelvitoCatalogueAvailable
        {
            get { return _isBelvitoCatalogueAvailable; }
            set { Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value); }
        }

        private bool _isComponentModelColumnVisible;

        /// <summary>
        /// Obtains or sets whether the "Component Model" column is visible
        /// </summary>
        public bool IsComponentModelColumnVisible
        {
            get { return _isComponentModelColumnVisible; }
            set { Set(() => IsComponentModelColumnVisible, ref _isComponentModelColumnVisible, value); }
        }

        private bool _isInitialLoad = true;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }

        private bool _isSystemAreaTreeOpen = true;
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        private string _belvitoCatalogTagText;
        public string BelvitoCatalogTagText
        {
            get
            {
                return _belvitoCatalogTagText;
            }
        }
        private string _browseInventoryImportantNote;
        public string BrowseInventoryImportantNote
        {
            get
            {
                return _browseInventoryImportantNote;
            }
        }
        private string _marketPlaceActivatedText;
        public string MarketPlaceActivatedText
        {
            get
            {
                return _marketPlaceActivatedText;
            }
        }
        private string _marketPlaceItemMappedText;
        public string MarketPlaceItemMappedText
        {
            get
            {
                return _marketPlaceItemMappedText;
            }
        }
        #endregion
        #region RelayCommands
        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Created lazily on first access, so every binding shares the same command
                // instance.
                return _additionalColumnCheckUnchecked ??
                       (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _addOrderLineCommand;

        /// <summary>
        /// Gets the command to add records to order line
        /// </summary>
        public RelayCommand AddOrderLineCommand
        {
            get
            {
                return _addOrderLineCommand ?? (_addOrderLineCommand = new RelayCommand(AddOrderLine, CanAddOrderLine));
            }
        }

        private RelayCommand _closeCommand;

        /// <summary>
        /// Gets the command to close the spare entry view
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(CloseAddOderLineView, CanClose));
            }
        }

        private RelayCommand _viewHistoryCommand;

        /// <summary>
        /// Gets the command to view History
        /// </summary>
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }

        private RelayCommand _editPartCommand;

        /// <summary>
        /// Gets the command to edit a part
        /// </summary>
        public RelayCommand EditPartCommand
        {
            get
            {
                return _editPartCommand ?? (_editPartCommand = new RelayCommand(EditPart, CanEditPart));
            }
        }

        private RelayCommand _addNewPartCommand;

        /// <summary>
        /// Gets the command to add new parts to vessel inventory Order
        /// </summary>
        public RelayCommand AddNewPartCommand
        {
            get
            {
                return _addNewPartCommand ?? (_addNewPartCommand = new RelayCommand(AddNewPart));
            }
        }

        private RelayCommand _suggestedOrderLineCommand;

        /// <summary>
        /// Gets the command to show the suggested order line
        /// </summary>
        public RelayCommand SuggestedOrderLineCommand
        {
            get
            {
                return _suggestedOrderLineCommand ?? (_suggestedOrderLineCommand = new RelayCommand(ShowSuggestedOrderLine, CanShowSuggestedOrderLine));
            }
        }

        private RelayCommand _viewHideSelectedPartsCommand;

        /// <summary>
        /// Gets the command to view/ hide selected parts
        /// </summary>
        public RelayCommand ViewHideSelectedPartsCommand
        {
            get
            {
                return _viewHideSelectedPartsCommand ?? (_viewHideSelectedPartsCommand = new RelayCommand(ViewHideSelectedParts, CanViewHideSelectedParts));
            }
        }

        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the command to search the components
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent, CanSearchComponent));
            }
        }

        private RelayCommand _validateFromCatalogueCommand;

        /// <summary>
        /// Gets the command to validate spare part from the catalogue
        /// </summary>
        public RelayCommand ValidateFromCatalogueCommand
        {
            get
            {
                return _validateFromCatalogueCommand ??
                    (_validateFromCatalogueCommand = new RelayCommand(ValidateFromCatalogue, CanValidateFromCatalogue));
            }
        }
        #endregion

        /// <summary>
        /// The base call sets both titles to "Browse Inventory".
        /// </summary>
        public AddOrderLineViewModel()
            : base("Browse Inventory", "Browse Inventory", null)
        {

            
            // The design-time branch fills sample data for the designer only. The message
            // registrations below still run in both modes.
            if (IsInDesignMode)
            {
                _ordelineParametres = new OrderLineParameters { OrderType = PurchaseOrderType.Services };
                ComponentList = new SpecialisedObservableCollection<Lookup>();
                ComponentList.Add(new Lookup { Description = "Main Engine", Identifier = "1" });
                // The backing field is assigned directly so the SelectedComponent setter does not
                // start a spare-part load at design time. The property change is then raised by
                // hand so bindings still update.
                _selectedComponent = ComponentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedComponent);
                PartList = new SparePartScrollCollectionViewModel();
                var additonalListTemp = new List<Lookup>
                {
                    new Lookup {Description = "Min Reorder Level"},
                    new Lookup {Description = "Last Purchase Cost (USD)"},
                    new Lookup {Description = "Estimated Cost (USD)"}
                };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additonalListTemp.Select(x => new MultiSelectDropdownItemViewModel<Lookup> { Entity = x }).ToList());
                PartListCount = 1;
            }

            // Registrations are keyed by token and payload type: a sender must use both the same
            // token and the same type to reach these handlers. The two "AddToWorkingOrderLine"
            // tokens differ by type (a wrapper list versus a bool), so they route to different
            // overloads.
            Messenger.Default.Register<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Register<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Register<bool>(this, "AddOrderlineFromValidateSpareView", AddToWorkingOrderLine);
            Messenger.Default.Register<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);
            Messenger.Default.Register<string>(this, "SupplierList", GetSuplierList);
            Messenger.Default.Register<string>(this, "RemoveOldSpareQuantiy", RemoveOldSpareQuantiy);

        }

        /// <summary>
        /// The flag is ignored, and any message on the bool token adds the current selection.
        /// </summary>
        private void AddToWorkingOrderLine(bool selectedOrderLine)
        {
            Add();
        }

        /// <summary>
        /// Update the edited spare part info on Validate spare parts
        /// </summary>
        /// <param name="updatedSpare">Updated spare</param>
        private void UpdateEditedSpare(ValidateCatalogueResponse updatedSpare)
        {
            if (updatedSpare != null)
            {
                // This is a presence check, not an index. The spare is matched by
                // VesselInventoryId against the VivId of the catalogue response.
                var editedSpareIndex = _localPartList.Any(x => x.VesselInventoryId == updatedSpare.VivId);

                // A spare that is not in the local list is left unchanged, but the list is still
                // refreshed below.
                if (editedSpareIndex)
                {
                    var editedResult = _localPartList.FirstOrDefault(x => x.VesselInventoryId == updatedSpare.VivId);

                    if (editedResult != null)
                    {
                        // A catalogue source means the spare maps to a catalogue item. The mapping
                        // fields are always copied, and the descriptive fields are overwritten
                        // only when OverwriteDetails is set.
                        if (!string.IsNullOrWhiteSpace(updatedSpare.VlkIdCatalogSource))
                        {
                            editedResult.CatalogueSourceId = updatedSpare.CatalogueSourceId;
                            editedResult.VlkIdCatalogSource = updatedSpare.VlkIdCatalogSource;
                            editedResult.CatalogItemSourceId = updatedSpare.CatalogItemSourceId;
                            editedResult.IsBelvitoCatalogItemMapped = true;

                            if (updatedSpare.OverwriteDetails)
                            {
                                editedResult.PartName = updatedSpare.CatalogueItemName;
                                editedResult.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                                editedResult.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            }
                        }
                        else
                        {
                            // Without a catalogue source, the descriptive fields are always
                            // replaced by the catalogue values.
                            editedResult.PartName = updatedSpare.CatalogueItemName;
                            editedResult.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                            editedResult.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            editedResult.PlateSheetNumber = updatedSpare.CataloguePlateSheetNumber;
                            // CatalogueName is assigned twice, so only the later value from
                            // ComponentName is kept.
                            editedResult.CatalogueName = updatedSpare.CatalogueItemName;
                            editedResult.CatalogueItemId = updatedSpare.CatalogueItemId;
                            editedResult.CatalogueName = updatedSpare.ComponentName;
                            // The supplier text comes from the last "SupplierList" message
                            // received; it stays unset if none has arrived.
                            editedResult.Suppliers = _supplierList;
                        }
                    }
                }

                // The refresh always includes child components, whatever the current
                // IsIncludeChildComponent setting is.
                UpdatePartList(true);

                RaiseCommandChanges();
            }
        }



    }
}
