/*
 * Lets the user choose a marketplace catalogue product to validate a vessel spare part against,
 * then maps it. RefreshAsync unpacks an OrderLineParameters into fields and builds a scrolling
 * product list seeded with the part's name, maker reference and drawing position. That list is
 * filled with products the caller already matched, or it fetches them itself when there are none.
 * The map command is enabled only for a selected product without a VivId. Depending on a flag from
 * the parameters, the command either calls CreateCatalogItemInventory directly or opens a
 * confirmation view with two callbacks that broadcast the outcome over the messenger and close.
 * Closing without mapping first tries to log that the spare was not validated, and only then runs
 * the base close.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Linq;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class ValidateMarketPlaceCatalogViewModel : BaseNavigationViewModel
    {
        #region Variables      
        /// <summary>
        /// Kept for the whole session. MapCatalogueItemToInventory reads ComponentId,
        /// VesselInventoryId, SelectedPart and the mapping callback from it, so RefreshAsync must
        /// have received an OrderLineParameters first.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        /// <summary>
        /// Chooses the mapping path: true maps directly through the API, false routes through the
        /// confirmation view.
        /// </summary>
        private bool _validateShipsureCatalogItemInMarketPlace;
        /// <summary>
        /// Products already matched by the caller; when this is non-empty they are shown and no
        /// fetch is made.
        /// </summary>
        private List<CatalogueDetailsResponse> _marketplaceProducts;
        private string _vesselId;
        private string _orderId;
        private MarketPlaceProductScrollCollectionViewModel _partList;
        private CatalogueDetailsResponseViewModel _selectedPart;
        private string _currencyName;
        private VesselInventoryResponseWrapper _selectedPartToValidate;
        private MarketplaceCategoryDetail _marketPlaceCategoryDetail;
        private bool _isBelvitoCatalogueAvailable;
        private string _belvitoCatalogTagText;
        private string _marketPlaceCatalogNote;
        private RelayCommand _mapCatalogueItemToInventoryCommand;
        #endregion

        #region properties
        public MarketPlaceProductScrollCollectionViewModel PartList
        {
            get => _partList;
            set =>  Set(() => PartList, ref _partList, value);  
        }
        public CatalogueDetailsResponseViewModel SelectedPart
        {
            get => _selectedPart;
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // product again does not re-raise command changes.
                if(Set(() => SelectedPart, ref _selectedPart, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        public string CurrencyName
        {
            get => _currencyName;
            set => Set(() => CurrencyName, ref _currencyName, value);
        }

        public VesselInventoryResponseWrapper SelectedPartToValidate
        {
            get => _selectedPartToValidate;
            set => Set(() => SelectedPartToValidate, ref _selectedPartToValidate, value);
        }

        public MarketplaceCategoryDetail MarketPlaceCategoryDetail
        {
            get => _marketPlaceCategoryDetail;
            set => Set(() => MarketPlaceCategoryDetail, ref _marketPlaceCategoryDetail, value);
        }

        /// <summary>
        /// Read-only for the view; the backing field is set from the parameters and change
        /// notification is raised by hand.
        /// </summary>
        public bool IsBelvitoCatalogueAvailable => _isBelvitoCatalogueAvailable;

        public string BelvitoCatalogTagText => _belvitoCatalogTagText;

        public string MarketPlaceCatalogNote => _marketPlaceCatalogNote;

        /// <summary>
        /// Lazily created on first read, so any code that reads this property, including
        /// RaiseCommandChanges, creates it.
        /// </summary>
        public RelayCommand MapCatalogueItemToInventoryCommand => _mapCatalogueItemToInventoryCommand
           ?? (_mapCatalogueItemToInventoryCommand = new RelayCommand(MapCatalogueItemToInventory, CanMapCatalogueItemToInventory));


        #endregion

        #region constructor

        public ValidateMarketPlaceCatalogViewModel() : base("Validate from Catalogue", "Validate from Catalogue", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                PartList = new MarketPlaceProductScrollCollectionViewModel();
            }
        }
        #endregion

        #region methods

        public override async Task RefreshAsync(object parameter)
        {

            // Parameters must be unpacked first, because InitialisePartList reads _vesselId,
            // _orderId and SelectedPartToValidate.
            ExtractNavigationParameters(parameter);

            InitialisePartList();

            if(PartList != null && MarketPlaceCategoryDetail != null)
            {
                // The category is applied before products are added or fetched, so both paths use
                // it.
                PartList.SetSelectedBelvitoCategoryId(MarketPlaceCategoryDetail.CategoryId);
            }

            if(_marketplaceProducts != null && _marketplaceProducts.Any())
            {
                // Each matched product is wrapped and stamped with the current vessel id. PartList
                // is never null here because InitialisePartList always assigns it.
                PartList.AddRange(_marketplaceProducts.Select(x => new CatalogueDetailsResponseViewModel(x, NavigationContext) { VesselId = _vesselId }));
            }
            else
            {
                await GetMarketPlaceProducts();
            }
           
        }
        
        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed, so this check always passes.
            if (MapCatalogueItemToInventoryCommand != null)
            {
                MapCatalogueItemToInventoryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        //Save Call to loq that user didn't validated from marketplace.
        public override void Close()
        {
            // The task is not awaited. The view closes only when SaveNotValidateLogAsync reaches
            // base.Close at its end.
            var task = SaveNotValidateLogAsync();
        }


        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of any other type leaves _orderLineParameters null, and the other fields
            // keep their earlier values.
            _orderLineParameters = parameter as OrderLineParameters;
            if(_orderLineParameters != null)
            {
                _vesselId = _orderLineParameters.VesselId;
                _orderId = _orderLineParameters.OrderId;
                _isBelvitoCatalogueAvailable = _orderLineParameters.IsBelvitoCatalogAvailable;
                RaisePropertyChanged(() => IsBelvitoCatalogueAvailable);
                MarketPlaceCategoryDetail = _orderLineParameters.MarketPlaceCategoryDetail;
                if(_orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
                {
                    // Tag and note are matched by VlkId against the enum key values, and the first
                    // match wins. A missing entry leaves the previous text in place.
                    var tagText = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.Tag.GetKeyValue());
                    if(tagText != null)
                    {
                        _belvitoCatalogTagText = tagText.VlkDescription;
                        RaisePropertyChanged(() => BelvitoCatalogTagText);
                    }

                    var note = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.Note.GetKeyValue());
                    if(note != null)
                    {
                        _marketPlaceCatalogNote = note.VlkDescription;
                        RaisePropertyChanged(() => MarketPlaceCatalogNote);
                    }
                }
                
                SelectedPartToValidate = _orderLineParameters.SelectedPart;
                CurrencyName = _orderLineParameters.CurrencyName;
                _validateShipsureCatalogItemInMarketPlace = _orderLineParameters.ValidateShipsureCatalogItemInMarketPlace;
                _marketplaceProducts = _orderLineParameters.MarketplaceMatchedProducts;
            }
        }

        private void InitialisePartList()
        {
            // A new list is built on every refresh, scoped to the current vessel and order.
            PartList = new MarketPlaceProductScrollCollectionViewModel(NavigationContext, _vesselId, _orderId);
            if(SelectedPartToValidate != null)
            {
                PartList.PartName = SelectedPartToValidate.PartName;
                PartList.MakerRefNo = SelectedPartToValidate.MakerReferenceNumber;
                PartList.DrawingPosition = SelectedPartToValidate.DrawingPosition;
            }
        }

        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanMapCatalogueItemToInventory()
        {
            // Only a product whose VivId is null, empty or whitespace can be mapped; one already
            // tied to inventory keeps the command disabled.
            return PartList != null && SelectedPart != null && string.IsNullOrWhiteSpace(SelectedPart.VivId);
        }

        private async void MapCatalogueItemToInventory()
        {
            if (_validateShipsureCatalogItemInMarketPlace)
            {
                // Direct path: links the catalogue item of the part being validated to the
                // selected product's marketplace id, with MarketPlace as the item source.
                CreateCatalogItemInventoryRequest request = new CreateCatalogItemInventoryRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _orderLineParameters.ComponentId,
                    CatalogItemId = SelectedPartToValidate.CatalogueItemId,
                    MarketPlaceProductId = SelectedPart.BelvitoProductId,
                    VlkIdCatalogItemSource = CatalogSource.MarketPlace.GetKeyValue(),
                    PartTypeId = SelectedPartToValidate.PartTypeId,
                    VivId = SelectedPartToValidate.VesselInventoryId
                };
                await MapMarketPlaceCatalogItemToInventory(request);
            }
            else
            {
                // Confirmation path: the confirm view gets both the inventory entity and the
                // catalogue entity, plus two callbacks it can use to report back here.
                PMSNavigationParameter navigationParameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    VivId = _orderLineParameters.VesselInventoryId,
                    SelectedInventory = _orderLineParameters.SelectedPart.Entity,
                    SelectedCatalogue = SelectedPart.Entity,
                    MarketPlaceTexts = _orderLineParameters != null ? _orderLineParameters.MarketPlaceTexts : null,
                    CatalogueId = MarketPlaceCategoryDetail != null ? MarketPlaceCategoryDetail.CategoryId : null,
                    CatalogItemMappedToInventory = BelvitoCatalogItemMappedToInventory,
                    NewInventoryAddedOrUpdated = NewInventoryAddedOrUpdated
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToConfirmMapCatalogueItemToInventoryView(NavigationContext, navigationParameter);

            }
        }

        private async Task GetMarketPlaceProducts()
        {
            if(PartList != null)
            {
                // Fetching is left to the list itself, which already knows the vessel, order and
                // category.
                await PartList.GetMarketPlaceProducts();
            }
        }

        //Response return to Marketplace Tab to validate spares in marketplace.
        private void BelvitoCatalogItemMappedToInventory(ValidateCatalogueResponse response)
        {
            // The result goes out under the "SparePartEditedToken" token, and then this view
            // closes.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(response, "SparePartEditedToken");
            CloseAfterSave();
        }

        //Send response to Marketplace.cs for Adding new Vinventory in Marketplace.
        private void NewInventoryAddedOrUpdated(VesselInventoryResponse vesselInventory)
        {
            // The added or updated inventory goes out under the "AddEditSpare" token, and then
            // this view closes.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(vesselInventory, "AddEditSpare");
            CloseAfterSave();
        }

        private async Task MapMarketPlaceCatalogItemToInventory(CreateCatalogItemInventoryRequest request)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<CreateCatalogItemInventoryRequest> response = null;

            try
            {
                // Every exception is swallowed and leaves response null, so a failed call always
                // ends in the error alert below.
                response = await VMService.DataService.SSMarinePMSOrdersAPI.CreateCatalogItemInventory(request, cancelToken);
            }
            catch {
                
            }
            finally
            {
                RemoveIsBusy();
            }

            if(response != null && response.OperationSuccess)
            {
                // The optional caller callback receives the created mapping before the success
                // alert and close.
                if (_orderLineParameters != null && _orderLineParameters.OnMappedMarketPlaceItem != null)
                {
                    _orderLineParameters.OnMappedMarketPlaceItem(response.Result);
                }
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory Mapped Successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while mapping inventory.");
            }
        }

        private async Task SaveNotValidateLogAsync()
        {
            AddIsBusy();

            // A default token can never be cancelled, so this call cannot be stopped through it.
            CancellationToken cancelToken = new CancellationToken();
            // When the request below is skipped, this default-constructed response is what the
            // RecordsAffected check sees.
            UpdateResponse<bool> response = new UpdateResponse<bool>();

            SpareValidationFromMarketplaceLogRequest request = new SpareValidationFromMarketplaceLogRequest()
            {
                VesselId = _vesselId,
                VivId = SelectedPartToValidate != null ? SelectedPartToValidate.VesselInventoryId : null,
                IsValidatedFromMarketPlace = false
            };
            try
            {
                // The log is written only when both the vessel id and the inventory id are
                // present; otherwise nothing is sent.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.VivId))
                {
                    response = await VMService.DataService.VesselPMSService.SaveSpareValidationFromMarketplaceLog(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The success alert appears only when at least one record was written; the base close
            // runs either way.
            if (response?.RecordsAffected >= 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spare not validated from Marketplace log added.");
            }
            // The base Close is called here rather than this class's override, so closing does not
            // re-enter this method.
            base.Close();
        }

        #endregion

        #region IDisposable Support
        
        public override void Cleanup()
        {
            if(_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if(_selectedPartToValidate != null)
            {
                _selectedPartToValidate.Cleanup();
                _selectedPartToValidate = null;
            }

            if(_marketPlaceCategoryDetail != null)
            {
                _marketPlaceCategoryDetail = null;
            }

            // Once nulled, the lazy property would create a fresh command if it were read again.
            _mapCatalogueItemToInventoryCommand = null;
            
            base.Cleanup();
        }
        #endregion
    }
}
