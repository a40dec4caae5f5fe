/*
 * Fills and refreshes the shared item basket for a vessel requisition wizard step. The basket is
 * created on demand from order-line parameters. It is then filled in one of three ways: loaded
 * from the existing order, replaced with inventory details fetched for one or many requests, or
 * merged with catalogue selections. Every service call follows the same pattern: raise the busy
 * state, create a cancellation token, ignore cancellation, and clear the busy state in finally. A
 * cancelled call therefore leaves its result null and the basket untouched. Locating a component
 * resolves a hierarchy, taken from the parameters or fetched from the vessel service and sorted by
 * descending Index, before traversing it.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.CommandWpf;

    using CommonServiceLocator;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Catalogue;
    using EvraTo.Framework.Common.Model.Marine.PMSOrders;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using EvraTo.Framework.Resource.Custom;

    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Replaces the shared basket with a new collection. CoyId comes from the order's own
        /// company when copying and from the accounting company otherwise. IsEditMode is set for
        /// both edit and copy.
        /// </summary>
        private void InitialiseItemBasket()
        {
            this.SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(
                this.NavigationContext,
                new OrderLineParameters
                {
                    VesselId = this._vesselId,
                    ComponentId = this._orderLineParameters.ComponentId,
                    CoyId = this.SharedData.IsCopyOrder ? this._ordersCoyId : this.SharedData.AccountingCompanyId,
                    OrderNumber = this.SharedData.OrderNumber,
                    IsEditMode = this.SharedData.IsEditMode || this.SharedData.IsCopyOrder,
                    CurrencyName = this.SharedData.CurrencyName,
                    ParentId = this.ID
                });
        }

        /// <summary>
        /// Makes sure a basket exists, loads the order's lines when allowed, and, for a copy,
        /// strips each line of its id and quantity. It then sets the missing-details flag from the
        /// result.
        /// </summary>
        private async Task GetOrderLinesForEdit()
        {
            if (this.SharedData.SelectedItemBasket == null)
            {
                this.InitialiseItemBasket();
            }

            // Loading is skipped when the step comes from check spares, when the order type is
            // Inventory, or when a catalogue is preselected. In those cases the basket keeps
            // whatever it already holds.
            if (this.SharedData.IsFromCheckSpares == false && this.SharedData.OrderType != PurchaseOrderType.Inventory && !this.SharedData.IsCataloguePreSelected)
            {
                // Because RemoveIsBusy sits in finally, the busy count stays balanced even if the
                // load throws.
                this.AddIsBusy();
                try
                {
                    await this.SharedData.SelectedItemBasket.GetOrderLinesAsync();
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            if (this.SharedData.IsCopyOrder && this.SharedData.SelectedItemBasket != null && this.SharedData.SelectedItemBasket.Any())
            {
                // Iterates over a snapshot, so every copied line ends with a null OrderLineId and
                // a QuantityRequired of 0.
                this.SharedData.SelectedItemBasket.ToList().ForEach(x =>
                    {
                        x.OrderLineId = null;
                        x.QuantityRequired = 0;
                    });
            }

            // The flag is true only when at least one line has a blank maker reference. An empty
            // or null basket gives false.
            this.SharedData.SetMissingDetails(this.SharedData.SelectedItemBasket != null && this.SharedData.SelectedItemBasket.Any(x => string.IsNullOrWhiteSpace(x.MakerReferenceNumber)));
        }

        /// <summary>
        /// Fetches inventory details for a batch of requests. It then rebuilds the basket as a
        /// purchase-basket list or hands the data to the catalogue merge, depending on the step's
        /// mode.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<VesselInventoryRequest> request)
        {
            // Stays null when the request list is null or the call is cancelled, so the rest of
            // the method does nothing.
            List<VesselInventoryResponse> data = null;

            if (request != null)
            {
                this.AddIsBusy();
                var cancelToken = this.CreateCurrentCancelationToken();
                try
                {
                    data = await this.VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // pass
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            if (data != null && data.Any())
            {
                // Numbers lines from 1 in response order and skips null responses. For example,
                // responses [A, null, B] give A = 1 and B = 2. PurchaseBasketIds come from the
                // first request with the same VesselInventoryId, or null if none matches.
                if (this._orderLineParameters.IsFormPurchaseBasket)
                {
                    var sparePartList = new List<VesselInventoryResponseWrapper>();
                    var spareIndex = 1;
                    foreach (var item in data)
                    {
                        if (item != null)
                        {
                            var inventory = request.FirstOrDefault(x => x.VesselInventoryId == item.VesselInventoryId);
                            item.OrderLineNumber = spareIndex;
                            sparePartList.Add(new VesselInventoryResponseWrapper(item, this.NavigationContext, false)
                            {
                                PurchaseBasketIds = inventory?.PurchaseBasketIds,
                            });
                            spareIndex += 1;
                        }
                    }

                    // The basket is replaced wholesale, but only if it already exists. Otherwise
                    // the built list is discarded.
                    if (this.SharedData.SelectedItemBasket != null)
                    {
                        this.SharedData.SelectedItemBasket.Clear();
                        this.SharedData.SelectedItemBasket.AddRange(sparePartList);
                    }
                }
                else if (this.IsFromCatalog)
                {
                    // The catalogue path keeps unsaved user entries by merging them into the
                    // fetched data before rebuilding the basket.
                    this.SetCatalogueSelectedList(data);
                }
            }
        }

        /// <summary>
        /// Picks basket lines that are unsaved (no OrderLineId), dirty, not sorted and have a
        /// positive quantity. It splits them into lines with a VesselInventoryId and lines without
        /// one.
        /// </summary>
        private void SetCatalogueSelectedList(List<VesselInventoryResponse> data)
        {
            var newItems = this.SharedData.SelectedItemBasket.Where(x =>
                        string.IsNullOrWhiteSpace(x.OrderLineId)
                        && !string.IsNullOrWhiteSpace(x.VesselInventoryId)
                        && x.QuantityRequired != null
                        && (int)x.QuantityRequired > 0
                        && !x.IsSorted
                        && x.IsDirty).ToList();

            // Lines without a VesselInventoryId have no counterpart in the fetched data, so they
            // are carried over separately further down.
            var componentItems = this.SharedData.SelectedItemBasket.Where(x =>
                                    string.IsNullOrWhiteSpace(x.OrderLineId)
                                    && string.IsNullOrWhiteSpace(x.VesselInventoryId)
                                    && x.QuantityRequired != null
                                    && (int)x.QuantityRequired > 0
                                    && !x.IsSorted
                                    && x.IsDirty).ToList();

            // Copies quantity, line number and line id onto the first response with the same
            // CatalogueItemId. Responses with no match keep the values returned by the service.
            if (newItems != null && newItems.Any() && data != null && data.Any())
            {
                newItems.ToList().ForEach(x =>
                {
                    var item = data.FirstOrDefault(y => y.CatalogueItemId == x.CatalogueItemId);
                    if (item != null)
                    {
                        item.QuantityRequired = x.QuantityRequired;
                        item.OrderLineNumber = x.OrderLineNumber;
                        item.OrderLineId = x.OrderLineId;
                    }
                });
            }

            if (componentItems != null && componentItems.Any())
            {
                // Each carried-over line becomes a new response. CatalogueId falls back to
                // CatalogueSourceId. ComponentName and ModelName come from the selected catalogue
                // component and are null when none is selected.
                data.AddRange(componentItems.Select(y => new VesselInventoryResponse
                {
                    ComponentId = y.ComponentId,
                    DangerousGoodType = y.DangerousGoodType,
                    EstimatedPrice = y.EstimatedPrice,
                    ExtraStock = y.ExtraStock,
                    IsCritical = y.IsCritical,
                    IsDangerousGood = y.IsDangerousGood,
                    IsOperationalCritical = y.IsOperationalCritical,
                    IsTechnicalCritical = y.IsTechnicalCritical,
                    LastPurchaseCost = y.LastPurchaseCost,
                    MinimunStock = y.MinimunStock,
                    NewROBQuantity = y.NewROBQuantity,
                    OperationalMinimumQuantity = y.OperationalMinimumQuantity,
                    OrderNumber = y.OrderNumber,
                    PartId = y.PartId,
                    PendingOrderCount = y.PendingOrderCount,
                    QuantityEnquired = y.QuantityEnquired,
                    QuantityRequiredAsPerOPR = y.QuantityRequiredAsPerOPR,
                    QuantityRequiredasPerTech = y.QuantityRequiredasPerTech,
                    QuantityROB = y.QuantityROB,
                    ReconditionedROBQuantity = y.ReconditionedROBQuantity,
                    ReorderLevel = y.ReorderLevel,
                    SystemAreaName = y.SystemAreaName,
                    TechnicalMinimumQuantity = y.TechnicalMinimumQuantity,
                    CatalogueName = y.CatalogueName,
                    Suppliers = y.Suppliers,
                    CatalogItemSourceId = y.CatalogItemSourceId,
                    VlkIdCatalogSource = y.VlkIdCatalogSource,
                    CatalogueId = y.CatalogueId ?? y.CatalogueSourceId,
                    CatalogueItemId = y.CatalogueItemId,
                    DrawingPosition = y.DrawingPosition,
                    MakerReferenceNumber = y.MakerReferenceNumber,
                    MeasurUnit = y.MeasurUnit,
                    OrderLineNumber = y.OrderLineNumber,
                    PartName = y.PartName,
                    QuantityRequired = y.QuantityRequired,
                    UnitCost = y.UnitCost,
                    VesselInventoryId = y.VesselInventoryId,
                    OrderLineId = y.OrderLineId,
                    ComponentName = this.SelectedCatalogueComponent?.ComponentName,
                    ModelName = this.SelectedCatalogueComponent?.Model
                }));
            }

            // Rebuilds the basket from the merged data, dropping null entries. Every line is
            // marked unsorted, so a later merge can pick it up again if it is dirty.
            if (data != null && data.Any())
            {
                this.SharedData.SelectedItemBasket.Clear();
                this.SharedData.SelectedItemBasket.AddRange(data.Where(y => y != null).Select(x => new VesselInventoryResponseWrapper(x, this.NavigationContext, true) { IsSorted = false }).ToList());
            }
        }

        /// <summary>
        /// Fetches one inventory detail and makes it the basket's only line, as line number 1 with
        /// a quantity of 0.
        /// </summary>
        private async Task GetSparePartDetails(VesselInventoryRequest request)
        {
            VesselInventoryResponse data = null;
            if (request != null)
            {
                this.AddIsBusy();
                var cancelToken = this.CreateCurrentCancelationToken();
                try
                {
                    data = await this.VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetail(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // pass
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // A null result, from a null request or a cancelled call, leaves the basket unchanged.
            if (data != null)
            {
                data.OrderLineNumber = 1;
                data.QuantityRequired = 0;
                if (this.SharedData.SelectedItemBasket != null)
                {
                    this.SharedData.SelectedItemBasket.Clear();
                    this.SharedData.SelectedItemBasket.AddRange(new List<VesselInventoryResponseWrapper> { new VesselInventoryResponseWrapper(data, this.NavigationContext, true) });
                    // Estimated cost is quantity times LastPurchaseCostValue when CatalogueId is
                    // blank, and quantity times BaseSupplierUnitCost otherwise. For example,
                    // quantity 3 and last purchase cost 10 give 30.
                    this.SharedData.SelectedItemBasket.ToList().ForEach(x => x.EstimatedCostValue = string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue : Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost));
                }
            }
        }

        /// <summary>
        /// Prefers the hierarchy passed in the parameters and falls back to fetching it. Both
        /// routes sort by descending Index before the traversal runs.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            if (this._orderLineParameters.SelectedTreeHierarchy != null && this._orderLineParameters.SelectedTreeHierarchy.Any())
            {
                this._componentHierarchy = this._orderLineParameters.SelectedTreeHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                // Only reached when the parameters carry no hierarchy or an empty one.
                await this.GetSelectedComponentPathList();
            }

            // Traverse through arealist
            await this.TraverseThroughComponentAreaList();
        }

        /// <summary>
        /// Asks the vessel service for the path of the current component and stores it sorted from
        /// the highest Index down.
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            this.AddIsBusy();
            // Releases any earlier token before creating a new one, so this call replaces whatever
            // request was tracked before.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Without both a vessel id and a component id, no call is made and the list stays
                // empty.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = this._vesselId,
                        ComponentId = this._componentId,
                        SystemAreaId = null
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // pass
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // _componentHierarchy is overwritten only for a non-empty result. A failed, cancelled
            // or skipped fetch keeps the previous hierarchy.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Indexes 0, 1, 2 come out as 2, 1, 0.
                this._componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }
    }
}
