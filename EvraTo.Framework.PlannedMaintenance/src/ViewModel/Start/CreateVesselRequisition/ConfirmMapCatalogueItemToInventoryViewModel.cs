/*
 * Lets the user confirm how a marketplace catalogue product is linked to a vessel inventory spare.
 * It builds a comparison table of name, maker reference, drawing position, unit of measure and
 * image, then maps the product onto the existing spare (with or without overwriting its details)
 * or onto a new spare. RefreshAsync takes the selections, texts and callbacks from a
 * PMSNavigationParameter, so it must run before any command. Results go back through the two
 * callback fields. A successful mapping call and a plain close each write a validation-log entry.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marketplace;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class ConfirmMapCatalogueItemToInventoryViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Called with the mapped catalogue item when the product is linked to the existing spare;
        /// the caller supplies it through the navigation parameter.
        /// </summary>
        public Action<ValidateCatalogueResponse> CatalogItemMappedToInventory;
        /// <summary>
        /// Called with reloaded spare details when a new or already-mapped inventory item is used
        /// instead of the selected one.
        /// </summary>
        public Action<VesselInventoryResponse> NewInventoryAddedOrUpdated;
        private string _vesselId;
        /// <summary>
        /// Inventory item being validated; it is sent as the mapping's VivId unless a new inventory
        /// item is created.
        /// </summary>
        private string _vivId;
        /// <summary>
        /// Passed on as the mapping's CatalogueSourceId and copied onto reloaded spare details.
        /// </summary>
        private string _catalogueId;
        private List<MarketPlaceTextResponse> _marketPlaceTexts;
        /// <summary>
        /// Filled by GetMeasurementUnits. It supplies the equivalent unit ids for the comparison
        /// and resolves the unit id sent when mapping.
        /// </summary>
        private List<MeasurementUnitResponse> _measurementUnits;
        private VesselInventoryResponse _selectedInventoryDetail;
        private CatalogueDetailsResponse _selectedCatalogueItemDetail;
        /// <summary>
        /// These three back read-only properties, so the code that assigns them raises
        /// PropertyChanged by hand.
        /// </summary>
        private string _confirmPartDetailOverwriteNote;
        private string _marketPlaceUOMDifferentMessage;
        private bool _isUnitOfMeasurementDifferent;
        private SpecialisedObservableCollection<CompareMarketPlaceAndInventory> _marketPlaceAndInventoryComparisionDetails;
        public VesselInventoryResponse SelectedInventoryDetail
        {
            get
            {
                return _selectedInventoryDetail;
            }
            set
            {
                Set(() => SelectedInventoryDetail, ref _selectedInventoryDetail, value);
            }
        }
        public CatalogueDetailsResponse SelectedCatalogueItemDetail
        {
            get
            {
                return _selectedCatalogueItemDetail;
            }
            set
            {
                Set(() => SelectedCatalogueItemDetail, ref _selectedCatalogueItemDetail, value);
            }
        }
        public string ConfirmPartDetailOverwriteNote
        {
            get
            {
                return _confirmPartDetailOverwriteNote;
            }
        }
        public string MarketPlaceUOMDifferentMessage
        {
            get
            {
                return _marketPlaceUOMDifferentMessage;
            }
        }
        public bool IsUnitOfMeasurementDifferent
        {
            get
            {
                return _isUnitOfMeasurementDifferent;
            }
        }
        public SpecialisedObservableCollection<CompareMarketPlaceAndInventory> MarketPlaceAndInventoryComparisionDetails
        {
            get
            {
                return _marketPlaceAndInventoryComparisionDetails;
            }
            set
            {
                Set(() => MarketPlaceAndInventoryComparisionDetails, ref _marketPlaceAndInventoryComparisionDetails, value);
            }
        }
        /// <summary>
        /// Built on first read and cached in its field; the commands below follow the same pattern.
        /// </summary>
        private RelayCommand _overwriteSpareDetailCommand;
        public RelayCommand OverwriteSpareDetailCommand
        {
            get
            {
                return _overwriteSpareDetailCommand ?? (_overwriteSpareDetailCommand = new RelayCommand(OverwriteSpareDetail));
            }
        }
        private RelayCommand _keepSameSpareDetailCommand;
        public RelayCommand KeepSameSpareDetailCommand
        {
            get
            {
                return _keepSameSpareDetailCommand ?? (_keepSameSpareDetailCommand = new RelayCommand(KeepSameSpareDetail));
            }
        }
        private RelayCommand _createNewInventoryCommand;
        public RelayCommand CreateNewInventoryCommand
        {
            get
            {
                return _createNewInventoryCommand ?? (_createNewInventoryCommand = new RelayCommand(CreateNewInventory));
            }
        }
        private RelayCommand _viewPartImageCommand;
        public RelayCommand ViewPartImageCommand
        {
            get
            {
                return _viewPartImageCommand ?? (_viewPartImageCommand = new RelayCommand(ViewPartImage));
            }
        }
        private RelayCommand _viewMarketPlaceProductImageCommand;
        public RelayCommand ViewMarketPlaceProductImageCommand
        {
            get
            {
                return _viewMarketPlaceProductImageCommand ?? (_viewMarketPlaceProductImageCommand = new RelayCommand(ViewMarketPlaceProductImage));
            }
        }
        public ConfirmMapCatalogueItemToInventoryViewModel() : base("Confirmation", "Confirmation", null)
        {
        }
        /// <summary>
        /// The order matters. The navigation parameters supply the selections and texts. The
        /// measurement units must be loaded before the comparison, because the UOM row reads their
        /// equivalents.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetMeasurementUnits();
            ComparePartAndCatalogueItemDetails();
            GetMarketPlaceTexts();
        }
        /// <summary>
        /// Closing without choosing an option records the spare as not validated from the
        /// marketplace. The log task is not awaited, so Close returns at once, and
        /// SaveSpareValidationFromMarketplaceLog closes the view through base.Close when the call
        /// ends.
        /// </summary>
        public override void Close()
        {
            SpareValidationFromMarketplaceLogRequest request = new SpareValidationFromMarketplaceLogRequest()
            {
                VesselId = this._vesselId,
                VivId = this._vivId,
                IsValidatedFromMarketPlace = false
            };
            Task logTask = SaveSpareValidationFromMarketplaceLog(request);
        }
        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of another type changes nothing; if no selections were set earlier, the
            // comparison step then does nothing.
            PMSNavigationParameter navParameter = (parameter as PMSNavigationParameter);
            if (navParameter != null)
            {
                this._vesselId = navParameter.VesselId;
                this._vivId = navParameter.VivId;
                this._catalogueId = navParameter.CatalogueId;
                this._marketPlaceTexts = navParameter.MarketPlaceTexts;
                this.CatalogItemMappedToInventory = navParameter.CatalogItemMappedToInventory;
                this.NewInventoryAddedOrUpdated = navParameter.NewInventoryAddedOrUpdated;
                this.SelectedInventoryDetail = navParameter.SelectedInventory;
                this.SelectedCatalogueItemDetail = navParameter.SelectedCatalogue;
            }
        }
        private void GetMarketPlaceTexts()
        {
            // A text key that is not found leaves its message unchanged and raises no change
            // notification.
            if (this._marketPlaceTexts != null && this._marketPlaceTexts.Any() == true)
            {
                MarketPlaceTextResponse overWriteTextResponse = this._marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.ConfirmPartDetailOverwriteNote.GetKeyValue());
                if (overWriteTextResponse != null)
                {
                    this._confirmPartDetailOverwriteNote = overWriteTextResponse.VlkDescription;
                    this.RaisePropertyChanged(() => ConfirmPartDetailOverwriteNote);
                }
                MarketPlaceTextResponse measureMentTextResponse = this._marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceAndShipsureMeasurementUnitDifferent.GetKeyValue());
                if (measureMentTextResponse != null)
                {
                    this._marketPlaceUOMDifferentMessage = measureMentTextResponse.VlkDescription;
                    this.RaisePropertyChanged(() => MarketPlaceUOMDifferentMessage);
                }
            }
        }
        private void ComparePartAndCatalogueItemDetails()
        {
            // Rows are added in a fixed order: part name, maker reference, optional drawing
            // position, UOM, then image. Nothing is built unless both selections are set.
            if (this.SelectedInventoryDetail != null && this.SelectedCatalogueItemDetail != null)
            {
                MarketPlaceAndInventoryComparisionDetails = new SpecialisedObservableCollection<CompareMarketPlaceAndInventory>(NavigationContext);
                CompareMarketPlaceAndInventory partName = new CompareMarketPlaceAndInventory();
                partName.Attribute = "Part Name";
                partName.CurrentInventoryDetail = this.SelectedInventoryDetail.PartName;
                partName.MarketPlaceDetail = this.SelectedCatalogueItemDetail.PartName;
                // When either side is blank, IsAttributeValueDifferent stays null, so the row has
                // no same-or-different verdict. Otherwise case is ignored; for example, "Valve"
                // against "VALVE" is not different.
                if (string.IsNullOrWhiteSpace(this.SelectedInventoryDetail.PartName) == false && string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.PartName) == false)
                {
                    partName.IsAttributeValueDifferent = (string.Equals(this.SelectedInventoryDetail.PartName, this.SelectedCatalogueItemDetail.PartName, StringComparison.OrdinalIgnoreCase) == false);
                }
                MarketPlaceAndInventoryComparisionDetails.Add(partName);
                CompareMarketPlaceAndInventory makerRefNumber = new CompareMarketPlaceAndInventory();
                makerRefNumber.Attribute = "Maker Ref. No.";
                makerRefNumber.CurrentInventoryDetail = this.SelectedInventoryDetail.MakerReferenceNumber;
                makerRefNumber.MarketPlaceDetail = this.SelectedCatalogueItemDetail.MakerReferenceNumber;
                if (string.IsNullOrWhiteSpace(this.SelectedInventoryDetail.MakerReferenceNumber) == false && string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.MakerReferenceNumber) == false)
                {
                    makerRefNumber.IsAttributeValueDifferent = (string.Equals(this.SelectedInventoryDetail.MakerReferenceNumber, this.SelectedCatalogueItemDetail.MakerReferenceNumber, StringComparison.OrdinalIgnoreCase) == false);
                }
                MarketPlaceAndInventoryComparisionDetails.Add(makerRefNumber);
                // The drawing-position row exists only when the catalogue item has one. Unlike the
                // other rows, it is compared even when the inventory side is blank, so null
                // against "A12" counts as different.
                if (string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.DrawingPosition) == false)
                {
                    CompareMarketPlaceAndInventory drawingPosition = new CompareMarketPlaceAndInventory();
                    drawingPosition.Attribute = "Drawing Position";
                    drawingPosition.CurrentInventoryDetail = this.SelectedInventoryDetail.DrawingPosition;
                    drawingPosition.MarketPlaceDetail = this.SelectedCatalogueItemDetail.DrawingPosition;
                    drawingPosition.IsAttributeValueDifferent = (string.Equals(this.SelectedInventoryDetail.DrawingPosition, this.SelectedCatalogueItemDetail.DrawingPosition, StringComparison.OrdinalIgnoreCase) == false);
                    MarketPlaceAndInventoryComparisionDetails.Add(drawingPosition);
                }
                CompareMarketPlaceAndInventory uom = new CompareMarketPlaceAndInventory();
                uom.Attribute = "UOM";
                uom.CurrentInventoryDetail = this.SelectedInventoryDetail.MeasurUnit;
                uom.MarketPlaceDetail = this.SelectedCatalogueItemDetail.UnitOfMeasurement;
                // If either unit is blank, this block is skipped: the row's verdict stays null and
                // IsUnitOfMeasurementDifferent keeps its previous value.
                if (string.IsNullOrWhiteSpace(this.SelectedInventoryDetail.MeasurUnit) == false && string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.UnitOfMeasurement) == false)
                {
                    // Looks up the inventory's unit by exact MunId to collect the ids listed as
                    // its equivalents.
                    MeasurementUnitResponse marketPlaceUOMUnit = this._measurementUnits?.FirstOrDefault(x => x.MunId == this.SelectedInventoryDetail.MeasurUnit);
                    List<string> uomStrings = new List<string>();
                    uomStrings.Add(this.SelectedInventoryDetail.MeasurUnit);
                    if (marketPlaceUOMUnit != null && string.IsNullOrWhiteSpace(marketPlaceUOMUnit.EquivalentMunId) == false)
                    {
                        // EquivalentMunId is a comma-separated list split without trimming. For
                        // example, inventory "PCS" with equivalents "EA,NOS" gives
                        // {"PCS","EA","NOS"}, so catalogue "ea" matches ignoring case and the
                        // units count as the same. With "EA, NOS", the entry " NOS" keeps its
                        // leading space and does not equal "NOS".
                        uomStrings.AddRange(marketPlaceUOMUnit.EquivalentMunId.Split(','));
                    }
                    if (uomStrings != null && uomStrings.Any(x => string.Equals(x, this.SelectedCatalogueItemDetail.UnitOfMeasurement, StringComparison.OrdinalIgnoreCase)))
                    {
                        this._isUnitOfMeasurementDifferent = false;
                    }
                    else
                    {
                        this._isUnitOfMeasurementDifferent = true;
                    }
                    uom.IsAttributeValueDifferent = this._isUnitOfMeasurementDifferent;
                    this.RaisePropertyChanged(() => IsUnitOfMeasurementDifferent);
                }
                MarketPlaceAndInventoryComparisionDetails.Add(uom);
                CompareMarketPlaceAndInventory image = new CompareMarketPlaceAndInventory();
                image.Attribute = "Image";
                image.IsImageRow = true;
                // PartHasImage is compared with true, so null counts as no image; the product
                // image counts as available whenever its URL is non-blank.
                image.PartHasImage = this.SelectedInventoryDetail.PartHasImage == true;
                image.MarketPlaceProductImageAvailable = string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.ProductImageUrl) == false;
                MarketPlaceAndInventoryComparisionDetails.Add(image);
            }
        }
        /// <summary>
        /// Maps onto the existing spare with OverwriteDetails true. The task is not awaited, so the
        /// command returns at once and results arrive through alerts, callbacks and closing.
        /// </summary>
        private void OverwriteSpareDetail()
        {
            Task overWriteTask = MapBelvitoCatalogueItemAndInventory(true, false);
        }
        /// <summary>
        /// Maps onto the existing spare with OverwriteDetails false; this task is not awaited
        /// either.
        /// </summary>
        private void KeepSameSpareDetail()
        {
            Task overWriteTask = MapBelvitoCatalogueItemAndInventory(false, false);
        }
        private void CreateNewInventory()
        {
            Task createVesselTask = CreateNewInventoryAsync();
        }
        /// <summary>
        /// If the product is already mapped to an inventory item on this vessel, that item is
        /// reloaded and handed back instead of a new one being created. Otherwise a new item is
        /// created by mapping with both overwrite and create set to true.
        /// </summary>
        private async Task CreateNewInventoryAsync()
        {
            AddIsBusy();
            // The default token is never cancelled here.
            CancellationToken cancelToken = default;
            string existingMappedInventoryId = null;
            MarketPlaceProductMappedInventoryRequest request = new MarketPlaceProductMappedInventoryRequest()
            {
                VesselId = this._vesselId,
                MarketPlaceProductId = this.SelectedCatalogueItemDetail?.BelvitoProductId,
                VlkIdCatalogSource = CatalogSource.Belvito.GetKeyValue()
            };
            try
            {
                // Without a vessel id or a product id the lookup is skipped, the id stays null and
                // the create path is taken.
                if (request != null && string.IsNullOrWhiteSpace(request.VesselId) == false && string.IsNullOrWhiteSpace(request.MarketPlaceProductId) == false)
                {
                    existingMappedInventoryId = await VMService.DataService.SSMarketplaceAPI.GetMarketPlaceProductMappedInventory(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (string.IsNullOrWhiteSpace(existingMappedInventoryId) == false)
            {
                await GetSpareDetails(existingMappedInventoryId);
            }
            else
            {
                // Not awaited, so this method finishes while the mapping runs.
                Task createNewTask = MapBelvitoCatalogueItemAndInventory(true, true);
            }
        }
        /// <summary>
        /// Sends one catalogue item to be mapped. It assumes both selections were set by
        /// RefreshAsync, since they are read here without null checks.
        /// </summary>
        private async Task MapBelvitoCatalogueItemAndInventory(bool overwriteDetails, bool createNewInventory)
        {
            // Resolves the catalogue's unit text to a known unit id, ignoring case; for example,
            // "pcs" matches MunId "PCS". An unknown or blank unit, or no loaded list, leaves it
            // null, while the raw catalogue unit is still sent as CatalogueMeasurementUnitId.
            string shipsureMeasurementUnitId = null;
            if (this._measurementUnits != null && string.IsNullOrWhiteSpace(this.SelectedCatalogueItemDetail.UnitOfMeasurement) == false)
            {
                MeasurementUnitResponse measurementUnit = this._measurementUnits.FirstOrDefault(x => x.MunId.ToLower() == this.SelectedCatalogueItemDetail.UnitOfMeasurement.ToLower());
                if (measurementUnit != null)
                {
                    shipsureMeasurementUnitId = measurementUnit.MunId;
                }
            }
            UpdateResponse<MapBelvitoCatalogueItemInventoryRequest> response = null;
            MapBelvitoCatalogueItemInventoryRequest request = new MapBelvitoCatalogueItemInventoryRequest()
            {
                VesselId = _vesselId,
                ComponentId = this.SelectedInventoryDetail.ComponentId,
                CatalogItem = new List<ValidateCatalogueResponse>()
                {
                    new ValidateCatalogueResponse()
                    {
                        // With createNewInventory true no VivId is sent, and the VivId of the
                        // returned item is then used as the new spare's id.
                        VivId = createNewInventory == true ? null : _vivId,
                        CatalogueSourceId = this._catalogueId,
                        CatalogueItemName = this.SelectedCatalogueItemDetail.PartName,
                        CatalogueMakerReference = this.SelectedCatalogueItemDetail.MakerReferenceNumber,
                        CatalogueDrawingPosition = this.SelectedCatalogueItemDetail.DrawingPosition,
                        CatalogueMeasurementUnitId = this.SelectedCatalogueItemDetail.UnitOfMeasurement,
                        VivName = this.SelectedCatalogueItemDetail.PartName,
                        MakerReference = this.SelectedCatalogueItemDetail.MakerReferenceNumber,
                        DrawingPosition = this.SelectedCatalogueItemDetail.DrawingPosition,
                        MeasurementUnitId = shipsureMeasurementUnitId,
                        EstimatedUnitPrice = this.SelectedCatalogueItemDetail.UnitPrice,
                        CatalogItemSourceId = this.SelectedCatalogueItemDetail.BelvitoProductId,
                        VlkIdCatalogSource = CatalogSource.Belvito.GetKeyValue(),
                        OverwriteDetails = overwriteDetails
                    }
                }
            };
            // The current token is released and a new one created before the call, so this request
            // runs under its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.MapBelvitoCatalogueItemAndInventory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Success requires at least one returned catalogue item. Otherwise no alert, log,
            // callback or close happens, and the dialog stays open.
            if (response != null && response.Result != null && response.Result.CatalogItem != null && response.Result.CatalogItem.Any() == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Spare part validated successfully.");
                // Only one item was sent, so the first returned item is that item.
                string vivId = response.Result.CatalogItem.FirstOrDefault().VivId;
                SpareValidationFromMarketplaceLogRequest logRequest = new SpareValidationFromMarketplaceLogRequest()
                {
                    VesselId = this._vesselId,
                    VivId = createNewInventory == true ? vivId : this._vivId,
                    IsValidatedFromMarketPlace = true
                };
                // Awaited, so the log call, including its own base.Close, finishes before the
                // results are handed back.
                await SaveSpareValidationFromMarketplaceLog(logRequest);
                if (createNewInventory == true)
                {
                    await GetSpareDetails(vivId);
                }
                else
                {
                    if (this.CatalogItemMappedToInventory != null)
                    {
                        this.CatalogItemMappedToInventory(response.Result.CatalogItem.FirstOrDefault());
                    }
                    CloseAfterSave();
                }
            }
        }
        /// <summary>
        /// Reloads one inventory item and hands it to NewInventoryAddedOrUpdated. It is used both
        /// for a newly created item and for a product already mapped to another item. If nothing
        /// comes back, no message, callback or close happens.
        /// </summary>
        private async Task GetSpareDetails(string vivId)
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            VesselInventoryResponse spareDetails = null;
            VesselInventoryRequest request = new VesselInventoryRequest()
            {
                VesselInventoryId = vivId,
                ComponentId = this.SelectedInventoryDetail.ComponentId,
                VesselId = this._vesselId
            };
            AddIsBusy();
            try
            {
                spareDetails = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (spareDetails != null)
            {
                // The reloaded item keeps the quantity already requested for the selected spare
                // and records the catalogue it was matched from.
                spareDetails.QuantityRequired = this.SelectedInventoryDetail.QuantityRequired;
                spareDetails.CatalogueId = this._catalogueId;
                if (this.SelectedInventoryDetail != null)
                {
                    // Broadcast with the MvvmLight default Messenger under the token
                    // "RemoveOldSpareQuantiy"; only receivers registered for that token get the
                    // old inventory id.
                    Messenger.Default.Send<string>(this.SelectedInventoryDetail.VesselInventoryId, "RemoveOldSpareQuantiy");
                }
                if (this.NewInventoryAddedOrUpdated != null)
                {
                    this.NewInventoryAddedOrUpdated(spareDetails);
                }
                CloseAfterSave();
            }
        }
        /// <summary>
        /// On cancellation the units stay null; the UOM comparison then uses no equivalents.
        /// </summary>
        private async Task GetMeasurementUnits()
        {
            AddIsBusy();
            try
            {
                ISSMarinePMSInventoryAPI marinePMSServiceApi = VMService.DataService.SSMarinePMSInventoryAPI;
                // Besides the comparison, the mapping step needs this list to resolve the unit id
                // it sends; with no list loaded it sends null.
                this._measurementUnits = await marinePMSServiceApi.GetMeasurementUnits();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Skips the service call when the vessel or inventory id is blank. An alert appears only
        /// when the service reports at least one affected record, and its text depends on
        /// IsValidatedFromMarketPlace.
        /// </summary>
        private async Task SaveSpareValidationFromMarketplaceLog(SpareValidationFromMarketplaceLogRequest request)
        {
            AddIsBusy();
            CancellationToken cancelToken = default;
            UpdateResponse<bool> response = new UpdateResponse<bool>();
            try
            {
                if (request != null && string.IsNullOrWhiteSpace(request.VesselId) == false && string.IsNullOrWhiteSpace(request.VivId) == false)
                {
                    response = await VMService.DataService.VesselPMSService.SaveSpareValidationFromMarketplaceLog(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.RecordsAffected >= 1)
            {
                if (request.IsValidatedFromMarketPlace == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Spare validated from Marketplace log saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Spare not validated from Marketplace log saved successfully.");
                }
            }
            // Closes in every case, even after a skipped or unsuccessful save. Calling base.Close
            // rather than Close avoids re-entering the override above, which would log again and
            // come back here.
            base.Close();
        }
        /// <summary>
        /// Opens the image viewer for the inventory spare by its id, without passing a URL.
        /// </summary>
        private void ViewPartImage()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                VesselId = this._vesselId,
                VivId = this.SelectedInventoryDetail?.VesselInventoryId
            };
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Opens the image viewer with the marketplace image URL and the catalogue's part details,
        /// without passing an inventory id.
        /// </summary>
        private void ViewMarketPlaceProductImage()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                VesselId = this._vesselId,
                ImageUrl = this.SelectedCatalogueItemDetail.ProductImageUrl,
                PartDetail = new SparePartDetail()
                {
                    VesselInventoryName = this.SelectedCatalogueItemDetail.PartName,
                    MakerReferenceNumber = this.SelectedCatalogueItemDetail.MakerReferenceNumber,
                    DrawingPosition = this.SelectedCatalogueItemDetail.DrawingPosition,
                    PlateSheetNumber = this.SelectedCatalogueItemDetail.PlateSheetNumber
                }
            };
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Drops references to the selections, the units and the caller's callbacks, so this view
        /// model no longer holds them; the comparison collection runs its own Cleanup first. The
        /// command fields nulled here are rebuilt by their getters if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (this._selectedInventoryDetail != null)
            {
                this._selectedInventoryDetail = null;
            }
            if (this._selectedCatalogueItemDetail != null)
            {
                this._selectedCatalogueItemDetail = null;
            }
            if (this._marketPlaceAndInventoryComparisionDetails != null)
            {
                this._marketPlaceAndInventoryComparisionDetails.Cleanup();
                this._marketPlaceAndInventoryComparisionDetails = null;
            }
            if (this._measurementUnits != null)
            {
                this._measurementUnits = null;
            }
            this.CatalogItemMappedToInventory = null;
            this.NewInventoryAddedOrUpdated = null;
            this._overwriteSpareDetailCommand = null;
            this._keepSameSpareDetailCommand = null;
            this._viewPartImageCommand = null;
            this._viewMarketPlaceProductImageCommand = null;
            base.Cleanup();
        }
    }
}
