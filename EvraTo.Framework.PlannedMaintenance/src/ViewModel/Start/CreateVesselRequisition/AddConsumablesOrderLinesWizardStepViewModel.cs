/*
 * Backs one step of a wizard that adds consumable order lines to a vessel requisition, sharing its
 * state through the wizard's CreateRequisitionRequestViewModelWrapper (SharedData). The code shown
 * holds the step's bindable state: whether lines come from inventory or a catalogue, the category
 * tree, the inventory and catalogue part lists, the selected catalogue with its mapped components
 * and section tree, image previews, and switches for optional grid columns. Most setters go
 * through MvvmLight's Set, which raises PropertyChanged and returns true only when the value
 * really changes. Some setters then run a change handler, so selecting a category, catalogue or
 * section group reloads dependent data. Commands are built on first access and reused.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Windows.Controls;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource.Resources;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marketplace;
using System.Windows.Media;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region "Private Field"
        /// <summary>
        /// Component, vessel id and vessel name start as empty strings rather than null, so string
        /// operations on them before they are loaded do not throw.
        /// </summary>
        private string _componentId = string.Empty;
        private string _vesselId = string.Empty;
        private string _vesselName = string.Empty;
        /// <summary>
        /// Read by IsCatalogueAvailable; while this is null the step reports no catalogue as
        /// available.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        private string _ordersCoyId;
        private List<AvailableCatalogResponse> _availableCatalogues;
        /// <summary>
        /// Starts as an empty list, so enumerating the hierarchy before it is loaded yields nothing
        /// instead of throwing.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy = new List<ComponentHierarchyResponse>();
        private ValidateCatalogueRequest _request;
        private bool _isPartListLoaded;
        /// <summary>
        /// Reset to 0 by SelectedCatalogue when the user confirms a switch to another catalogue.
        /// </summary>
        private int _orderSequenceCount;
        private bool isFromValidateSpares;
        /// <summary>
        /// Backing field for the lazily created RateService; it stays null until that property is
        /// first read.
        /// </summary>
        private OrderLineRateService _rateService;
        private string _supplierList;
        CatalogueHeaderDetail _catalogueHeaderDetail;
        private MarketplaceCategoryDetail _marketPlaceCategoryDetail;
        /// <summary>
        /// Inventory is the default source and catalogue is not, so the step opens on the inventory
        /// view.
        /// </summary>
        private bool _isFromInventory = true;
        private bool _isFromCatalog = false;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private string _browseInventoryImportantNote;
        private string _marketPlaceActivatedText;
        private string _marketPlaceItemMappedText;
        /// <summary>
        /// The Belvito catalogue is treated as unavailable until it is explicitly set.
        /// </summary>
        private bool _isBelvitoCatalogueAvailable = false;
        private string _belvitoCatalogTagText;
        /// <summary>
        /// Multi-select choices for the optional grid columns; the AdditionalColumnCheckUnchecked
        /// command runs SetSelectedColumnsNumber when a choice is ticked or cleared.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        /// <summary>
        /// Each optional column, from last purchase cost to component model, starts hidden until it
        /// is switched on.
        /// </summary>
        private bool _isLastPurchaseCostVisible = false;
        private bool _isEstimatedCostVisible = false;
        private bool _isMinOrderlevelVisible = false;
        private bool _isMaxOrderlevelVisible = false;
        private bool _isComponentModelColumnVisible = false;
        private ConsumablePartScrollCollectionViewModel _partList;
        private string _currencyName = string.Empty;
        private bool _showSelectedLinesParts;
        /// <summary>
        /// Starts at 0 and is published through ExcludedOrderLine.
        /// </summary>
        private int _excludedOrderLine = 0;
        /// <summary>
        /// Nullable and starts null, so no total is shown until one is assigned.
        /// </summary>
        private decimal? _estimatedTotalCost;
        private List<AvailableCatalogResponseViewModel> _availableCatalogueList;
        private AvailableCatalogResponseViewModel _selectedCatalogue;
        private SpecialisedObservableCollection<CatalogueMappedComponentResponse> _mappedComponents;
        private CatalogueMappedComponentResponse _selectedCatalogueComponent;
        private bool _isCatalogueImagePreviewVisible;
        private bool _isImagePreviewVisible;
        /// <summary>
        /// Backing field for IsSectionGroupBoxVisible.
        /// </summary>
        private bool _ssSectionGroupBoxVisible;
        private SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _sectionsGroupTree;
        private CatalogueSectionDetailViewModel _selectedSectionGroup;
        private ImageSource _componentImageSource;
        private CatalogueItemScrollCollectionViewModel _cataloguePartList;
        private bool _isSectionImageOpen;
        #endregion

        #region "Public Property"
        /// <summary>
        /// Hides the inherited member of the same name with new, so bindings to this view model use
        /// this version.
        /// </summary>
        public new bool IsFromInventory
        {
            get
            {
                return _isFromInventory;
            }
            set
            {
              // The value is not stored here but handed to OnOrderLineOptionChange; the getter
              // returns whatever that method leaves in _isFromInventory, so setting true does not
              // by itself make the getter return true.
              OnOrderLineOptionChange(value);
            }
        }

        public bool IsFromCatalog
        {
            get
            {
                return _isFromCatalog;
            }
            set
            {
                Set(() => IsFromCatalog, ref _isFromCatalog, value);
            }
        }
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
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // OnSelectedCategoryComponentChanged runs only when the selection really changes;
                // assigning the same node again does nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get
            {
                return _isSystemAreaTreeOpen;
            }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }

        /// <summary>
        /// Read-only to bindings; the text is set through the backing field, so changing it raises
        /// no notification from this property.
        /// </summary>
        public string BrowseInventoryImportantNote
        {
            get
            {
                return _browseInventoryImportantNote;
            }
        }

        /// <summary>
        /// Read-only like BrowseInventoryImportantNote, set through its backing field.
        /// </summary>
        public string MarketPlaceActivatedText
        {
            get
            {
                return _marketPlaceActivatedText;
            }
        }
        /// <summary>
        /// Read-only like BrowseInventoryImportantNote, set through its backing field.
        /// </summary>
        public string MarketPlaceItemMappedText
        {
            get
            {
                return _marketPlaceItemMappedText;
            }
        }
        /// <summary>
        /// Bindable, so the view can show or hide the catalogue tag text when availability changes.
        /// </summary>
        public bool IsBelvitoCatalogueAvailable
        {
            get
            {
                return _isBelvitoCatalogueAvailable;
            }
            set
            {
                Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value);
            }
        }
        /// <summary>
        /// Read-only to bindings and set through its backing field.
        /// </summary>
        public string BelvitoCatalogTagText
        {
            get
            {
                return _belvitoCatalogTagText;
            }
        }

        /// <summary>
        /// Replacing the whole collection raises a notification; changes to items inside it do not
        /// go through this setter.
        /// </summary>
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

        /// <summary>
        /// Each column visibility flag below raises PropertyChanged only on a real change, so a
        /// bound column is shown or hidden only when the flag flips.
        /// </summary>
        public bool IsLastPurchaseCostVisible
        {
            get
            {
                return _isLastPurchaseCostVisible;
            }
            set
            {
                Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value);
            }
        }
        public bool IsEstimatedCostVisible
        {
            get
            {
                return _isEstimatedCostVisible;
            }
            set
            {
                Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value);
            }
        }
        public bool IsMinOrderlevelVisible
        {
            get
            {
                return _isMinOrderlevelVisible;
            }
            set
            {
                Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value);
            }
        }
        public bool IsMaxOrderlevelVisible
        {
            get
            {
                return _isMaxOrderlevelVisible;
            }
            set
            {
                Set(() => IsMaxOrderlevelVisible, ref _isMaxOrderlevelVisible, value);
            }
        }
        /// <summary>
        /// The visibility flags below read and write backing fields that are not among the private
        /// fields listed above.
        /// </summary>
        public bool IsPendingOrderVisible
        {
            get
            {
                return _isPendingOrderVisible;
            }
            set
            {
                Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value);
            }
        }
        public bool IsComponentModelColumnVisible
        {
            get
            {
                return _isComponentModelColumnVisible;
            }
            set
            {
                Set(() => IsComponentModelColumnVisible, ref _isComponentModelColumnVisible, value);
            }
        }

        /// <summary>
        /// The scrolling list of inventory parts shown when lines are added from inventory.
        /// </summary>
        public ConsumablePartScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// The exchange rates of the order lines, by the requisition's accounting company and
        /// currency.
        /// </summary>
        private OrderLineRateService RateService
        {
            get
            {
                // Built once on first read, from SharedData.AccountingCompanyId (null when
                // SharedData is null) and the CurrencyName at that moment; later changes to
                // CurrencyName do not rebuild the cached service.
                return _rateService ?? (_rateService = new OrderLineRateService(SharedData != null ? SharedData.AccountingCompanyId : null, CurrencyName));
            }
        }

        /// <summary>
        /// Starts as an empty string, and this is the value RateService uses if it is first read
        /// before a currency is set.
        /// </summary>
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

        public bool IsCatalogueAvailable
        {
            get
            {
                // False whenever _orderLineParameters is null; otherwise true if the parameters
                // carry a catalogue id or SharedData reports a marketplace catalogue, e.g.
                // IsCatalogueId false with IsMarketPlaceCatalogAvailable true gives true.
                return _orderLineParameters != null && (_orderLineParameters.IsCatalogueId || SharedData.IsMarketPlaceCatalogAvailable);
            }
        }

        /// <summary>
        /// Bindable flag for showing only the parts of the selected lines.
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get
            {
                return _showSelectedLinesParts;
            }
            set
            {
                Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value);
            }
        }

        /// <summary>
        /// Bindable count kept in _excludedOrderLine.
        /// </summary>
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
        /// Bindable total kept in _estimatedTotalCost; it may be null.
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
        /// Bindable flag whose value is kept in a backing field outside the private fields listed
        /// above.
        /// </summary>
        public bool IsIncludeChildComponent
        {
            get
            {
                return _isIncludeChildComponent;
            }
            set
            {
                Set(() => IsIncludeChildComponent, ref _isIncludeChildComponent, value);
            }
        }

        /// <summary>
        /// The two flags below control whether lines can be added from inventory or from a
        /// catalogue.
        /// </summary>
        public bool CanAddOrderLineFromInventory
        {
            get
            {
                return _canAddOrderLineFromInventory;
            }
            set
            {
                Set(() => CanAddOrderLineFromInventory, ref _canAddOrderLineFromInventory, value);
            }
        }

        public bool CanAddOrderLineFromCatalogue
        {
            get
            {
                return _canAddOrderLineFromCatalogue;
            }
            set
            {
                Set(() => CanAddOrderLineFromCatalogue, ref _canAddOrderLineFromCatalogue, value);
            }
        }

        /// <summary>
        /// The catalogues the user can choose from; setting SelectedCatalogue picks one of them.
        /// </summary>
        public List<AvailableCatalogResponseViewModel> AvailableCatalogueList
        {
            get
            {
                return _availableCatalogueList;
            }
            set
            {
                Set(() => AvailableCatalogueList, ref _availableCatalogueList, value);
            }
        }

        public AvailableCatalogResponseViewModel SelectedCatalogue
        {
            get
            {
                return _selectedCatalogue;
            }

            set
            { 
                // A prompt is needed only when the basket holds at least one line that is not
                // deleted and has a quantity above zero; for example, a deleted line with quantity
                // 5 and a live line with quantity 0 cause no prompt, while a live line with
                // quantity 2 does.
                if (SharedData.SelectedItemBasket != null
                    && SharedData.SelectedItemBasket.Any(x => x.IsDeleted == false && x.QuantityRequired != null && x.QuantityRequired > 0))
                {
                    // The new catalogue is applied only inside the dialog callback, after the user
                    // answers.
                    VMService.DialogService.Confirm("You can pick items from only one catalogue at a time in one requisition. All the quantity added will be lost if you change the catalogue selection.\r\nClick on \"Yes\" if you want to change the catalogue and add new items\r\nClick on \"No\" if you want to continue with same catalogue and item", (obj) =>
                    {
                        // A null answer or No keeps the current catalogue, the same as declining.
                        if (obj != null && obj.Value == true)
                        {
                            // The change handler runs only when the selection really changes and
                            // the new value is not null; assigning null clears the field without
                            // reloading anything.
                            if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value) && value != null)
                            {
                                // The order sequence count restarts at 0 for the newly chosen
                                // catalogue.
                                _orderSequenceCount = 0;
                                OnSelectedCatalogueChanged();
                            }
                        }
                        else
                        {
                            // The field was left unchanged, so raising PropertyChanged makes a
                            // bound selector read back the old catalogue instead of showing the
                            // one the user tried to pick.
                            RaisePropertyChanged(() => SelectedCatalogue);
                        }
                    });
                }
                else
                {
                    // With no quantities in the basket there is no prompt; the same change and
                    // not-null checks apply, and _orderSequenceCount is left as it is.
                    if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value) && value != null)
                    {
                        OnSelectedCatalogueChanged();
                    }
                }
            }

        }
        /// <summary>
        /// Components mapped to the selected catalogue; SelectedCatalogueComponent holds the one
        /// the user picks.
        /// </summary>
        public SpecialisedObservableCollection<CatalogueMappedComponentResponse> MappedComponents
        {
            get
            {
                return _mappedComponents;
            }

            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }
        /// <summary>
        /// Stores the choice only; no handler runs when it changes.
        /// </summary>
        public CatalogueMappedComponentResponse SelectedCatalogueComponent
        {
            get
            {
                return _selectedCatalogueComponent;
            }

            set
            {
                Set(() => SelectedCatalogueComponent, ref _selectedCatalogueComponent, value);
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when the flag flips, so a bound catalogue image preview
        /// opens or closes once per change.
        /// </summary>
        public bool IsCatalogueImagePreviewVisible
        {
            get
            {
                return _isCatalogueImagePreviewVisible;
            }
            set
            {
                Set(() => IsCatalogueImagePreviewVisible, ref _isCatalogueImagePreviewVisible, value);
            }
        }
        /// <summary>
        /// Visibility of the part image preview.
        /// </summary>
        public bool IsImagePreviewVisible
        {
            get { return _isImagePreviewVisible; }
            set { Set(() => IsImagePreviewVisible, ref _isImagePreviewVisible, value); }
        }
        /// <summary>
        /// Backed by _ssSectionGroupBoxVisible, the field whose name does not match this property.
        /// </summary>
        public bool IsSectionGroupBoxVisible
        {
            get { return _ssSectionGroupBoxVisible; }
            set { Set(() => IsSectionGroupBoxVisible, ref _ssSectionGroupBoxVisible, value); }
        }
        /// <summary>
        /// Tree of catalogue sections; SelectedSectionGroup holds the node the user picks.
        /// </summary>
        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> SectionsGroupTree
        {
            get { return _sectionsGroupTree; }
            set { Set(() => SectionsGroupTree, ref _sectionsGroupTree, value); }
        }
        public CatalogueSectionDetailViewModel SelectedSectionGroup
        {
            get { return _selectedSectionGroup; }
            set
            {
                // OnSelectionSectionGroupChanged runs only when a different section group is
                // chosen, not when the same node is assigned again.
                if (Set(() => SelectedSectionGroup, ref _selectedSectionGroup, value))
                {
                    OnSelectionSectionGroupChanged();
                }
            }
        }
        /// <summary>
        /// The component image shown in the view; replacing it raises PropertyChanged.
        /// </summary>
        public ImageSource ComponentImageSource
        {
            get { return _componentImageSource; }
            set { Set(() => ComponentImageSource, ref _componentImageSource, value); }
        }

        /// <summary>
        /// The scrolling list of catalogue items, kept apart from the inventory PartList.
        /// </summary>
        public CatalogueItemScrollCollectionViewModel CataloguePartList
        {
            get
            {
                return _cataloguePartList;
            }
            set
            {
                Set(() => CataloguePartList, ref _cataloguePartList, value);
            }
        }
        /// <summary>
        /// Whether the section image is open.
        /// </summary>
        public bool IsSectionImageOpen
        {
            get
            {
                return _isSectionImageOpen;
            }
            set
            {
                Set(() => IsSectionImageOpen, ref _isSectionImageOpen, value);
            }
        }
        #endregion

        #region "Command"
        /// <summary>
        /// Each command below is created on first read and then reused, so bindings always get the
        /// same instance.
        /// </summary>
        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Has no can-execute check, so it is always enabled.
                return _additionalColumnCheckUnchecked
                ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }
        private RelayCommand _viewHistoryCommand;
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                // ViewHistory runs only while CanViewHistory allows it; the same execute and
                // can-execute pairing applies to the commands that pass two methods.
                return _viewHistoryCommand
                ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }
        private RelayCommand _editPartCommand;
        public RelayCommand EditPartCommand
        {
            get
            {
                // Disabled whenever CanEditPart returns false.
                return _editPartCommand
                ?? (_editPartCommand = new RelayCommand(EditPart, CanEditPart));
            }
        }
        private RelayCommand _addNewPartCommand;
        public RelayCommand AddNewPartCommand
        {
            get
            {
                // Disabled whenever CanAddNewPart returns false.
                return _addNewPartCommand
                ?? (_addNewPartCommand = new RelayCommand(AddNewPart, CanAddNewPart));
            }
        }
        private RelayCommand _validateFromCatalogueCommand;
        public RelayCommand ValidateFromCatalogueCommand
        {
            get
            {
                // Disabled whenever CanValidateFromCatalogue returns false.
                return _validateFromCatalogueCommand
                ?? (_validateFromCatalogueCommand = new RelayCommand(ValidateFromCatalogue, CanValidateFromCatalogue));
            }
        }

        private RelayCommand _showImagePreviewCommand;
        public RelayCommand ShowImagePreviewCommand
        {
            get
            {
                // Disabled whenever CanShowImagePreview returns false.
                return _showImagePreviewCommand
                    ?? (_showImagePreviewCommand = new RelayCommand(ShowImagePreview, CanShowImagePreview));
            }
        }

        private RelayCommand _showCatalogueImagePreviewCommand;
        public RelayCommand ShowCatalogueImagePreviewCommand
        {
            get
            {
                // Disabled whenever CanShowCatalogueImagePreview returns false.
                return _showCatalogueImagePreviewCommand
                    ?? (_showCatalogueImagePreviewCommand = new RelayCommand(ShowCatalogueImagePreview, CanShowCatalogueImagePreview));
            }
        }
        private RelayCommand _navigateURLCommand;
        /// <summary>
        /// Gets the NavigateURL.
        /// </summary>
        public RelayCommand NavigateURLCommand
        {
            get
            {
                // Has no can-execute check, so it is always enabled.
                return _navigateURLCommand
                ?? (_navigateURLCommand = new RelayCommand(NavigateURL));
            }
        }

        /// <summary>
        /// Unlike the other command backing fields, this one is public.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Has no can-execute check, so it is always enabled.
                return _navigateComponentDetailCommand
                ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        private RelayCommand _viewConsumableImageCommand;
        public RelayCommand ViewConsumableImageCommand
        {
            get
            {
                // Disabled whenever CanViewConsumableImage returns false.
                return _viewConsumableImageCommand
                  ?? (_viewConsumableImageCommand = new RelayCommand(ViewConsumableImage, CanViewConsumableImage));
            }
        }
        private RelayCommand _validateCatalogItemWithMarketplaceCommand;
        public RelayCommand ValidateCatalogItemWithMarketplaceCommand
        {
            get
            {
                // Runs ValidateCatalogItemInMarketPlace only while
                // CanValidateCatalogItemInMarketPlace allows it.
                return _validateCatalogItemWithMarketplaceCommand
                  ?? (_validateCatalogItemWithMarketplaceCommand = new RelayCommand(
                      ValidateCatalogItemInMarketPlace, CanValidateCatalogItemInMarketPlace));
            }
        }




        #endregion
    }
}
