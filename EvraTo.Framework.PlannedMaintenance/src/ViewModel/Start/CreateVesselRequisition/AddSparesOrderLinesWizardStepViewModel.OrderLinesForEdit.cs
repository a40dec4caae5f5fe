/*
 * Loads and reshapes the spare-part lines held in SharedData.SelectedItemBasket for a requisition
 * wizard step. Lines come from one of three places: the basket's own saved order lines, a vessel
 * inventory lookup for several items (purchase basket or catalogue selection), or a single
 * inventory item. The inventory paths end by clearing and refilling the shared basket. Each
 * service call is wrapped in AddIsBusy/RemoveIsBusy with a fresh cancellation token, and a
 * cancelled call leaves the basket or hierarchy as it was. LocateComponentAsync builds
 * _componentHierarchy from a preselected tree or a hierarchy lookup, then traverses it.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Prepares the basket for editing: it makes sure a basket exists, loads saved lines when
        /// the entry route allows it, resets copied lines and updates the missing-details flag.
        /// </summary>
        private async Task GetOrderLinesForEdit()
        {
            if (SharedData.SelectedItemBasket == null)
            {
                // InitialiseItemBasket runs only when there is no basket yet; the load below
                // dereferences SelectedItemBasket without a null check.
                InitialiseItemBasket();
            }

            // Saved lines are loaded only when the step was not opened from check spares, the
            // order type is not Direct and no catalogue is preselected. In any other case the
            // current basket contents are kept.
            if (!SharedData.IsFromCheckSpares && SharedData.OrderType != PurchaseOrderType.Direct && !SharedData.IsCataloguePreSelected)
            {
                AddIsBusy();
                // The finally block releases the busy indicator even when loading throws; the
                // exception itself still propagates to the caller.
                try
                {
                    await SharedData.SelectedItemBasket.GetOrderLinesAsync();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // For a copied order, clearing OrderLineId makes every line count as unsaved, the same
            // test SetCatalogueSelectedList applies. Quantities are reset to 0 so each line must
            // be re-entered.
            if (SharedData.IsCopyOrder && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    x.OrderLineId = null;
                    x.QuantityRequired = 0;
                });
            }

            // The flag is set when at least one line has a blank maker reference number; a null or
            // empty basket passes false.
            SharedData.SetMissingDetails(SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => string.IsNullOrWhiteSpace(x.MakerReferenceNumber)));
        }

        /// <summary>
        /// Fetches inventory details for the requested items and rebuilds the basket from them for
        /// a purchase basket, or merges them with the catalogue selection. A null request skips the
        /// call, so nothing changes.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<VesselInventoryRequest> request)
        {
            List<VesselInventoryResponse> data = null;
            if (request != null)
            {
                AddIsBusy();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A null or empty response, including one caused by cancellation, leaves the basket
            // untouched.
            if (data != null && data.Any())
            {
                if (_orderLineParameters.IsFormPurchaseBasket)
                {
                    var sparePartList = new List<VesselInventoryResponseWrapper>();
                    // Numbering starts at 1 and advances only for non-null items, so a response of
                    // [A, null, B] numbers A as 1 and B as 2.
                    int spareIndex = 1;

                    foreach (var item in data)
                    {
                        if (item != null)
                        {
                            // PurchaseBasketIds are carried over from the request entry with the
                            // same VesselInventoryId. If there is no match, the line gets null.
                            var inventory = request.FirstOrDefault(x => x.VesselInventoryId == item.VesselInventoryId);
                            item.OrderLineNumber = spareIndex;
                            sparePartList.Add(new VesselInventoryResponseWrapper(item, NavigationContext, false) { PurchaseBasketIds = inventory?.PurchaseBasketIds });

                            spareIndex++;
                        }
                    }

                    // If no basket exists, the list built above is discarded.
                    if (SharedData.SelectedItemBasket != null)
                    {
                        SharedData.SelectedItemBasket.Clear();
                        SharedData.SelectedItemBasket.AddRange(sparePartList);
                    }
                }
                else if (IsFromCatalog)
                {
                    SetCatalogueSelectedList(data);
                }
            }
        }

        /// <summary>
        /// Merges the user's unsaved catalogue lines into freshly fetched inventory data, then
        /// replaces the basket with the result. Both filters keep only lines with no OrderLineId, a
        /// positive quantity, not sorted and dirty. Edits are lines that have a VesselInventoryId;
        /// additions are lines that lack one.
        /// </summary>
        private void SetCatalogueSelectedList(List<VesselInventoryResponse> data)
        {
            List<VesselInventoryResponseWrapper> editList = SharedData.SelectedItemBasket
                .Where(x => string.IsNullOrWhiteSpace(x.OrderLineId) &&
                    !string.IsNullOrWhiteSpace(x.VesselInventoryId) && x.QuantityRequired != null && x.QuantityRequired > 0 && !x.IsSorted && x.IsDirty).ToList();
            List<VesselInventoryResponseWrapper> addList = SharedData.SelectedItemBasket
                .Where(x => string.IsNullOrWhiteSpace(x.OrderLineId) &&
                    string.IsNullOrWhiteSpace(x.VesselInventoryId) && x.QuantityRequired != null && x.QuantityRequired > 0 && !x.IsSorted && x.IsDirty).ToList();

            if (editList != null && editList.Any() && data != null && data.Any())
            {
                editList.ForEach(x =>
                {
                    // Edits are matched by CatalogueItemId, and the first match wins. An edit with
                    // no matching inventory row is lost when the basket is replaced below.
                    var vesselInventory = data.FirstOrDefault(y => y.CatalogueItemId == x.CatalogueItemId);
                    if (vesselInventory != null)
                    {
                        vesselInventory.QuantityRequired = x.QuantityRequired;
                        vesselInventory.OrderLineNumber = x.OrderLineNumber;
                        // The filter guarantees this OrderLineId is blank, so the merged row also
                        // counts as unsaved.
                        vesselInventory.OrderLineId = x.OrderLineId;

                    }
                });
            }

            if (addList != null && addList.Any())
            {
                // Additions become new response rows appended to data. CatalogueId falls back to
                // CatalogueSourceId, and the component and model names come from
                // SelectedCatalogueComponent rather than from the line.
                data.AddRange(addList.Select(y => new VesselInventoryResponse()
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
                    RecommendedQuantity = y.RecommendedQuantity,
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
                    PlateSheetNumber = y.PlateSheetNumber,
                    QuantityRequired = y.QuantityRequired,
                    UnitCost = y.UnitCost,
                    VesselInventoryId = y.VesselInventoryId,
                    OrderLineId = y.OrderLineId,
                    ComponentName = SelectedCatalogueComponent?.ComponentName,
                    ModelName = SelectedCatalogueComponent?.Model
                }));
            }

            // The basket is rebuilt only from data, so any earlier line that is not in data is
            // dropped. Each row is wrapped with the true flag and IsSorted reset to false.
            if (data != null && data.Any())
            {
                SharedData.SelectedItemBasket.Clear();
                SharedData.SelectedItemBasket.AddRange(data.Where(y => y != null).Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, true) { IsSorted = false }).ToList());
            }
        }

        private async Task GetSparePartDetails(VesselInventoryRequest request)
        {
            VesselInventoryResponse data = null;
            if (request != null)
            {
                AddIsBusy();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetail(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (data != null)
            {
                data.OrderLineNumber = 1;
                data.QuantityRequired = 0;

                if (SharedData.SelectedItemBasket != null)
                {
                    SharedData.SelectedItemBasket.Clear();
                    SharedData.SelectedItemBasket.AddRange(new List<VesselInventoryResponseWrapper>() { new VesselInventoryResponseWrapper(data, NavigationContext, true) });
                    // The estimated cost uses BaseSupplierUnitCost when the line has a CatalogueId
                    // and LastPurchaseCostValue otherwise. For example, quantity 3 at a unit cost
                    // of 12.5 gives 37.5.
                    SharedData.SelectedItemBasket.ToList().ForEach(x => x.EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue);
                }
            }
        }

        /// <summary>
        /// Sets _componentHierarchy before TraverseThroughComponentAreaList walks it. A preselected
        /// tree takes precedence over the service lookup.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            if ((_orderLineParameters.SelectedTreeHierarchy != null) && _orderLineParameters.SelectedTreeHierarchy.Any())
            {
                // Both sources are sorted by Index in descending order, so indexes 0, 1, 2 become
                // 2, 1, 0.
                this._componentHierarchy = _orderLineParameters.SelectedTreeHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                await GetSelectedComponentPathList();
            }

            await TraverseThroughComponentAreaList();
        }

        private async Task GetSelectedComponentPathList()
        {
            AddIsBusy();
            // Any previous token is released before a new one is created for this lookup.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Without both a vessel id and a component id, no call is made and the list stays
                // empty.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    // SystemAreaId is passed as null, so the lookup is keyed on the vessel and
                    // component only.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result keeps whatever _componentHierarchy already held when
            // traversal runs.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this._componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }
    }
}
