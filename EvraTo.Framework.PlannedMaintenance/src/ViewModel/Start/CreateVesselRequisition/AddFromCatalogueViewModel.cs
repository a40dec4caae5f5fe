/*
 * Runs a screen for picking spare parts from a catalogue into a vessel requisition, or for
 * validating one inventory item against a catalogue item. RefreshAsync reads the
 * OrderLineParameters, builds the catalogue list and two part collections, and then selects a
 * catalogue. Selecting a maker catalogue loads a section tree and selecting a marketplace
 * catalogue builds a category tree; picking a node fills _localPartList, and its OnRefreshComplete
 * handler PartListLoaded copies those items into the bound PartList. Quantity edits on any item go
 * through QuantityRequiredChanged, which keeps _changePartList as the running set of chosen items
 * across section and catalogue changes. Results leave through Messenger tokens before the view
 * closes itself, and Cleanup detaches the handlers and releases the collections.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class AddFromCatalogueViewModel : BaseNavigationViewModel
    {
        #region Variable

        /// <summary>
        /// Set only in RefreshAsync, by casting the navigation parameter, so it is the caller's own
        /// object: GetBelvitoToken and MapToInventory write back into it. It is null until a
        /// refresh with an OrderLineParameters argument.
        /// </summary>
        private OrderLineParameters _orderlineParameters;
        private List<VesselInventoryResponseWrapper> _unMappedCatalogues;

        private int _orderSequenceCount;
        /// <summary>
        /// Collection that actually queries the service for the current section, category or
        /// catalogue. It carries the filters (SectionId, part name, maker reference, drawing
        /// position, search text, token). PartListLoaded decorates its items and copies them into
        /// PartList.
        /// </summary>
        private CatalogueDetailsScrollCollectionViewModel _localPartList;
        /// <summary>
        /// Items the user has given a quantity to, plus the requisition's existing order lines,
        /// with one entry per CidId. Unlike the other two lists it outlives section changes. It
        /// stays null until MaintainSelectedPartList or SetSelectedOrderLineItems creates it.
        /// </summary>
        private CatalogueDetailsScrollCollectionViewModel _changePartList;
        /// <summary>
        /// Marketplace access token. It comes from the parameters or from GetBelvitoToken, and is
        /// pushed into both part lists and used for category and catalogue requests.
        /// </summary>
        private BelvitoTokenResponse _belvitoToken;
        
        #endregion

        #region Properties
        private CatalogueDetailsScrollCollectionViewModel _partList;
        /// <summary>
        /// Collection bound to the grid. In this class it is never loaded by its own query: it is
        /// refilled with Clear and AddRange from _localPartList or _changePartList.
        /// </summary>
        public CatalogueDetailsScrollCollectionViewModel PartList
        {
            get => _partList;
            set => Set(() => PartList, ref _partList, value);
        }

        private string _currencyName;
        public string CurrencyName
        {
            get => _currencyName;
            set => Set(() => CurrencyName, ref _currencyName, value);
        }
        /// <summary>
        /// Computed with no backing field. Code that refills PartList raises the change for this
        /// property explicitly.
        /// </summary>
        public int PartListCount => PartList?.ItemsCount ?? 0;
        private System.Windows.Media.ImageSource _componentImageSource;
        public System.Windows.Media.ImageSource ComponentImageSource
        {
            get => _componentImageSource;
            set => Set(() => ComponentImageSource, ref _componentImageSource, value);
        }

        private SpecialisedObservableCollection<AvailableCatalogResponseViewModel> _catalogueIds;
        public SpecialisedObservableCollection<AvailableCatalogResponseViewModel> CatalogueIds
        {
            get => _catalogueIds;
            set => Set(() => CatalogueIds, ref _catalogueIds, value);
        }

        private AvailableCatalogResponseViewModel _selectedCatalogue;
        public AvailableCatalogResponseViewModel SelectedCatalogue
        {
            get => _selectedCatalogue;
            // With pending quantities the switch needs confirmation. A Yes discards every chosen
            // item and starts the new catalogue fresh. Any other answer keeps the old field and
            // re-raises the property, so a bound selector shows the previous catalogue again.
            // Without pending quantities the switch happens at once and _changePartList is not
            // cleared.
            set
            {
                if (_changePartList != null && _changePartList.Any(x => x.RequiredQuantity > 0))
                {
                    VMService.DialogService.Confirm($"You can pick items from only one catalogue at a time in one requisition. All the quantity added will be lost if you change the catalogue selection.{Environment.NewLine}Click on \"Yes\" if you want to change the catalogue and add new items{Environment.NewLine}Click on \"No\" if you want to continue with same catalogue and item", obj =>
                    {
                        if (obj.HasValue && obj.Value)
                        {
                            // Set returns false when the value equals the current one, so
                            // confirming a switch to the same catalogue changes nothing.
                            if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                            {
                                if (value != null)
                                {
                                    // Broadcasts true on that token to recipients registered
                                    // elsewhere. It is sent before the local lists are emptied.
                                    Messenger.Default.Send(true, "ReemoveOrderLine");
                                    _orderSequenceCount = 0;
                                    _localPartList.Clear();
                                    _changePartList.Clear();
                                    // Runs after both lists are cleared, so LinesSelectedCount
                                    // drops to 0.
                                    RefreshOrderLineSelected();
                                    PartList.Clear();
                                    // Scopes the loader to exactly the chosen catalogue, as a
                                    // one-element list.
                                    _localPartList.CatlogueIds = new List<AvailableCatalogResponse> { SelectedCatalogue.Entity };
                                    _localPartList.SelectedCatalog = SelectedCatalogue;
                                    _localPartList.IsAdvancedFilterApplied = false;
                                    IsImagePreviewVisible = false;
                                    // Marketplace catalogues are browsed through a category tree
                                    // built locally. Maker catalogues get their section tree from
                                    // the service.
                                    if (SelectedCatalogue.IsBelvitoCatalog)
                                    {
                                        InitialiseBelvitoCategoryTree();
                                    }
                                    else
                                    {
                                        // Not awaited, so the setter returns before sections
                                        // arrive. The tree and the items appear when the call
                                        // completes.
                                        var catalogueSectionTask = GetCatalogueSectionDetail(SelectedCatalogue.CatId);
                                    }
                                }
                            }
                        }
                        else
                        {
                            RaisePropertyChanged(() => SelectedCatalogue);
                        }
                    });
                }
                else
                {
                    // Same loading path as the confirmed branch, without the broadcast, the
                    // counter reset or the clearing of _changePartList.
                    if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                    {
                        if (value != null)
                        {
                            _localPartList.Clear();
                            PartList.Clear();
                            _localPartList.CatlogueIds = new List<AvailableCatalogResponse> { SelectedCatalogue.Entity };
                            _localPartList.SelectedCatalog = SelectedCatalogue;
                            _localPartList.IsAdvancedFilterApplied = false;
                            IsImagePreviewVisible = false;
                            if (SelectedCatalogue.IsBelvitoCatalog)
                            {
                                InitialiseBelvitoCategoryTree();
                            }
                            else
                            {
                                var catalogueSectionTask = GetCatalogueSectionDetail(SelectedCatalogue.CatId);
                            }
                        }
                    }
                }
            }
        }
        private bool _isEditMode;
        public bool IsEditMode
        {
            get => _isEditMode;
            set => Set(() => IsEditMode, ref _isEditMode, value);
        }
        private VesselInventoryResponseWrapper _catalogueDetails;
        public VesselInventoryResponseWrapper CatalogueDetails
        {
            get => _catalogueDetails;
            set => Set(() => CatalogueDetails, ref _catalogueDetails, value);
        }
        private bool _isValidateFromCatalogue;
        public bool IsValidateFromCatalogue
        {
            get => _isValidateFromCatalogue;
            set => Set(() => IsValidateFromCatalogue, ref _isValidateFromCatalogue, value);
        }

        private SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _sectionsGroupTree = null;
        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> SectionsGroupTree
        {
            get => _sectionsGroupTree;
            set => Set<SpecialisedObservableCollection<CatalogueSectionDetailViewModel>>(() => SectionsGroupTree, ref _sectionsGroupTree, value);
        }
        private CatalogueSectionDetailViewModel _selectedSectionGroup;
        public CatalogueSectionDetailViewModel SelectedSectionGroup
        {
            get => _selectedSectionGroup;
            // A leaf section (not a root, with a non-blank id) loads its items and refreshes its
            // attachments for the section image. A root parent section other than "Unassigned"
            // loads items for that parent id, with the image hidden. Any other selection leaves
            // the lists as they are. The root branch does not test Set's result, so re-assigning
            // the same root reloads it. Counts, commands and the selected-only view are updated in
            // every case.
            set
            {
                if (Set(() => SelectedSectionGroup, ref _selectedSectionGroup, value) && PartList != null && SelectedSectionGroup != null && !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && !SelectedSectionGroup.IsRootNode)
                {
                    PartList.Clear();
                    _localPartList.Clear();
                    _localPartList.SectionId = SelectedSectionGroup.SectionsId;
                    // Balanced by RemoveIsBusy at the end of PartListLoaded, which runs when
                    // _localPartList reports its refresh complete.
                    AddIsBusy();
                    // Reloads the section's attachments so that CanShowImagePreview, which needs
                    // at least one, sees the current section.
                    SelectedSectionGroup.Attachments.Refresh();
                    var task = _localPartList.GetCatalogItems();
                    IsImagePreviewVisible = true;
                    IsSectionImageOpen = true;
                }
                else if (SelectedSectionGroup != null && PartList != null && _localPartList != null && SelectedSectionGroup.IsRootNode && SelectedSectionGroup.SectionsId != "Unassigned")
                {
                    PartList.Clear();
                    _localPartList.Clear();
                    _localPartList.SectionId = SelectedSectionGroup.SectionsId;
                    AddIsBusy();
                    var task = _localPartList.GetCatalogItems();
                    IsImagePreviewVisible = false;
                    IsSectionImageOpen = false;
                }
                RaisePropertyChanged(() => PartListCount);
                RaiseCommandChanges();
                // PartList now holds section items rather than chosen items, so the selected-only
                // toggle is switched off.
                ShowSelectedLinesParts = false;
            }
        }
        private bool _ssSectionGroupBoxVisible;
        /// <summary>
        /// Set to true when the service returns sections, and to false when a catalogue has none
        /// and its items are loaded directly.
        /// </summary>
        public bool IsSectionGroupBoxVisible
        {
            get => _ssSectionGroupBoxVisible;
            set => Set(() => IsSectionGroupBoxVisible, ref _ssSectionGroupBoxVisible, value);
        }

        private int _linesSelectedCount;
        /// <summary>
        /// Count of _changePartList items whose quantity is non-null and non-zero, kept current by
        /// RefreshOrderLineSelected and UpdatePartList.
        /// </summary>
        public int LinesSelectedCount
        {
            get => _linesSelectedCount;
            set => Set(() => LinesSelectedCount, ref _linesSelectedCount, value);
        }
        private bool _showSelectedLinesParts;
        /// <summary>
        /// When true, PartList shows chosen items from _changePartList instead of the current
        /// section's items.
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get => _showSelectedLinesParts;
            set => Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value);
        }

        private bool _isImagePreviewVisible;
        public bool IsImagePreviewVisible
        {
            get => _isImagePreviewVisible;
            set => Set(() => IsImagePreviewVisible, ref _isImagePreviewVisible, value);
        }

        private bool _isSystemAreaTreeOpen = true;
        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }

        private bool _isSectionImageOpen;
        public bool IsSectionImageOpen
        {
            get => _isSectionImageOpen;
            set => Set(() => IsSectionImageOpen, ref _isSectionImageOpen, value);
        }

        private bool _isCatalogueImagePreviewVisible;
        public bool IsCatalogueImagePreviewVisible
        {
            get => _isCatalogueImagePreviewVisible;
            set => Set(() => IsCatalogueImagePreviewVisible, ref _isCatalogueImagePreviewVisible, value);
        }

        private SpecialisedObservableCollection<BelvitoCategoryDetailViewModel> _belvitoCategories;
        public SpecialisedObservableCollection<BelvitoCategoryDetailViewModel> BelvitoCategories
        {
            get => _belvitoCategories;
            set => Set<SpecialisedObservableCollection<BelvitoCategoryDetailViewModel>>(() => BelvitoCategories, ref _belvitoCategories, value);
        }

        private BelvitoCategoryDetailViewModel _selectedBelvitoCategory;
        /// <summary>
        /// Each real change starts a non-awaited load of that category's subcategories and
        /// products. Assigning the same category does nothing.
        /// </summary>
        public BelvitoCategoryDetailViewModel SelectedBelvitoCategory
        {
            get => _selectedBelvitoCategory;
            set
            {
                if (Set(() => SelectedBelvitoCategory, ref _selectedBelvitoCategory, value))
                {
                    var task = OnSelectedBelvitoCategoryChanged();
                }
            }
        }
        private bool _isBelvitoCatalogueAvailable;
        /// <summary>
        /// Read-only. RefreshAsync writes the backing field and raises the change itself.
        /// </summary>
        public bool IsBelvitoCatalogueAvailable => _isBelvitoCatalogueAvailable;

        private string _belvitoCatalogTagText;
        public string BelvitoCatalogTagText => _belvitoCatalogTagText;

        private string _marketPlaceCatalogNote;
        public string MarketPlaceCatalogNote => _marketPlaceCatalogNote;
        #endregion
        #region Command

        private RelayCommand _addFromCatalogueCommand;
        /// <summary>
        /// Each command is created on first read, and its CanExecute delegate is re-evaluated
        /// through RaiseCommandChanges. Cleanup nulls the backing fields, so a later read would
        /// build a new instance.
        /// </summary>
        public RelayCommand AddFromCatalogueCommand => _addFromCatalogueCommand ?? (_addFromCatalogueCommand = new RelayCommand(AddFromCatalogue, CanAddFromCatalogue));
        private RelayCommand _mappedToCatalogueCommand;
        public RelayCommand MappedToCatalogueCommand => _mappedToCatalogueCommand ?? (_mappedToCatalogueCommand = new RelayCommand(MapCatalogueItemToInventory, CanMappedToCatalogue));

        private RelayCommand _navigateURLCommand;
        public RelayCommand NavigateURLCommand => _navigateURLCommand ?? (_navigateURLCommand = new RelayCommand(NavigateURL));
        private RelayCommand _viewMappedComponentCommand;
        public RelayCommand ViewMappedComponentCommand => _viewMappedComponentCommand ?? (_viewMappedComponentCommand = new RelayCommand(NavigateMappedComponent));

        private RelayCommand<CatalogueDetailsResponseViewModel> _viewDocumentCommand;
        public RelayCommand<CatalogueDetailsResponseViewModel> ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<CatalogueDetailsResponseViewModel>(ViewDocument));

        private RelayCommand _viewHideSelectedCatalogueCommand;
        public RelayCommand ViewHideSelectedCatalogueCommand => _viewHideSelectedCatalogueCommand ?? (_viewHideSelectedCatalogueCommand = new RelayCommand(ViewHideSelectedCatalogue, CanViewHideSelectedCatalogue));

        private RelayCommand _showImagePreviewCommand;
        public RelayCommand ShowImagePreviewCommand => _showImagePreviewCommand ?? (_showImagePreviewCommand = new RelayCommand(ShowImagePreview, CanShowImagePreview));

        private RelayCommand _mapToInventoryCommand;
        public RelayCommand MapToInventoryCommand => _mapToInventoryCommand ?? (_mapToInventoryCommand = new RelayCommand(MapToInventory, CanMapToInventory));
        private RelayCommand _showCatalogueImagePreviewCommand;
        public RelayCommand ShowCatalogueImagePreviewCommand => _showCatalogueImagePreviewCommand ?? (_showCatalogueImagePreviewCommand = new RelayCommand(ShowCatalogueImagePreview, CanShowCatalogueImagePreview));

        #endregion

        #region Constructor
        /// <summary>
        /// In the designer an empty PartList is created so bindings resolve. At run time the
        /// collections are created in RefreshAsync instead.
        /// </summary>
        public AddFromCatalogueViewModel() : base("Add from Catalogue", "Add from Catalogue")
        {
            if (IsInDesignMode)
            {
                PartList = new CatalogueDetailsScrollCollectionViewModel();
                IsValidateFromCatalogue = true;
            }
            // Receives ValidateCatalogueResponse messages sent under this view's ID.
            // MapToInventory hands the same ID on as MapToInventoryViewId, and Cleanup unregisters
            // the handler.
            Messenger.Default.Register<ValidateCatalogueResponse>(this, ID, UpdateCatalogueItem);
        }
        #endregion
        #region Function
        /// <summary>
        /// GetCatalogueSectionDetail clears and fills SectionsGroupTree without creating it, so the
        /// tree must already exist when a maker catalogue is selected.
        /// </summary>
        protected override void Initialise()
        {
            _unMappedCatalogues = new List<VesselInventoryResponseWrapper>();
            SectionsGroupTree = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// A null parameter, or one that is not OrderLineParameters, leaves the view unchanged.
        /// Otherwise every collection is rebuilt, so each refresh starts from the parameters alone.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _orderlineParameters = parameter as OrderLineParameters;
                if (_orderlineParameters != null)
                {
                    IsValidateFromCatalogue = _orderlineParameters.IsValidateFromCatalogue;
                    _isBelvitoCatalogueAvailable = _orderlineParameters.IsBelvitoCatalogAvailable;
                    RaisePropertyChanged(() => IsBelvitoCatalogueAvailable);
                    _belvitoToken = _orderlineParameters.BelvitoToken;
                    if (_orderlineParameters.MarketPlaceTexts != null && _orderlineParameters.MarketPlaceTexts.Any())
                    {
                        // Texts are matched by VlkId against the enum's key value, and the first
                        // match wins. A missing text leaves the field and its bound property as
                        // they were.
                        var marketPlaceEnabledTag = _orderlineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceEnabledTag.GetKeyValue());
                        if (marketPlaceEnabledTag != null)
                        {
                            _belvitoCatalogTagText = marketPlaceEnabledTag.VlkDescription;
                            RaisePropertyChanged(() => BelvitoCatalogTagText);
                        }
                        var marketPlaceCatalogueNote = _orderlineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceCatalogNote.GetKeyValue());
                        if (marketPlaceCatalogueNote != null)
                        {
                            _marketPlaceCatalogNote = marketPlaceCatalogueNote.VlkDescription;
                            RaisePropertyChanged(() => MarketPlaceCatalogNote);
                        }
                    }
                    if (IsValidateFromCatalogue)
                    {
                        Title = "Validate From Catalogue";
                    }
                    CatalogueDetails = _orderlineParameters.SelectedPart;
                    CatalogueIds = new SpecialisedObservableCollection<AvailableCatalogResponseViewModel>(NavigationContext);
                    // Maker catalogues are listed only when the marketplace is unavailable. In
                    // marketplace mode CatalogueIds stays empty until GetBelvitoCatalogues fills
                    // it.
                    if (!IsBelvitoCatalogueAvailable && _orderlineParameters.CatalogueIds != null && _orderlineParameters.CatalogueIds.Any())
                    {
                        // Grouping by CatId shows each catalogue once even when it is mapped to
                        // several components or system areas. For example, rows (A, component X),
                        // (A, component Y) and (A, area S) give one entry A with MappedComponents
                        // [X, Y], SystemAreas [S], and both mapped flags true. The entity wrapped
                        // is the group's first row.
                        var catalogeData = _orderlineParameters.CatalogueIds.GroupBy(x => x.CatId).ToList();
                        foreach (var record in catalogeData)
                        {
                            if (record.Any())
                            {
                                CatalogueIds.Add(new AvailableCatalogResponseViewModel(_orderlineParameters.CatalogueIds.FirstOrDefault(x => x.CatId == record.FirstOrDefault().CatId), NavigationContext, false)
                                {
                                    MappedComponents = _orderlineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId) ?
                                                        _orderlineParameters.CatalogueIds.Where(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.ComponentName).ToList() : new List<string>(),
                                    SystemAreas = _orderlineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId) ?
                                                        _orderlineParameters.CatalogueIds.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.SystemAreaName).ToList() : new List<string>(),
                                    AreComponentMapped = _orderlineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId),
                                    AreSystemAreasMapped = _orderlineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId)
                                });
                            }
                        }
                    }
                    CurrencyName = _orderlineParameters.CurrencyName;
                    // Both collections must exist before SelectedCatalogue is assigned below,
                    // because its setter clears PartList and configures _localPartList.
                    _localPartList = new CatalogueDetailsScrollCollectionViewModel(NavigationContext, _orderlineParameters.VesselId);
                    PartList = new CatalogueDetailsScrollCollectionViewModel(NavigationContext, _orderlineParameters.VesselId);
                    _localPartList.SetBelvitoToken(_belvitoToken);
                    if (CatalogueDetails != null)
                    {
                        if (IsBelvitoCatalogueAvailable)
                        {
                            // In marketplace mode the part name becomes the free-text search. A
                            // blank part name leaves the search empty.
                            var searchText = string.Empty;
                            if (!string.IsNullOrWhiteSpace(CatalogueDetails.PartName))
                            {
                                searchText += CatalogueDetails.PartName;
                            }
                            PartList.SearchText = _localPartList.SearchText = searchText;
                        }
                        // Pre-fills the filters from the inventory item being validated, on both
                        // lists, so the first load is already narrowed to likely matches.
                        PartList.PartName = _localPartList.PartName = CatalogueDetails.PartName;
                        PartList.MakerRefNo = _localPartList.MakerRefNo = CatalogueDetails.MakerReferenceNumber;
                        PartList.DrawingPosition = _localPartList.DrawingPosition = CatalogueDetails.DrawingPosition;
                    }
                    // Each refresh creates a new _localPartList, so this subscription is made once
                    // per loader instance.
                    _localPartList.OnRefreshComplete += PartListLoaded;
                    // Plain assignment, so it replaces any earlier handler on this PartList rather
                    // than adding another.
                    PartList.SelectedItemChanged = CatalogueItemsChanged;
                    if (_orderlineParameters.IsEditMode)
                    {
                        IsEditMode = _orderlineParameters.IsEditMode;
                    }
                    // A catalogue already chosen on the requisition is selected again. When the
                    // marketplace is on, a token and the marketplace catalogues are fetched.
                    // Otherwise the first catalogue is selected.
                    if (!string.IsNullOrWhiteSpace(_orderlineParameters.CatalogueId))
                    {
                        // If the stored id is not in CatalogueIds, as in marketplace mode where
                        // the list is still empty, FirstOrDefault yields null and nothing is
                        // loaded.
                        SelectedCatalogue = CatalogueIds.FirstOrDefault(x => x.CatId == _orderlineParameters.CatalogueId);
                    }
                    else if (_orderlineParameters.IsBelvitoCatalogAvailable)
                    {
                        // A token from the parameters is reused. If fetching fails or is cancelled
                        // the token stays null and no marketplace catalogues are requested.
                        if (_belvitoToken == null)
                        {
                            await GetBelvitoToken();
                        }
                        if (_belvitoToken != null)
                        {
                            await GetBelvitoCatalogueAsync();
                        }
                    }
                    else
                    {
                        SelectedCatalogue = CatalogueIds.FirstOrDefault();
                    }
                    // Existing order lines count as chosen items from the start. Their number
                    // seeds the counter, so with 3 lines the next new item gets line number 4.
                    if (_orderlineParameters != null && _orderlineParameters.Orderlines != null && _orderlineParameters.Orderlines.Any())
                    {
                        _orderSequenceCount = _orderlineParameters.Orderlines.Count();
                        SetSelectedOrderLineItems(_orderlineParameters.Orderlines);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates CanExecute for the six commands of this view and then the base class's
        /// commands. It is called after any change to the selection, the quantities or the lists.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddFromCatalogueCommand != null)
                AddFromCatalogueCommand.RaiseCanExecuteChanged();
            if (ViewHideSelectedCatalogueCommand != null)
                ViewHideSelectedCatalogueCommand.RaiseCanExecuteChanged();
            if (ShowImagePreviewCommand != null)
                ShowImagePreviewCommand.RaiseCanExecuteChanged();
            if (MappedToCatalogueCommand != null)
                MappedToCatalogueCommand.RaiseCanExecuteChanged();
            if (MapToInventoryCommand != null)
                MapToInventoryCommand.RaiseCanExecuteChanged();
            if (ShowCatalogueImagePreviewCommand != null)
                ShowCatalogueImagePreviewCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private void NavigateURL()
        {
            if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatalogURL))
            {
                var url = SelectedCatalogue.CatalogURL;
                if ((!url.StartsWith("http") && !url.StartsWith("\\")))
                {
                    url = "http://" + url;
                }
                var task = StartProcessInBackground(url);
            }
        }

        private void NavigateMappedComponent()
        {
            if (SelectedCatalogue != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCatalogueMappedComponentDetailsView(NavigationContext, SelectedCatalogue);
            }
        }

        /// <summary>
        /// Runs Process.Start on a pool thread so the shell launch does not block the UI. A
        /// Win32Exception, such as no handler for the address, is swallowed and the task returns
        /// null.
        /// </summary>
        private Task<System.Diagnostics.Process> StartProcessInBackground(string weblink)
        {
            return Task<System.Diagnostics.Process>.Factory.StartNew(() =>
            {
                System.Diagnostics.Process ie = null;
                try
                {
                    ie = System.Diagnostics.Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception)
                { }
                return ie;
            });
        }

        /// <summary>
        /// Requires at least one section attachment, since ShowImagePreview always uses the first.
        /// </summary>
        private bool CanShowImagePreview()
        {
            return SelectedSectionGroup != null && SelectedSectionGroup.Attachments != null && SelectedSectionGroup.Attachments.Any();
        }
        private void ShowImagePreview()
        {
            var task = ShowImagePreviewAsync(SelectedSectionGroup.Attachments.FirstOrDefault().EttId, DocumentCategory.CatalogueSectionImages, SelectedSectionGroup.Attachments.FirstOrDefault().CloudFileName, SelectedSectionGroup.SectionsName);
        }

        /// <summary>
        /// The file type is the DocumentFileType whose key value equals the file's extension, such
        /// as ".png". With no match FirstOrDefault returns the enum's default. A cancelled download
        /// leaves the previous image in the field, and the editor still opens with it. A blank
        /// ettId does nothing.
        /// </summary>
        private async Task ShowImagePreviewAsync(string ettId, DocumentCategory docCategory, string cloudFileName, string title)
        {
            if (!string.IsNullOrWhiteSpace(ettId))
            {
                var request = new CloudDocumentDownloadRequest();
                request.Identifier = ettId;
                request.DocumentCategory = docCategory;
                request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(cloudFileName)).FirstOrDefault();
                AddIsBusy();
                try
                {
                    _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                RaisePropertyChanged(() => ComponentImageSource);
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", title, true);
            }

        }

        /// <summary>
        /// ImageAttachment is filled by OnCatalogueDocumentLoaded, so this stays false until the
        /// selected item's attachments have loaded.
        /// </summary>
        private bool CanShowCatalogueImagePreview()
        {
            return PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.ImageAttachment != null && !string.IsNullOrWhiteSpace(PartList.SelectedItem.EttId);
        }
        private void ShowCatalogueImagePreview()
        {
            var task = ShowImagePreviewAsync(PartList.SelectedItem.EttId, DocumentCategory.CatalogueSectionImages, PartList.SelectedItem.ImageAttachment.CloudFileName, PartList.SelectedItem.PartName);
        }
        private void ViewDocument(CatalogueDetailsResponseViewModel selectedDoc)
        {
            if (selectedDoc != null)
            {
                var task = DowonloadDocumnent(selectedDoc);
            }
        }

        /// <summary>
        /// Two steps share one cancellation token. First the document records for the catalogue
        /// item are looked up under the CatalogueArchive submodule, then the first record's image
        /// is downloaded and shown in the image editor titled with the part name. Items with a
        /// blank CidId do nothing.
        /// </summary>
        private async Task DowonloadDocumnent(CatalogueDetailsResponseViewModel selectedDoc)
        {
            if (selectedDoc != null && !string.IsNullOrWhiteSpace(selectedDoc.CidId))
            {
                // Starts as null, so when no documents are found or the lookup is cancelled the
                // download below does not run.
                DocumentDetail previousComponentImage = null;
                var cancelToken = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest { SourceId = selectedDoc.CidId, SsmId = SubModule.CatalogueArchive.GetKeyValue() }, cancelToken);
                    if (documents != null && documents.Any())
                    {
                        previousComponentImage = documents.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (previousComponentImage != null)
                {
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = previousComponentImage.EttId;
                    request.DocumentCategory = DocumentCategory.ImageAttachment;
                    // The file type is chosen by extension, as in ShowImagePreviewAsync.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(previousComponentImage.CloudFileName)).FirstOrDefault();
                    AddIsBusy();
                    try
                    {
                        _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    RaisePropertyChanged(() => ComponentImageSource);
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", selectedDoc.PartName, true);
                }
            }
        }

        //Add to requisition
        private bool CanAddFromCatalogue()
        {
            // Enabled only when the navigation context has unsaved changes and the grid has at
            // least one row.
            return NavigationContext != null && NavigationContext.IsDirty && PartList != null && PartList.Any();
        }
        private void AddFromCatalogue()
        {
            // The question is asked only when some chosen item, one with a positive quantity and
            // IsSorted, has no inventory link (blank VivId). Otherwise the add runs directly.
            if (_changePartList.Any(x => string.IsNullOrWhiteSpace(x.VivId) && x.RequiredQuantity != null && x.RequiredQuantity > 0 && x.IsSorted))
            {
                VMService.DialogService.Confirm($"Click \"Yes\" if you want to map the selected items with vessel inventory{Environment.NewLine}Click \"No\" if you want to add selected items in orderline", obj =>
                {
                    // GetValueOrDefault turns a closed dialog into false, so only an explicit Yes
                    // takes the second branch. That branch sends nothing: it marks chosen items
                    // selected and shows every _changePartList item with unsorted items first and
                    // then by quantity, highest first. For example, A (no quantity), B (2) and C
                    // (5) show as A, C, B.
                    if (!obj.GetValueOrDefault())
                    {
                        var task = MapCatalogueItemAndInventory();
                    }
                    else
                    {
                        PartList.Clear();
                        _changePartList
                            .Where(x => x.RequiredQuantity != null &&
                                                    x.RequiredQuantity > 0 && x.IsSorted)
                            .ToList()
                            .ForEach(x => x.IsSelected = true);
                        PartList.AddRange(_changePartList.OrderBy(x => x.IsSorted).ThenByDescending(y => y.RequiredQuantity));
                        RaiseCommandChanges();
                    }
                });
            }
            else
            {
                var task = MapCatalogueItemAndInventory();
            }
        }

        private bool CanMappedToCatalogue()
        {
            // Offered only for an item that has no inventory link yet.
            return PartList != null && PartList.SelectedItem != null && string.IsNullOrWhiteSpace(PartList.SelectedItem.VivId);
        }
        /// <summary>
        /// Marketplace items go through a confirmation view that calls back into this class.
        /// Maker-catalogue items are validated here directly.
        /// </summary>
        private void MapCatalogueItemToInventory()
        {
            if (SelectedCatalogue.IsBelvitoCatalog)
            {
                var navigationParameter = new PMSNavigationParameter();
                navigationParameter.VesselId = _orderlineParameters.VesselId;
                navigationParameter.VivId = _orderlineParameters.VesselInventoryId;
                navigationParameter.SelectedInventory = _orderlineParameters.SelectedPart.Entity;
                navigationParameter.SelectedCatalogue = PartList.SelectedItem.Entity;
                navigationParameter.MarketPlaceTexts = _orderlineParameters != null ? _orderlineParameters.MarketPlaceTexts : null;
                navigationParameter.CatalogueId = SelectedCatalogue.CatId;
                // The confirmation view invokes one of these delegates. Each broadcasts its result
                // and closes this view.
                navigationParameter.CatalogItemMappedToInventory = BelvitoCatalogItemMappedToInventory;
                navigationParameter.NewInventoryAddedOrUpdated = NewInventoryAddedOrUpdated;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToConfirmMapCatalogueItemToInventoryView(NavigationContext, navigationParameter);
            }
            else
            {
                var task = MappedToCatalogue();
            }
        }
        private async Task MappedToCatalogue()
        {
            // Units are compared case-insensitively: "pcs" against "PCS" passes, while "PCS"
            // against "SET" stops with an alert and no request.
            if (_orderlineParameters != null && _orderlineParameters.SelectedPart != null && PartList != null && PartList.SelectedItem != null && _orderlineParameters.SelectedPart.MeasurUnit.ToUpper() != PartList.SelectedItem.UnitOfMeasurement.ToUpper())
            {
                VMService.DialogService.Alert("You cannot validate this inventory item with the selected catalogue item because the unit of measures are different for both.");
                return;
            }
            // Stays null when the call is cancelled, in which case nothing is broadcast and the
            // view stays open.
            UpdateResponse<List<ValidateCatalogueResponse>> result = null;
            var parts = new List<ValidateCatalogueResponse>{
                new ValidateCatalogueResponse
                {
                    CatalogueDrawingPosition = PartList.SelectedItem.DrawingPosition,
                    CatalogueItemId = PartList.SelectedItem.CidId,
                    CatalogueItemName = PartList.SelectedItem.PartName,
                    CatalogueMakerReference = PartList.SelectedItem.MakerReferenceNumber,
                    CatalogueMeasurementUnitId = PartList.SelectedItem.UnitOfMeasurement,
                    CataloguePlateSheetNumber = PartList.SelectedItem.PlateSheetNumber,
                    VivId = _orderlineParameters.VesselInventoryId,
                    DrawingPosition = PartList.SelectedItem.DrawingPosition,
                    MakerReference = PartList.SelectedItem.MakerReferenceNumber,
                    PlateSheetNumber = PartList.SelectedItem.PlateSheetNumber,
                    VivName = PartList.SelectedItem.PartName
                }
            };
            // Each service call in this class first releases the current token and then creates a
            // fresh one for itself.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (parts != null && parts.Any())
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(new MapCatalogueItemAndInventoryRequest ()
                    {
                        VesselId = _orderlineParameters.VesselId,
                        ComponentId = null,
                        Request = parts,
                    }, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (result != null && result.Result.Any())
            {
                // The returned item is labelled with the catalogue name before it is broadcast.
                result.Result.FirstOrDefault().ComponentName = SelectedCatalogue != null ? SelectedCatalogue.CatalogName : string.Empty;
                // Suppliers are fetched at most once per catalogue view model and cached on it.
                // Their company names are broadcast comma-joined, for example "A,B", on
                // "SupplierList" before the validated item is sent.
                if (SelectedCatalogue != null && SelectedCatalogue.SupplierList == null)
                {
                    await GetSupplierList();
                }
                if (SelectedCatalogue != null && SelectedCatalogue.SupplierList != null && SelectedCatalogue.SupplierList.Any())
                {
                    Messenger.Default.Send<string>(string.Join(",", SelectedCatalogue.SupplierList.Select(x => x.CompanyName)), "SupplierList");
                }
                Messenger.Default.Send<ValidateCatalogueResponse>(result.Result.FirstOrDefault(), "SparePartEditedToken");
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spare part validated successfully.");
                CloseAfterSave();
            }
        }

        private async Task GetSupplierList()
        {
            // The empty collection is assigned before the call, so even after a failed or empty
            // fetch SupplierList is non-null and is not fetched again.
            SelectedCatalogue.SupplierList = new SpecialisedObservableCollection<CatalogSupplierDetailsViewModel>();
            List<EvraTo.Contracts.Custom.Purchasing.CatalogSupplierDetails> result = null;
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueMappedSuppliers(new Framework.Common.Model.Purchasing.GetCatalogueMappedSuppliersRequest
                {
                    CatalogueId = SelectedCatalogue.CatId,
                    ExcludeExpiredSuppliers = false
                }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                SelectedCatalogue.SupplierList.AddRange(result.Select(x => new CatalogSupplierDetailsViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// Chosen items that are linked to inventory become detail requests.
        /// MapComponentToExistingInventory then runs first in every case. If linked items exist,
        /// their full inventory records are fetched and sent. Otherwise, if unlinked items with
        /// positive quantities exist, order lines are built from catalogue data. When neither
        /// applies the view stays open and nothing is sent.
        /// </summary>
        private async Task MapCatalogueItemAndInventory()
        {
            if (_orderlineParameters != null)
            {
                var unMappedCatalogues = new List<VesselInventoryRequest>();
                unMappedCatalogues.AddRange(_changePartList.Where(x =>
                                    !string.IsNullOrWhiteSpace(x.VivId) &&
                                    x.RequiredQuantity != null &&
                                    x.RequiredQuantity > 0 && x.IsSorted)
                                    .Select(y => new VesselInventoryRequest
                                    {
                                        VesselId = _orderlineParameters.VesselId,
                                        ComponentId = _orderlineParameters.ComponentId,
                                        VesselInventoryId = y.VivId
                                    }));
                await MapComponentToExistingInventory();
                if (unMappedCatalogues.Any())
                {
                    await GetSparePartsWithDetails(unMappedCatalogues);
                }
                else if (_changePartList.Any(x => string.IsNullOrWhiteSpace(x.VivId) && x.RequiredQuantity != null && x.RequiredQuantity > 0))
                {
                    var data = new List<VesselInventoryResponse>();
                    // Rows come first from the current section's loader, taking any non-zero
                    // quantity. Then chosen items from other sections that exist only in
                    // _changePartList are appended, matched by CatalogueItemId, so no item appears
                    // twice.
                    data.AddRange(_localPartList
                            .Where(x => string.IsNullOrWhiteSpace(x.VivId) &&
                            x.RequiredQuantity != null && x.RequiredQuantity != 0)
                                .Select(y => new VesselInventoryResponse
                                {
                                    CatalogueId = y.CatId,
                                    CatalogueItemId = y.CidId,
                                    DrawingPosition = y.DrawingPosition,
                                    MakerReferenceNumber = y.MakerReferenceNumber,
                                    MeasurUnit = y.UnitOfMeasurement,
                                    OrderLineNumber = y.OrderLineNumber,
                                    PartName = y.PartName,
                                    PlateSheetNumber = y.PlateSheetNumber,
                                    QuantityRequired = y.RequiredQuantity,
                                    UnitCost = y.UnitCost,
                                    VesselInventoryId = y.VivId,
                                    OrderLineId = y.OrderLineId,
                                    ComponentName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.ComponentName : null,
                                    ModelName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.Model : null,
                                }));
                        if (_changePartList != null && _changePartList.Any(x => string.IsNullOrWhiteSpace(x.VivId) && x.RequiredQuantity != null && x.RequiredQuantity > 0))
                        {
                            _changePartList
                                .ToList()
                                .ForEach(x => {
                                    var record = data.FirstOrDefault(y => y.CatalogueItemId == x.CidId);
                                    if (record==null)
                                    {
                                        data.Add(new VesselInventoryResponse
                                        {
                                            CatalogueId = x.CatId,
                                            CatalogueItemId = x.CidId,
                                            DrawingPosition = x.DrawingPosition,
                                            MakerReferenceNumber = x.MakerReferenceNumber,
                                            MeasurUnit = x.UnitOfMeasurement,
                                            OrderLineNumber = x.OrderLineNumber,
                                            PartName = x.PartName,
                                            PlateSheetNumber = x.PlateSheetNumber,
                                            QuantityRequired = x.RequiredQuantity,
                                            UnitCost = x.UnitCost,
                                            VesselInventoryId = x.VivId,
                                            OrderLineId = x.OrderLineId,
                                            ComponentName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.ComponentName : null,
                                            ModelName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.Model : null
                                        });
                                    }
                                });
                            
                        }
                        // Null entries are dropped, and each line is wrapped and pre-selected for
                        // the receiver of "Order Lines". The success count is taken from
                        // _changePartList items with non-zero quantity and IsSorted.
                        Messenger.Default.Send(data.Where(y => y != null).Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, true) { IsSelected = true }).ToList(), "Order Lines");
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} Part(s) successfully added to the order lines.", _changePartList.Count(x => x.RequiredQuantity != null && x.RequiredQuantity != 0 && x.IsSorted)));
                        CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Only items that are linked to inventory, have a positive quantity and are dirty (changed
        /// since their SetStartMarkDirty snapshot) are mapped to the requisition's component.
        /// Nothing is sent when the grid is empty or no item qualifies.
        /// </summary>
        private async Task MapComponentToExistingInventory()
        {
            if (PartList != null && PartList.Any())
            {
                UpdateResponse<List<MapSpareComponent>> response = null;

                var request = new List<MapSpareComponent>();
                request.AddRange(_changePartList.Where(x => !string.IsNullOrWhiteSpace(x.VivId) && x.RequiredQuantity != null && x.RequiredQuantity > 0 && x.IsDirty)
                                .Select(y => new MapSpareComponent
                                {
                                    VesselInventoryId = y.VivId,
                                    ComponentId = _orderlineParameters.ComponentId
                                }));
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (request != null && request.Any())
                {
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Runs whenever _localPartList finishes loading. Existing order line data is laid over the
        /// fresh items, then the quantities chosen in this session. The result is published into
        /// PartList, and this method closes the busy state opened before the load.
        /// </summary>
        private void PartListLoaded()
        {
            _localPartList.ToList().ForEach(x =>
            {
                if (_orderlineParameters != null && _orderlineParameters.Orderlines != null && _orderlineParameters.Orderlines.Any(y => y.CatalogueItemId == x.CidId))
                {
                    var mappedPart = _orderlineParameters.Orderlines.FirstOrDefault(y => y.CatalogueItemId == x.CidId);
                    x.RequiredQuantity = mappedPart.QuantityRequired;
                    x.OrderLineId = mappedPart.OrderLineId;
                    x.OrderLineNumber = mappedPart.OrderLineNumber;
                    // An item counts as unsorted only when it has a non-zero quantity and its
                    // order line is not deleted.
                    x.IsSorted = x.RequiredQuantity == 0 || x.RequiredQuantity == null || Convert.ToBoolean(mappedPart.IsDeleted);
                    x.IsSelected = false;
                    x.SetStartMarkDirty();
                }
                // Every loaded item reports quantity edits back to QuantityRequiredChanged.
                x.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
            });
            if (_localPartList.Any())
            {
                if (_changePartList != null && _changePartList.Any())
                {
                    // Quantities entered earlier, in other sections or before a reload, win over
                    // the order line values and mark the item as chosen.
                    _changePartList.ToList().ForEach(x =>
                    {
                        var filterRecord = _localPartList.FirstOrDefault(y => y.CidId == x.CidId);
                        if (filterRecord != null)
                        {
                            filterRecord.RequiredQuantity = x.RequiredQuantity;
                            filterRecord.OrderLineNumber = x.OrderLineNumber;
                            filterRecord.IsSorted = true;
                            filterRecord.IsSelected = true;
                        }
                    });
                }
            }

            // PartList receives the loader's catalogue, selection, token and category so its own
            // item logic works with the same context.
            PartList.CatlogueIds = _localPartList.CatlogueIds;
            PartList.SelectedCatalog = SelectedCatalogue;
            PartList.SetBelvitoToken(_belvitoToken);
            if(SelectedBelvitoCategory != null)
            {
                PartList.SetSelectedBelvitoCategoryId(SelectedBelvitoCategory.CategoryId);
            }
            PartList.Clear();
            // Sorted by quantity, highest first. Items with a null quantity sort last.
            PartList.AddRange(_localPartList.OrderByDescending(x => x.RequiredQuantity));
            // Seeds the counter only when it is still 0 and chosen items exist. If the highest
            // OrderLineNumber among them is 5, the next new item becomes 6. A non-zero counter is
            // kept.
            _orderSequenceCount = _orderSequenceCount == 0 && _changePartList != null && _changePartList.Any() ? _changePartList.Max(x => x.OrderLineNumber) : _orderSequenceCount != 0 ? _orderSequenceCount : 0;
            RaisePropertyChanged(() => PartListCount);
            // The snapshot is taken after all quantities are applied, so IsDirty reflects only
            // later user edits. MapComponentToExistingInventory relies on this.
            PartList.ToList().ForEach(x => x.SetStartMarkDirty());
            PartList.SelectedItem = PartList.FirstOrDefault();
            RefreshOrderLineSelected();
            // Pairs with the AddIsBusy made before GetCatalogItems was started.
            RemoveIsBusy();
        }

        /// <summary>
        /// Children are ordered by SectionName, and each SectionId appears once. For duplicate ids
        /// the data comes from the first matching row in the unsorted input. SectionsParentId
        /// receives the group key, which is the section's own id.
        /// </summary>
        private List<CatalogueSectionDetailViewModel> GetSubSectionCategory(List<CatalogueSectionDetail> sections)
        {
            var sectionGroup = new List<CatalogueSectionDetailViewModel>();
            var uniqueSections = sections.OrderBy(y => y.SectionName).GroupBy(x => x.SectionId).ToList();
            foreach (var record in uniqueSections)
            {
                if (record.Any() && sections.Any(x => x.SectionId == record.Key))
                {
                    var uniqueRecord = sections.FirstOrDefault(x => x.SectionId == record.Key);
                    sectionGroup.Add(new CatalogueSectionDetailViewModel(uniqueRecord, NavigationContext, RaiseCommandChanges, uniqueRecord.SectionId)
                    {
                        SectionsName = uniqueRecord.SectionName,
                        SectionsId = uniqueRecord.SectionId,
                        SectionsParentId = record.Key,
                        ParentSectionId = uniqueRecord.ParentSectionId,
                        ParentSectionName = uniqueRecord.ParentSectionName,
                        SectionDocumentId = uniqueRecord.SectionDocumentId,
                        SectionCloudDocumentStatus = uniqueRecord.SectionCloudDocumentStatus,
                    });
                }
            }

            return sectionGroup;
        }

        private void QuantityRequiredChanged(CatalogueDetailsResponseViewModel selectedItems)
        {
            if (selectedItems != null && selectedItems.OrderLineNumber == 0)
            {
                selectedItems.OrderLineNumber = ++_orderSequenceCount;
            }
            if (selectedItems != null && !selectedItems.IsSorted)
            {
                selectedItems.IsSelected = true;
                selectedItems.IsSorted = true;
            }
            RaiseCommandChanges();
            MaintainSelectedPartList(selectedItems);
            RefreshOrderLineSelected();
        }

        /// <summary>
        /// Replacing by CidId keeps one entry per catalogue item and stores the instance just
        /// edited, which moves to the end. Afterwards every entry's IsSorted is recomputed: true
        /// only for a non-null, non-zero quantity, so clearing a quantity drops the item from the
        /// chosen set without removing it.
        /// </summary>
        private void MaintainSelectedPartList(CatalogueDetailsResponseViewModel selectedItem)
        {
            if (_changePartList == null) _changePartList = new CatalogueDetailsScrollCollectionViewModel(NavigationContext,null);
            if (_changePartList != null && _changePartList.Any(x => x.CidId == selectedItem.CidId))
            {
                var record = _changePartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);
                if (record != null)
                {
                    _changePartList.Remove(record);
                }
                _changePartList.Add(selectedItem);
            }
            else {
                if (_changePartList != null && !_changePartList.Any(x => x.CidId == selectedItem.CidId))
                {
                    _changePartList.Add(selectedItem);
                }
            }
            _changePartList.ToList().ForEach(x => {
                if (x.RequiredQuantity != 0 && x.RequiredQuantity != null)
                {
                    x.IsSorted = true;
                }
                else
                {
                    x.IsSorted = false;
                }
            });
        }
        /// <summary>
        /// Fetches full inventory records for the linked items. Then quantity, line number and
        /// order line id are overlaid from the current section and next from the chosen items, so
        /// the latter win. Unlinked chosen rows are appended without duplicates. An empty or
        /// cancelled result sends nothing and leaves the view open.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<VesselInventoryRequest> request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            var data = new List<VesselInventoryResponse> { };
            if (request != null)
            {
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (data != null && data.Any())
            {
                _localPartList.ToList().ForEach(x =>
                {
                    if (data.Any(y => y != null && y.CatalogueItemId == x.CidId))
                    {
                        // Matches by CatalogueItemId. Each field set looks the record up again,
                        // and the first match receives the values.
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).QuantityRequired = x.RequiredQuantity;
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineNumber = x.OrderLineNumber;
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineId = x.OrderLineId;
                    }
                });
                if (_changePartList != null && _changePartList.Any())
                {
                    _changePartList.ToList().ForEach(x =>
                    {
                        if (data.Any(y => y != null && y.CatalogueItemId == x.CidId))
                        {
                            data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).QuantityRequired = x.RequiredQuantity;
                            data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineNumber = x.OrderLineNumber;
                            data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineId = x.OrderLineId;
                        }
                    });
                }
                data.AddRange(_localPartList
                                .Where(x => string.IsNullOrWhiteSpace(x.VivId) &&
                                x.RequiredQuantity != 0 && x.RequiredQuantity != null)
                                .Select(y => new VesselInventoryResponse
                                {
                                    CatalogueId = y.CatId,
                                    CatalogueItemId = y.CidId,
                                    DrawingPosition = y.DrawingPosition,
                                    MakerReferenceNumber = y.MakerReferenceNumber,
                                    MeasurUnit = y.UnitOfMeasurement,
                                    OrderLineNumber = y.OrderLineNumber,
                                    PartName = y.PartName,
                                    PlateSheetNumber = y.PlateSheetNumber,
                                    QuantityRequired = y.RequiredQuantity,
                                    UnitCost = y.UnitCost,
                                    VesselInventoryId = y.VivId,
                                    OrderLineId = y.OrderLineId,
                                    ComponentName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.ComponentName : null,
                                    ModelName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.Model : null
                                }));

                // Adds chosen items from other sections that are not yet in data, matched by
                // CatalogueItemId.
                if (_changePartList != null && _changePartList.Any(x => string.IsNullOrWhiteSpace(x.VivId) && x.RequiredQuantity != null && x.RequiredQuantity > 0))
                {
                    _changePartList.ToList()
                    .ForEach(x =>
                    {
                        var record = data.FirstOrDefault(y => y.CatalogueItemId == x.CidId);
                        if (record == null)
                        {
                            data.Add(new VesselInventoryResponse
                            {
                                CatalogueId = x.CatId,
                                CatalogueItemId = x.CidId,
                                DrawingPosition = x.DrawingPosition,
                                MakerReferenceNumber = x.MakerReferenceNumber,
                                MeasurUnit = x.UnitOfMeasurement,
                                OrderLineNumber = x.OrderLineNumber,
                                PartName = x.PartName,
                                PlateSheetNumber = x.PlateSheetNumber,
                                QuantityRequired = x.RequiredQuantity,
                                UnitCost = x.UnitCost,
                                VesselInventoryId = x.VivId,
                                OrderLineId = x.OrderLineId,
                                ComponentName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.ComponentName : null,
                                ModelName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.Model : null
                            });
                        }
                    });
                }
                Messenger.Default.Send(data.Where(y => y != null).Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, true) { IsSelected = true }).ToList(), "Order Lines");
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} Part(s) successfully added to the order lines.", _changePartList.Count(x => x.RequiredQuantity != null && x.RequiredQuantity != 0 && x.IsSorted)));
                CloseAfterSave();
            }
        }

        private bool CanViewHideSelectedCatalogue()
        {
            // Stays enabled while the chosen view is shown so it can be hidden again. Otherwise it
            // needs at least one chosen item with a non-zero quantity.
            return _changePartList != null && _changePartList.Any() && (ShowSelectedLinesParts || _changePartList.Any(x => x.RequiredQuantity != null && x.RequiredQuantity != 0));
        }
        /// <summary>
        /// Showing swaps PartList to the chosen items. Hiding reloads the current section from the
        /// service, but only when a section with an id is selected; otherwise PartList keeps the
        /// chosen items.
        /// </summary>
        private void ViewHideSelectedCatalogue()
        {
            ShowSelectedLinesParts = !ShowSelectedLinesParts;
            RaisePropertyChanged(() => ShowSelectedLinesParts);
            if (ShowSelectedLinesParts)
            {
                UpdatePartList();
            }
            else
            {
                if (SelectedSectionGroup != null && !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && _localPartList != null)
                {
                    PartList.Clear();
                    _localPartList.Clear();
                    _localPartList.SectionId = SelectedSectionGroup.SectionsId;
                    var task = _localPartList.GetCatalogItems();
                }
            }
            RaiseCommandChanges();
        }

        private void UpdatePartList()
        {
            if (_changePartList != null && PartList != null)
            {
                PartList.Clear();
                // In chosen view only items with a non-null, non-zero quantity are shown. With the
                // flag off every _changePartList entry is listed.
                PartList.AddRange(_changePartList.Where(x => !_showSelectedLinesParts || (x.RequiredQuantity != null && x.RequiredQuantity != 0)));
                LinesSelectedCount = _changePartList.Count(x => x.RequiredQuantity != null && x.RequiredQuantity != 0);
                // Same counter seeding as in PartListLoaded.
                _orderSequenceCount = _orderSequenceCount == 0 && _changePartList != null && _changePartList.Any() ? _changePartList.Max(x => x.OrderLineNumber) : _orderSequenceCount != 0 ? _orderSequenceCount : 0;
                RaisePropertyChanged(() => PartListCount);
                RaiseCommandChanges();
            }
        }

        private void RefreshOrderLineSelected()
        {
            if (_changePartList != null && _changePartList.Any())
            {
                LinesSelectedCount = _changePartList.Count(x => x.RequiredQuantity != null && x.RequiredQuantity != 0);
            }
            else
            {
                LinesSelectedCount = 0;
            }
        }

        private bool CanMapToInventory()
        {
            // Needs a selected item without an inventory link and parameters from a prior refresh,
            // because MapToInventory writes into them.
            return PartList != null && PartList.SelectedItem != null && string.IsNullOrWhiteSpace(PartList.SelectedItem.VivId) && _orderlineParameters != null;
        }
        /// <summary>
        /// Passes the shared parameters object on after storing the chosen catalogue item and this
        /// view's ID, the key under which UpdateCatalogueItem listens.
        /// </summary>
        private void MapToInventory()
        {
            _orderlineParameters.CatalogueDetails = PartList.SelectedItem;
            _orderlineParameters.MapToInventoryViewId = ID;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapToInventory(NavigationContext, _orderlineParameters);
        }

        /// <summary>
        /// Writes the returned inventory id onto whichever item is selected when the message
        /// arrives. Once linked, the item no longer qualifies for the two mapping commands.
        /// </summary>
        private void UpdateCatalogueItem(ValidateCatalogueResponse selectedCatalogue)
        {
            if (selectedCatalogue != null)
            {
                PartList.SelectedItem.VivId = selectedCatalogue.VivId;
            }
        }

        /// <summary>
        /// Attachments for an item are created and loaded once, on its first selection. Later
        /// selections reuse them. Items with a blank EttId hide the preview.
        /// </summary>
        private void CatalogueItemsChanged()
        {
            if (PartList != null && PartList.SelectedItem != null && !string.IsNullOrWhiteSpace(PartList.SelectedItem.EttId))
            {
                if (PartList.SelectedItem.Attachments == null)
                {
                    PartList.SelectedItem.Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                    {
                        SourceId = PartList.SelectedItem.CidId,
                        IsFinalSave = true,
                        IsInlineEditing = false,
                        DocumentSubModule = SubModule.CatalogueArchive,
                        Category = DocumentCategory.ImageAttachment,
                        EtxId = "GLAS00000106"
                    });
                    PartList.SelectedItem.Attachments.OnRefreshComplete = OnCatalogueDocumentLoaded;
                    PartList.SelectedItem.Attachments.Refresh();
                }
                IsCatalogueImagePreviewVisible = true;
            }
            else
            {
                IsCatalogueImagePreviewVisible = false;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// This handler is shared by every item's attachment collection.
        /// </summary>
        private void OnCatalogueDocumentLoaded()
        {
            // The selection may have moved since the load started, so every item whose
            // attachments are loaded and that has no image yet gets its first attachment.
            if (PartList != null)
            {
                foreach (var item in PartList.Where(x => x != null && x.Attachments != null && x.ImageAttachment == null))
                {
                    item.ImageAttachment = item.Attachments.FirstOrDefault();
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Builds a three-level tree. The top node is named after the catalogue and starts
        /// expanded. Below it come parent sections grouped by ParentSectionId, ordered by
        /// ParentSectionName and flagged IsRootNode, and under each of those the child sections
        /// from GetSubSectionCategory. Groups with a blank key are skipped, and "Unassigned" gets
        /// no children. When no sections come back, including after cancellation, the whole
        /// catalogue's items are loaded instead.
        /// </summary>
        private async Task GetCatalogueSectionDetail(string catalogueId)
        {
            List<CatalogueSectionDetail> detail = null;
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                detail = await VMService.DataService.VesselServiceCoreAPI.GetCatalogueSectionDetail(catalogueId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (detail != null && detail.Any())
            {
                SectionsGroupTree.Clear();
                // The top node wraps an empty detail and sets no SectionsId.
                SectionsGroupTree.Add(new CatalogueSectionDetailViewModel(new CatalogueSectionDetail(), NavigationContext, RaiseCommandChanges)
                {
                    SectionsName = SelectedCatalogue.CatalogName,
                    IsExpanded = true
                });
                IsSectionGroupBoxVisible = true;
                var uniqueSections = detail.ToList().OrderBy(y => y.ParentSectionName).GroupBy(x => x.ParentSectionId).ToList();
                if (SectionsGroupTree.FirstOrDefault().ChildSectionGroup == null)
                {
                    SectionsGroupTree.FirstOrDefault().ChildSectionGroup = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>();
                }

                foreach (var record in uniqueSections)
                {
                    if (record.Any() && !string.IsNullOrWhiteSpace(record.Key) && detail.Any(x => x.ParentSectionId == record.Key))
                    {

                        var uniqueRecord = detail.FirstOrDefault(x => x.ParentSectionId == record.Key);
                        SectionsGroupTree.FirstOrDefault().ChildSectionGroup.Add(new CatalogueSectionDetailViewModel(uniqueRecord, NavigationContext, RaiseCommandChanges, uniqueRecord.ParentSectionId)
                        {
                            SectionsName = uniqueRecord.ParentSectionName,
                            SectionsId = uniqueRecord.ParentSectionId,
                            IsRootNode = true,
                            ParentSectionId = uniqueRecord.ParentSectionId,
                            ParentSectionName = uniqueRecord.ParentSectionName,
                            SectionDocumentId = uniqueRecord.SectionDocumentId,
                            SectionCloudDocumentStatus = uniqueRecord.SectionCloudDocumentStatus,
                            ChildSectionGroup = record.Key == "Unassigned" ? new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>() : new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(GetSubSectionCategory(detail.Where(x => x.ParentSectionId == record.Key).ToList()))
                        });
                    }
                }
                if (SectionsGroupTree.Any())
                {
                    // The assignment runs the SelectedSectionGroup setter, which decides from the
                    // node's id and IsRootNode whether to load anything.
                    SelectedSectionGroup = SectionsGroupTree.FirstOrDefault();
                }
            }
            else
            {
                IsSectionGroupBoxVisible = false;
                // Pairs with the RemoveIsBusy at the end of PartListLoaded.
                AddIsBusy();
                await _localPartList.GetCatalogItems();
            }

        }

        /// <summary>
        /// Existing order lines become catalogue item view models in _changePartList, so they count
        /// as chosen and are overlaid onto items as sections load. Each entry reports quantity
        /// edits and starts with a clean dirty snapshot.
        /// </summary>
        private void SetSelectedOrderLineItems(List<VesselInventoryResponseWrapper> orderlines)
        {
            if (_changePartList == null) _changePartList = new CatalogueDetailsScrollCollectionViewModel(NavigationContext, null);
            _changePartList.AddRange(orderlines.Select(x => new CatalogueDetailsResponseViewModel(NavigationContext, false)
            {
                CatId = x.CatalogueId,
                CidId = x.CatalogueItemId,
                CatalogueName = x.CatalogueName,
                MakerReferenceNumber = x.MakerReferenceNumber,
                UnitOfMeasurement = x.MeasurUnit,
                OrderLineNumber = x.OrderLineNumber,
                PartName = x.PartName,
                PlateSheetNumber = x.PlateSheetNumber,
                RequiredQuantity = x.QuantityRequired,
                UnitCost = x.UnitCost,
                VivId = x.VesselInventoryId,
                OrderLineId = x.OrderLineId,
                ComponentName = _orderlineParameters.ComponentDetails != null ? _orderlineParameters.ComponentDetails.ComponentName : null
            }));
            _changePartList.ToList().ForEach(x =>
            {
                x.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                x.SetStartMarkDirty();
            });
            RefreshOrderLineSelected();
        }
        /// <summary>
        /// The token is stored in three places: the field, the loader and the shared parameters, so
        /// later views reuse it. On cancellation the old value stays, and that value is still
        /// pushed to the loader and the parameters.
        /// </summary>
        public async Task GetBelvitoToken()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                _belvitoToken = await VMService.DataService.SSMarketplaceAPI.GetBelvitoToken(_orderlineParameters.VesselId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (_localPartList != null)
            {
                _localPartList.SetBelvitoToken(_belvitoToken);
            }
            if (_orderlineParameters != null)
            {
                _orderlineParameters.BelvitoToken = _belvitoToken;
            }
        }
        /// <summary>
        /// Replaces the list with marketplace catalogues. When nothing is selected, the first is
        /// stored through the backing field, which skips the setter's confirmation and loading, and
        /// the property is raised by hand. The category tree is then built for whichever catalogue
        /// is selected. An empty list changes nothing.
        /// </summary>
        private void GetBelvitoCatalogues(List<AvailableCatalogResponse> availableCatalogs)
        {
            if (availableCatalogs != null && availableCatalogs.Any())
            {
                CatalogueIds.Clear();
                CatalogueIds.AddRange(availableCatalogs.Select(x => new AvailableCatalogResponseViewModel(x, NavigationContext) { IsBelvitoCatalog = true }));
                if(SelectedCatalogue == null)
                {
                    _selectedCatalogue = CatalogueIds.FirstOrDefault(x => x.IsBelvitoCatalog);
                    RaisePropertyChanged(() => SelectedCatalogue);
                }
                InitialiseBelvitoCategoryTree();
            }
        }

        /// <summary>
        /// Builds a one-node tree whose category id is the catalogue id. Assigning it as the
        /// selection starts the subcategory and product load. SelectedCatalogue must be set
        /// beforehand.
        /// </summary>
        private void InitialiseBelvitoCategoryTree()
        {
            var belvitoCategories = new SpecialisedObservableCollection<BelvitoCategoryDetailViewModel>(NavigationContext);
            belvitoCategories.Add(new BelvitoCategoryDetailViewModel(new EvraTo.Contracts.Custom.Belvito.BelvitoCategoryDetail
            {
                Name = SelectedCatalogue.CatalogName,
                CategoryId = SelectedCatalogue.CatId
            }, NavigationContext)
            {
                VesselId = _orderlineParameters != null ? _orderlineParameters.VesselId : null
            });
            BelvitoCategories = belvitoCategories;
            SelectedBelvitoCategory = BelvitoCategories.FirstOrDefault();
        }

        /// <summary>
        /// One busy scope covers both the subcategory load, done with the current token, and the
        /// product load. Cancellation in either ends quietly.
        /// </summary>
        private async Task OnSelectedBelvitoCategoryChanged()
        {
            AddIsBusy();
            try
            {
                if(SelectedBelvitoCategory != null)
                {
                    _localPartList.SetSelectedBelvitoCategoryId(SelectedBelvitoCategory.CategoryId);
                    await SelectedBelvitoCategory.GetBelvitoCategories(_belvitoToken);
                }
                await GetBelvitoProducts();
            }
            catch(OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The name and maker reference filters are read from PartList, which RefreshAsync filled
        /// with the same values, before products are requested for the category set on the loader.
        /// </summary>
        private async Task GetBelvitoProducts()
        {
            if (_localPartList != null)
            {
                _localPartList.PartName = PartList != null ? PartList.PartName : null;
                _localPartList.MakerRefNo = PartList != null ? PartList.MakerRefNo : null;
                await _localPartList.GetMarketPlaceProducts();
            }
        }

        /// <summary>
        /// Called by the confirmation view once a marketplace item has been linked. The same
        /// "SparePartEditedToken" as direct validation is used.
        /// </summary>
        private void BelvitoCatalogItemMappedToInventory(ValidateCatalogueResponse response)
        {
            Messenger.Default.Send(response, "SparePartEditedToken");
            CloseAfterSave();
        }

        /// <summary>
        /// Called by the confirmation view when it added or updated an inventory record. The record
        /// is broadcast on "AddEditSpare".
        /// </summary>
        private void NewInventoryAddedOrUpdated(VesselInventoryResponse vesselInventory)
        {
            Messenger.Default.Send(vesselInventory, "AddEditSpare");
            CloseAfterSave();
        }

        /// <summary>
        /// Requests marketplace catalogues. Without a component, the system area ids scope the
        /// search instead. OrderType is sent only for direct purchase orders. _belvitoToken must
        /// already be set.
        /// </summary>
        private async Task GetBelvitoCatalogueAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var request = new EvraTo.Contracts.Custom.Belvito.BelvitoApiRequest
            {
                BaseUrl = _belvitoToken.BaseUrl,
                AccessToken = _belvitoToken.AccessToken,
                VesselId = _orderlineParameters.VesselId,
                ComponentId=_orderlineParameters.ComponentId,
                CatalogSourceVlkId="GLAS00000322"
            };
            // The system area ids are set only when there is no component; with a component they
            // stay unset.
            if (string.IsNullOrWhiteSpace(_orderlineParameters.ComponentId))
            {
                request.SyaId = _orderlineParameters.SyaId;
                request.PgrId = _orderlineParameters.SystemAreaId;
            }
            if (_orderlineParameters.OrderType == PurchaseOrderType.DirectPurchasingGeneral || _orderlineParameters.OrderType == PurchaseOrderType.DirectPurchasingTechnical)
            {
                request.OrderType = _orderlineParameters.OrderType.GetKeyValue();
            }
            List<AvailableCatalogResponse> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetBelvitoCatalogue(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or cancelled response leaves CatalogueIds empty, so no catalogue is
            // selected.
            if (response != null && response.Any())
            {
                GetBelvitoCatalogues(response);
            }
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// The messenger registration is removed first. Quantity handlers are detached from
        /// PartList items, then each owned collection and selection is cleaned up and released, and
        /// the command fields are nulled before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, ID, UpdateCatalogueItem);
            if (_partList != null)
            {
                _partList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);
                _partList.Cleanup();
                _partList = null;
            }
            if (_unMappedCatalogues != null)
            {
                _unMappedCatalogues.Clear();
                _unMappedCatalogues = null;
            }
            if (_componentImageSource != null)
            {
                _componentImageSource = null;
            }
            if (_selectedCatalogue != null)
            {
                _selectedCatalogue.Cleanup();
                _selectedCatalogue = null;
            }
            if (_catalogueDetails != null)
            {
                _catalogueDetails.Cleanup();
                _catalogueDetails = null;
            }
            if (_sectionsGroupTree != null)
            {
                _sectionsGroupTree.Cleanup();
                _sectionsGroupTree = null;
            }

            if (_localPartList != null)
            {
                _localPartList.Cleanup();
                _localPartList = null;
            }
            if (_changePartList != null)
            {
                _changePartList.Cleanup();
                _changePartList = null;
            }
            if (_selectedSectionGroup != null)
            {
                _selectedSectionGroup.Cleanup();
                _selectedSectionGroup = null;
            }
            _addFromCatalogueCommand = null;
            _viewDocumentCommand = null;
            _showImagePreviewCommand = null;
            _mappedToCatalogueCommand = null;
            _viewHideSelectedCatalogueCommand = null;
            _mapToInventoryCommand = null;
            _showCatalogueImagePreviewCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
