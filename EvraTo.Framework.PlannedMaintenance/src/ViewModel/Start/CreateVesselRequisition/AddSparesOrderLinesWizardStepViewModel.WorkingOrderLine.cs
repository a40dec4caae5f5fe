/*
 * Keeps the wizard's working list of spare order lines (PartList) in step with the shared
 * selection basket (SharedData.SelectedItemBasket) as spares are picked, edited or removed.
 * UpdateSpare merges a single picked part, AddToWorkingOrderLine appends a batch,
 * RemoveOldSpareQuantiy zeroes or drops a line, and UpdateEditedSpare applies catalogue validation
 * results. AddNewPart leaves the step for the add-part screen, carrying a reduced copy of the
 * current lines. _orderSequenceCount holds the highest line number and seeds new lines.
 * isFromValidateSpares lasts for one AddToWorkingOrderLine call, and _supplierList, set by
 * GetSuplierList, feeds UpdateEditedSpare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Wizard Step View Model for Add Spare Order Lines for create vessel requisition
    /// </summary>
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {

        #region Properties      
        #endregion
        #region Methods

        /// <summary>
        /// Merges one picked inventory part into PartList, adding it at the top if its
        /// VesselInventoryId is not yet listed, and then refreshes sorting, the excluded-line count
        /// and the sequence counter.
        /// </summary>
        private void UpdateSpare(VesselInventoryResponse selectedPart)
        {
            if (selectedPart != null)
            {
                _updateQuantityChangeAction = false;
                bool isSpareOrderExist = true;
                // A fresh wrapper is the source of values to copy. When the part is already
                // listed, the existing line is updated in place, so its callbacks and any saved
                // order line id stay with it.
                var part = new VesselInventoryResponseWrapper(selectedPart, NavigationContext);
                part.IsSorted = true;
                part.IsItemNotValidatedWithMarketPlace = false;
                part.ItemNotFoundInMarketPlace = false;
                if (!PartList.Any(x => x.VesselInventoryId == selectedPart.VesselInventoryId))
                {
                    part.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    // A new line is numbered one past the basket size, or 1 when SharedData or its
                    // basket is null. For example, 4 basket items give line number 5.
                    part.OrderLineNumber = ((!(SharedData == null || SharedData.SelectedItemBasket == null)) ? SharedData.SelectedItemBasket.Count : 0) + 1;
                    isSpareOrderExist = false;
                    PartList.Insert(0, part);
                }
                // For a newly inserted part this finds the wrapper that was just inserted, so the
                // copy below runs on it as well.
                var partFromList = PartList.FirstOrDefault(x => x.VesselInventoryId == part.VesselInventoryId);
                if (partFromList != null)
                {
                    // The property writes between these two IsInitialLoad assignments, including
                    // QuantityRequired, run with IsInitialLoad false, after SetStartMarkDirty. The
                    // later ones run with it set back to true.
                    partFromList.IsInitialLoad = false;
                    partFromList.SetStartMarkDirty();
                    partFromList.PartName = part.PartName;
                    partFromList.MakerReferenceNumber = part.MakerReferenceNumber;
                    partFromList.DrawingPosition = part.DrawingPosition;
                    partFromList.PlateSheetNumber = part.PlateSheetNumber;
                    partFromList.IsDangerousGood = part.IsDangerousGood;
                    partFromList.EstimatedPrice = part.EstimatedPrice;
                    partFromList.LastPurchaseCost = part.LastPurchaseCost;
                    partFromList.IsCritical = part.IsCritical;
                    partFromList.TechnicalMinimumQuantity = part.TechnicalMinimumQuantity;
                    partFromList.OperationalMinimumQuantity = part.OperationalMinimumQuantity;
                    partFromList.MinimunStock = part.MinimunStock;
                    partFromList.RecommendedQuantity = part.RecommendedQuantity;
                    partFromList.ReorderLevel = part.ReorderLevel;
                    partFromList.QuantityRequired = part.QuantityRequired;
                    partFromList.IsInitialLoad = true;
                    partFromList.NewROBQuantity = part.NewROBQuantity;
                    partFromList.ReconditionedROBQuantity = part.ReconditionedROBQuantity;
                    partFromList.QuantityROB = part.QuantityROB;
                    // Only a part that was not listed before comes out selected. Re-picking an
                    // existing part clears its selection.
                    partFromList.IsSelected = !isSpareOrderExist;
                    partFromList.CatalogueId = part.CatalogueId;
                    partFromList.CatalogueItemId = part.CatalogueItemId;
                    partFromList.CatalogueSourceId = part.CatalogueId;
                    partFromList.VlkIdCatalogSource = part.VlkIdCatalogSource;
                    partFromList.CatalogueName = part.CatalogueName;
                    // Lines with no quantity or a quantity of zero or less stay flagged as sorted.
                    partFromList.IsSorted = !part.QuantityRequired.HasValue || part.QuantityRequired <= 0;
                    // Catalogue-linked parts are costed at the supplier unit cost and others at
                    // the last purchase cost. Convert.ToDecimal turns a null quantity into 0. For
                    // example, quantity 3 at a unit cost of 12.5 gives 37.5.
                    partFromList.EstimatedCostValue = !string.IsNullOrWhiteSpace(part.CatalogueId) ? Convert.ToDecimal(part.QuantityRequired) * Convert.ToDecimal(part.BaseSupplierUnitCost) : Convert.ToDecimal(part.QuantityRequired) * part.LastPurchaseCostValue;
                    partFromList.RaiseItemDeleted = SelectedItemDeleted;
                    partFromList.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    partFromList.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                    if (SharedData.SelectedItemBasket != null && !SharedData.SelectedItemBasket.Any(a => a.VesselInventoryId == partFromList.VesselInventoryId))
                    {
                        SharedData.SelectedItemBasket.Add(partFromList);
                    }
                }
                GetSortedPartList();
                // Lines whose estimated cost is zero or null are counted as excluded.
                ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                _orderSequenceCount = PartList.Any() ? PartList.Max(x => x.OrderLineNumber) : 0;
                RefreshOrderLineSelected();
            }
        }

        /// <summary>
        /// Adding a new part needs a loaded list, a selected component with a non-blank ComponentId
        /// and the module permission returned for the given security key.
        /// </summary>
        private bool CanAddNewPart()
        {
            return PartList != null && SelectedCategoryComponent != null &&
                !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) && (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission);
        }

        /// <summary>
        /// Opens the add-part screen for the current component. It does nothing until
        /// _orderLineParameters has been set.
        /// </summary>
        private void AddNewPart()
        {
            if (_orderLineParameters != null)
            {
                ComponentSearchResponse component = null;
                if (SelectedCategoryComponent != null)
                {
                    component = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }
                // Component details held in SharedData take precedence over the component built
                // from the tree selection.
                if(SharedData.ComponentDetails != null )
                {
                    component = SharedData.ComponentDetails;
                }
              
                var parameters = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = component,
                    ComponentId = component.ComponentId,
                    ComponentName = component.ComponentName,
                    VesselId = _orderLineParameters.VesselId,
                    CurrencyName = _orderLineParameters.CurrencyName,
                    AccountingCompanyId = _orderLineParameters.AccountingCompanyId,
                    OrderNumber = _orderLineParameters.OrderNumber,
                    Orderlines = PartList != null && PartList.Any() ? PartList.Select(x =>
                    {
                        var item = new VesselInventoryResponseWrapper(new VesselInventoryResponse
                        {
                            VesselInventoryId = x.VesselInventoryId,
                            QuantityRequired = x.QuantityRequired,
                            OrderLineNumber = x.OrderLineNumber
                        }, NavigationContext)

                        { IsSorted = x.IsSorted };

                        return item;
                    }).ToList() : new List<VesselInventoryResponseWrapper>(),
                    OrderType = _orderLineParameters.OrderType
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Appends wrappers for parts whose VesselInventoryId is not already in PartList and then
        /// resynchronises the sequence counter, the basket's deleted flags and the sort order. A
        /// null or empty input changes nothing.
        /// </summary>
        private void AddToWorkingOrderLine(List<VesselInventoryResponseWrapper> selectedParts)
        {
            if (selectedParts != null && selectedParts.Any())
            {
                // Each appended line is a new wrapper around the incoming item's Model, with its
                // displayed fields copied across and the step's callbacks attached.
                PartList.AddRange(selectedParts
                .Where(a => !PartList.Any(b => b.VesselInventoryId == a.VesselInventoryId))
                .Select(x => new VesselInventoryResponseWrapper(x.Model, NavigationContext)
                {
                    IsSorted = true,
                    RaiseItemDeleted = SelectedItemDeleted,
                    QuantityRequired = x.QuantityRequired,
                    CatalogueSourceId = x.CatalogueId,
                    BaseSupplierUnitCost = x.BaseSupplierUnitCost,
                    MappedPrice = x.MappedPrice,
                    CatalogueItemId = x.CatalogueItemId,
                    LastPurchaseCost = x.LastPurchaseCost,
                    CatalogueName = x.CatalogueName,
                    VlkIdCatalogSource = x.VlkIdCatalogSource,
                    IsBelvitoCatalogItemMapped = x.IsBelvitoCatalogItemMapped,
                    PartName = x.PartName,
                    MakerReferenceNumber = x.MakerReferenceNumber,
                    DrawingPosition = x.DrawingPosition,
                    PlateSheetNumber = x.PlateSheetNumber,
                    Suppliers = x.Suppliers,
                    VendorCurrencyCode = x.VendorCurrencyCode,
                    TechnicalMinimumQuantity = x.TechnicalMinimumQuantity,
                    OperationalMinimumQuantity = x.OperationalMinimumQuantity,
                    MinimunStock = x.MinimunStock,
                    RecommendedQuantity = x.RecommendedQuantity,
                    InHouse = x.InHouse,
                    ReorderLevel = x.ReorderLevel,
                    NewROBQuantity = x.NewROBQuantity,
                    ReconditionedROBQuantity = x.ReconditionedROBQuantity,
                    MinimumOrderQuantity = x.MinimumOrderQuantity,
                    QuantityOnOrder = x.QuantityOnOrder,
                    IsAlreadySuggested = x.IsAlreadySuggested,
                    IsDangerousGood = x.IsDangerousGood,
                    CatalogueId = x.CatalogueId,
                    ComponentUid = x.ComponentUid,
                    EstimatedPrice = x.EstimatedPrice,
                    IsCritical = x.IsCritical,
                    IndividualUnitPrice = x.IndividualUnitPrice,
                    IsBelvitoValidatedPartNumber = x.IsBelvitoValidatedPartNumber,
                    IsItemNotValidatedWithMarketPlace = false,
                    ItemNotFoundInMarketPlace = false,
                    IsMarketPalceValidated = x.IsMarketPalceValidated,
                    QuantityROB = x.QuantityROB,
                    IsOPSMapped = x.IsOPSMapped,
                    IsMarketPlaceMapped = x.IsMarketPlaceMapped,
                    ComponentId = x.ComponentId,
                    OrderLineNumber = ++_orderSequenceCount,
                    EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost) : Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue,
                    UnitPrice = x.LastPurchaseCost == null ? 0 : Convert.ToDecimal(x.LastPurchaseCost),
                    Priority = x.Priority,
                    RaiseQuantityRequiredChanged = QuantityRequiredChanged,
                    RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged
                }));

                // Delivery dates on the passed-in items are rewritten in the shared date format,
                // except when the call comes from spare validation. A value that does not parse is
                // left as it is.
                if (!isFromValidateSpares)
                {
                    selectedParts.ForEach(a =>
                    {
                        if (DateTime.TryParse(a.ExpectedDeliveryDate, out var expectedDeliveryDate))
                            a.ExpectedDeliveryDate = expectedDeliveryDate.ToString(SharedData.DateFormat);
                    });
                }

                // The running sequence is set to the highest line number currently in the list;
                // with an empty list the value is 0.
                PartList.ToList().ForEach(a =>
                {
                    _orderSequenceCount = PartList.Where(b => b != null)
                        .OrderByDescending(b => b.OrderLineNumber).FirstOrDefault()?.OrderLineNumber ?? 0;
                });
                // A basket item marked deleted is restored when its list line has no saved order
                // line id or no list line matches it. Items whose line has an id keep the deleted
                // mark.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
                {
                    SharedData.SelectedItemBasket.ToList().ForEach(a =>
                    {
                        var data = PartList.FirstOrDefault(b => b.VesselInventoryId == a.VesselInventoryId);
                        if (a.IsDeleted == true && string.IsNullOrWhiteSpace(data?.OrderLineId))
                        {
                            a.IsDeleted = false;
                        }
                    });
                }
                GetSortedPartList();
                // The flag is reset so that the skipped date reformatting applies to a single call
                // only.
                isFromValidateSpares = false;
            }
        }

        /// <summary>
        /// Stores the supplier text that UpdateEditedSpare assigns to an edited line that has no
        /// catalogue source.
        /// </summary>
        private void GetSuplierList(string supplierList)
        {
            _supplierList = supplierList;
        }

        /// <summary>
        /// Takes a spare out of the order. A line already saved (it has an OrderLineId) is kept but
        /// marked deleted with quantity 0, while an unsaved line has its quantity set to 0 and is
        /// dropped from the basket.
        /// </summary>
        private void RemoveOldSpareQuantiy(string vivId)
        {
            var partListItem = PartList.FirstOrDefault(x => x.VesselInventoryId == vivId);
            if (partListItem != null)
            {
                // The line is flagged sorted, and its quantity is zeroed whether or not it was
                // saved.
                partListItem.IsSorted = true;
                if (!string.IsNullOrWhiteSpace(partListItem.OrderLineId))
                {
                    partListItem.IsDeleted = true;
                }
                partListItem.QuantityRequired = 0;
            }
            if (SharedData.SelectedItemBasket != null)
            {
                var partItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == vivId);
                // The basket entry is marked deleted rather than removed when its list line
                // carries an OrderLineId, so the saved line can still be reported as deleted.
                if (partListItem != null && !string.IsNullOrWhiteSpace(partListItem.OrderLineId))
                {
                    partItem.IsDeleted = true;
                    partItem.QuantityRequired = 0;
                }
                else
                {
                    SharedData.SelectedItemBasket.Remove(partItem);
                }
            }
        }

        /// <summary>
        /// Applies a catalogue validation result to the matching line, found through VivId.
        /// RaiseCommandChanged runs for any non-null result, even when no line matches.
        /// </summary>
        private void UpdateEditedSpare(ValidateCatalogueResponse updatedSpare)
        {
            if (updatedSpare != null)
            {
                if (PartList.Any(x => x.VesselInventoryId == updatedSpare.VivId))
                {
                    var editPartListItem = PartList.FirstOrDefault(x => x.VesselInventoryId == updatedSpare.VivId);
                    if (editPartListItem != null)
                    {
                        // A result with a catalogue source id maps the line to the catalogue and
                        // clears both marketplace warning flags. Name, maker reference and drawing
                        // position are replaced only when OverwriteDetails is set.
                        if (!string.IsNullOrWhiteSpace(updatedSpare.VlkIdCatalogSource))
                        {
                            editPartListItem.CatalogueSourceId = updatedSpare.CatalogueSourceId;
                            editPartListItem.VlkIdCatalogSource = updatedSpare.VlkIdCatalogSource;
                            editPartListItem.CatalogItemSourceId = updatedSpare.CatalogItemSourceId;
                            editPartListItem.IsBelvitoCatalogItemMapped = true;
                            editPartListItem.IsItemNotValidatedWithMarketPlace = false;
                            editPartListItem.ItemNotFoundInMarketPlace = false;
                            if (updatedSpare.OverwriteDetails)
                            {
                                editPartListItem.PartName = updatedSpare.CatalogueItemName;
                                editPartListItem.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                                editPartListItem.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            }
                            // The line is already in PartList, so no line is appended. The call
                            // still reformats its delivery date, recomputes the sequence counter,
                            // restores basket deleted flags and re-sorts the list.
                            AddToWorkingOrderLine(new List<VesselInventoryResponseWrapper> { editPartListItem });
                        }
                        else
                        {
                            // Without a catalogue source, the catalogue details are copied onto
                            // the line and its suppliers are taken from the last GetSuplierList
                            // value.
                            editPartListItem.PartName = updatedSpare.CatalogueItemName;
                            editPartListItem.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
                            editPartListItem.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
                            editPartListItem.PlateSheetNumber = updatedSpare.CataloguePlateSheetNumber;
                            editPartListItem.CatalogueName = updatedSpare.CatalogueItemName;
                            editPartListItem.CatalogueItemId = updatedSpare.CatalogueItemId;
                            editPartListItem.CatalogueName = updatedSpare.ComponentName;
                            editPartListItem.Suppliers = _supplierList;
                        }
                    }
                }
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Suggested order lines can be shown once the list exists and either shared component
        /// details are set or a selected category component has a name other than _vesselName.
        /// </summary>
        private bool CanShowSuggestedOrderLine()
        {
            return PartList != null && (SharedData.ComponentDetails != null || (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_vesselName)));
        }
        #endregion
    }
}
