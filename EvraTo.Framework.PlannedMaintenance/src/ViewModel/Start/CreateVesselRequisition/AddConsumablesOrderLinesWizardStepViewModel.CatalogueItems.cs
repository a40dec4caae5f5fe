/*
 * Handles the catalogue side of the consumables order-line step. It loads catalogue items for the
 * chosen section and previews section or item images by downloading them from cloud storage and
 * opening the image editor. It also opens the catalogue's web link, maps basket items to the
 * selected component, and checks catalogue items against the marketplace. These methods share
 * CataloguePartList, SelectedSectionGroup, SelectedCatalogue, SharedData.SelectedItemBasket and
 * _orderLineParameters. Each server call is wrapped in AddIsBusy/RemoveIsBusy and uses the step's
 * current cancellation token. Results are written back into the part list and the matching basket
 * entry, then command states are refreshed so buttons follow the new data.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.IO;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Represents an steps for AddConsumableOrderLineWizard.
    /// </summary>
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Private Methods

        /// <summary>
        /// Gets the catalog items.
        /// </summary>
        /// <returns>
        /// Returns a task.
        /// </returns>
        private async Task GetCatalogItems()
        {
            // A null part list skips loading entirely, but command states are still refreshed
            // below so buttons reflect the current selection.
            if (CataloguePartList != null)
            {
                AddIsBusy();
                // RemoveIsBusy sits in finally so the busy counter is released even when the load
                // throws; otherwise the busy indicator would stay on.
                try
                {
                    await CataloguePartList.GetCatalogItems();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the sub section category.
        /// </summary>
        /// <param name="sections">Sections list to filter.</param>
        /// <returns>Filtered subsection.</returns>
        private List<CatalogueSectionDetailViewModel> GetSubSectionCategory(List<Contracts.Custom.Catalogue.CatalogueSectionDetail> sections)
        {
            var filteredSection = new List<CatalogueSectionDetailViewModel>();
            // Sorting by name before grouping by id orders the groups by the first name seen for
            // each id. For example, (A, "Pumps"), (B, "Engines"), (A, "Valves") sort to Engines/B,
            // Pumps/A, Valves/A, giving groups B then A. A null list makes OrderBy throw; an empty
            // list returns an empty result.
            var sectionGroup = sections.OrderBy(y => y.SectionName).GroupBy(x => x.SectionId).ToList();

            Contracts.Custom.Catalogue.CatalogueSectionDetail selectedSection;

            foreach (var record in sectionGroup)
            {
                if (record.Any() && sections.Any(x => x.SectionId == record.Key))
                {
                    // The fields come from the first entry with this id in the original, unsorted
                    // list, not from the sorted group, so later duplicates of the same id are
                    // dropped.
                    selectedSection = sections.FirstOrDefault(x => x.SectionId == record.Key);

                    // The commands callback lets each section view model ask this step to
                    // re-evaluate its commands. SectionsParentId receives the group key, which
                    // equals SectionId here.
                    filteredSection.Add(new CatalogueSectionDetailViewModel(selectedSection, NavigationContext, RaiseCommandChanges, selectedSection.SectionId)
                    {
                        SectionsName = selectedSection.SectionName,
                        SectionsId = selectedSection.SectionId,
                        SectionsParentId = record.Key,
                        ParentSectionId = selectedSection.ParentSectionId,
                        ParentSectionName = selectedSection.ParentSectionName,
                        SectionDocumentId = selectedSection.SectionDocumentId,
                        SectionCloudDocumentStatus = selectedSection.SectionCloudDocumentStatus,
                    });
                }
            }


            return filteredSection;
        }

        /// <summary>
        /// Load the selected section catalog.
        /// </summary>
        private void OnSelectionSectionGroupChanged()
        {
            // The returned task is not awaited, so this handler returns at once while the
            // catalogue reload continues in the background.
            var task = OnSelectionSectionGroupChangedAsync();
        }

        /// <summary>
        /// Method to load catalog item based on selection.
        /// </summary>
        /// <returns>
        /// Returns a task.
        /// </returns>
        private async Task OnSelectionSectionGroupChangedAsync()
        {
            if (SelectedSectionGroup != null && CataloguePartList != null)
            {
                // The list is cleared and its SectionId set before loading, so GetCatalogItems
                // fetches only the newly selected section's items and old rows do not linger while
                // it runs.
                CataloguePartList.Clear();

                CataloguePartList.SectionId = SelectedSectionGroup.SectionsId;

                // Section attachments are refreshed only for a non-blank section id, because an
                // item without a section has no section drawing to fetch.
                if (!string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId))
                {
                    SelectedSectionGroup.Attachments.Refresh();
                }

                // Both flags follow the same rule: a section id of "S1" shows the preview, while a
                // blank id or the literal "Unassigned" hides it.
                IsImagePreviewVisible = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned";

                IsSectionImageOpen = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned";
                // Loading is awaited after the flags are set, so the preview area updates before
                // the possibly slow item fetch finishes.
                await GetCatalogItems();                
            }

            RaiseCommandChanges();
            // The selected-lines view is switched off after every section change, whether or not a
            // section was chosen, so the user returns to the catalogue item list.
            ShowSelectedLinesParts = false;
        }

        /// <summary>
        /// Gets a value indicating whether can show image preview.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether can show image preview.
        /// </returns>
        private bool CanShowImagePreview()
        {
            // The preview is enabled only when the current section has at least one attachment,
            // which the preview method then reads as its first entry.
            return SelectedSectionGroup != null && SelectedSectionGroup.Attachments != null && SelectedSectionGroup.Attachments.Any();
        }

        /// <summary>
        /// Shows the image preview.
        /// </summary>
        private void ShowImagePreview()
        {
            // Only the section's first attachment is previewed, and the section name becomes the
            // viewer title; the task is started and not awaited.
            var task = ShowImagePreviewAsync(SelectedSectionGroup.Attachments.FirstOrDefault().EttId, DocumentCategory.ComponentProductIllustrationImage, SelectedSectionGroup.Attachments.FirstOrDefault().CloudFileName,
                                                                   SelectedSectionGroup.SectionsName);
        }

        /// <summary>
        /// Show Image Preview Dialog.
        /// </summary>
        /// <param name="ettId">Entity Identifier.</param>
        /// <param name="docCategory">Document Category.</param>
        /// <param name="cloudFileName">File name in cloud.</param>
        /// <param name="title">Title of the image preview.</param>
        /// <returns>
        /// Returns a task.
        /// </returns>
        private async Task ShowImagePreviewAsync(string ettId, DocumentCategory docCategory, string cloudFileName, string title)
        {
            // This guard checks only the identifier passed in, so section and catalogue item
            // previews are handled alike.
            if (!string.IsNullOrWhiteSpace(ettId))
            {
                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest()
                {
                    Identifier = ettId,
                    DocumentCategory = docCategory,
                    DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(cloudFileName)).FirstOrDefault()
                };

                AddIsBusy();
                try
                {
                    // The downloaded image goes into the backing field, and the property change is
                    // raised after the busy block so bindings read the new image.
                    _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, CreateCurrentCancelationToken()); ;
                }
                catch (OperationCanceledException)
                {                    

                }
                finally
                {
                    RemoveIsBusy();
                }

                RaisePropertyChanged(() => ComponentImageSource);

                // The image editor is opened with the downloaded image and the given title after
                // every attempt, including one that was cancelled.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", title, true);
                
            }
        }

        /// <summary>
        /// Updates the preview of the catalog item, when the row item is changed.
        /// </summary>
        private void CatalogueItemsChanged()
        {
            // Item attachments are only set up for a selected item with a non-blank EttId; any
            // other selection hides the catalogue preview.
            if (CataloguePartList != null && CataloguePartList.SelectedItem != null && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId))
            {
                if (CataloguePartList.SelectedItem.Attachments == null)
                {
                    // The attachments collection is created only once per item, so reselecting the
                    // same row does not trigger another download of its drawings.
                    CataloguePartList.SelectedItem.Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                                        new AttachmentParameters{
                                            SourceId = CataloguePartList.SelectedItem.CidId,
                                            IsFinalSave = true, 
                                            IsInlineEditing = false,
                                            DocumentSubModule = SubModule.Catalogue,
                                            Category = DocumentCategory.VesselCatalogueItemDrawings,
                                            EtxId = "GLAS00000106"
                                        })
                    {
                        // OnRefreshComplete runs once the refresh finishes and fills
                        // ImageAttachment, which CanShowCatalogueImagePreview needs before the
                        // preview command is enabled.
                        OnRefreshComplete = OnCatalogueDocumentLoaded
                    };

                    CataloguePartList.SelectedItem.Attachments.Refresh();
                }

                // The preview area is shown straight away, but the preview command stays disabled
                // until the attachments have loaded.
                IsCatalogueImagePreviewVisible = true;
            }
            else
            {
                IsCatalogueImagePreviewVisible = false;
            }

            RaiseCommandChanged();
        }

        /// <summary>
        /// Loads the attachment once refreshed.
        /// </summary>
        private void OnCatalogueDocumentLoaded()
        {
            // By the time the refresh completes, the selection may have changed. The first
            // attachment is therefore stored on every item whose attachments are loaded.
            if (CataloguePartList != null)
            {
                // Every row with loaded attachments and no image yet is updated, not just the
                // selected one, because the selection can change while a refresh runs. Rows that
                // already have an image are left untouched, and rows whose attachments are empty
                // stay null and are checked again on the next callback.
                foreach (var item in CataloguePartList.Where(x => x != null && x.Attachments != null && x.ImageAttachment == null))
                {
                    item.ImageAttachment = item.Attachments.FirstOrDefault();
                }
                // Commands are refreshed so the catalogue preview button becomes enabled once the
                // selected row has an image.
                RaiseCommandChanges();
            }
        }
            
        /// <summary>
        /// Gets a value indicating whether can show catalogue image preview.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether can show image preview.
        /// </returns>
        private bool CanShowCatalogueImagePreview()
        {
            // Both an ImageAttachment and a non-blank EttId are required, because the preview
            // method uses the EttId as the download identifier and the attachment's file name to
            // choose the file type.
            return CataloguePartList != null && CataloguePartList.SelectedItem != null && CataloguePartList.SelectedItem.ImageAttachment != null
                && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId);
        }

        /// <summary>
        /// Shows the catalogue image preview.
        /// </summary>
        private void ShowCatalogueImagePreview()
        {
            // The item's EttId and its first attachment's file name drive the download, and the
            // part name is used as the viewer title.
            var task = ShowImagePreviewAsync(CataloguePartList.SelectedItem.EttId, DocumentCategory.ComponentProductIllustrationImage, CataloguePartList.SelectedItem.ImageAttachment.CloudFileName,
                CataloguePartList.SelectedItem.PartName);
        }

        /// <summary>
        /// Navigates to catalogue URL in browser.
        /// </summary>
        private void NavigateURL()
        {
            if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatalogURL))
            {
                string cUrl = SelectedCatalogue.CatalogURL;
                if (!cUrl.StartsWith("http") && !cUrl.StartsWith("\\"))
                {
                    cUrl = "http://" + cUrl;
                }
                // The process start is not awaited, so the UI is not held up while the shell opens
                // the link.
                var task = StartProcessInBackground(cUrl);
            }
        }


        /// <summary>
        /// Opens the link or path on a thread-pool task through the shell and returns the started
        /// process. The result is null when the start fails with a Win32Exception.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task<Process>.Factory.StartNew(() =>
            {
                Process process = null;
                try
                {
                    // Process.Start with a single string hands the link to the shell, which opens
                    // it with the program registered for it.
                    process = Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // This will be thrown if the weblink is bad
                }

                return process;
            });
        }

        /// <summary>
        /// For catalogue items.
        /// </summary>
        /// <returns>
        /// Returns a task.
        /// </returns>
        private async Task SetCatalogueGoNext()
        {
            // The selected component's id is stored in SharedData even when it is null, so later
            // steps see the current selection, including none.
            string componentId = SelectedCatalogueComponent?.ComponentId;
            SharedData.EquipmentId = componentId;
            List<VesselInventoryRequest> mappedCatalogues = new List<VesselInventoryRequest>();
            // Only basket items that have no order line yet, have an inventory id, need a quantity
            // above zero, are not sorted and have been edited are sent for mapping. Each becomes a
            // request linking that inventory id to the selected component on this vessel.
            mappedCatalogues.AddRange(SharedData.SelectedItemBasket.Where(x => string.IsNullOrWhiteSpace(x.OrderLineId) && 
                                                                                !string.IsNullOrWhiteSpace(x.VesselInventoryId) && 
                                                                                x.QuantityRequired > 0 && 
                                                                                !x.IsSorted && x.IsDirty).Select(y => new VesselInventoryRequest()
                                                                                {
                                                                                    VesselId = _vesselId,
                                                                                    ComponentId = componentId,
                                                                                    VesselInventoryId = y.VesselInventoryId,
                                                                                }));

            // An empty filtered list is passed on as well; the mapping method then does nothing.
            await MapComponentToExistingInventory(mappedCatalogues);
        }

        /// <summary>
        /// Maps the component to the existing inventory.
        /// </summary>
        /// <param name="mappedCatalogues">List of mapped catalogues.</param>
        /// <returns>
        /// Returns a task.
        /// </returns>
        private async Task MapComponentToExistingInventory(List<VesselInventoryRequest> mappedCatalogues)
        {
            // A null or empty list returns without any server call and without touching the
            // cancellation token.
            if (mappedCatalogues != null && mappedCatalogues.Any())
            {
                UpdateResponse<List<MapSpareComponent>> response = null;

                var request = new List<MapSpareComponent>();
                request.AddRange(mappedCatalogues.Select(x => new MapSpareComponent()
                {
                    VesselInventoryId = x.VesselInventoryId,
                    ComponentId = x.ComponentId
                }));

                // The previous token is released before a new one is created, so a mapping request
                // replaces any earlier pending call made through the same token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (request != null && request.Any())
                {
                    AddIsBusy();
                    try
                    {
                        // Mapping failures other than cancellation are not caught here and
                        // propagate to the awaiting caller.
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
        /// Updates the catalog item.
        /// </summary>
        /// <param name="selectedCatalogue">Selected Catalogue Response.</param>
        private void UpdateCatalogueItem(ValidateCatalogueResponse selectedCatalogue)
        {
            // The part-list row is found by matching CidId to the response's CatalogueItemId. When
            // no row matches, or the response is null, nothing changes.
            var selectedCatalogItem = selectedCatalogue != null ? CataloguePartList.FirstOrDefault(x => x.CidId == selectedCatalogue.CatalogueItemId) : null;

            if (selectedCatalogue != null && selectedCatalogItem != null)
            {
                selectedCatalogItem.VivId = selectedCatalogue.VivId;
                selectedCatalogItem.InternalReferenceNumber = selectedCatalogue.CatalogItemSourceId;
                selectedCatalogItem.BelvitoProductId = selectedCatalogue.CatalogItemSourceId;
                selectedCatalogItem.VivId = selectedCatalogue.VivId;
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Determines whether the catalog item can be validated in marketplace or not.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can validate catalog item in market place]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanValidateCatalogItemInMarketPlace()
        {
            // Validation is offered only for a selected item that has no internal reference number
            // yet. Once a mapping writes that number, the command turns itself off.
            bool isEnabled = CataloguePartList != null && CataloguePartList.SelectedItem != null && string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.InternalReferenceNumber);

            // The catalogue must also have GoToMarketPlace set to true; otherwise the result is
            // false whatever the item state.
            isEnabled = (SelectedCatalogue != null && SelectedCatalogue.GoToMarketPlace == true) ? isEnabled : false;

            return isEnabled;
        }

        /// <summary>
        /// Validates the catalog item in marketplace.
        /// </summary>
        private void ValidateCatalogItemInMarketPlace()
        {
            var task = ValidateCatalogItemInMarketPlaceAsync();
        }

        /// <summary>
        /// Validates the catalog item in marketplace asynchronously.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task ValidateCatalogItemInMarketPlaceAsync()
        {
            // The selected row is read once at the start, so later changes to the selection do not
            // affect which item this run updates.
            CatalogueItemDetailsResponseViewModel selectedPart = CataloguePartList.SelectedItem;
            var request = new BelvitoProductRequest()
            {
                PageNumber = 1,
                PartName = selectedPart.PartName,
                MakerReferenceNumber = selectedPart.MakerReferenceNumber,
                PageSize = 500,
                VesselId = _vesselId,
                OrderId = SharedData.OrderId
            };

            // The marketplace token and base URL are attached only when order-line parameters
            // carry a token; otherwise the request goes without them.
            if (_orderLineParameters != null && _orderLineParameters.BelvitoToken != null)
            {
                request.AccessToken = _orderLineParameters.BelvitoToken.AccessToken;
                request.BaseUrl = _orderLineParameters.BelvitoToken.BaseUrl;
            }

            var marketPlaceProducts = await GetMarketPlaceProducts(request);

            // Exactly one product counts as a match and is mapped to inventory straight away,
            // without asking the user.
            if (marketPlaceProducts != null && marketPlaceProducts.Count == 1) //Item matched to Marketplace
            {
                var createCatalogItemInventoryRequest = new CreateCatalogItemInventoryRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    CatalogItemId = selectedPart.CidId,
                    MarketPlaceProductId = marketPlaceProducts.FirstOrDefault().BelvitoProductId,
                    VlkIdCatalogItemSource = EnumsHelper.GetKeyValue(CatalogSource.Shipsure),
                    PartTypeId = EnumsHelper.GetKeyValue(PartType.CatalogueItem),
                    VivId = selectedPart.VivId
                };

                await MapMarketPlaceCatalogItemToInventory(createCatalogItemInventoryRequest);
            }
            else if (marketPlaceProducts != null && marketPlaceProducts.Count > 1) //Item not exact matched to Marketplace
            {
                // With several candidates, the selected row is wrapped as an inventory part and
                // passed to the validation view so the user can pick one product.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse()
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
                    PartTypeId = EnumsHelper.GetKeyValue(PartType.CatalogueItem)
                }, NavigationContext, false);

                _orderLineParameters.ValidateShipsureCatalogItemInMarketPlace = true;

                _orderLineParameters.MarketplaceMatchedProducts = marketPlaceProducts;

                // When the user maps a product in the validation view, UpdateCatalogItem runs as
                // the callback and writes the chosen ids back to this list and the basket.
                _orderLineParameters.OnMappedMarketPlaceItem = UpdateCatalogItem;

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);
            }
            else //Item not matched to Marketplace
            {
                // A null result or zero products marks the item as not found in the marketplace.
                selectedPart.ItemNotFoundInMarketPlace = true;
            }

            //Update the basket item in Shared Data
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedPart.CidId))
            {
                // The basket entry is matched by catalogue item id. Its flags are copied from the
                // row as they stand now, which in the several-candidates case is before the user
                // has picked a product.
                var selectedBasketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedPart.CidId);

                if (selectedBasketItem != null)
                {
                    selectedBasketItem.ItemNotFoundInMarketPlace = selectedPart.ItemNotFoundInMarketPlace;
                    selectedBasketItem.IsItemNotValidatedWithMarketPlace = selectedPart.IsItemNotValidatedWithMarketPlace;
                }
            }
        }

        /// <summary>
        /// Creates the catalogue-item inventory link on the server. On success it updates the row
        /// and basket through UpdateCatalogItem and shows a success alert; otherwise it shows an
        /// error alert.
        /// </summary>
        private async Task MapMarketPlaceCatalogItemToInventory(CreateCatalogItemInventoryRequest request)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<CreateCatalogItemInventoryRequest> response = null;

            try
            {
                // Any exception, cancellation included, is swallowed, which leaves response null
                // and leads to the error alert below.
                response = await VMService.DataService.SSMarinePMSOrdersAPI.CreateCatalogItemInventory(request, token);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The row is updated from the server's returned request, not from the one that was
            // sent, so ids set by the server are used.
            if (response != null && response.OperationSuccess)
            {
                UpdateCatalogItem(response.Result);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory Mapped Successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while mapping inventory.");
            }
        }

        /// <summary>
        /// Updates the catalog item.
        /// </summary>
        /// <param name="request">Create Catalog Item Inventory Request.</param>
        private void UpdateCatalogItem(CreateCatalogItemInventoryRequest request)
        {
            // The row is found by matching CidId to CatalogItemId; a null request or a missing row
            // leaves everything unchanged.
            var selectedCatalogItem = request != null ? CataloguePartList.FirstOrDefault(x => x.CidId == request.CatalogItemId) : null;

            if (selectedCatalogItem != null && request != null)
            {
                if (request != null)
                {
                    selectedCatalogItem.VivId = request.VivId;
                    // Writing the marketplace product id into InternalReferenceNumber disables the
                    // validate command for this row afterwards.
                    selectedCatalogItem.InternalReferenceNumber = request.MarketPlaceProductId;
                }

                // Both marketplace flags are cleared, because the item now has a product linked to
                // it.
                selectedCatalogItem.ItemNotFoundInMarketPlace = false;
                selectedCatalogItem.IsItemNotValidatedWithMarketPlace = false;

                //Update the basket item in Shared Data
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedCatalogItem.CidId))
                {
                    // The basket entry with the same catalogue item id receives the inventory id,
                    // the product id and the catalogue source, so later steps and order lines use
                    // the mapped inventory.
                    VesselInventoryResponseWrapper selectedBasketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedCatalogItem.CidId);

                    if (selectedBasketItem != null)
                    {
                        selectedBasketItem.VesselInventoryId = selectedCatalogItem.VivId;
                        selectedBasketItem.CatalogItemSourceId = selectedCatalogItem.InternalReferenceNumber;
                        selectedBasketItem.VlkIdCatalogSource = EnumsHelper.GetKeyValue(CatalogSource.Shipsure);
                    }
                }
            }
        }
        #endregion
    }
}
