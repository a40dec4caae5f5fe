/*
 * Handles the wizard step's choice between taking order lines from vessel inventory or from a
 * catalogue, and calls the marketplace API. Toggling the option either opens the no-catalogue
 * reason view (inventory) or asks for confirmation when live lines exist (catalogue). Both paths
 * empty the basket, set IsFromInventory and then run OnOrderLineOptionSelected to reset the cached
 * trees and reload data. SetGoNext later turns the basket into SharedData's order line details and
 * part list, with cost totals. Each marketplace call first fetches a token, then wraps the API
 * call in AddIsBusy/RemoveIsBusy and swallows cancellation, so callers get null, false or an
 * unchanged field.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
using CommonServiceLocator;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Runs when the wizard moves forward and needs an Entity plus a non-empty basket;
        /// otherwise it clears any existing order lines and part list, and in both cases it resets
        /// IsWizardStepBack.
        /// </summary>
        public async Task SetGoNext()
        {
            if (SharedData.Entity != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                // Copies the token only when one is present, so a token already held in SharedData
                // is not overwritten with null.
                if(_orderLineParameters.BelvitoToken != null)
                {
                    SharedData.BelvitoToken = _orderLineParameters.BelvitoToken;
                }

                // Catalogue lines need no reason for skipping the catalogue, so the reason is
                // cleared before SetCatalogueGoNext is awaited.
                if(IsFromCatalog)
                {
                    SharedData.CatalogId = SelectedCatalogue.CatId;
                    SharedData.OrderLinesNotFromCatalogReason = null;
                    await SetCatalogueGoNext();
                }

                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    // Catalogue items are priced from the supplier unit cost and others from the
                    // last purchase cost: quantity 3 at BaseSupplierUnitCost 12.5 gives 37.5, and
                    // quantity 3 at LastPurchaseCostValue 10 gives 30.
                    x.EstimatedCostValue = !(string.IsNullOrWhiteSpace(x.CatalogueId)) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue;
                    // Flags only new lines (no OrderLineId) while a marketplace catalogue is
                    // available, if the item was not already reported missing there and has no
                    // catalogue source id.
                    x.IsItemNotValidatedWithMarketPlace = string.IsNullOrWhiteSpace(x.OrderLineId) && SharedData.IsMarketPlaceCatalogAvailable && !x.ItemNotFoundInMarketPlace && string.IsNullOrWhiteSpace(x.CatalogItemSourceId);
                    x.SetStartMarkDirty();
                });

                // Deleted lines are left out of the total: lines of 37.5 and 30 plus a deleted 20
                // give 67.5.
                SharedData.LastPurchaseCost = SharedData.SelectedItemBasket?.Where(x => !x.IsDeleted).Sum(x => x.EstimatedCostValue) ?? 0;
                // Keeps saved lines even when deleted, so their deletion is sent, and keeps new
                // lines only when not deleted; a new line that was removed is dropped. In a copy
                // order every OrderLineId is sent as null.
                SharedData.Entity.OrderLineDetails = SharedData.SelectedItemBasket.Where(x =>!string.IsNullOrWhiteSpace(x.OrderLineId) || (string.IsNullOrWhiteSpace(x.OrderLineId) && !x.IsDeleted)).Select(x => new CreateRequisitionLineDetails
                {
                    AccountId = SharedData.AccountId,
                    EquipmentId = x.ComponentId,
                    QuantityRemainingOnBoard = x.QuantityROB.GetValueOrDefault(),
                    OrderLineId = SharedData.IsCopyOrder ? null : x.OrderLineId,
                    QuantityRequired = Convert.ToInt32(x.QuantityRequired),
                    VesselInventoryId = x.VesselInventoryId,
                    IsDeleted = Convert.ToBoolean(x.IsDeleted),
                    Unit = x.MeasurUnit,
                    PurchaseBasketIds = x.PurchaseBasketIds,
                    IsItemNotValidatedWithMarketPlace = x.IsItemNotValidatedWithMarketPlace,
                    ItemNotFoundInMarketPlace = x.ItemNotFoundInMarketPlace,
                }).ToList();
                // Built from every basket item, deleted ones included; in catalogue mode the
                // catalogue and component fields come from the current selection rather than from
                // the item.
                SharedData.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(SharedData.SelectedItemBasket.Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext)
                {
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    },
                    QuantityRequired = x.QuantityRequired,
                    IsDeleted = x.IsDeleted,

                    EstimatedCostValue = !(string.IsNullOrWhiteSpace(x.CatalogueId)) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue,
                    CatalogueName = IsFromCatalog && SelectedCatalogue != null ? SelectedCatalogue.CatalogName : null,
                    ComponentId = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.ComponentId : x.ComponentId,
                    ComponentName = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.ComponentName : x.ComponentName,
                    ModelName = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.Model : x.ModelName,
                    IsCatalogItemMappedToInventory = !string.IsNullOrWhiteSpace(x.CatalogueItemId) && !string.IsNullOrWhiteSpace(x.VesselInventoryId),
                    OrderLineFromCatalog = IsFromCatalog,
                    OrderLineFromInventory = IsFromInventory,
                    IsItemNotValidatedWithMarketPlace = x.IsItemNotValidatedWithMarketPlace,
                    ItemNotFoundInMarketPlace = x.ItemNotFoundInMarketPlace,
                }).ToList());

                // IsDangerousGood is compared with true, so a null value counts as not hazardous;
                // deleted parts are ignored.
                SharedData.IsHazardousMaterial = SharedData.PartList.Any(x => x.IsDangerousGood == true && !x.IsDeleted);
            }
            else if (SharedData.Entity != null && SharedData.PartList != null)
            {
                // Reached when the basket is null or empty, so no stale lines or parts carry over
                // to later steps.
                SharedData.Entity.OrderLineDetails.Clear();
                SharedData.PartList.Cleanup();
            }
            SharedData.IsWizardStepBack = false;
        }
        /// <summary>
        /// Does nothing unless a component id is known; the vessel is passed with only its
        /// identifier set.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                UserMenuItem vessel = new UserMenuItem
                {
                    Identifier = SharedData.VesselId,
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, vessel, null, true, false, false, null, false);
            }
        }

        #region Private Methods

        /// <summary>
        /// Discards the returned task so the async handler can serve as a plain callback.
        /// </summary>
        private void OnOrderLineOptionChange(bool selectedOption)
        {
            _ = OnOrderLineOptionChangeAsync(selectedOption);
        }

        private async Task OnOrderLineOptionChangeAsync(bool selectedOption)
        {
            // True means inventory: the user must first give a reason for not using the catalogue,
            // and the switch itself happens in OnSaveNoCatalogOrderLineReason.
            if (selectedOption)
            {
                // IsItemAddedInBasket is true only when the basket has at least one live line.
                OrderLineParameters orderLineParameters = new OrderLineParameters()
                {
                    IsItemAddedInBasket = SharedData.SelectedItemBasket != null &&
                        SharedData.SelectedItemBasket.Any(x => !x.IsDeleted),
                    OnSaveNoCatalogOrderLineReason = OnSaveNoCatalogOrderLineReason
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateNoCatalogOrderLineReasonView(NavigationContext, orderLineParameters);
            }
            else
            {
                // Confirmation is needed only when the basket holds at least one line that is not
                // deleted.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => !x.IsDeleted))
                {
                    // Only a true answer removes lines; null or false restores the previous
                    // option.
                    VMService.DialogService.Confirm("A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nAre you sure you want to continue?", async obj =>
                    {
                        if (obj != null && obj == true)
                        {
                            // In edit mode lines are marked deleted instead of removed, so
                            // SetGoNext still sends saved lines as deletions.
                            if (SharedData.IsEditMode)
                            {
                                SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsDeleted = true);
                            }
                            else
                            {
                                SharedData.SelectedItemBasket.Clear();
                            }
                            RefreshOrderLineSelected();

                            // Set returns true only when the value actually changed, so data is
                            // reloaded once per real switch.
                            if (Set(() => IsFromInventory, ref _isFromInventory, selectedOption))
                            {
                                await OnOrderLineOptionSelected();
                            }
                        }
                        else
                        {
                            // Raising the change re-syncs the bound control with the unchanged
                            // value, and IsFromCatalog is kept as its opposite.
                            RaisePropertyChanged(() => IsFromInventory);
                            IsFromCatalog = !IsFromInventory;
                        }
                    });
                }
                else
                {
                    if (Set(() => IsFromInventory, ref _isFromInventory, selectedOption))
                    {
                        await OnOrderLineOptionSelected();
                    }
                }
            }
        }

        private void OnSaveNoCatalogOrderLineReason(string reason, bool changeOption)
        {
            _ = OnSaveNoCatalogOrderLineReasonAsync(reason, changeOption);
        }

        /// <summary>
        /// Callback from the reason view; changeOption true performs the switch to inventory, false
        /// reverts the toggle the same way as a declined confirmation.
        /// </summary>
        private async Task OnSaveNoCatalogOrderLineReasonAsync(string reason, bool changeOption)
        {
            if (SharedData != null)
            {
                SharedData.OrderLinesNotFromCatalogReason = reason;
            }
            if (changeOption)
            {
                // Same removal rule as the confirmation path: edit mode marks lines deleted, new
                // requisitions clear the basket.
                if (SharedData.IsEditMode)
                {
                    SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsDeleted = true);
                }
                else
                {
                    SharedData.SelectedItemBasket.Clear();
                }
                RefreshOrderLineSelected();

                if (Set(() => IsFromInventory, ref _isFromInventory, changeOption))
                {
                    await OnOrderLineOptionSelected();
                }
            }
            else
            {
                RaisePropertyChanged(() => IsFromInventory);
                IsFromCatalog = !IsFromInventory;
            }
        }

        /// <summary>
        /// Drops whichever cached data belongs to the option being left, then loads data for the
        /// new option; SetMarketPlaceTexts runs after either path.
        /// </summary>
        private async Task OnOrderLineOptionSelected()
        {
            if (IsFromInventory)
            {
                if (_sectionsGroupTree != null)
                {
                    _sectionsGroupTree = null;
                }
                if (_cataloguePartList != null)
                {
                    _cataloguePartList = null;
                }
                if (SharedData != null)
                {
                    SharedData.CatalogId = null;
                    // Marketplace availability for inventory lines comes from the order line
                    // parameters, and the catalogue id is cleared because none applies.
                    SharedData.IsMarketPlaceCatalogAvailable = _orderLineParameters.IsBelvitoCatalogAvailable;
                }
                // Set before GetData, which runs straight after it.
                _locateComponent = true;
                await GetData();
            }
            else
            {
                if (_categoryComponent != null)
                {
                    // Cleanup runs before the field is nulled so the collections are released, not
                    // just dereferenced.
                    _categoryComponent.Cleanup();
                    _categoryComponent = null;
                }
                if (_partList != null)
                {
                    _partList.Cleanup();
                    _partList = null;
                }
               
                OnAddFromCatalogueSelected();
            }
           SetMarketPlaceTexts();
        }
        #endregion

        #region Commands
        /// <summary>
        /// PartHasImage is compared with true, so null disables the command.
        /// </summary>
        private bool CanViewConsumableImage()
        {
            return PartList != null &&
                PartList.SelectedItem != null &&
                PartList.SelectedItem.PartHasImage == true;
        }
        private void ViewConsumableImage()
        {
            // VivId is null when nothing is selected.
            PMSNavigationParameter pmsNavigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                VivId = PartList != null && PartList.SelectedItem != null
            ? PartList.SelectedItem.VesselInventoryId : null
            };
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, pmsNavigationParameter);
        }

        /// <summary>
        /// Returns null when the request is cancelled; the busy indicator is released in finally on
        /// every outcome and the helper is disposed by using.
        /// </summary>
        public async Task<BelvitoTokenResponse> GetBelvitoToken()
        {
            BelvitoTokenResponse belvitoToken = null;
            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    belvitoToken = await apiHelper.GetMarketPlaceToken(_vesselId);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return belvitoToken;
        }

        /// <summary>
        /// A missing token still sends the request, only without AccessToken and BaseUrl. The
        /// result is stored in _marketPlaceCategoryDetail rather than returned, and a cancellation
        /// leaves the earlier value in place.
        /// </summary>
        public async Task GetMarketPlaceCategoryDetailForComponent(VesselInventoryResponseWrapper selectedItem)
        {
            MarketplaceApiRequest request = new MarketplaceApiRequest
            {
                VesselId = _orderLineParameters.VesselId,
                ComponentId = selectedItem?.ComponentId,
            };
            // The token fetch has its own busy scope that ends before the category request starts
            // its scope.
            var belvitoToken = await GetBelvitoToken();

            if (belvitoToken != null)
            {
                request.AccessToken = belvitoToken.AccessToken;
                request.BaseUrl = belvitoToken.BaseUrl;
            }

            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    _marketPlaceCategoryDetail = await apiHelper.GetMarketplaceCategoryDetailForComponent(request);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Returns false when the check is cancelled, so a cancelled check reads the same as a port
        /// without offers.
        /// </summary>
        private async Task<bool> CheckAnyMarketPlaceOfferAvailableForSelectedPort()
        {
            bool hasAnyMarketPlaceOffersAvailableOnSelectedPort = false;
            BelvitoApiRequest request = new BelvitoApiRequest
            {
                CoyId = SharedData.AccountingCompanyId ?? SharedData.VesselHeaderDetail.VesselDetail.CoyId,
                VesselId = SharedData.VesselId,
                PortCode = SharedData.SelectedPortUnCode,
                OrderId = SharedData.OrderId
            };

            var belvitoToken = await GetBelvitoToken();

            if (belvitoToken != null)
            {
                request.AccessToken = belvitoToken.AccessToken;
                request.BaseUrl = belvitoToken.BaseUrl;
            }

            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    hasAnyMarketPlaceOffersAvailableOnSelectedPort = await apiHelper.CheckAvailableMarketPlaceOffersForPort(request);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return hasAnyMarketPlaceOffersAvailableOnSelectedPort;
        }

        /// <summary>
        /// Returns null on cancellation, so callers have to check for null as well as for an empty
        /// list.
        /// </summary>
        private async Task<List<EvraTo.Contracts.Custom.Catalogue.CatalogueDetailsResponse>> GetMarketPlaceProducts(BelvitoProductRequest request)
        {
            List<EvraTo.Contracts.Custom.Catalogue.CatalogueDetailsResponse> marketPlaceProducts = null;
            using (MarketPlaceApiMethods apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    marketPlaceProducts = await apiHelper.GetMarketPlaceProducts(request);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return marketPlaceProducts;
        }
        #endregion
    }
}
