/*
 * Keeps a catalogue part grid and a shared basket of order lines in step while a spares
 * requisition is built in a wizard step. When parts are shown, basket entries whose catalogue item
 * id matches a part copy their quantity and line data onto that part, and every basket entry is
 * bound to the current vessel and given callbacks. A quantity edit on a part adds, revives, flags
 * or removes its basket entry, then recomputes totals and re-sorts the grid. Selecting another
 * catalogue empties the grid, drops or flags existing basket lines, and reloads the header, mapped
 * components and sections under a new cancellation token while the busy indicator is held. New
 * order line numbers come from _orderSequenceCount, which SetCatalogPartListLoaded seeds from the
 * highest line number in the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Restores basket state onto the parts now in CataloguePartList and wires the callbacks
        /// that drive CatalogueQuantityRequiredChanged and the basket handlers.
        /// </summary>
        private void SetCatalogPartListLoaded()
        {
            if (CataloguePartList != null && CataloguePartList.Any())
            {
                CataloguePartList.ToList().ForEach(x =>
                {
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.CatalogueItemId == x.CidId))
                    {
                        // Any matches deleted entries too, but this lookup skips them, so a part
                        // whose only entry is deleted gets no quantity while still being
                        // unselected and marked below.
                        var vesselInventoryItem = SharedData.SelectedItemBasket.FirstOrDefault(y => y.CatalogueItemId == x.CidId && !y.IsDeleted);
                        if (vesselInventoryItem != null)
                        {
                            x.RequiredQuantity = vesselInventoryItem.QuantityRequired;
                            // In a copy order the part keeps the line number and quantity but
                            // loses the line id, so it carries no link to the source order's line.
                            x.OrderLineId = SharedData.IsCopyOrder ? null : vesselInventoryItem.OrderLineId;
                            x.OrderLineNumber = vesselInventoryItem.OrderLineNumber;
                            // This writes onto the basket entry, not the part: the marketplace
                            // reference travels with the order line only when a marketplace
                            // catalogue is active.
                            vesselInventoryItem.CatalogItemSourceId = SharedData.IsMarketPlaceCatalogAvailable ? x.InternalReferenceNumber : null;
                            x.IsSorted = true;
                        }
                        x.SetPrivateIsSelected(false);
                        x.SetStartMarkDirty();
                    }
                    // Every part gets the quantity callback, whether or not it matched a basket
                    // entry.
                    x.RaiseQuantityRequiredChanged = CatalogueQuantityRequiredChanged;
                });
                GetSortedCataloguePartList();
            }

            _orderSequenceCount = CataloguePartList != null && CataloguePartList.Any() ? CataloguePartList.Max(x => x.OrderLineNumber) : 0;

            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    x.SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };

                    x.RaiseItemDeleted = SelectedItemDeleted;
                    x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;

                    x.SetStartMarkDirty();
                });
            }
        }

        private void GetSortedCataloguePartList()
        {
            var sortedList = CataloguePartList.OrderByDescending(part => part.OrderLineNumber)
                .ThenByDescending(part => part.IsSorted)
                .ThenBy(part => part.PartName)
                .ThenBy(part => part.MakerReferenceNumber)
                .ThenBy(part => part.ComponentName).ToList();


            // The same collection instance is emptied and refilled in sorted order rather than
            // being replaced.
            CataloguePartList.RemoveRange(CataloguePartList.ToList());
            CataloguePartList.AddRange(sortedList);

            CataloguePartList.ToList().ForEach(x =>
            {
                // The reorder leaves every part clean and unselected; callers that need a
                // highlighted row set SelectedItem again afterwards.
                x.ClearIsDirty();
                x.IsSelected = false;
            });
            RaiseCommandChanged();
            RefreshOrderLineSelected();
        }

        private void CatalogueQuantityRequiredChanged(CatalogueItemDetailsResponseViewModel selectedItem)
        {
            // The grid selection is cleared before the basket and order change and put back after
            // the re-sort.
            CataloguePartList.SelectedItem = null;
            VesselInventoryResponseWrapper existingStockIndicatorItem = null;

            // This lookup ignores IsDeleted, so an entry that was flagged deleted is found and
            // revived below instead of a second entry being added.
            if (selectedItem != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedItem.CidId))
            {
                existingStockIndicatorItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedItem.CidId);
            }

            if (selectedItem != null && selectedItem.RequiredQuantity != null && selectedItem.RequiredQuantity > 0)
            {
                selectedItem.IsSorted = true;

                if (selectedItem != null && selectedItem.OrderLineNumber == 0)
                {
                    selectedItem.OrderLineNumber = ++_orderSequenceCount;
                }

                // A new entry is made only when no entry for this catalogue item exists; after the
                // add, every entry in the basket is bound to the vessel and callbacks again.
                if (SharedData.SelectedItemBasket != null && existingStockIndicatorItem == null)
                {
                    SharedData.SelectedItemBasket.Add(TransformToVesselInventoryResponseWrapper(selectedItem));
                    SharedData.SelectedItemBasket.ToList().ForEach(x =>
                    {
                        x.SelectedVessel = new UserMenuItem
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        };

                        x.RaiseItemDeleted = SelectedItemDeleted;
                        x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;

                        x.SetStartMarkDirty();
                    });
                }
                else if (existingStockIndicatorItem != null)
                {
                    existingStockIndicatorItem.IsDeleted = false;
                    existingStockIndicatorItem.QuantityRequired = selectedItem.RequiredQuantity;
                }
            }
            else if (existingStockIndicatorItem != null && (selectedItem.RequiredQuantity == null || selectedItem.RequiredQuantity == 0))
            {
                // A cleared or zero quantity with a matching entry: if the part has a line id the
                // entry is flagged deleted with quantity 0; if only the entry has one it is
                // flagged deleted; an entry with no line id anywhere is removed from the basket.
                selectedItem.IsSorted = false;
                if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
                {
                    existingStockIndicatorItem.IsDeleted = true;
                    existingStockIndicatorItem.QuantityRequired = 0;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(existingStockIndicatorItem.OrderLineId))
                    {
                        existingStockIndicatorItem.IsDeleted = true;
                    }
                    else
                    {
                        SharedData.SelectedItemBasket.Remove(existingStockIndicatorItem);
                    }
                }
            }

            // Totals are recomputed over the whole part list on every quantity change. Lines with a
            // quantity whose estimated cost is null or zero are counted in ExcludedOrderLine, so
            // the user can see how many lines the total leaves out.
            EstimatedTotalCost = CataloguePartList.Sum(x => x.EstimatedCostValue);
            // Example: three lines with a quantity and estimated costs 10, null and 0 give a total
            // of 10 and two excluded lines, since Sum skips nulls.
            ExcludedOrderLine = CataloguePartList.Count(x => x.RequiredQuantity > 0 && (x.EstimatedCostValue == 0 || x.EstimatedCostValue == null));

            // The edited part's selection flag is reset through SetPrivateIsSelected before the
            // re-sort clears IsSelected on every part.
            if (CataloguePartList.Any(x => x.CidId == selectedItem.CidId))
            {
                var item = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);
                if(item != null)
                {
                    item.SetPrivateIsSelected(false);
                }
            }

            GetSortedCataloguePartList();

            // Return selected item back to the Grid highlight
            CataloguePartList.SelectedItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);

            // Marketplace validation runs only for a positive quantity, never after a line is
            // cleared.
            if (CanValidateCatalogItemInMarketPlace() && selectedItem.RequiredQuantity != null && selectedItem.RequiredQuantity > 0)
            {
                ValidateCatalogItemInMarketPlace();
            }
        }

        /// <summary>
        /// Catalogue name, component id, component name and model come from the current selections,
        /// not from the part, so they reflect whatever is selected when the quantity is entered.
        /// </summary>
        private VesselInventoryResponseWrapper TransformToVesselInventoryResponseWrapper(CatalogueItemDetailsResponseViewModel item)
        {
            var vesselInventoryItem = new VesselInventoryResponseWrapper(NavigationContext);

            vesselInventoryItem.CatalogueId = item.CatId;
            vesselInventoryItem.CatalogueName = SelectedCatalogue?.CatalogName;
            vesselInventoryItem.CatalogueItemId = item.CidId;
            vesselInventoryItem.DrawingPosition = item.DrawingPosition;
            vesselInventoryItem.MakerReferenceNumber = item.MakerReferenceNumber;
            vesselInventoryItem.MeasurUnit = item.UnitOfMeasurement;
            vesselInventoryItem.OrderLineNumber = item.OrderLineNumber;
            vesselInventoryItem.PartName = item.PartName;
            vesselInventoryItem.PlateSheetNumber = item.PlateSheetNumber;
            vesselInventoryItem.QuantityRequired = item.RequiredQuantity;
            vesselInventoryItem.UnitCost = item.UnitCost;
            vesselInventoryItem.VesselInventoryId = item.VivId;
            vesselInventoryItem.OrderLineId = item.OrderLineId;
            vesselInventoryItem.ComponentName = SelectedCatalogueComponent?.ComponentName;
            vesselInventoryItem.ComponentId = SelectedCatalogueComponent?.ComponentId;
            vesselInventoryItem.ModelName = SelectedCatalogueComponent?.Model;
            vesselInventoryItem.IsSorted = true;
            vesselInventoryItem.CatalogItemSourceId = SharedData.IsMarketPlaceCatalogAvailable ? item.InternalReferenceNumber : null;
            vesselInventoryItem.VlkIdCatalogSource = SharedData.IsMarketPlaceCatalogAvailable ? CatalogSource.Internal.GetKeyValue() : null;
            // An entry counts as mapped only when a marketplace catalogue is active and the part
            // has a non-blank internal reference.
            vesselInventoryItem.IsBelvitoCatalogItemMapped = SharedData.IsMarketPlaceCatalogAvailable && !string.IsNullOrWhiteSpace(item.InternalReferenceNumber);

            vesselInventoryItem.SetStartMarkDirty();

            return vesselInventoryItem;
        }

        private void OnSelectedCatalogueChanged()
        {
            // The reload task is discarded, so this handler returns without waiting; passing true
            // makes the catalogue change drop existing basket lines.
            _ = OnSelectedCatalogChangedAsync(true);
        }

        private async Task OnSelectedCatalogChangedAsync(bool removeExistingOrderLines)
        {
            // Parts are cleaned before the grid is emptied.
            CataloguePartList.ToList().ForEach(x =>
            {
                x.ClearIsDirty();
            });

            CataloguePartList.Clear();
            IsImagePreviewVisible = false;

            if (removeExistingOrderLines)
            {
                if (SharedData != null && SharedData.SelectedItemBasket != null)
                {
                    // In edit mode entries stay in the basket flagged deleted; otherwise the
                    // basket is emptied. The selected line count is reset to 0 either way.
                    if (SharedData.IsEditMode)
                    {
                        SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsDeleted = true);
                    }
                    else
                    {
                        SharedData.SelectedItemBasket.Clear();
                    }
                    SharedData.LinesSelectedCount = 0;
                }
            }

            if (SelectedCatalogue != null)
            {
                CataloguePartList.SelectedCatalog = SelectedCatalogue;
                // Nothing is loaded when the selection was cleared; the grid stays empty.
                await GetCatalogSectionAndMappedComponent();
            }
        }

        private async Task GetCatalogSectionAndMappedComponent()
        {
            AddIsBusy();

            // Each load runs under a new token, created after the current one is released.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            try
            {
                await GetCatalogueHeaderDetail(cancellationToken);
                // GoToMarketPlace is read after the header load, which may have overwritten it
                // from the catalogue header; a null value counts as false.
                if (SelectedCatalogue.GoToMarketPlace == true)
                {
                    SharedData.IsMarketPlaceCatalogAvailable = true;
                }
                else
                {
                    SharedData.IsMarketPlaceCatalogAvailable = false;
                }
                // Components are loaded before sections, and both share the same token.
                await GetCatalogueMappedComponent(cancellationToken);
                await GetCatalogueSectionDetail(cancellationToken);
            }
            finally
            {
                // The busy indicator added at the start is removed even when a load throws.
                RemoveIsBusy();
            }
        }

        private async Task GetCatalogueHeaderDetail(CancellationToken cancellationToken)
        {
            try
            {
                // A blank catalogue id skips the request.
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId))
                {
                    _catalogueHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailById(new GetCatalogueDetailByIdRequest
                    {
                        CatalogueId = SelectedCatalogue.CatId
                    }, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            // A cancelled request is swallowed, and this block then runs on whatever header the
            // field holds.
            if (_catalogueHeaderDetail != null)
            {
                SelectedCatalogue.GoToMarketPlace = _catalogueHeaderDetail.CatGoToMarketPlace;

                if (SharedData != null)
                {
                    // The header is also put into the shared data as a view model for the other
                    // wizard steps to read.
                    SharedData.CatalogHeaderDetail = new CatalogueHeaderDetailViewModel(_catalogueHeaderDetail, NavigationContext);
                }
            }
        }

    }
}
