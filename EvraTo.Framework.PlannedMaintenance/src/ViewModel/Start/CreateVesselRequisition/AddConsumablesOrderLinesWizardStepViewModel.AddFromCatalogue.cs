/*
 * Backs the "add from catalogue" part of a wizard step that builds a consumables requisition for
 * one vessel. GetApplicableCatalogues loads the catalogues available to the vessel into
 * _availableCatalogues and records them on _orderLineParameters. OnAddFromCatalogSelectedAsync
 * needs that result to build one view model per catalogue id, and it creates the catalogue item
 * collection once. Each time that collection finishes refreshing, the loaded items are matched
 * against SharedData.SelectedItemBasket to copy quantities and line numbers, then reordered so
 * basket items come first. SetMarketPlaceTexts picks a note text from the same parameters based on
 * whether an expected port is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Local;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    // Used for creation of a vessel tech requisition/purchase request on the vessel PMS module.
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Sets the marketplace texts.
        /// </summary>
        private void SetMarketPlaceTexts()
        {
            if (_orderLineParameters != null && _orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
            {
                // Each lookup returns the first text whose VlkId equals the key of the given enum
                // value, or null when none matches.
                MarketPlaceTextResponse requisitionMarketPlaceNoteResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.Requisition_New_Request));
                MarketPlaceTextResponse purchaseRequestMarketPlaceNoteResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.Purchase_Request_New_Request));
                MarketPlaceTextResponse browseInventoryMarketPlaceNoteResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.Browse_Inventory_To_Requistion_Note));
                MarketPlaceTextResponse browseInventoryMarketPlaceRoNoteResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.Requisition_Browse_Inventory_No_Port_Note));

                if (SharedData != null)
                {
                    // The no-port note is applied only when no expected port is set; otherwise
                    // _browseInventoryImportantNote keeps its current value.
                    if (string.IsNullOrWhiteSpace(SharedData.ExpectedPortId))
                    {
                        if (browseInventoryMarketPlaceRoNoteResponse != null)
                        {
                            _browseInventoryImportantNote = browseInventoryMarketPlaceRoNoteResponse.VlkDescription;
                        }
                    }
                }

                // This is raised whenever any marketplace texts exist, even if the note was not
                // changed above.
                RaisePropertyChanged(() => BrowseInventoryImportantNote);
            }
        }

        /// <summary>
        /// Gets the applicable catalogues list.
        /// </summary>
        private async Task GetApplicableCatalogues()
        {
            ReleaseCurrentCancelationToken();

            // This token goes to the service call below, and a cancelled call is swallowed.
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();

            AvailableCatalogRequest request = new AvailableCatalogRequest
            {
                VesselId = _vesselId,
                CatalogueType = EnumsHelper.GetDescription(PurchaseOrderType.Consumable)
            };

            try
            {
                // If the call is cancelled, _availableCatalogues keeps its previous value. The
                // finally block still clears the busy state, and other exceptions propagate after
                // that.
                _availableCatalogues = await VMService.DataService.VesselPMSService.GetAvailableCatalogsForVessel(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result leaves _orderLineParameters unchanged and raises no change
            // for IsCatalogueAvailable.
            if (_availableCatalogues != null && _availableCatalogues.Any())
            {
                _orderLineParameters.IsCatalogueId = true;
                _orderLineParameters.CatalogueIds = _availableCatalogues;

                RaisePropertyChanged(() => IsCatalogueAvailable);
            }
        }

        /// <summary>
        /// Raised when the user select add item from catalog.
        /// </summary>
        private void OnAddFromCatalogueSelected()
        {
            // The task is started but not awaited, so this handler returns before the catalogue
            // list is built.
            OnAddFromCatalogSelectedAsync();
        }

        /// <summary>
        /// Raised when the user selects Add order line from catalog.
        /// </summary>
        private async Task OnAddFromCatalogSelectedAsync()
        {
            // The list is built only once and reused on later calls. It is built only if
            // GetApplicableCatalogues has already filled _availableCatalogues.
            if (AvailableCatalogueList == null && _availableCatalogues != null)
            {
                AvailableCatalogueList = new List<AvailableCatalogResponseViewModel>();

                // Rows are grouped by catalogue id. For example, rows (A, component X), (A,
                // component Y) and (B, area Z) give two entries. A gets MappedComponents [X, Y],
                // AreComponentMapped true and an empty SystemAreas list. B gets SystemAreas [Z].
                List<IGrouping<string, AvailableCatalogResponse>> catalogeData = _availableCatalogues.GroupBy(x => x.CatId).ToList();

                foreach (IGrouping<string, AvailableCatalogResponse> record in catalogeData)
                {
                    if (record.Any())
                    {
                        // The view model is built from the first row with this catalogue id. Other
                        // rows contribute only their component and system area names, with blanks
                        // skipped and duplicates kept.
                        AvailableCatalogueList.Add(new AvailableCatalogResponseViewModel(_availableCatalogues.FirstOrDefault(x => x.CatId == record.FirstOrDefault().CatId), NavigationContext, false)
                        {
                            MappedComponents = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId) ? _availableCatalogues
                                              .Where(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId)
                                              .Select(a => a.ComponentName)
                                              .ToList() : new List<string>(),
                            SystemAreas = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId) ? _availableCatalogues
                                              .Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId)
                                              .Select(a => a.SystemAreaName)
                                              .ToList() : new List<string>(),
                            AreComponentMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId),
                            AreSystemAreasMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId)
                        });
                    }
                }
            }

            // The collection and its handlers are set up only once, so later calls do not
            // subscribe OnCataloguePartListLoaded a second time.
            if (CataloguePartList == null)
            {
                CataloguePartList = new CatalogueItemScrollCollectionViewModel(NavigationContext, _vesselId);
                CataloguePartList.OnRefreshComplete += OnCataloguePartListLoaded;
                CataloguePartList.SelectedItemChanged = CatalogueItemsChanged;
            }

            // When the parameters already name a catalogue, it is preselected through the backing
            // field and its items are loaded. If no entry matches, SelectedCatalogue becomes null.
            if (!string.IsNullOrWhiteSpace(_orderLineParameters.CatalogueId))
            {
                _selectedCatalogue = AvailableCatalogueList.FirstOrDefault(x => x.CatId == _orderLineParameters.CatalogueId);
                RaisePropertyChanged(() => SelectedCatalogue);
                await OnSelectedCatalogChangedAsync(false);
            }
        }

        /// <summary>
        /// Raised when the catalogue part list is loaded.
        /// </summary>
        private void OnCataloguePartListLoaded()
        {
            // The basket sync and sorting run first, so the item selected below is the top item of
            // the reordered list.
            SetCatalogPartListLoaded();

            CataloguePartList.SelectedCatalog = SelectedCatalogue;
            CataloguePartList.SelectedItem = CataloguePartList.FirstOrDefault();
        }

        /// <summary>
        /// Sets the Catalogue part list after loading is completed.
        /// </summary>
        private void SetCatalogPartListLoaded()
        {
            if (CataloguePartList != null && CataloguePartList.Any())
            {
                CataloguePartList.ToList().ForEach(x => 
                {                    
                    // Items are matched on CatalogueItemId equal to CidId. Any match, even a
                    // deleted basket entry, triggers the reset below. Quantity and line data are
                    // copied only from a non-deleted entry.
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.CatalogueItemId == x.CidId))
                    {
                        VesselInventoryResponseWrapper wrapper = SharedData.SelectedItemBasket.FirstOrDefault(y => y.CatalogueItemId == x.CidId && !y.IsDeleted);

                        if (wrapper != null)
                        {
                            x.RequiredQuantity = wrapper.QuantityRequired;
                            // For a copy order, the order line id is cleared while the line number
                            // is still carried over.
                            x.OrderLineId = SharedData.IsCopyOrder ? null : wrapper.OrderLineId;
                            x.OrderLineNumber = wrapper.OrderLineNumber;

                            // The basket entry's source id is the item's internal reference number
                            // when a marketplace catalogue is available, and null otherwise.
                            wrapper.CatalogItemSourceId = SharedData.IsMarketPlaceCatalogAvailable ? x.InternalReferenceNumber : null;

                            // IsSorted is the second sort key below, so matched items rank ahead
                            // of unmatched items that have the same line number.
                            x.IsSorted = true;
                        }

                        x.SetPrivateIsSelected(false);

                        x.SetStartMarkDirty();
                    }

                    // The quantity handler is attached to every loaded item, whether or not it is
                    // in the basket.
                    x.RaiseQuantityRequiredChanged = CatalogueQuantityRequiredChanged;
                });

                GetSortedCataloguePartList();
            }

            // This keeps the highest line number among the loaded items, or 0 when none are
            // loaded. For example, line numbers 3, 7 and 0 give 7.
            _orderSequenceCount = CataloguePartList != null && CataloguePartList.Any() ? CataloguePartList.Max(x => x.OrderLineNumber) : 0;

            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                // Every basket entry gets the current vessel and the delete and quantity handlers,
                // including entries whose items are not in the loaded list.
                SharedData.SelectedItemBasket.ToList().ForEach(x => {
                    x.SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    x.RaiseItemDeleted = SelectedItemDeleted;
                    x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;

                    x.SetStartMarkDirty();
                    });
            }
        }

        /// <summary>
        /// Gets the sorted cataloguepart list.
        /// </summary>
        private void GetSortedCataloguePartList()
        {
            // Items with higher line numbers come first, then items flagged IsSorted, then items
            // ordered by part name, maker reference and component name.
            List<CatalogueItemDetailsResponseViewModel> orderedList = CataloguePartList
                .OrderByDescending(part => part.OrderLineNumber)
                .ThenByDescending(part => part.IsSorted)
                .ThenBy(part => part.PartName)
                .ThenBy(part => part.MakerReferenceNumber)
                .ThenBy(part => part.ComponentName)
                .ToList();

            // The existing collection instance is refilled instead of replaced, so its
            // OnRefreshComplete subscription and SelectedItemChanged handler stay attached.
            CataloguePartList.RemoveRange(CataloguePartList.ToList());
            CataloguePartList.AddRange(orderedList);

            // This runs after the SetStartMarkDirty calls in SetCatalogPartListLoaded. It clears
            // each item's dirty flag and deselects it before commands and the order line selection
            // state are refreshed.
            CataloguePartList.ToList().ForEach(x => {
                x.ClearIsDirty();
                x.IsSelected = false;
                });

            RaiseCommandChanged();
            RefreshOrderLineSelected();
        }
    }
}
