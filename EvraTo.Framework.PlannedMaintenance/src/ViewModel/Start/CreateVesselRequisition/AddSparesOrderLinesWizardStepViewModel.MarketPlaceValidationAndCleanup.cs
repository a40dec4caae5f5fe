/*
 * Checks a selected catalogue part against marketplace products and acts on the number of matches:
 * one match is mapped straight to vessel inventory, several send the user to a separate selection
 * view, and none marks the part as not found. The validate command starts
 * ValidateCatalogItemInMarketPlaceAsync without waiting for it. Both the direct mapping and the
 * selection view's callback end in UpdateCatalogItem, which writes the mapped ids onto the
 * CataloguePartList entry. It also copies them to the SharedData.SelectedItemBasket entry with the
 * same catalogue item id. Cleanup removes messenger registrations and event handlers, drops the
 * step's collections and commands, and then calls the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Extension;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Catalogue;
using Telerik.Windows.Controls.GridView;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Cleanup unregisters this handler under this view model's ID token. It finds the part
        /// whose CidId equals the response's CatalogueItemId and copies the inventory and
        /// marketplace identifiers onto it.
        /// </summary>
        private void UpdateCatalogueItem(ValidateCatalogueResponse selectedCatalogue)
        {
            var selectedCatalogItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedCatalogue.CatalogueItemId);
            if (selectedCatalogue != null && selectedCatalogItem != null)
            {
                selectedCatalogItem.VivId = selectedCatalogue.VivId;
                // The catalogue item source id is stored as both the internal reference number and
                // the marketplace product id.
                selectedCatalogItem.InternalReferenceNumber = selectedCatalogue.CatalogItemSourceId;
                selectedCatalogItem.BelvitoProductId = selectedCatalogue.CatalogItemSourceId;
                selectedCatalogItem.VivId = selectedCatalogue.VivId;
                // Command states are re-queried here. A non-empty InternalReferenceNumber now
                // makes CanValidateCatalogItemInMarketPlace return false.
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Validation is offered only for a selected part with no internal reference yet, and only
        /// when the selected catalogue has GoToMarketPlace set to true. A null GoToMarketPlace
        /// counts as false.
        /// </summary>
        private bool CanValidateCatalogItemInMarketPlace()
        {
            var canValidate = CataloguePartList != null && CataloguePartList.SelectedItem != null && string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.InternalReferenceNumber);
            return SelectedCatalogue != null && SelectedCatalogue.GoToMarketPlace == true && canValidate;
        }

        /// <summary>
        /// The returned task is discarded, so the command handler returns at once while the search
        /// and any mapping continue asynchronously.
        /// </summary>
        private void ValidateCatalogItemInMarketPlace()
        {
            Task _ = ValidateCatalogItemInMarketPlaceAsync();
        }
        /// <summary>
        /// Searches the marketplace by the selected part's name and maker reference. The match
        /// count picks the outcome: exactly 1 maps the part directly, 2 or more open the selection
        /// view, and 0 or a null result sets ItemNotFoundInMarketPlace.
        /// </summary>
        public async Task ValidateCatalogItemInMarketPlaceAsync()
        {
            var selectedPart = CataloguePartList.SelectedItem;
            // Only the first page of up to 500 products is requested.
            var request = new BelvitoProductRequest
            {
                PageNumber = 1,
                PartName = selectedPart.PartName,
                MakerReferenceNumber = selectedPart.MakerReferenceNumber,
                PageSize = 500,
                VesselId = _vesselId,
                OrderId = SharedData.OrderId
            };
            // The access token and base URL are added only when the order line parameters carry a
            // marketplace token. Otherwise the request goes out without them.
            if (_orderLineParameters != null && _orderLineParameters.BelvitoToken != null)
            {
                request.AccessToken = _orderLineParameters.BelvitoToken.AccessToken;
                request.BaseUrl = _orderLineParameters.BelvitoToken.BaseUrl;
            }
            var marketPlaceProducts = await GetMarketPlaceProducts(request);
            if (marketPlaceProducts != null && marketPlaceProducts.Count == 1)
            {
                // A single match is mapped with the CertMate catalogue source and the normal part
                // type, using the part's current VivId.
                var catalogRequest = new CreateCatalogItemInventoryRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    CatalogItemId = selectedPart.CidId,
                    MarketPlaceProductId = marketPlaceProducts.FirstOrDefault().BelvitoProductId,
                    VlkIdCatalogItemSource = CatalogSource.CertMate.GetKeyValue(),
                    PartTypeId = PartType.NormalPart.GetKeyValue(),
                    VivId = selectedPart.VivId
                };
                await MapMarketPlaceCatalogItemToInventory(catalogRequest);
            }
            else if (marketPlaceProducts != null && marketPlaceProducts.Count > 1)
            {
                // With several matches, the part's details are wrapped as the selected part so the
                // selection view can show what is being matched.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse
                {
                    PartName = selectedPart.PartName,
                    MakerReferenceNumber = selectedPart.MakerReferenceNumber,
                    DrawingPosition = selectedPart.DrawingPosition,
                    MeasurUnit = selectedPart.UnitOfMeasurement,
                    QuantityROB = selectedPart.VivRob,
                    QuantityRequired = selectedPart.RequiredQuantity,
                    VesselInventoryId = selectedPart.VivId,
                    CatalogueItemId = selectedPart.CidId,
                    CatalogueId = selectedPart.CatId,
                    PartTypeId = PartType.NormalPart.GetKeyValue()
                }, NavigationContext, false);
                _orderLineParameters.ValidateShipsureCatalogItemInMarketPlace = true;
                _orderLineParameters.MarketplaceMatchedProducts = marketPlaceProducts;
                // When the user picks a product, the selection view is expected to call
                // UpdateCatalogItem through this callback to record the chosen mapping.
                _orderLineParameters.OnMappedMarketPlaceItem = new Action<CreateCatalogItemInventoryRequest>(UpdateCatalogItem);
                // Navigation does not wait for the user's choice. The basket synchronisation below
                // therefore copies the flags as they stand before any product is picked.
                base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);
            }
            else
            {
                selectedPart.ItemNotFoundInMarketPlace = true;
            }
            // Only the first basket entry with the part's catalogue item id receives the not-found
            // and not-validated flags.
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedPart.CidId))
            {
                var selectedBasketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedPart.CidId);
                if (selectedBasketItem != null)
                {
                    selectedBasketItem.ItemNotFoundInMarketPlace = selectedPart.ItemNotFoundInMarketPlace;
                    selectedBasketItem.IsItemNotValidatedWithMarketPlace = selectedPart.IsItemNotValidatedWithMarketPlace;
                }
            }
        }
        /// <summary>
        /// Asks the server to create the catalogue item inventory record and tells the user whether
        /// it worked. Any exception leaves response null, which leads to the error alert.
        /// </summary>
        private async Task MapMarketPlaceCatalogItemToInventory(CreateCatalogItemInventoryRequest request)
        {
            // The busy indicator is raised here and lowered in the finally block, so it is cleared
            // even when the call throws.
            AddIsBusy();
            // The previous cancellation token is released before a new one is created for this
            // call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<CreateCatalogItemInventoryRequest> response = null;
            try
            {
                response = await VMService.DataService.SSMarinePMSOrdersAPI.CreateCatalogItemInventory(request, token);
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
                // On success, the returned result, not the original request, is used to update the
                // part and basket entry.
                UpdateCatalogItem(response.Result);
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Inventory Mapped Successfully.");
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while mapping inventory.");
            }
        }
        /// <summary>
        /// Used both after a direct single-match mapping and as the callback from the selection
        /// view. It looks up the part by CatalogItemId and records the mapping on it.
        /// </summary>
        private void UpdateCatalogItem(CreateCatalogItemInventoryRequest request)
        {
            var selectedCatalogItem = CataloguePartList.FirstOrDefault(x => x.CidId == request.CatalogItemId);
            if (selectedCatalogItem != null)
            {
                if (request != null)
                {
                    selectedCatalogItem.VivId = request.VivId;
                    // The marketplace product id becomes the internal reference number. This
                    // disables the validate command for this part from now on.
                    selectedCatalogItem.InternalReferenceNumber = request.MarketPlaceProductId;
                }
                // The part is marked as found and validated once the matching part is located.
                selectedCatalogItem.ItemNotFoundInMarketPlace = false;
                selectedCatalogItem.IsItemNotValidatedWithMarketPlace = false;
                // The matching basket entry gets the same inventory id and source id, with the
                // source fixed to CertMate.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedCatalogItem.CidId))
                {
                    var basketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedCatalogItem.CidId);
                    if (basketItem != null)
                    {
                        basketItem.VesselInventoryId = selectedCatalogItem.VivId;
                        basketItem.CatalogItemSourceId = selectedCatalogItem.InternalReferenceNumber;
                        basketItem.VlkIdCatalogSource = CatalogSource.CertMate.GetKeyValue();
                    }
                }
            }
        }
        /// <summary>
        /// Tears down the step: unregisters messenger handlers, detaches event handlers and drops
        /// references, then calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            // Each unregister call uses the message type, token and handler expected to match the
            // registration. A different token would leave the handler registered.
            Messenger.Default.Unregister<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Unregister<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Unregister<EvraTo.Contracts.Custom.Catalogue.ValidateCatalogueResponse>(this, "SparePartEditedToken", new Action<EvraTo.Contracts.Custom.Catalogue.ValidateCatalogueResponse>(UpdateEditedSpare));
            Messenger.Default.Unregister<string>(this, "SupplierList", GetSuplierList);
            Messenger.Default.Unregister<string>(this, "RemoveOldSpareQuantiy", RemoveOldSpareQuantiy);
            // This handler is keyed by this view model's ID, so only messages addressed to this
            // instance reach UpdateCatalogueItem.
            Messenger.Default.Unregister<EvraTo.Contracts.Custom.Catalogue.ValidateCatalogueResponse>(this, this.ID, UpdateCatalogueItem);

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_partList != null)
            {
                // The quantity-changed handler is detached from each part in a snapshot list, then
                // the list-level events are detached.
                _partList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);
                _partList.OnRefreshComplete -= PartListLoaded;
                _partList.ParentRaiseNavigationChangedCommand -= RaiseCommandChanged;
                _partList = null;
            }
            if (_request != null)
            {
                _request = null;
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
                _selectedSectionGroup = null;
            }
            if (_sectionsGroupTree != null)
            {
                _sectionsGroupTree = null;
            }
            if (_cataloguePartList != null)
            {
                // The catalogue parts are treated the same way, so neither list keeps calling back
                // into this view model after cleanup.
                _cataloguePartList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= CatalogueQuantityRequiredChanged);
                _cataloguePartList.OnRefreshComplete -= OnCataloguePartListLoaded;
                _cataloguePartList = null;
            }
            // The command fields are nulled, which lets any command properties built from these
            // fields create fresh commands if they are read again.
            _viewHistoryCommand = null;
            _editPartCommand = null;
            _addNewPartCommand = null;
            _validateFromCatalogueCommand = null;
            _showImagePreviewCommand = null;
            _showCatalogueImagePreviewCommand = null;
            _navigateURLCommand = null;
            _navigateComponentDetailCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _viewSpareImageCommand = null;
            _validateCatalogItemWithMarketplaceCommand = null;
            base.Cleanup();
        }
    }
}
