/*
 * Switches a requisition wizard step between taking spare order lines from vessel inventory and
 * from a catalogue, and runs the marketplace calls that support it. Choosing true opens a reason
 * view, whose save callback records the reason and may clear the basket and switch. Choosing false
 * asks for confirmation before clearing a basket that still has live lines. Both paths end in
 * OnOrderLineOptionSelected, which drops the other source's state and then either reloads
 * inventory data or builds the catalogue lists. The marketplace helpers share one pattern: fetch a
 * token, wrap the call in AddIsBusy/RemoveIsBusy, and return null or false when the call is
 * cancelled.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Language;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Framework.Common.Model.Marketplace;
using VesselInventoryResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselInventoryResponseViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// View model for the second step, spare parts.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel{EvraTo.Framework.PlannedMaintenance.ViewModel.Data.CreateRequisitionRequestViewModelWrapper}" />
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Commands
        /// <summary>
        /// Before IsFromInventory changes, the basket is either emptied or flagged deleted. A true
        /// option never switches here; it only opens the reason view.
        /// </summary>
        private async Task OnOrderLineOptionChangeAsync(bool selectedOption)
        {
            if (selectedOption)
            {
                // IsItemAddedInBasket is true only when a basket exists and at least one of its
                // lines is not marked deleted. An empty basket gives false.
                var orderLineParameters = new OrderLineParameters
                {
                    IsItemAddedInBasket = SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted),
                    OnSaveNoCatalogOrderLineReason = OnSaveNoCatalogOrderLineReason
                };
                // Nothing changes yet; the reason view calls back through
                // OnSaveNoCatalogOrderLineReason, which does the switch.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateNoCatalogOrderLineReasonView(this.NavigationContext, orderLineParameters);
            }
            else
            {
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted))
                {
                    // The callback gets a nullable answer; only an explicit true proceeds, so a
                    // closed or null answer counts as cancel.
                    VMService.DialogService.Confirm("A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nAre you sure you want to continue?",
                        async obj =>
                        {
                            if (obj.HasValue && obj.Value)
                            {
                                // In edit mode the lines stay in the collection flagged IsDeleted;
                                // otherwise they are removed. Either way, the Any(!IsDeleted)
                                // checks above then see an empty basket.
                                if (SharedData.IsEditMode)
                                    //Mark as deleted
                                    SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsDeleted = true);
                                else
                                    SharedData.SelectedItemBasket.Clear();

                                RefreshOrderLineSelected();
                                // Set returns true only when the value actually changes, so
                                // reloading runs only on a real switch.
                                if (Set(() => IsFromInventory, ref _isFromInventory, selectedOption))
                                    await OnOrderLineOptionSelected();
                            }
                            else
                            {
                                // On cancel the backing field is unchanged. Raising the change
                                // pushes the old value back to the bound control, and
                                // IsFromCatalog is re-synced as its inverse.
                                RaisePropertyChanged(() => IsFromInventory);
                                IsFromCatalog = !IsFromInventory;
                            }
                        });
                }
                else
                {
                    if (Set(() => IsFromInventory, ref _isFromInventory, selectedOption))
                        await OnOrderLineOptionSelected();
                }
            }
        }
        private void OnSaveNoCatalogOrderLineReason(string reason, bool changeOption)
        {
            // The task is discarded so the callback can keep a synchronous signature; the reason
            // view does not wait for the switch to finish.
            _ = OnSaveNoCatalogOrderLineReasonAsync(reason, changeOption);
        }
        private async Task OnSaveNoCatalogOrderLineReasonAsync(string reason, bool changeOption)
        {

            if (SharedData != null)
            {
                //set the reason
                SharedData.OrderLinesNotFromCatalogReason = reason;
            }
            // changeOption is also the value written to IsFromInventory, so a confirmed save
            // always selects inventory.
            if (changeOption)
            {
                if (SharedData.IsEditMode)
                    //Mark as deleted
                    SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsDeleted = true);
                else
                    SharedData.SelectedItemBasket.Clear();

                // Same clearing and switching sequence as the confirmed branch of
                // OnOrderLineOptionChangeAsync.
                RefreshOrderLineSelected();
                if (Set(() => IsFromInventory, ref _isFromInventory, changeOption))
                    await OnOrderLineOptionSelected();
            }
            else
            {
                RaisePropertyChanged(() => IsFromInventory);
                IsFromCatalog = !IsFromInventory;
            }
        }

        /// <summary>
        /// Called only after IsFromInventory has really changed. It discards the state of the
        /// source being left, so switching back rebuilds that source from scratch.
        /// </summary>
        private async Task OnOrderLineOptionSelected()
        {

            if (IsFromInventory)
            {
                if (_sectionsGroupTree != null)
                    _sectionsGroupTree = null;
                if (_cataloguePartList != null)
                    _cataloguePartList = null;
                if (SharedData != null)
                {
                    SharedData.CatalogId = null;
                    // Copied from the parameters, so the marketplace flag follows the inventory
                    // source.
                    SharedData.IsMarketPlaceCatalogAvailable = _orderLineParameters.IsBelvitoCatalogAvailable;
                }
                // Marks that the vessel inventory load should locate the component.
                _locateComponent = true; //for vessel inventory

                await GetData();
            }
            else
            {
                if (_categoryComponent != null)
                {
                    // Cleanup runs before the reference is dropped, so the old component is
                    // released rather than just forgotten.
                    _categoryComponent.Cleanup();
                    _categoryComponent = null;
                }
                if (_partList != null)
                    _partList = null;

                // Runs without awaiting, so SetMarketPlaceTexts below may run before the catalogue
                // lists are built.
                OnAddFromCatalogueSelected();
            }
            SetMarketPlaceTexts();
        }

        private bool CanViewSpareImage()
        {
            // Used as the command's can-execute check. The comparison with true treats a null
            // PartHasImage as no image.
            return PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.PartHasImage == true;
        }

        private void ViewSpareImage()
        {
            // VivId is null when nothing is selected.
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                VivId = PartList == null || PartList.SelectedItem == null ? null : PartList.SelectedItem.VesselInventoryId
            };

            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, parameter);
        }
        /// <summary>
        /// GET BELVITO TOKEN
        /// </summary>
        /// <returns></returns>
        public async Task<BelvitoTokenResponse> GetBelvitoToken()
        {
            // Returns null when the call is cancelled. Other exceptions propagate after the
            // finally block has run.
            BelvitoTokenResponse belvitoToken = null;
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                // Each AddIsBusy is paired with RemoveIsBusy in finally, so the busy count stays
                // balanced even when the call throws.
                AddIsBusy();
                try
                {
                    belvitoToken = await apiHelper.GetMarketPlaceToken(_vesselId);

                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return belvitoToken;
        }
        /// <summary>
        /// GetMarketplaceCategoryDetailForComponent
        /// </summary>
        /// <param name="selectedItem"></param>
        public async Task GetMarketPlaceCategoryDetailForComponent(VesselInventoryResponseWrapper selectedItem)
        {
            // Takes the vessel id from _orderLineParameters, not from _vesselId. A null
            // selectedItem sends a null ComponentId.
            var request = new MarketplaceApiRequest
            {
                VesselId = _orderLineParameters.VesselId,
                ComponentId = selectedItem == null ? null : selectedItem.ComponentId
            };
            //Get belvito standard token 
            BelvitoTokenResponse belvitoToken = await GetBelvitoToken();

            // Without a token, the request is sent with no access token or base URL.
            if (belvitoToken != null)
            {
                request.AccessToken = belvitoToken.AccessToken;
                request.BaseUrl = belvitoToken.BaseUrl;
            }
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    // The result goes to a field rather than a return value. On cancellation the
                    // field keeps its previous value.
                    _marketPlaceCategoryDetail = await apiHelper.GetMarketplaceCategoryDetailForComponent(request);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// checks if any marketplace offers are available for selected port
        /// </summary>
        private async Task<bool> CheckAnyMarketPlaceOfferAvailableForSelectedPort()
        {
            // Stays false when the call is cancelled, so cancellation reads as no offers.
            bool hasAnyMarketPlaceOffersAvailableOnSelectedPort = false;
            var request = new BelvitoApiRequest()
            {
                CoyId = SharedData.AccountingCompanyId ?? SharedData.VesselHeaderDetail.VesselDetail.CoyId,
                VesselId = SharedData.VesselId,
                PortCode = SharedData.SelectedPortUnCode,
                OrderId = SharedData.OrderId
            };
            //Get belvito standard token 
            BelvitoTokenResponse belvitoToken = await GetBelvitoToken();

            if (belvitoToken != null)
            {
                request.AccessToken = belvitoToken.AccessToken;
                request.BaseUrl = belvitoToken.BaseUrl;
            }
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    hasAnyMarketPlaceOffersAvailableOnSelectedPort = await apiHelper.CheckAvailableMarketPlaceOffersForPort(request);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return hasAnyMarketPlaceOffersAvailableOnSelectedPort;
        }

        private async Task<List<CatalogueDetailsResponse>> GetMarketPlaceProducts(BelvitoProductRequest request)
        {
            // Returns null on cancellation, so callers must handle null. No token is fetched here;
            // the request must already carry it.
            List<CatalogueDetailsResponse> marketPlaceProducts = null;
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    marketPlaceProducts = await apiHelper.GetMarketPlaceProducts(request);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return marketPlaceProducts;

        }

        /// <summary>
        /// Sets the marketplace texts shown on this step.
        /// </summary>
        private void SetMarketPlaceTexts()
        {

            // Does nothing unless at least one text is present.
            if (_orderLineParameters != null && _orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
            {
                // Texts are matched by comparing VlkId with the enum's key value; FirstOrDefault
                // yields null when no text has that key.
                var browseCatalogueNote = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.BrowseCatalogueNote));
                var newPortCatalogueNote = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.NewPortCatalogueNote));
                var existingPortCatalogueNote = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.ExPortCatalogueNote));
                var browseInventoryNote = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.BrowseInventoryNote));
                if (SharedData != null)
                {
                    // The inventory note is written only when ExpectedPortId is blank and a
                    // matching text exists; otherwise the previous note stays.
                    if (string.IsNullOrWhiteSpace(SharedData.ExpectedPortId))
                    {
                        if (browseInventoryNote != null)
                        {
                            _browseInventoryImportantNote = browseInventoryNote.VlkDescription;

                        }
                    }
                }

                // Raised even when the note did not change, so the bound text is re-read.
                RaisePropertyChanged(() => BrowseInventoryImportantNote);
            }

        }
        private async Task GetApplicableCatalogues()
        {
            // The previous cancellation token is released before a new one is created and passed
            // to the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            AvailableCatalogRequest request = new AvailableCatalogRequest
            {
                VesselId = _vesselId,

                CatalogueType = EnumsHelper.GetDescription(PurchaseOrderType.Requisition),
                ComponentId = _orderLineParameters.ComponentId,
            };
            try
            {
                //1) Find applicable catalog which contains component and systemarea
                _availableCatalogues = await VMService.DataService.VesselPMSService.GetAvailableCatalogsForVessel(request, token);

            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                // RemoveIsBusy runs in finally, so the busy state clears even if the call throws.
                RemoveIsBusy();
            }

            // On cancellation _availableCatalogues keeps its earlier value, so this check may act
            // on old results. An empty result leaves IsCatalogueId unchanged.
            if (_availableCatalogues != null && _availableCatalogues.Any())
            {
                _orderLineParameters.IsCatalogueId = true;
                _orderLineParameters.CatalogueIds = _availableCatalogues;
                RaisePropertyChanged(() => IsCatalogueAvailable);
            }

        }

        private void OnAddFromCatalogueSelected()
        {
            _ = OnAddFromCatalogueSelectedAsync();
        }

        /// <summary>
        /// Builds the catalogue choices and the part list once, then reapplies any preselected
        /// catalogue from the parameters.
        /// </summary>
        private async Task OnAddFromCatalogueSelectedAsync()
        {
            // The list is built only once, because OnOrderLineOptionSelected does not reset it.
            // Each later call reuses it.
            if (AvailableCatalogueList == null && _availableCatalogues != null)
            {
                AvailableCatalogueList = new List<AvailableCatalogResponseViewModel>();

                // Grouping by CatId gives one entry per catalogue. For example, rows (A, component
                // X), (A, component Y) and (B, system area S) give A with MappedComponents [X, Y]
                // and AreComponentMapped true. They give B with SystemAreas [S], an empty
                // MappedComponents list and AreComponentMapped false.
                var catalogeData = _availableCatalogues.GroupBy(x => x.CatId).ToList();

                foreach (var record in catalogeData)
                {
                    if (record.Any())
                    {
                        // The entry is built from the first row in the whole list with that CatId.
                        // The component and system area names are gathered from every row with
                        // that CatId, skipping blank names.
                        AvailableCatalogueList.Add(new AvailableCatalogResponseViewModel(_availableCatalogues.FirstOrDefault(x => x.CatId == record.FirstOrDefault().CatId), this.NavigationContext, false)
                        {
                            MappedComponents = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId) == true ? _availableCatalogues.Where(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.ComponentName).ToList() : new List<string>(),
                            SystemAreas = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId) == true ? _availableCatalogues.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.SystemAreaName).ToList() : new List<string>(),
                            AreComponentMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId),
                            AreSystemAreasMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId)
                        });
                    }
                }

            }
            if (CataloguePartList == null)
            {
                // The handlers are attached only when the collection is created, so repeated calls
                // do not subscribe twice.
                CataloguePartList = new CatalogueItemScrollCollectionViewModel(this.NavigationContext, _vesselId);
                CataloguePartList.OnRefreshComplete += OnCataloguePartListLoaded;
                CataloguePartList.SelectedItemChanged = CatalogueItemsChanged;
            }

            if (!string.IsNullOrWhiteSpace(_orderLineParameters.CatalogueId))
            {
                // Setting the field bypasses the property setter. The change is raised by hand,
                // and the selection handler is then awaited directly with false.
                _selectedCatalogue = AvailableCatalogueList.FirstOrDefault(x => x.CatId == _orderLineParameters.CatalogueId);
                RaisePropertyChanged(() => SelectedCatalogue);
                await OnSelectedCatalogChangedAsync(false);
            }
        }

        /// <summary>
        /// Runs after every refresh of the catalogue part list. It reapplies the selected catalogue
        /// and selects the first item, or null when the list is empty.
        /// </summary>
        private void OnCataloguePartListLoaded()
        {

            SetCatalogPartListLoaded();
            CataloguePartList.SelectedCatalog = SelectedCatalogue;
            CataloguePartList.SelectedItem = CataloguePartList.FirstOrDefault();
        }
        #endregion
    }
}
