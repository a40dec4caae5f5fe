/*
 * Runs the selected-items basket and search actions of a spares order-line wizard step. It opens
 * the suggested order-line view, keeps quantity changes and deletions in step between the basket
 * and the list the items came from, and builds the requisition lines when the wizard moves
 * forward. When IsFromCatalog is set, the source list is CataloguePartList and items are matched
 * by catalogue item id. Otherwise it is PartList, matched by vessel inventory id. SetGoNext reads
 * SharedData.SelectedItemBasket and writes OrderLineDetails, LastPurchaseCost, PartList and
 * IsHazardousMaterial back into SharedData for later steps.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Utility;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using VesselInventoryResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselInventoryResponseViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Veriy Option Method

        /// <summary>
        /// Does nothing until both _orderLineParameters and PartList are set, so calling it before
        /// the step is loaded has no effect.
        /// </summary>
        private void ShowSuggestedOrderLine()
        {
            if (_orderLineParameters != null && PartList != null)
            {
                EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse component = null;
                if (SelectedCategoryComponent != null)
                {
                    component = new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId,
                    };
                }
                // SharedData.ComponentDetails takes precedence. When both it and
                // SelectedCategoryComponent exist, the component built just above is replaced.
                if (SharedData.ComponentDetails != null)
                {
                    component = SharedData.ComponentDetails;
                }
                // Only parts whose IsSorted is false are passed on. In inventory mode, parts set
                // to zero quantity or deleted get IsSorted true, so they are left out of the
                // suggested order lines.
                var parameters = new OrderLineParameters(NavigationContext)
                {
                    Orderlines = PartList.Where(x => !x.IsSorted).Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false) { IsDeleted = x.IsDeleted }).ToList(),
                    ComponentId = component?.ComponentId,
                    CurrencyName = CurrencyName,
                    VesselId = _vesselId,
                    AccountingCompanyId = _orderLineParameters.AccountingCompanyId,
                    OrderNumber = _orderLineParameters.OrderNumber,
                    CatalogueIds = _orderLineParameters.CatalogueIds,
                    IsCatalogueId = _orderLineParameters.IsCatalogueId,
                };
                // The open flag and the message are set only after navigation is requested.
                // Listeners must subscribe with the same bool type and the same string token to
                // receive the message.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSuggestedOrderLine(NavigationContext, parameters);
                _isRecommendedOrderLineOpen = true;
                Messenger.Default.Send<bool>(true, "Is Recommended Order Line Open");
            }
        }

        /// <summary>
        /// Copies the edited quantity from a basket item back to the matching item in the source
        /// list. Nothing happens if the source list is null or has no matching id.
        /// </summary>
        private void SelectedItemQuantityChanged(VesselInventoryResponseViewModel selectedItem)
        {
            if (IsFromCatalog)
            {
                if (CataloguePartList != null)
                {
                    var catalogueItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CatalogueItemId);
                    if (catalogueItem != null)
                    {
                        catalogueItem.RequiredQuantity = selectedItem.QuantityRequired;
                        // A null or zero quantity clears IsSorted on the catalogue item. For
                        // example, editing a quantity from 3 to 0 leaves the item with
                        // RequiredQuantity 0 and IsSorted false.
                        if (catalogueItem.RequiredQuantity == null || catalogueItem.RequiredQuantity == 0)
                        {
                            catalogueItem.IsSorted = false;
                        }
                    }
                }
            }
            else
            {
                if (PartList != null)
                {
                    var part = PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
                    if (part != null)
                    {
                        part.QuantityRequired = selectedItem.QuantityRequired;
                        // In inventory mode, a null or zero quantity sets IsSorted to true
                        // instead. ShowSuggestedOrderLine then skips that part.
                        if (part.QuantityRequired == null || part.QuantityRequired == 0)
                        {
                            part.IsSorted = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes an item from the selection. It finds the matching basket entry, resets the
        /// source list item to zero quantity with the same IsSorted rule as a zero quantity, and
        /// then updates the basket.
        /// </summary>
        private void SelectedItemDeleted(VesselInventoryResponseWrapper selectedItem)
        {
            VesselInventoryResponseWrapper basketItem = null;
            if (IsFromCatalog)
            {
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedItem.CatalogueItemId))
                {
                    basketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedItem.CatalogueItemId);
                }
                if (CataloguePartList != null)
                {
                    var catalogueItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CatalogueItemId);
                    if (catalogueItem != null)
                    {
                        catalogueItem.SetRequiredQuantity(0);
                        catalogueItem.IsSorted = false;
                    }
                }
            }
            else
            {
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == selectedItem.VesselInventoryId))
                {
                    basketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
                }
                if (PartList != null)
                {
                    var part = PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
                    if (part != null)
                    {
                        part.SetRequiredQuantity(0);
                        part.IsSorted = true;
                    }
                }
            }

            // Uses the OrderLineId of the item passed in, not the basket entry's own id, to decide
            // how to remove it.
            if (basketItem != null)
            {
                // A line that already has an OrderLineId stays in the basket, flagged IsDeleted
                // with quantity 0. SetGoNext then still sends it as a deleted line.
                if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
                {
                    basketItem.IsDeleted = true;
                    basketItem.QuantityRequired = 0;
                }
                else
                {
                    // A line never saved has nothing to delete on the server, so it is removed
                    // from the basket outright.
                    basketItem.IsSorted = true;
                    SharedData.SelectedItemBasket.Remove(basketItem);
                }
            }

            // Runs in every case, even when no basket entry matched, so the selected-lines view
            // reflects the source list changes.
            RefreshOrderLineSelected();
        }

        #endregion

        #region Public Method

        /// <summary>
        /// The main path runs only when there is an entity and a non-empty basket. With an empty
        /// basket, existing order lines and PartList are cleared instead.
        /// </summary>
        public async Task SetGoNext()
        {
            if (SharedData.Entity != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                if (_orderLineParameters.BelvitoToken != null)
                {
                    SharedData.BelvitoToken = _orderLineParameters.BelvitoToken;
                }
                if (IsFromCatalog)
                {
                    SharedData.CatalogId = SelectedCatalogue.CatId;
                    SharedData.OrderLinesNotFromCatalogReason = null;
                    // The catalogue step is awaited before the basket is read below, so its
                    // changes to the basket are included in the costs and lines built next.
                    await SetCatalogueGoNext();
                }

                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    // Catalogue items are costed at quantity × BaseSupplierUnitCost, others at
                    // quantity × LastPurchaseCostValue. For example, quantity 4 at a unit cost of
                    // 12.5 gives 50.
                    x.EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId)
                    ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost)
                    : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue;
                    // Flags only new lines, with no OrderLineId and no CatalogItemSourceId, that
                    // are not marked as not found, while a market place catalogue is available.
                    x.IsItemNotValidatedWithMarketPlace = string.IsNullOrWhiteSpace(x.OrderLineId) && !x.ItemNotFoundInMarketPlace && SharedData.IsMarketPlaceCatalogAvailable && string.IsNullOrWhiteSpace(x.CatalogItemSourceId);
                    x.SetStartMarkDirty();
                });
                // The total skips deleted items. For example, items costing 50 and 20, with the 20
                // one deleted, give a LastPurchaseCost of 50.
                SharedData.LastPurchaseCost = SharedData.SelectedItemBasket?.Where(x => !x.IsDeleted)?.Sum(x => x.EstimatedCostValue);
                // The filter keeps every line that has an OrderLineId, including deleted ones, so
                // the deletions are sent. New lines are kept only if they are not deleted.
                SharedData.Entity.OrderLineDetails = (from x in SharedData.SelectedItemBasket
                                           where !string.IsNullOrWhiteSpace(x.OrderLineId) ||
                                           (string.IsNullOrWhiteSpace(x.OrderLineId) && !x.IsDeleted)
                                           select new CreateRequisitionLineDetails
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
                // Rebuilds PartList from fresh wrappers rather than the basket objects themselves.
                // In catalogue mode with a selected catalogue component, that component's id, name
                // and model replace the item's own.
                SharedData.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>
                (SharedData.SelectedItemBasket.Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false)
                {
                    QuantityRequired = x.QuantityRequired,
                    IsDeleted = x.IsDeleted,
                    EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId)
                     ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost)
                     : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue,
                    CatalogueName = IsFromCatalog && SelectedCatalogue != null ? SelectedCatalogue.CatalogName : null,
                    ComponentId = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.ComponentId : x.ComponentId,
                    ComponentName = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.ComponentName : x.ComponentName,
                    ModelName = IsFromCatalog && SelectedCatalogueComponent != null ? SelectedCatalogueComponent.Model : x.ModelName,
                    IsCatalogItemMappedToInventory = !string.IsNullOrWhiteSpace(x.CatalogueItemId) && !string.IsNullOrWhiteSpace(x.VesselInventoryId),
                    OrderLineFromCatalog = IsFromCatalog,
                    OrderLineFromInventory = IsFromInventory,
                    IsItemNotValidatedWithMarketPlace = x.IsItemNotValidatedWithMarketPlace,
                    ItemNotFoundInMarketPlace = x.ItemNotFoundInMarketPlace,

                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }
                }).ToList());

                // The requisition counts as hazardous if any non-deleted item has IsDangerousGood
                // set to true. Deleted dangerous goods do not count.
                SharedData.IsHazardousMaterial = SharedData.PartList.Any(x => x.IsDangerousGood == true && !x.IsDeleted);
            }
            else if (SharedData.Entity != null && SharedData.PartList != null)
            {
                // This branch runs when the basket is null or empty. It clears the lines built
                // earlier so no stale lines carry forward.
                SharedData.Entity.OrderLineDetails.Clear();
                SharedData.PartList.Cleanup();
            }
            // Reset on every path, including when neither branch ran.
            SharedData.IsWizardStepBack = false;
        }

        private void NavigateComponentDetail()
        {
            // Navigates only when the component details carry a non-blank ComponentId.
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                var userMenuItem = new UserMenuItem() { Identifier = SharedData.VesselId };
                // The vessel menu item carries only the vessel id from SharedData.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                SharedData.ComponentDetails.SystemAreaId,
                SharedData.ComponentDetails.ComponentId,
                null, userMenuItem, null, true, false, false, null, false);
            }
        }

        private bool CanSearch()
        {
            return true;
        }

        private void Search()
        {
            // GetSpareParts is started and not awaited, so Search returns before the results
            // arrive.
            if (CanSearchSpares())
            {
                var resultTask = GetSpareParts();
            }
        }

        private bool CanClearSearch()
        {
            // Clearing is available while either the part name or the maker reference has
            // non-blank text.
            return !string.IsNullOrWhiteSpace(PartName) || !string.IsNullOrWhiteSpace(MakerRefNumber);
        }

        private void ClearSearch()
        {
            PartName = null;
            MakerRefNumber = null;
        }

        private void OnOrderLineOptionChange(bool selectedOption)
        {
            // The async handler is started and its task is not awaited, so this returns before the
            // option change finishes.
            var result = OnOrderLineOptionChangeAsync(selectedOption);
        }
        #endregion
    }
}
