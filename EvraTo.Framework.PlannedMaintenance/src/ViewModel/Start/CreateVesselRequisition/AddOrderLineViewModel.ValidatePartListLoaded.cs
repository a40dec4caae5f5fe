/*
 * Completes the add-order-line step of a vessel requisition. Once the validation list is loaded,
 * the code either opens the spare-validation view or adds the chosen lines directly. The chosen
 * lines are broadcast over the messenger under the "Order Lines" token. Add and GetSortedList both
 * reorder PartList by IsSorted, OrderLineNumber and ComponentName, clear dirty flags and refresh
 * commands and selection. SetSelectedColumnsNumber turns the chosen extra columns into visibility
 * flags.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections.Generic;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Resource;

using EvraTo.DataServices.Shared.Contracts.Common;

using EvraTo.Contracts.Custom.Catalogue;

using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using Microsoft.Practices.ObjectBuilder2;
using System;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        private void ValidatePartListLoaded()
        {
            if (ValidatePartList != null && ValidatePartList.Any())
            {
                // Each selected part with a positive quantity becomes a lookup holding its order
                // line number, inventory id and quantity as text, and these lookups are handed to
                // the validation view.
                var vInventoryLookupData = PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired > 0).Select(y => new Lookup
                {
                    Description = y.OrderLineNumber.ToString(),
                    Identifier = y.VesselInventoryId,
                    LongDescription = y.QuantityRequired.ToString()

                }).ToList();

                // GroupBy followed by First keeps one VivId per group in first-seen order, so
                // duplicates collapse; for example, ids 5, 7, 5 become 5, 7.
                _request.VivIds = ValidatePartList.GroupBy(x => x.VivId).Select(x => x.First()).Select(x => x.VivId).ToList();
                // While the view is closing, navigation uses the context stored in
                // _ordelineParametres instead of this view's own NavigationContext.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateSparesView(_isOrderLineViewClosing ? _ordelineParametres.OrderLineStepNavigationContext : this.NavigationContext, _request, ValidatePartList.Select(x => x.Entity).ToList(), false, IsConsumable, vInventoryLookupData, _isOrderLineViewClosing);

                // The message carries only selected lines with a non-zero quantity, no catalogue
                // item id and no matching VivId in ValidatePartList, so lines handed to validation
                // are not sent here.
                if (PartList.Where(x => x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.CatalogueItemId)).Any(y => !ValidatePartList.All(z => z.VivId == y.VesselInventoryId)))
                    Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.CatalogueItemId)).Where(y => !ValidatePartList.Where(z => z.VivId == y.VesselInventoryId).Any()).ToList(), "Order Lines");
                isFromValidateSpares = true;
                if (_isOrderLineViewClosing)
                    CloseAfterSave();
            }
            else
            {
                // With nothing to validate, recommended order lines are shown only for parts, not
                // consumables, only when closing, and only if they are not already open.
                if (!IsConsumable && !_isRecommendedOrderLineOpen && _isOrderLineViewClosing)
                    ShowRecommendedOrderLine();

                if (_isOrderLineViewClosing)
                {
                    // On closing, the selected uncatalogued lines are sent before the view closes,
                    // so they are not lost when Add is skipped.
                    Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.CatalogueItemId)).ToList(), "Order Lines");
                    CloseAfterSave();
                }
                else
                {
                    Add();
                }
            }
            // Busy state is removed on both branches, after navigation or closing has been
            // started.
            RemoveIsBusy();
        }

        private void Add()
        {
            if (PartList != null)
            {
                // _addtoOrderLine stays true only while the lines are being added and is reset
                // once they have been sent.
                _addtoOrderLine = true;
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format(IsConsumable ? "{0} Consumable(s) successfully added to the order lines." : "{0} Part(s) successfully added to the order lines.", LinesSelectedCount));

                var vOrderLines = PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.CatalogueItemId)).ToList();
                // Every IsSorted is now false, so the IsSorted key ties and the order comes from
                // OrderLineNumber, then ComponentName.
                PartList.ToList().ForEach(x => x.IsSorted = false);
                List<VesselInventoryResponseWrapper> addPartList = PartList.OrderBy(part => part.IsSorted).ThenBy(part => part.OrderLineNumber).ThenBy(part => part.ComponentName).ToList();

                // Clearing and refilling keeps the same PartList instance while replacing its
                // order.
                PartList.Clear();
                PartList.AddRange(addPartList);

                PartList.ToList().ForEach(x => x.ClearIsDirty());

                // The order lines were taken before IsSorted was reset above, so the sorted lines
                // are sent.
                Messenger.Default.Send(vOrderLines, "Order Lines");
                _addtoOrderLine = false;
                RaiseCommandChanges();
                RefreshOrderLineSelected();

                CloseAddOderLineView();
            }
        }

        private void GetSortedList()
        {
            // IsSorted is not reset here, and false sorts before true, so unselected lines come
            // first and selected lines follow, each group ordered by line number and then
            // component name.
            List<VesselInventoryResponseWrapper> GetSortedOrderLineList = PartList.OrderBy(part => part.IsSorted).ThenBy(part => part.OrderLineNumber).ThenBy(part => part.ComponentName).ToList();

            PartList.Clear();
            PartList.AddRange(GetSortedOrderLineList);
            PartList.ToList().ForEach(x => x.ClearIsDirty());
            _addtoOrderLine = false;
            RaiseCommandChanges();
            RefreshOrderLineSelected();
            // Selection is cleared after the reorder so that no row stays highlighted at a moved
            // position.
            PartList.SelectedItem = null;
        }

        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (var model in AdditionalColumns.ToList())
                {
                    // Identifiers are matched as literal text, including the "({0})" suffix; an
                    // identifier that is not listed leaves every flag unchanged.
                    switch (model.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlateSheetNumberVisible = model.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = model.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = model.IsSelected;
                            break;
                        case "Min Reorder Level":
                            IsMinOrderlevelVisible = model.IsSelected;
                            break;
                        case "Pending Order":
                            IsPendingOrderVisible = model.IsSelected;
                            break;
                        case "Component Model":
                            IsComponentModelColumnVisible = model.IsSelected;
                            break;
                    }
                }
            }
        }
    }
}
