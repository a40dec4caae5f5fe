/*
 * Drives the step of a vessel requisition where spare parts are picked from a catalogue.
 * GetViewData builds the catalogue choices from the order line parameters and selects one. Each
 * catalogue change clears the shared basket and loads the catalogue header, the mapped components
 * and the section tree in parallel. Choosing a section refills the scrolling part list, and
 * quantities typed on parts get order line numbers, are passed to the host through a callback and
 * move to the top of the list. Marketplace catalogues also fetch a token, check offers for the
 * chosen port and try to match each ordered part to one marketplace product. SharedData is the
 * state shared with the rest of the requisition, and SetCatalogueGoNext writes the chosen
 * component and catalogue back into it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using BelvitoApiRequest = EvraTo.Contracts.Custom.Belvito.BelvitoApiRequest;
using BelvitoProductRequest = EvraTo.Contracts.Custom.Belvito.BelvitoProductRequest;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VesselInventoryResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselInventoryResponseViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// the view model class for order Line From Catalogue
    /// </summary>
    public class AddOrderLineFromCatalogViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the order line parameters in the constructor and used as the vessel for the
        /// part list, the mapped component request and the marketplace requests.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        /// <summary>
        /// Parameter object shared with the host: catalogue ids, component id and marketplace texts
        /// are read from it, and the token, selected part, matched products and mapping callback
        /// are written into it.
        /// </summary>
        private OrderLineParameters _orderLineParameters;

        private List<MarketPlaceTextResponse> _marketPlaceTexts;

        private bool _updateQuantiyChangeAction = true;

        private ValidateCatalogueRequest _request;

        private string _supplierList;

        private bool _isSystemAreaTreeOpen = true;

        /// <summary>
        /// Header of the catalogue loaded last; its CatGoToMarketPlace flag decides whether the
        /// marketplace checks run after a catalogue change.
        /// </summary>
        private CatalogueHeaderDetail _catalogueHeaderDetail;
        private MarketplaceCategoryDetail _marketPlaceCategoryDetail;

        private bool _canAddOrderLineFromInventory = true;
        /// <summary>
        /// Highest order line number handed out so far. It is reset to the list maximum on each
        /// part list load and reset to 0 when the user confirms a catalogue change. It is then
        /// incremented each time a part first gets a positive quantity.
        /// </summary>
        private int _orderSequenceCount;

        /// <summary>
        /// Wrapper shared across the requisition steps that holds the basket, vessel, port, order
        /// and marketplace flags this view model reads and updates.
        /// </summary>
        private CreateRequisitionRequestViewModelWrapper _sharedData;

        public CreateRequisitionRequestViewModelWrapper SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }

        private string _componentId { get; set; }

        private string _browseInventoryImportantNote;
        private string _marketPlaceActivatedText;
        private string _marketPlaceItemMappedText;

        /// <summary>
        /// Read by CanValidateCatalogItemInMarketPlace as one of the two ways a catalogue counts as
        /// a marketplace catalogue.
        /// </summary>
        private bool _isBelvitoCatalogueAvailable;
        private string _belvitoCatalogTagText;

        private string _currencyName;

        private bool _canAddOrderLineFromCatalogue;

        private List<AvailableCatalogResponseViewModel> _availableCatalogueList;

        private AvailableCatalogResponseViewModel _selectedCatalogue;

        /// <summary>
        /// Components mapped to the selected catalogue for this vessel; set to null when the
        /// service returns none.
        /// </summary>
        private SpecialisedObservableCollection<CatalogueMappedComponentResponse> _mappedComponents;

        private CatalogueMappedComponentResponse _selectedCatalogueComponent;

        private bool _isCatalogueImagePreviewVisible;
        private bool _isImagePreviewVisible;
        private bool _ssSectionGroupBoxVisible;

        /// <summary>
        /// Tree shown for the selected catalogue. It has a single root named after the catalogue,
        /// the parent sections under the root and their subsections under each parent.
        /// </summary>
        private SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _sectionsGroupTree;

        private CatalogueSectionDetailViewModel _selectedSectionGroup;

        private bool _isTopSectionVisible = true;

        /// <summary>
        /// Image downloaded by ShowImagePreviewAsync and handed to the image editor view.
        /// </summary>
        private ImageSource _componentImageSource;

        /// <summary>
        /// Parts of the selected catalogue section. It is reused across section changes and
        /// re-sorted in place after quantity changes.
        /// </summary>
        private CatalogueItemScrollCollectionViewModel _cataloguePartList;

        private bool _isSectionImageOpen;

        #endregion Fields

        #region Properties

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        /// <summary>
        /// Read-only, so SetMarketPlaceTexts writes the backing field and raises the change itself.
        /// </summary>
        public string BrowseInventoryImportantNote => _browseInventoryImportantNote;

        public string MarketPlaceActivatedText => _marketPlaceActivatedText;

        public string MarketPlaceItemMappedText => _marketPlaceItemMappedText;

        public bool IsBelvitoCatalogueAvailable
        {
            get { return _isBelvitoCatalogueAvailable; }
            set { Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value); }
        }

        public string BelvitoCatalogTagText => _belvitoCatalogTagText;

        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set(() => CurrencyName, ref _currencyName, value); }
        }

        /// <summary>
        /// Computed on every read. It is true only when parameters exist and either the order line
        /// carries a catalogue id flag or the shared data reports a marketplace catalogue.
        /// </summary>
        public bool IsCatalogueAvailable { get { return _orderLineParameters != null && (_orderLineParameters.IsCatalogueId || SharedData.IsMarketPlaceCatalogAvailable); } }


        public bool CanAddOrderLineFromInventory
        {
            get { return _canAddOrderLineFromInventory; }
            set { Set(() => CanAddOrderLineFromInventory, ref _canAddOrderLineFromInventory, value); }
        }

        public bool CanAddOrderLineFromCatalogue
        {
            get { return _canAddOrderLineFromCatalogue;  }
            set { Set(() => CanAddOrderLineFromCatalogue, ref _canAddOrderLineFromCatalogue, value); }
        }

        public List<AvailableCatalogResponseViewModel> AvailableCatalogueList
        {
            get { return _availableCatalogueList; }
            set { Set(() => AvailableCatalogueList, ref _availableCatalogueList, value); }
        }

        /// <summary>
        /// Switching catalogue clears the basket, so the user must confirm the switch whenever any
        /// basket line already has a positive quantity.
        /// </summary>
        public AvailableCatalogResponseViewModel SelectedCatalogue
        {
            get
            {
                return _selectedCatalogue;
            }
            set
            {
                // With no quantities in the basket, nothing is lost and the switch happens without
                // asking.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.QuantityRequired > 0))
                {
                    VMService.DialogService.Confirm("You can pick items from only one catalogue at a time in one requisition. All the quantity added will be lost if you change the catalogue selection.\r\nClick on \"Yes\" if you want to change the catalogue and add new items\r\nClick on \"No\" if you want to continue with same catalogue and item",
                    new Action<bool?>(obj =>
                    {
                        // Only an explicit Yes switches; No or a dismissed dialog keeps the old
                        // catalogue.
                        if (obj == true)
                        {
                            if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                            {
                                if (value != null)
                                {
                                    // The counter restarts because the basket is about to be
                                    // cleared, so the new catalogue's lines are numbered from 1.
                                    _orderSequenceCount = 0;
                                    OnSelectedCatalogueChanged();
                                }
                            }
                        }
                        else
                        {
                            // The field still holds the old catalogue, and raising the change
                            // makes the bound selector show it again instead of the rejected
                            // choice.
                            RaisePropertyChanged(() => SelectedCatalogue);
                        }
                    }));
                }
                else
                {
                    // Set returns false when the same catalogue is chosen again, so no reload
                    // happens in that case.
                    if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                    {
                        if (value != null)
                        {
                            OnSelectedCatalogueChanged();
                        }
                    }
                }
            }
        }

        public SpecialisedObservableCollection<CatalogueMappedComponentResponse> MappedComponents
        {
            get { return _mappedComponents; }
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }

        /// <summary>
        /// Checked by the validation registered in CreateValidation, and its ComponentId becomes
        /// SharedData.EquipmentId in SetCatalogueGoNext.
        /// </summary>
        public CatalogueMappedComponentResponse SelectedCatalogueComponent
        {
            get { return _selectedCatalogueComponent; }
            set { Set(() => SelectedCatalogueComponent, ref _selectedCatalogueComponent, value); }
        }



        public bool IsCatalogueImagePreviewVisible
        {
            get { return _isCatalogueImagePreviewVisible; }
            set { Set(() => IsCatalogueImagePreviewVisible, ref _isCatalogueImagePreviewVisible, value); }
        }

        public bool IsImagePreviewVisible
        {
            get { return _isImagePreviewVisible; }
            set { Set(() => IsImagePreviewVisible, ref _isImagePreviewVisible, value); }
        }

        public bool IsSectionGroupBoxVisible
        {
            get { return _ssSectionGroupBoxVisible; }
            set { Set(() => IsSectionGroupBoxVisible, ref _ssSectionGroupBoxVisible, value); }
        }

        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> SectionsGroupTree
        {
            get { return _sectionsGroupTree; }
            set { Set(() => SectionsGroupTree, ref _sectionsGroupTree, value); }
        }

        /// <summary>
        /// Each real change reloads the part list for the new section; choosing the same section
        /// again does nothing. A null value also goes to the handler, which ignores it.
        /// </summary>
        public CatalogueSectionDetailViewModel SelectedSectionGroup
        {
            get
            {
                return _selectedSectionGroup;
            }
            set
            {
                if (Set(() => SelectedSectionGroup, ref _selectedSectionGroup, value))
                {
                    OnSelectionSectionGroupChanged();
                }
            }
        }

        public ImageSource ComponentImageSource
        {
            get
            {
                return _componentImageSource;
            }
            set
            {
                Set(() => ComponentImageSource, ref _componentImageSource, value);
            }
        }

        public CatalogueItemScrollCollectionViewModel CataloguePartList
        {
            get { return _cataloguePartList; }
            set { Set(() => CataloguePartList, ref _cataloguePartList, value); }
        }

        public bool IsSectionImageOpen
        {
            get { return _isSectionImageOpen; }
            set { Set(() => IsSectionImageOpen, ref _isSectionImageOpen, value); }
        }

        public bool IsTopSectionVisible
        {
            get { return _isTopSectionVisible; }
            set { Set(() => IsTopSectionVisible, ref _isTopSectionVisible, value); }
        }

        /// <summary>
        /// Invoked from CatalogueQuantityRequiredChanged after an order line number has been
        /// assigned and before the list is re-sorted, so the host can update its basket.
        /// </summary>
        public Action<CatalogueItemDetailsResponseViewModel> OnCatalagItemRequiredQuantityChanged;

        #endregion Properties

        #region Commands

        private RelayCommand _showImagePreviewCommand;

        /// <summary>
        /// The command is created on first use. Its CanExecute is re-evaluated only when
        /// RaiseCommandChanges is called.
        /// </summary>
        public RelayCommand ShowImagePreviewCommand
        {
            get { return _showImagePreviewCommand ?? (_showImagePreviewCommand = new RelayCommand(ShowImagePreview, CanShowImagePreview)); }
        }

        private RelayCommand _showCatalogueImagePreviewCommand;

        public RelayCommand ShowCatalogueImagePreviewCommand
        {
            get { return _showCatalogueImagePreviewCommand ?? (_showCatalogueImagePreviewCommand = new RelayCommand(ShowCatalogueImagePreview, CanShowCatalogueImagePreview)); }
        }

        private RelayCommand _navigateURLCommand;

        /// <summary>
        /// Has no CanExecute, so it is always enabled; NavigateURL itself ignores a blank catalogue
        /// URL.
        /// </summary>
        public RelayCommand NavigateURLCommand
        {
            get { return _navigateURLCommand ?? (_navigateURLCommand = new RelayCommand(NavigateURL)); }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Only stores the shared data and parameters and registers validation; nothing is loaded
        /// until GetViewData is called. The vessel id stays null when no parameters are given.
        /// </summary>
        public AddOrderLineFromCatalogViewModel(INavigationContext navigationContext, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters) : base(navigationContext)
        {
            SharedData = sharedObject;

            _orderLineParameters = orderLineParameters;

            if(_orderLineParameters != null)
            {
                _vesselId = _orderLineParameters.VesselId;
            }

            CreateValidation();
        }

        /// <summary>
        /// Parameterless constructor that leaves the shared data, parameters and all state unset.
        /// </summary>
        public AddOrderLineFromCatalogViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Constructors

        #region ViewData

        /// <summary>
        /// The load task is discarded, so this returns before the catalogues are loaded and
        /// exceptions from the load are not seen by the caller.
        /// </summary>
        public void GetViewData()
        {
            _ = GetViewDataAsync();
        }

        private async Task GetViewDataAsync()
        {
            await GetAvailableCatalogs();
        }

        /// <summary>
        /// Prepares the part list for the selected section and reuses the existing collection
        /// instance where one exists.
        /// </summary>
        private void InitialiseCataloguePartList()
        {
            if (CataloguePartList != null && CataloguePartList.Any())
            {
                // Dirty flags of the old parts are cleared before the parts are removed from the
                // list.
                CataloguePartList.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                });
                CataloguePartList.Clear();
            }

            if (CataloguePartList == null)
            {
                CataloguePartList = new CatalogueItemScrollCollectionViewModel(NavigationContext, _vesselId);
            }

            // Removing before adding keeps exactly one subscription when the same collection is
            // reused for many sections.
            CataloguePartList.OnRefreshComplete -= OnCataloguePartListLoaded;
            CataloguePartList.OnRefreshComplete += OnCataloguePartListLoaded;

            // Assigned rather than added, so it replaces any earlier handler.
            CataloguePartList.SelectedItemChanged = OnSelectedCatalogueItemChanged;

            // A null catalogue or section leaves the previous filter value on the list unchanged.
            if (SelectedCatalogue != null)
            {
                CataloguePartList.SelectedCatalog = SelectedCatalogue;
            }

            if (SelectedSectionGroup != null)
            {
                CataloguePartList.SectionId = SelectedSectionGroup.SectionsId;
            }

        }

        /// <summary>
        /// Passed as a callback to every section node, so changes in a node can also refresh the
        /// preview commands. Commands not yet created are skipped, since they are evaluated fresh
        /// when they are built.
        /// </summary>
        private void RaiseCommandChanges()
        {

            if (_showImagePreviewCommand != null)
            {
                _showImagePreviewCommand.RaiseCanExecuteChanged();
            }

            if (_showCatalogueImagePreviewCommand != null)
            {
                _showCatalogueImagePreviewCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion ViewData

        #region Private Methods

        /// <summary>
        /// Builds the catalogue choices once, selects one and loads it. Each distinct CatId becomes
        /// one entry created from the first parameter row with that id. Its component and system
        /// area lists collect the non-blank names of every row with that id. For rows (A, component
        /// P), (A, component Q) and (B, no component) the result is two entries: A with
        /// MappedComponents [P, Q] and AreComponentMapped true, and B with an empty list and false.
        /// </summary>
        private async Task GetAvailableCatalogs()
        {
            if (AvailableCatalogueList == null && _orderLineParameters != null && _orderLineParameters.CatalogueIds != null && _orderLineParameters.CatalogueIds.Any())
            {
                AvailableCatalogueList = new List<AvailableCatalogResponseViewModel>();
                var catalogeData = _orderLineParameters.CatalogueIds.GroupBy(x => x.CatId).ToList();

                foreach (var record in catalogeData)
                {
                    if (record.Any())
                    {
                        AvailableCatalogueList.Add(new AvailableCatalogResponseViewModel(_orderLineParameters.CatalogueIds.FirstOrDefault(x => x.CatId == record?.FirstOrDefault().CatId), NavigationContext, false)
                        {
                            MappedComponents = _orderLineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record?.FirstOrDefault().CatId) ? _orderLineParameters.CatalogueIds.Where(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record?.FirstOrDefault().CatId).Select(a => a.ComponentName).ToList() : new List<string>(),
                            SystemAreas = _orderLineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record?.FirstOrDefault().CatId) ? _orderLineParameters.CatalogueIds.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record?.FirstOrDefault().CatId).Select(a => a.SystemAreaName).ToList() : new List<string>(),
                            AreComponentMapped = _orderLineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record?.FirstOrDefault().CatId),
                            AreSystemAreasMapped = _orderLineParameters.CatalogueIds.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record?.FirstOrDefault().CatId),
                        });
                    }
                }
            }

            // The catalogue named in the parameters wins and falls back to the first entry when it
            // is not in the list.
            if (AvailableCatalogueList != null && !string.IsNullOrWhiteSpace(_orderLineParameters.CatalogueId))
            {
                // The backing field is set directly to bypass the setter's basket confirmation and
                // its fire-and-forget reload; the reload is awaited explicitly below.
                _selectedCatalogue = AvailableCatalogueList.FirstOrDefault(x => x.CatId == _orderLineParameters.CatalogueId);
            }

            if (SelectedCatalogue == null && AvailableCatalogueList != null && AvailableCatalogueList.Any())
            {
                _selectedCatalogue = AvailableCatalogueList.FirstOrDefault();
            }

            // One change notification after the selection is final so the view shows it.
            RaisePropertyChanged(() => SelectedCatalogue);

            await OnSelectedCatalogChangedAsync();
        }

        private void OnSelectedCatalogueChanged()
        {
            _ = OnSelectedCatalogChangedAsync();
        }

        /// <summary>
        /// Clears the basket, then loads the selected catalogue and sets the marketplace flags in
        /// SharedData. With no catalogue selected only the basket clearing happens.
        /// </summary>
        private async Task OnSelectedCatalogChangedAsync()
        {
            IsImagePreviewVisible = false;

            // Basket lines belong to a single catalogue, so they are dropped before the new
            // catalogue loads.
            if (SharedData != null && SharedData.SelectedItemBasket != null)
            {
                SharedData.SelectedItemBasket.Clear();
                SharedData.LinesSelectedCount = 0;
            }

            if (SelectedCatalogue != null)
            {
                await GetCatalogSectionAndMappedComponent(SelectedCatalogue.CatId);

                // Only a catalogue whose header marks it for the marketplace triggers the port
                // offer check and the note texts. Otherwise both shared flags are forced to false,
                // so stale values from an earlier catalogue do not remain.
                if (_catalogueHeaderDetail != null && _catalogueHeaderDetail.CatGoToMarketPlace == true)
                {
                    SharedData.IsMarketPlaceCatalogAvailable = true;
                    SharedData.HasAnyMarketPlaceOffersAvailableOnSelectedPort = await CheckAnyMarketPlaceOfferAvailableForSelectedPort();
                    SetMarketPlaceTexts();
                }
                else
                {
                    SharedData.IsMarketPlaceCatalogAvailable = false;
                    SharedData.HasAnyMarketPlaceOffersAvailableOnSelectedPort = false;
                }
            }
        }

        /// <summary>
        /// PMS change to show Complete Catalogue
        /// </summary>
        private async Task GetCatalogSectionAndMappedComponent(string catalogId)
        {
            // A fresh cancellation token is created and shared by the three loads started below.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The three loads run concurrently, and each one handles its own cancellation and
                // sets its own properties. The finally block removes the busy marker even if one
                // of them throws.
                await Task.WhenAll(
                    GetCatalogueHeaderDetail(catalogId, token),
                    GetCatalogueMappedComponent(catalogId, token),
                    GetCatalogueSectionDetail(catalogId, token)
                    );

            }
            finally
            {
                RemoveIsBusy();
            }

            // Selecting the root node through the property setter starts the part list load for
            // it.
            if (SectionsGroupTree != null && SectionsGroupTree.Any())
            {
                SelectedSectionGroup = SectionsGroupTree.FirstOrDefault();
            }
        }


        /// <summary>
        /// Loads the catalogue header. A cancelled call leaves the previous header in place.
        /// </summary>
        private async Task GetCatalogueHeaderDetail(string catalogId, CancellationToken cancellationToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(catalogId))
                {
                    _catalogueHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailById(new GetCatalogueDetailByIdRequest { CatalogueId = catalogId }, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Copies the marketplace flag onto the selected catalogue, where
            // CanValidateCatalogItemInMarketPlace reads it.
            if (_catalogueHeaderDetail != null)
            {
                SelectedCatalogue.GoToMarketPlace = _catalogueHeaderDetail.CatGoToMarketPlace;
            }
        }

        /// <summary>
        /// Loads the components mapped to the catalogue for this vessel and chooses one. The
        /// request is sent only when both the catalogue and the vessel id are present; otherwise
        /// the result stays null and the no-components alert is shown.
        /// </summary>
        private async Task GetCatalogueMappedComponent(string catalogId, CancellationToken cancellationToken)
        {
            List<CatalogueMappedComponentResponse> result = null;

            CatalogueMappedComponentRequest request = new CatalogueMappedComponentRequest()
            {
                VesId = _vesselId,
                CatId = catalogId
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(catalogId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.SSCatalogueAPI.GetCatalogueMappedComponents(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Cleared first so a component from the previous catalogue cannot stay selected.
            SelectedCatalogueComponent = null;
            if (result != null && result.Any())
            {
                MappedComponents = new SpecialisedObservableCollection<CatalogueMappedComponentResponse>(NavigationContext, result);

                // The component named in the parameters is preferred. The fallback is the first
                // component flagged IsMappedToCatalogue, and the selection can end up null, which
                // makes validation report that a component must be selected.
                if (!string.IsNullOrWhiteSpace(_orderLineParameters.ComponentId))
                {
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.ComponentId == _orderLineParameters.ComponentId);
                }

                if (SelectedCatalogueComponent == null)
                {
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.IsMappedToCatalogue);

                }
            }
            else
            {
                MappedComponents = null;
                VMService.DialogService.Alert($"Selected catalogue has no mapped components.");
            }

            if (SelectedCatalogue != null)
            {
                // Keeps the catalogue entry's flag in step with what was actually loaded.
                SelectedCatalogue.AreComponentMapped = MappedComponents != null && MappedComponents.Any();
            }
        }

        /// <summary>
        /// Loads the section rows and either builds the tree or clears the section state. It has
        /// its own busy marker, nested inside the one held by GetCatalogSectionAndMappedComponent.
        /// </summary>
        private async Task GetCatalogueSectionDetail(string catalogId, CancellationToken cancellationToken)
        {
            List<CatalogueSectionDetail> result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(catalogId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCatalogueSectionDetail(catalogId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                SetSelectedCatalogSectionTree(result);
            }
            else
            {
                // With no sections the section box is hidden, and the old tree, selection and parts are cleared.
                IsSectionGroupBoxVisible = false;
                SectionsGroupTree?.Clear();
                SelectedSectionGroup = null;
                CataloguePartList?.Clear();
            }
        }

        /// <summary>
        /// Builds the tree: one expanded root with the catalogue name, then one child per distinct
        /// non-blank ParentSectionId taken from the first row with that id. For rows (P1, S1), (P1,
        /// S2) and (P2, S3) the tree is root &gt; P1 [S1, S2] and P2 [S3].
        /// </summary>
        private void SetSelectedCatalogSectionTree(List<CatalogueSectionDetail> result)
        {


            if (SectionsGroupTree == null)
            {
                SectionsGroupTree = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(NavigationContext);
            }

            // The existing collection is cleared rather than replaced, so the bound view keeps the
            // same instance.
            SectionsGroupTree.Clear();


            SectionsGroupTree.Add(new CatalogueSectionDetailViewModel(new CatalogueSectionDetail(), NavigationContext, RaiseCommandChanges, null)
            {
                SectionsName = SelectedCatalogue.CatalogName,
                IsExpanded = true
            });

            IsSectionGroupBoxVisible = true;
            // GroupBy keeps the order in which keys first appear, so sorting by parent name first
            // makes the groups come out in parent name order.
            var records = result.OrderBy(y => y.ParentSectionName).GroupBy(x => x.ParentSectionId).ToList();

            if (SectionsGroupTree.FirstOrDefault().ChildSectionGroup == null)
            {
                SectionsGroupTree.FirstOrDefault().ChildSectionGroup = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>();
            }

            foreach (var record in records)
            {
                // Rows with a blank parent section id are not added to the tree.
                if (record.Any() && !string.IsNullOrWhiteSpace(record.Key) && result.Any(x => x.ParentSectionId == record.Key))
                {
                    var sections = result.FirstOrDefault(x => x.ParentSectionId == record.Key);
                    SectionsGroupTree.FirstOrDefault().ChildSectionGroup.Add(new CatalogueSectionDetailViewModel(sections, NavigationContext, RaiseCommandChanges, sections.ParentSectionId)
                    {
                        SectionsName = sections.ParentSectionName,
                        SectionsId = sections.ParentSectionId,
                        IsRootNode = true,
                        ParentSectionId = sections.ParentSectionId,
                        ParentSectionName = sections.ParentSectionName,
                        SectionDocumentId = sections.SectionDocumentId,
                        SectionCloudDocumentStatus = sections.SectionCloudDocumentStatus,
                        ChildSectionGroup = record.Key == "Unassigned" ? new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>() :  new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(GetSubSectionCategory(result.Where(x => x.ParentSectionId == record.Key).ToList())),
                    });
                }
            }

        }

        /// <summary>
        /// Turns the rows of one parent into subsection nodes, one per distinct SectionId ordered
        /// by section name. Each node is built from the first row with that id, so duplicate rows
        /// for a section collapse into one node.
        /// </summary>
        private List<CatalogueSectionDetailViewModel> GetSubSectionCategory(List<CatalogueSectionDetail> sections)
        {
            List<CatalogueSectionDetailViewModel> sectionsDetails = new List<CatalogueSectionDetailViewModel>();

            var records = sections.OrderBy(y => y.SectionName).GroupBy(x => x.SectionId).ToList();
            
            foreach (var record in records)
            {
                if (record.Any() && sections.Any(x => x.SectionId == record.Key))
                {
                    var records_2 = sections.FirstOrDefault(x => x.SectionId == record.Key);
                    sectionsDetails.Add(new CatalogueSectionDetailViewModel(records_2, NavigationContext, RaiseCommandChanges, records_2.SectionId)
                    {
                        SectionsName = records_2.SectionName,
                        SectionsId = records_2.SectionId,
                        SectionsParentId = record.Key,
                        ParentSectionId = records_2.ParentSectionId,
                        ParentSectionName = records_2.ParentSectionName,
                        SectionDocumentId = records_2.SectionDocumentId,
                        SectionCloudDocumentStatus = records_2.SectionCloudDocumentStatus,
                    });
                }
            }

            return sectionsDetails;
        }

        private void OnSelectionSectionGroupChanged()
        {
            _ = OnSelectionSectionGroupChangedAsync();
        }

        /// <summary>
        /// Rebuilds the part list for the new section and awaits the item load. It then refreshes
        /// the section's attachments and shows the image preview only for a real section, meaning a
        /// non-blank id other than "Unassigned".
        /// </summary>
        private async Task OnSelectionSectionGroupChangedAsync()
        {
            if (SelectedSectionGroup != null)
            {
                InitialiseCataloguePartList();
                await GetCatalogItems();
                if (!string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId))
                {
                    SelectedSectionGroup.Attachments.Refresh();
                }

                IsImagePreviewVisible = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned";
                IsSectionImageOpen = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned"; 
            }
        }

        /// <summary>
        /// The commands are refreshed after the load, because the preview commands depend on the
        /// parts and the selection.
        /// </summary>
        private async Task GetCatalogItems()
        {
            AddIsBusy();
            try
            {
                if (CataloguePartList != null)
                {
                    await CataloguePartList.GetCatalogItems();
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches a marketplace token for the vessel in SharedData. The result is written to both
        /// the parameters and the shared data even when it is null after a skip or a cancellation,
        /// which replaces any earlier token.
        /// </summary>
        public async Task GetBelvitoToken()
        {
            BelvitoTokenResponse belvitoToken = null;
            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
                    {
                        belvitoToken = await apiHelper.GetMarketPlaceToken(SharedData.VesselId);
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

            if (_orderLineParameters != null)
            {
                _orderLineParameters.BelvitoToken = belvitoToken;
            }

            if (SharedData != null)
            {
                SharedData.BelvitoToken = belvitoToken;
            }

        }

        /// <summary>
        /// Returns whether the marketplace has offers for the selected port, and returns false when
        /// the call is cancelled. The company id comes from AccountingCompanyId and falls back to
        /// the vessel header's CoyId.
        /// </summary>
        private async Task<bool> CheckAnyMarketPlaceOfferAvailableForSelectedPort()
        {
            bool hasAnyMarketPlaceOffersAvailableOnSelectedPort = false;

            BelvitoApiRequest request = new BelvitoApiRequest
            {
                CoyId = SharedData.AccountingCompanyId ?? SharedData.VesselHeaderDetail.VesselDetail.CoyId,
                VesselId = SharedData.VesselId,
                PortCode = SharedData.SelectedPortUnCode,
                OrderId = SharedData.OrderId,
            };

            if (_orderLineParameters != null)
            {
                // A token is fetched only when the parameters do not already hold one; the request
                // goes out without one if fetching fails.
                if (_orderLineParameters.BelvitoToken == null)
                {
                    await GetBelvitoToken();
                }

                if (_orderLineParameters.BelvitoToken != null)
                {
                    request.AccessToken = _orderLineParameters.BelvitoToken.AccessToken;
                    request.BaseUrl = _orderLineParameters.BelvitoToken.BaseUrl;
                }
            }

            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    hasAnyMarketPlaceOffersAvailableOnSelectedPort = await apiHelper.CheckAvailableMarketPlaceOffersForPort(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return hasAnyMarketPlaceOffersAvailableOnSelectedPort;

        }

        /// <summary>
        /// Chooses the note shown above the parts from three marketplace texts matched by their
        /// VlkId key. With no expected port the all-ports note is used. With a port, the activated
        /// text is used when offers exist and the not-available text when they do not. A text that
        /// is missing leaves the previous note in place.
        /// </summary>
        private void SetMarketPlaceTexts()
        {

            if (_orderLineParameters != null && _orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
            {
                MarketPlaceTextResponse marketPlaceActivatedText = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MarketPlaceTextEnum.ActivateMarketPlace));
                MarketPlaceTextResponse marketPlaceOffersNotAvailableText = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MarketPlaceTextEnum.MarketPlaceOffersNotAvailable));
                MarketPlaceTextResponse marketPlaceAvailableForAllPortsNoteText = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MarketPlaceTextEnum.MarketPlaceAvailableForAllPortsNote));

                if (SharedData != null)
                {
                    if (string.IsNullOrWhiteSpace(SharedData.ExpectedPortId))
                    {
                        if (marketPlaceAvailableForAllPortsNoteText != null)
                        {
                            _browseInventoryImportantNote = marketPlaceAvailableForAllPortsNoteText.VlkDescription;
                        }
                    }
                    else
                    {
                        if (SharedData.HasAnyMarketPlaceOffersAvailableOnSelectedPort)
                        {
                            if (marketPlaceActivatedText != null)
                            {
                                _browseInventoryImportantNote = marketPlaceActivatedText.VlkDescription;
                            }
                        }
                        else
                        {
                            if (marketPlaceOffersNotAvailableText != null)
                            {
                                // The port name is passed as format argument 0 into the configured
                                // text.
                                _browseInventoryImportantNote = string.Format(marketPlaceOffersNotAvailableText.VlkDescription, SharedData.PortName);
                            }
                        }
                    }
                }

                // Raised only when texts were supplied, since otherwise the note cannot have
                // changed.
                RaisePropertyChanged(() => BrowseInventoryImportantNote);
            }
        }


        /// <summary>
        /// Handles selection in the part list. Attachments of a part with a non-blank EttId are
        /// created and loaded once per part, and the catalogue image preview is shown only while
        /// such a part is selected.
        /// </summary>
        private void OnSelectedCatalogueItemChanged()
        {
            if (CataloguePartList != null && CataloguePartList.SelectedItem != null && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId))
            {
                if (CataloguePartList.SelectedItem.Attachments == null)
                {
                    // Attachments are built as the catalogue image gallery of the part, keyed by
                    // the part's CidId, and are not saved inline.
                    CataloguePartList.SelectedItem.Attachments = new DocumentDetailCollectionViewModel(
                    NavigationContext, new AttachmentParameters
                    {
                        SourceId = CataloguePartList.SelectedItem.CidId,
                        IsFinalSave = true,
                        IsInlineEditing = false,
                        DocumentSubModule = SubModule.ImageGallery,
                        Category = DocumentCategory.Catalogue,
                        EtxId = "GLAS00000106"
                    }
                    );
                    CataloguePartList.SelectedItem.Attachments.OnRefreshComplete = OnCatalogueDocumentLoaded;
                    CataloguePartList.SelectedItem.Attachments.Refresh();
                }
                IsCatalogueImagePreviewVisible = true;
            }
            else
            {
                IsCatalogueImagePreviewVisible = false;
            }

            RaiseCommandChanges();
        }


        private void OnCatalogueDocumentLoaded()
        {
            // This runs when the load completes. The selection may have moved since then, so the
            // image is set on every part whose attachments are loaded and that has none yet.
            if (CataloguePartList != null)
            {
                foreach (var item in CataloguePartList.Where(x => x != null && x.Attachments != null && x.ImageAttachment == null))
                {
                    item.ImageAttachment = item.Attachments.FirstOrDefault();
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Runs after each part list refresh. Parts already in the basket, matched by
        /// CatalogueItemId against CidId, take back their quantity, order line id and number, and
        /// the basket line takes the part's InternalReferenceNumber as its source id. Every part
        /// gets the quantity handler, and the list is then sorted.
        /// </summary>
        private void OnCataloguePartListLoaded()
        {

            if (CataloguePartList != null && CataloguePartList.Any())
            {
                _orderSequenceCount = CataloguePartList.Max(x => x.OrderLineNumber);

                CataloguePartList.ToList().ForEach(x =>
                {
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.CatalogueItemId == x.CidId))
                    {
                        VesselInventoryResponseWrapper selectedinventory = SharedData.SelectedItemBasket.FirstOrDefault(y => y.CatalogueItemId == x.CidId);
                        x.RequiredQuantity = selectedinventory.QuantityRequired;
                        x.OrderLineId = selectedinventory.OrderLineId;
                        x.OrderLineNumber = selectedinventory.OrderLineNumber;
                        selectedinventory.CatalogItemSourceId = x.InternalReferenceNumber;
                        // Only parts with a non-zero quantity count as sorted, which puts them in
                        // the top group of GetSortedCataloguePartList.
                        x.IsSorted = x.RequiredQuantity != 0 && x.RequiredQuantity != null;
                        x.SetPrivateIsSelected(false);
                        x.SetStartMarkDirty();
                    }

                    x.RaiseQuantityRequiredChanged += CatalogueQuantityRequiredChanged;
                });

            }
            // Recomputed after basket numbers were copied onto the parts, so new lines follow the
            // highest existing line. If the loaded parts top out at 2 and a basket line brings 5,
            // the counter is 5 and the next new line gets 6.
            _orderSequenceCount = CataloguePartList == null || !CataloguePartList.Any() ? 0 : CataloguePartList.Max(x => x.OrderLineNumber);
            CataloguePartList.ToList().ForEach(x => x.SetStartMarkDirty());
            GetSortedCataloguePartList();
        }

        /// <summary>
        /// Handles a quantity change on a part. A part that gets a positive quantity for the first
        /// time is numbered with the next counter value; for example, with the counter at 4 it gets
        /// 5. The host is then told, the list is re-sorted and the part is selected again.
        /// </summary>
        private void CatalogueQuantityRequiredChanged(CatalogueItemDetailsResponseViewModel selectedCatalogItem)
        {

            // The selection is cleared before sorting and restored by CidId afterwards, because
            // sorting removes and re-adds every part.
            CataloguePartList.SelectedItem = null;

            if(selectedCatalogItem != null && selectedCatalogItem.RequiredQuantity != null && selectedCatalogItem.RequiredQuantity > 0)
            {

                if (selectedCatalogItem != null && selectedCatalogItem.OrderLineNumber == 0)
                {
                    selectedCatalogItem.OrderLineNumber = ++_orderSequenceCount;
                    selectedCatalogItem.IsSorted = true;
                }
            }

            if (OnCatalagItemRequiredQuantityChanged != null)
            {
                OnCatalagItemRequiredQuantityChanged(selectedCatalogItem);
            }

            selectedCatalogItem.IsSelected = false;
            GetSortedCataloguePartList();
            // The part must be selected again before the check below, because
            // CanValidateCatalogItemInMarketPlace reads the selected part's reference number.
            CataloguePartList.SelectedItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedCatalogItem.CidId);

            if (CanValidateCatalogItemInMarketPlace() && selectedCatalogItem.RequiredQuantity != null && selectedCatalogItem.RequiredQuantity > 0)
            {
                // Runs without being awaited, so the marketplace lookup and any navigation happen
                // after this handler returns.
                _ = ValidateCatalogItemInMarketPlaceAsync(selectedCatalogItem);
            }

        }

        /// <summary>
        /// Orders the parts with sorted ones first, then by order line number, then by component
        /// name. For A (sorted, 2), B (unsorted, "X") and C (sorted, 1) the order is C, A, B.
        /// Contents are swapped in place so the bound collection instance stays the same.
        /// </summary>
        private void GetSortedCataloguePartList()
        {
            var catalogParts = CataloguePartList.OrderByDescending(part => part.IsSorted).ThenBy(part => part.OrderLineNumber).ThenBy(part => part.ComponentName).ToList();
            CataloguePartList.RemoveRange(CataloguePartList.ToList());
            CataloguePartList.AddRange(catalogParts);

            CataloguePartList.ToList().ForEach(x =>
            {
                x.ClearIsDirty();
                x.IsSelected = false;
            });

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only when the selected section has at least one attachment, whose first entry is
        /// the image ShowImagePreview opens.
        /// </summary>
        private bool CanShowImagePreview()
        {
            return SelectedSectionGroup != null && SelectedSectionGroup.Attachments != null && SelectedSectionGroup.Attachments.Any();
        }

        private void ShowImagePreview()
        {
            _ = ShowImagePreviewAsync(SelectedSectionGroup.Attachments.FirstOrDefault().EttId, DocumentCategory.ComponentImage, SelectedSectionGroup.Attachments.FirstOrDefault().CloudFileName, SelectedSectionGroup.SectionsName);
        }


        /// <summary>
        /// Downloads an image and opens it in the image editor. The file type is the enum value
        /// whose key equals the extension returned by Path.GetExtension, which includes the leading
        /// dot. If none matches, FirstOrDefault gives the enum's default value.
        /// </summary>
        private async Task ShowImagePreviewAsync(string ettId, DocumentCategory docCategory, string cloudFileName, string title)
        {
            if (!string.IsNullOrWhiteSpace(ettId))
            {

                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest()
                {
                    Identifier = ettId,
                    DocumentCategory = docCategory,
                    DocumentFileType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<DocumentFileType>().Where(x => EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(x) == Path.GetExtension(cloudFileName)).FirstOrDefault()
                };
                AddIsBusy();
                try
                {
                    // The backing field is written directly and a single change is raised after
                    // the busy marker is removed.
                    _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                RaisePropertyChanged(() => ComponentImageSource);
                // The editor opens even after a cancelled download, showing whatever
                // ComponentImageSource holds at that point.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", title, true);
            }
        }

        /// <summary>
        /// Requires a selected part with a loaded image attachment and a non-blank EttId, which are
        /// the same values ShowCatalogueImagePreview dereferences.
        /// </summary>
        private bool CanShowCatalogueImagePreview()
        {
            return CataloguePartList != null && CataloguePartList.SelectedItem != null && CataloguePartList.SelectedItem.ImageAttachment != null && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId);
        }

        private void ShowCatalogueImagePreview()
        {
            _ = ShowImagePreviewAsync(CataloguePartList.SelectedItem.EttId, DocumentCategory.ComponentImage, CataloguePartList.SelectedItem.ImageAttachment.CloudFileName, CataloguePartList.SelectedItem.PartName);
        }

        private void NavigateURL()
        {
            if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatalogURL))
            {
                string webLink = SelectedCatalogue.CatalogURL;
                if (!webLink.StartsWith("http") && !webLink.StartsWith("\\"))
                {
                    webLink = "http://" + webLink;
                }

                _ = StartProcessInBackground(webLink);

            }
        }

        /// <summary>
        /// Starts the process on a worker task so the UI thread does not wait on it. A
        /// Win32Exception is swallowed and gives a null process.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task<Process>.Factory.StartNew(() =>
            {
                Process webPage = null;
                try
                {
                    webPage = Process.Start(weblink);
                }
                catch (Win32Exception)
                {
                }
                return webPage;
            });
        }

        /// <summary>
        /// Validation is allowed only for a selected part with no InternalReferenceNumber, meaning
        /// it is not yet linked to a marketplace product. The catalogue must also count as a
        /// marketplace catalogue and the selected port must have offers.
        /// </summary>
        private bool CanValidateCatalogItemInMarketPlace()
        {
            bool canValidate = CataloguePartList != null && CataloguePartList.SelectedItem != null && string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.InternalReferenceNumber);

            if (IsBelvitoCatalogueAvailable || (SelectedCatalogue != null && SelectedCatalogue.GoToMarketPlace == true))
            {
                canValidate = canValidate && SharedData != null && SharedData.HasAnyMarketPlaceOffersAvailableOnSelectedPort;
            }
            else
            {
                canValidate = false;
            }

            return canValidate;
        }


        /// <summary>
        /// Searches the marketplace for the part by name and maker reference, taking one page of up
        /// to 500 results. Exactly one result is mapped straight to inventory. No result, several
        /// results, or a failed call lead to the validation view, where the user chooses.
        /// </summary>
        public async Task ValidateCatalogItemInMarketPlaceAsync(CatalogueItemDetailsResponseViewModel selectedCatalogItem)
        {
            BelvitoProductRequest request = new BelvitoProductRequest
            {
                PageNumber = 1,
                PartName = selectedCatalogItem.PartName,
                MakerReferenceNumber = selectedCatalogItem.MakerReferenceNumber,
                PageSize = 500,
                VesselId = _vesselId,
                OrderId = SharedData.OrderId,

            };

            if (_orderLineParameters != null)
            {
                if (_orderLineParameters.BelvitoToken == null)
                {
                    await GetBelvitoToken();
                }

                if (_orderLineParameters.BelvitoToken != null)
                {
                    request.AccessToken = _orderLineParameters.BelvitoToken.AccessToken;
                    request.BaseUrl = _orderLineParameters.BelvitoToken.BaseUrl;
                }
            }


            List<CatalogueDetailsResponse> marketPlaceProducts = null;
            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    marketPlaceProducts = await apiHelper.GetMarketPlaceProducts(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (marketPlaceProducts != null && marketPlaceProducts.Count == 1)
            {
                CreateCatalogItemInventoryRequest createCatalogItemInventoryRequest = new CreateCatalogItemInventoryRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    CatalogItemId = selectedCatalogItem.CidId,
                    MarketPlaceProductId = marketPlaceProducts.FirstOrDefault().BelvitoProductId,
                    VlkIdCatalogItemSource = EnumsHelper.GetKeyValue(CatalogSource.Marketplace),
                    PartTypeId = EnumsHelper.GetKeyValue(PartType.Spare)
                };
                await MapMarketPlaceCatalogItemToInventory(createCatalogItemInventoryRequest);
            }
            else // no match or multiple match
            {
                // The catalogue part is copied into an inventory line so the validation view can
                // show it next to the candidate products.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse
                {
                    PartName = selectedCatalogItem.PartName,
                    MakerReferenceNumber = selectedCatalogItem.MakerReferenceNumber,
                    DrawingPosition = selectedCatalogItem.DrawingPosition,
                    MeasurUnit = selectedCatalogItem.UnitOfMeasurement,
                    QuantityROB = selectedCatalogItem.VivRob,
                    QuantityRequired = selectedCatalogItem.RequiredQuantity,
                    VesselInventoryId = selectedCatalogItem.VivId,
                    CatalogueItemId = selectedCatalogItem.CidId,
                    CatalogueId = selectedCatalogItem.CatId
                }, NavigationContext, false);

                _orderLineParameters.ValidateShipsureCatalogItemInMarketPlace = true;
                _orderLineParameters.MarketplaceMatchedProducts = marketPlaceProducts;
                // The validation view calls this back with its mapping, which updates the part and
                // the basket the same way an automatic match does.
                _orderLineParameters.OnMappedMarketPlaceItem = UpdateCatalogItem;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);
            }
        }

        /// <summary>
        /// Creates a vessel inventory entry linked to the marketplace product, but only when the
        /// request carries no VivId yet. Any exception is swallowed and reported as the error
        /// alert.
        /// </summary>
        private async Task MapMarketPlaceCatalogItemToInventory(CreateCatalogItemInventoryRequest request)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<CreateCatalogItemInventoryRequest> response = null;
            try
            {
                if (string.IsNullOrWhiteSpace(request.VivId))
                {
                    response = await VMService.DataService.SSMarinePMSOrdersAPI.CreateCatalogItemInventory(request, token);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                UpdateCatalogItem(response.Result);
                VMService.DialogService.AlertOnUI(MessageType.Information, "Inventory Mapped Successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while mapping inventory.");
            }
        }

        /// <summary>
        /// Applies a mapping result to the part with the matching CidId and to its basket line.
        /// Once InternalReferenceNumber is set, CanValidateCatalogItemInMarketPlace no longer
        /// offers validation for that part.
        /// </summary>
        private void UpdateCatalogItem(CreateCatalogItemInventoryRequest request)
        {

            CatalogueItemDetailsResponseViewModel selectedCatalogItem = CataloguePartList.FirstOrDefault(x => x.CidId == request.CatalogItemId);
            if (selectedCatalogItem != null && request != null)
            {
                selectedCatalogItem.VivId = request.VivId;
                selectedCatalogItem.InternalReferenceNumber = request.MarketPlaceProductId;
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedCatalogItem.CidId))
                {
                    var basketInventoryItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedCatalogItem.CidId);
                    if (basketInventoryItem != null)
                    {
                        basketInventoryItem.VesselInventoryId = selectedCatalogItem.VivId;
                        basketInventoryItem.CatalogItemSourceId = selectedCatalogItem.InternalReferenceNumber;
                        basketInventoryItem.VlkIdCatalogSource = EnumsHelper.GetKeyValue(CatalogSource.Marketplace);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a basket quantity back onto its part. A null or zero quantity clears IsSorted, so
        /// the part drops out of the top group at the next sort, but the list is not re-sorted
        /// here.
        /// </summary>
        public void OnSelectedBasketItemQuantityChanged(VesselInventoryResponseViewModel selectedBasketItem)
        {
            if (CataloguePartList != null)
            {
                CatalogueItemDetailsResponseViewModel selectedCatalogItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedBasketItem.CatalogueItemId);
                if (selectedCatalogItem != null)
                {
                    selectedCatalogItem.RequiredQuantity = selectedBasketItem.QuantityRequired;
                    if (selectedCatalogItem.RequiredQuantity == null || selectedCatalogItem.RequiredQuantity == 0)
                    {
                        selectedCatalogItem.IsSorted = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the matching part's quantity to zero when its basket line is deleted; parts not in
        /// the current list are ignored.
        /// </summary>
        public void OnSelectedBasketItemDeleted(VesselInventoryResponseWrapper selectedBasketItem)
        {
            if (CataloguePartList != null)
            {
                CatalogueItemDetailsResponseViewModel selectedCatalogItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedBasketItem.CatalogueItemId);
                if (selectedCatalogItem != null)
                {
                    selectedCatalogItem.RequiredQuantity = 0;
                }
            }
        }

        /// <summary>
        /// Writes the chosen component and catalogue into SharedData, then links the chosen
        /// component to basket lines already tied to a vessel inventory entry. Only lines that have
        /// no order line id, have a positive quantity, are not sorted and are dirty are linked.
        /// With no component selected, a null component id is sent.
        /// </summary>
        public async Task SetCatalogueGoNext()
        {
            string componentId = SelectedCatalogueComponent != null ? SelectedCatalogueComponent.ComponentId : null;
            SharedData.EquipmentId = componentId;

            if (SelectedCatalogue != null)
            {
                SharedData.CatalogId = SelectedCatalogue.CatId;
            }

            List<VesselInventoryRequest> mappedCatalogues = new List<VesselInventoryRequest>();

            mappedCatalogues.AddRange(SharedData.SelectedItemBasket.Where(x => string.IsNullOrWhiteSpace(x.OrderLineId) && !string.IsNullOrWhiteSpace(x.VesselInventoryId) && x.QuantityRequired > 0 && !x.IsSorted && x.IsDirty)
                .Select(y => new VesselInventoryRequest
                {
                    VesselId = _vesselId,
                    ComponentId = componentId,
                    VesselInventoryId = y.VesselInventoryId
                }));

            await MapComponentToExistingInventory(mappedCatalogues);
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise it sends one vessel inventory and component
        /// pair per line under a fresh cancellation token.
        /// </summary>
        private async Task MapComponentToExistingInventory(List<VesselInventoryRequest> mappedCatalogues)
        {
            if (mappedCatalogues != null && mappedCatalogues.Any())
            {
                UpdateResponse<List<MapSpareComponent>> response = null;

                List<MapSpareComponent> request = new List<MapSpareComponent>();
                request.AddRange(mappedCatalogues.Select(x => new MapSpareComponent
                {
                    VesselInventoryId = x.VesselInventoryId,
                    ComponentId = x.ComponentId
                }));
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                if (request != null && request.Any())
                {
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
        /// An empty string means the property is valid.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => SelectedCatalogueComponent, () =>
            {
                if (SelectedCatalogueComponent == null)
                {
                    return "Please select Component.";
                }
                return string.Empty;
            });
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Cleans up the catalogue entries and the selected catalogue and section. It detaches the
        /// handlers on the part list so the parts stop calling back into this view model, then
        /// drops the commands. Fields are cleared directly so no change notifications are raised,
        /// and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }

            if (_availableCatalogueList != null)
            {
                _availableCatalogueList.ForEach(x => x.Cleanup());
                _availableCatalogueList.Clear();
                _availableCatalogueList = null;
            }

            if (_selectedCatalogue != null)
            {
                _selectedCatalogue.Cleanup();
                _selectedCatalogue = null;
            }


            if (_selectedSectionGroup != null)
            {
                _selectedSectionGroup.Cleanup();
                _selectedSectionGroup = null;
            }

            if (_sectionsGroupTree != null)
            {
                _sectionsGroupTree = null;
            }


            if (_cataloguePartList != null)
            {
                _cataloguePartList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= CatalogueQuantityRequiredChanged);
                _cataloguePartList.OnRefreshComplete -= OnCataloguePartListLoaded;
                _cataloguePartList = null;
            }

            _showImagePreviewCommand = null;
            _showCatalogueImagePreviewCommand = null;
            _navigateURLCommand = null;

            base.Cleanup();
        }



        #endregion Cleanup
    }
}
