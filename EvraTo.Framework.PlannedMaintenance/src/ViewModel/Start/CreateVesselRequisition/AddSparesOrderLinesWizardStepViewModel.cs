/*
 * A view model for one step of a wizard whose shared data is a
 * CreateRequisitionRequestViewModelWrapper, where order lines are gathered from inventory spare
 * parts or from a catalogue. It keeps the step's state in private fields and exposes them as
 * bindable properties and lazily built RelayCommands. Most setters go through the MvvmLight Set
 * helper, which stores the value and raises PropertyChanged only when the value really differs.
 * Several setters pass a real change on to a handler: the category tree, section group and
 * catalogue selections, the order line option, and the two search text fields. Changing the
 * selected catalogue is guarded by the item basket in SharedData: if it holds live lines with a
 * quantity, the new choice is applied only after the user confirms.
 */
#region using directives

using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// AddSparesOrderLinesWizardStepViewModel
    /// </summary>
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Property
        /// <summary>
        /// _componentId, _vesselId, _vesselName and _ordersCoyId are private and have no property
        /// here, so only code of this class can read or write them; nothing in the shown members
        /// touches them.
        /// </summary>
        private string _componentId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Drives IsCatalogueAvailable: while this is null that property is false, whatever
        /// SharedData says about the marketplace catalogue.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        private string _ordersCoyId;
        private List<AvailableCatalogResponse> _availableCatalogues;
        private List<MarketPlaceTextResponse> _marketPlaceTexts;
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private ValidateCatalogueRequest _request;
        private bool _isRecommendedOrderLineOpen;
        private bool _isPartListLoaded;
        /// <summary>
        /// Set back to 0 only when the user confirms a catalogue switch while the basket holds
        /// quantities; the unprompted path of the SelectedCatalogue setter leaves the count as it
        /// was.
        /// </summary>
        private int _orderSequenceCount;
        private bool isFromValidateSpares;
        private string _supplierList;
        private CatalogueHeaderDetail _catalogueHeaderDetail;
        private MarketplaceCategoryDetail _marketPlaceCategoryDetail;
        private bool _isFromInventory;
        private bool _isFromCatalog;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// These four text fields (this note, the two marketplace texts and the catalogue tag text)
        /// back get-only properties: views can read them, but only this class can assign them, and
        /// no setter raises a change notification for them.
        /// </summary>
        private string _browseInventoryImportantNote;
        private string _marketPlaceActivatedText;
        private string _marketPlaceItemMappedText;
        private bool _isBelvitoCatalogueAvailable;
        private string _belvitoCatalogTagText;
        /// <summary>
        /// Items of the multi-select column picker; AdditionalColumnCheckUnchecked runs
        /// SetSelectedColumnsNumber when an item is toggled.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        /// <summary>
        /// This flag and the five below each back an Is...Visible property with a plain Set setter;
        /// none of these setters changes another flag.
        /// </summary>
        private bool _isPlateSheetNumberVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isEstimatedCostVisible;
        private bool _isMinOrderlevelVisible;
        private bool _isMaxOrderlevelVisible;
        private bool _isComponentModelColumnVisible;
        /// <summary>
        /// Backs PartList; a separate list type from _cataloguePartList, which holds catalogue
        /// items rather than spare parts.
        /// </summary>
        private SparePartScrollCollectionViewModel _partList;
        private string _currencyName;
        private bool _showSelectedLinesParts;
        /// <summary>
        /// A plain int, set through ExcludedOrderLine with no range check, so any value, negative
        /// included, is stored.
        /// </summary>
        private int _excludedOrderLine;
        /// <summary>
        /// Nullable, so a view bound to EstimatedTotalCost can receive null as a value distinct
        /// from 0.
        /// </summary>
        private decimal? _estimatedTotalCost;
        private bool _canAddOrderLineFromCatalogue;
        private List<AvailableCatalogResponseViewModel> _availableCatalogueList;
        /// <summary>
        /// Can differ from the catalogue the user just picked: while the confirmation dialog is
        /// open, or after the user declines, it keeps the previous catalogue.
        /// </summary>
        private AvailableCatalogResponseViewModel _selectedCatalogue;
        private SpecialisedObservableCollection<CatalogueMappedComponentResponse> _mappedComponents;
        private CatalogueMappedComponentResponse _selectedCatalogueComponent;
        private bool _isCatalogueImagePreviewVisible;
        private bool _isImagePreviewVisible;
        /// <summary>
        /// Backing field of IsSectionGroupBoxVisible; the getter and setter below both use this
        /// name, so rename them together.
        /// </summary>
        private bool _ssSectionGroupBoxVisible;
        private SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _sectionsGroupTree;
        private CatalogueSectionDetailViewModel _selectedSectionGroup;
        /// <summary>
        /// Holds a WPF ImageSource; such objects belong to the thread that created them unless
        /// frozen, so a value built on a background thread has to be frozen before the view can
        /// draw it.
        /// </summary>
        private System.Windows.Media.ImageSource _componentImageSource;
        private CatalogueItemScrollCollectionViewModel _cataloguePartList;
        private bool _isSectionImageOpen;
        private string _partName;
        private string _makerRefNumber;
        private bool _isSystemAreaTreeOpen;
        /// <summary>
        /// Backs IsPendingOrderVisible, declared apart from the other column visibility flags but
        /// set the same way.
        /// </summary>
        private bool _isPendingOrderVisible;
        private bool _isIncludeChildComponent;
        /// <summary>
        /// Gets or sets a value indicating whether IsFromInventory
        /// </summary>
        public bool IsFromInventory
        {
            get { return _isFromInventory; }
            // The setter never stores the value itself: it hands it to OnOrderLineOptionChange, so
            // whether _isFromInventory changes and whether PropertyChanged is raised is decided by
            // that method. A binding that writes true here reads back whatever the handler left in
            // the field.
            set
            {
                OnOrderLineOptionChange(value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsFromCatalog
        /// </summary>
        public bool IsFromCatalog
        {
            get { return _isFromCatalog; }
            set
            {
                // Set compares with the current value and, only if they differ, stores it and
                // raises PropertyChanged; every plain setter below follows this pattern.
                Set(() => IsFromCatalog, ref _isFromCatalog, value);
            }
        }
        /// <summary>
        /// Gets or sets CategoryComponent
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }
        /// <summary>
        /// Gets or sets SelectedCategoryComponent
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only on a real change, so assigning the node that is already
                // selected does not run OnSelectedCategoryComponentChanged again.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets IsSystemAreaTreeOpen
        /// </summary>
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }
        /// <summary>
        /// Gets BrowseInventoryImportantNote
        /// </summary>
        public string BrowseInventoryImportantNote
        {
            get { return _browseInventoryImportantNote; }
        }
        /// <summary>
        /// Gets MarketPlaceActivatedText
        /// </summary>
        public string MarketPlaceActivatedText
        {
            get { return _marketPlaceActivatedText; }
        }
        /// <summary>
        /// Gets MarketPlaceItemMappedText
        /// </summary>
        public string MarketPlaceItemMappedText
        {
            get { return _marketPlaceItemMappedText; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsBelvitoCatalogueAvailable
        /// </summary>
        public bool IsBelvitoCatalogueAvailable
        {
            get { return _isBelvitoCatalogueAvailable; }
            set
            {
                Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value);
            }
        }
        /// <summary>
        /// Gets BelvitoCatalogTagText
        /// </summary>
        public string BelvitoCatalogTagText
        {
            get { return _belvitoCatalogTagText; }
        }
        /// <summary>
        /// Gets or sets AdditionalColumns
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsPlateSheetNumberVisible
        /// </summary>
        public bool IsPlateSheetNumberVisible
        {
            get { return _isPlateSheetNumberVisible; }
            set
            {
                Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsLastPurchaseCostVisible
        /// </summary>
        public bool IsLastPurchaseCostVisible
        {
            get { return _isLastPurchaseCostVisible; }
            set
            {
                Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsEstimatedCostVisible
        /// </summary>
        public bool IsEstimatedCostVisible
        {
            get { return _isEstimatedCostVisible; }
            set
            {
                Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsMinOrderlevelVisible
        /// </summary>
        public bool IsMinOrderlevelVisible
        {
            get { return _isMinOrderlevelVisible; }
            set
            {
                Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsMaxOrderlevelVisible
        /// </summary>
        public bool IsMaxOrderlevelVisible
        {
            get { return _isMaxOrderlevelVisible; }
            set
            {
                Set(() => IsMaxOrderlevelVisible, ref _isMaxOrderlevelVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsPendingOrderVisible
        /// </summary>
        public bool IsPendingOrderVisible
        {
            get { return _isPendingOrderVisible; }
            set
            {
                Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsComponentModelColumnVisible
        /// </summary>
        public bool IsComponentModelColumnVisible
        {
            get { return _isComponentModelColumnVisible; }
            set
            {
                Set(() => IsComponentModelColumnVisible, ref _isComponentModelColumnVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets PartList
        /// </summary>
        public SparePartScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }
        /// <summary>
        /// Gets or sets CurrencyName
        /// </summary>
        public string CurrencyName
        {
            get { return _currencyName; }
            set
            {
                Set(() => CurrencyName, ref _currencyName, value);
            }
        }
        /// <summary>
        /// Gets IsCatalogueAvailable
        /// </summary>
        public bool IsCatalogueAvailable
        {
            // Computed on each read with no backing field, so no setter raises PropertyChanged for
            // it. Example: parameters null gives false; parameters with IsCatalogueId false but a
            // marketplace catalogue flagged in SharedData gives true.
            get { return _orderLineParameters != null && (_orderLineParameters.IsCatalogueId || SharedData.IsMarketPlaceCatalogAvailable); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether ShowSelectedLinesParts
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get { return _showSelectedLinesParts; }
            set
            {
                Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value);
            }
        }
        /// <summary>
        /// Gets or sets ExcludedOrderLine
        /// </summary>
        public int ExcludedOrderLine
        {
            get { return _excludedOrderLine; }
            set
            {
                Set(() => ExcludedOrderLine, ref _excludedOrderLine, value);
            }
        }
        /// <summary>
        /// Gets or sets EstimatedTotalCost
        /// </summary>
        public decimal? EstimatedTotalCost
        {
            get { return _estimatedTotalCost; }
            set
            {
                Set(() => EstimatedTotalCost, ref _estimatedTotalCost, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsIncludeChildComponent
        /// </summary>
        public bool IsIncludeChildComponent
        {
            get { return _isIncludeChildComponent; }
            set
            {
                Set(() => IsIncludeChildComponent, ref _isIncludeChildComponent, value);
            }
        }
        /// <summary>
        /// Backs CanAddOrderLineFromInventory; it sits beside its property rather than with the
        /// fields above but is used the same way.
        /// </summary>
        private bool _canAddOrderLineFromInventory;
        /// <summary>
        /// Gets or sets a value indicating whether CanAddOrderLineFromInventory
        /// </summary>
        public bool CanAddOrderLineFromInventory
        {
            get { return _canAddOrderLineFromInventory; }
            set
            {
                Set(() => CanAddOrderLineFromInventory, ref _canAddOrderLineFromInventory, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether CanAddOrderLineFromCatalogue
        /// </summary>
        public bool CanAddOrderLineFromCatalogue
        {
            get { return _canAddOrderLineFromCatalogue; }
            set
            {
                Set(() => CanAddOrderLineFromCatalogue, ref _canAddOrderLineFromCatalogue, value);
            }
        }
        /// <summary>
        /// Gets or sets AvailableCatalogueList
        /// </summary>
        public List<AvailableCatalogResponseViewModel> AvailableCatalogueList
        {
            get { return _availableCatalogueList; }
            set
            {
                Set(() => AvailableCatalogueList, ref _availableCatalogueList, value);
            }
        }
        /// <summary>
        /// Gets or sets SelectedCatalogue
        /// </summary>
        public AvailableCatalogResponseViewModel SelectedCatalogue
        {
            get { return _selectedCatalogue; }
            set
            {
                // The prompt appears only if the basket exists and has at least one line that is
                // not deleted and has QuantityRequired above 0. Example: lines (deleted, 5) and
                // (live, 0) go straight to the plain path; a line (live, 2) brings up the dialog.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted && x.QuantityRequired > 0))
                {
                    // The new value is applied only inside the callback, so until the user
                    // answers, the getter still returns the old catalogue.
                    VMService.DialogService.Confirm("You can pick items from only one catalogue at a time in one requisition. All the quantity added will be lost if you change the catalogue selection." + "\r\n" + "Click on \"Yes\" if you want to change the catalogue and add new items" + "\r\n" + "Click on \"No\" if you want to continue with same catalogue and item", (obj) =>
                    {
                        // obj is a nullable bool; null and false are both handled as "No", so only
                        // an explicit true applies the change.
                        if (obj != null && obj.Value)
                        {
                            // If the user confirms but picked the catalogue already selected, Set
                            // returns false and neither the counter reset nor
                            // OnSelectedCatalogueChanged runs.
                            if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                            {
                                // Clearing the selection to null is stored and notified, but no
                                // catalogue change handling follows.
                                if (value != null)
                                {
                                    // The counter is reset before OnSelectedCatalogueChanged runs,
                                    // so that handler already sees 0.
                                    _orderSequenceCount = 0;
                                    OnSelectedCatalogueChanged();
                                }
                            }
                        }
                        else
                        {
                            // The field still holds the old catalogue; raising PropertyChanged
                            // anyway makes the bound selector read it back and show the old choice
                            // again instead of the one the user clicked.
                            RaisePropertyChanged(() => SelectedCatalogue);
                        }
                    });
                }
                else
                {
                    // With an empty basket (null, or no live line with quantity) the change
                    // applies at once, with no prompt.
                    if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                    {
                        if (value != null)
                        {
                            // On this path _orderSequenceCount is not reset before the handler
                            // runs.
                            OnSelectedCatalogueChanged();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets MappedComponents
        /// </summary>
        public SpecialisedObservableCollection<CatalogueMappedComponentResponse> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }
        /// <summary>
        /// Gets or sets SelectedCatalogueComponent
        /// </summary>
        public CatalogueMappedComponentResponse SelectedCatalogueComponent
        {
            get { return _selectedCatalogueComponent; }
            set
            {
                Set(() => SelectedCatalogueComponent, ref _selectedCatalogueComponent, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsCatalogueImagePreviewVisible
        /// </summary>
        public bool IsCatalogueImagePreviewVisible
        {
            get { return _isCatalogueImagePreviewVisible; }
            set
            {
                Set(() => IsCatalogueImagePreviewVisible, ref _isCatalogueImagePreviewVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsImagePreviewVisible
        /// </summary>
        public bool IsImagePreviewVisible
        {
            get { return _isImagePreviewVisible; }
            set
            {
                Set(() => IsImagePreviewVisible, ref _isImagePreviewVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsSectionGroupBoxVisible
        /// </summary>
        public bool IsSectionGroupBoxVisible
        {
            get { return _ssSectionGroupBoxVisible; }
            set
            {
                Set(() => IsSectionGroupBoxVisible, ref _ssSectionGroupBoxVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets SectionsGroupTree
        /// </summary>
        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> SectionsGroupTree
        {
            get { return _sectionsGroupTree; }
            set
            {
                Set(() => SectionsGroupTree, ref _sectionsGroupTree, value);
            }
        }
        /// <summary>
        /// Gets or sets SelectedSectionGroup
        /// </summary>
        public CatalogueSectionDetailViewModel SelectedSectionGroup
        {
            get { return _selectedSectionGroup; }
            set
            {
                // OnSelectionSectionGroupChanged runs only when the section group really changes,
                // not when the same node is assigned again.
                if (Set(() => SelectedSectionGroup, ref _selectedSectionGroup, value))
                {
                    OnSelectionSectionGroupChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentImageSource
        /// </summary>
        public System.Windows.Media.ImageSource ComponentImageSource
        {
            get { return _componentImageSource; }
            set
            {
                Set(() => ComponentImageSource, ref _componentImageSource, value);
            }
        }
        /// <summary>
        /// Gets or sets CataloguePartList
        /// </summary>
        public CatalogueItemScrollCollectionViewModel CataloguePartList
        {
            get { return _cataloguePartList; }
            set
            {
                Set(() => CataloguePartList, ref _cataloguePartList, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsSectionImageOpen
        /// </summary>
        public bool IsSectionImageOpen
        {
            get { return _isSectionImageOpen; }
            set
            {
                Set(() => IsSectionImageOpen, ref _isSectionImageOpen, value);
            }
        }
        /// <summary>
        /// Gets or sets PartName
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set
            {
                // RaiseCommandChanged runs once per distinct edit; assigning the same text again
                // triggers nothing.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets MakerRefNumber
        /// </summary>
        public string MakerRefNumber
        {
            get { return _makerRefNumber; }
            set
            {
                // Same rule as PartName: only a real change to the maker reference calls
                // RaiseCommandChanged.
                if (Set(() => MakerRefNumber, ref _makerRefNumber, value))
                {
                    RaiseCommandChanged();
                }
            }
        }
        private RelayCommand _additionalColumnCheckUnchecked;
        /// <summary>
        /// Gets AdditionalColumnCheckUnchecked
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Each command is built on its first read and cached in its field, so bindings and
                // code share one instance. This command has no CanExecute predicate, so it is
                // always enabled.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked
                   = new RelayCommand(SetSelectedColumnsNumber));
            }
        }
        private RelayCommand _viewHistoryCommand;
        /// <summary>
        /// Gets ViewHistoryCommand
        /// </summary>
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                // CanViewHistory is the CanExecute predicate; a bound button is enabled only while
                // it returns true.
                return _viewHistoryCommand ?? (_viewHistoryCommand
                   = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }
        private RelayCommand _editPartCommand;
        /// <summary>
        /// Gets EditPartCommand
        /// </summary>
        public RelayCommand EditPartCommand
        {
            get
            {
                // Pairs EditPart with CanEditPart; the predicate is checked before the action can
                // run from the view.
                return _editPartCommand ?? (_editPartCommand
                   = new RelayCommand(EditPart, CanEditPart));
            }
        }
        private RelayCommand _addNewPartCommand;
        /// <summary>
        /// Gets AddNewPartCommand
        /// </summary>
        public RelayCommand AddNewPartCommand
        {
            get
            {
                // Built with CanAddNewPart as its predicate, like the other guarded commands in
                // this region.
                return _addNewPartCommand ?? (_addNewPartCommand
                   = new RelayCommand(AddNewPart, CanAddNewPart));
            }
        }
        private RelayCommand _validateFromCatalogueCommand;
        /// <summary>
        /// Gets ValidateFromCatalogueCommand
        /// </summary>
        public RelayCommand ValidateFromCatalogueCommand
        {
            get
            {
                // Runs ValidateFromCatalogue, enabled by CanValidateFromCatalogue.
                return _validateFromCatalogueCommand ?? (_validateFromCatalogueCommand
                   = new RelayCommand(ValidateFromCatalogue, CanValidateFromCatalogue));
            }
        }
        private RelayCommand _suggestedOrderLineCommand;
        /// <summary>
        /// Gets SuggestedOrderLineCommand
        /// </summary>
        public RelayCommand SuggestedOrderLineCommand
        {
            get
            {
                // Executes ShowSuggestedOrderLine when CanShowSuggestedOrderLine allows it.
                return _suggestedOrderLineCommand ?? (_suggestedOrderLineCommand
                   = new RelayCommand(ShowSuggestedOrderLine, CanShowSuggestedOrderLine));
            }
        }
        private RelayCommand _showImagePreviewCommand;
        /// <summary>
        /// Gets ShowImagePreviewCommand
        /// </summary>
        public RelayCommand ShowImagePreviewCommand
        {
            get
            {
                // ShowImagePreview and ShowCatalogueImagePreview are separate commands, each with
                // its own predicate; IsImagePreviewVisible and IsCatalogueImagePreviewVisible are
                // likewise separate flags.
                return _showImagePreviewCommand ?? (_showImagePreviewCommand
                   = new RelayCommand(ShowImagePreview, CanShowImagePreview));
            }
        }
        private RelayCommand _showCatalogueImagePreviewCommand;
        /// <summary>
        /// Gets ShowCatalogueImagePreviewCommand
        /// </summary>
        public RelayCommand ShowCatalogueImagePreviewCommand
        {
            get
            {
                return _showCatalogueImagePreviewCommand ?? (_showCatalogueImagePreviewCommand
                   = new RelayCommand(ShowCatalogueImagePreview, CanShowCatalogueImagePreview));
            }
        }
        private RelayCommand _navigateURLCommand;
        /// <summary>
        /// Gets NavigateURLCommand
        /// </summary>
        public RelayCommand NavigateURLCommand
        {
            get
            {
                // No predicate is passed, so RelayCommand reports CanExecute as true at all times.
                return _navigateURLCommand ?? (_navigateURLCommand
                   = new RelayCommand(NavigateURL));
            }
        }
        /// <summary>
        /// NavigateComponentDetailCommand
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// Gets NavigateComponentDetailCommand
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // The backing field is public, so a command assigned to it from outside is
                // returned here in place of one built for NavigateComponentDetail; no predicate is
                // given, so it is always enabled.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand
                   = new RelayCommand(NavigateComponentDetail));
            }
        }
        private RelayCommand _searchCommand;
        /// <summary>
        /// Gets SearchCommand
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Search is guarded by CanSearch; the PartName and MakerRefNumber setters call
                // RaiseCommandChanged when their text changes.
                return _searchCommand ?? (_searchCommand
                   = new RelayCommand(Search, CanSearch));
            }
        }
        private RelayCommand _clearSearchCommand;
        /// <summary>
        /// Gets ClearSearchCommand
        /// </summary>
        public RelayCommand ClearSearchCommand
        {
            get
            {
                // ClearSearch is enabled only while CanClearSearch returns true.
                return _clearSearchCommand ?? (_clearSearchCommand
                   = new RelayCommand(ClearSearch, CanClearSearch));
            }
        }
        private RelayCommand _viewSpareImageCommand;
        /// <summary>
        /// Gets ViewSpareImageCommand
        /// </summary>
        public RelayCommand ViewSpareImageCommand
        {
            get
            {
                // ViewSpareImage runs only when CanViewSpareImage allows it.
                return _viewSpareImageCommand ?? (_viewSpareImageCommand
                   = new RelayCommand(ViewSpareImage, CanViewSpareImage));
            }
        }
        private RelayCommand _validateCatalogItemWithMarketplaceCommand;
        /// <summary>
        /// Gets ValidateCatalogItemWithMarketplaceCommand
        /// </summary>
        public RelayCommand ValidateCatalogItemWithMarketplaceCommand
        {
            get
            {
                // Binds ValidateCatalogItemInMarketPlace with its predicate; as with the others,
                // the command is created once and reused.
                return _validateCatalogItemWithMarketplaceCommand ?? (_validateCatalogItemWithMarketplaceCommand
                   = new RelayCommand(ValidateCatalogItemInMarketPlace, CanValidateCatalogItemInMarketPlace));
            }
        }
        #endregion
    }
}
