/*
 * Merges the order's existing lines into the locally held part list once parts load, and copies
 * their quantities and line numbers onto matching parts. It then rebuilds the visible PartList
 * from that local list. PartListLoaded runs first and ends by calling UpdatePartList, which
 * filters, orders and counts the parts. Both methods share _localPartList as the full list, while
 * PartList holds only the filtered view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ShipSure;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        private void PartListLoaded()
        {
            _isInitialLoad = false;
            // Parts are matched by VesselInventoryId throughout, so an order line already present
            // locally is not added a second time.
            _localPartList.AddRange(_ordelineParametres.Orderlines
                .Where(x => !_localPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId)));

            _localPartList.ToList().ForEach(x =>
            {

                x.RaiseQuantityRequiredChanged += new Action(QuantityRequiredChanged);
                if (_ordelineParametres != null && (_ordelineParametres.Orderlines.Any(y => y.VesselInventoryId == x.VesselInventoryId)))
                {
                    x.QuantityRequired = _ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).QuantityRequired;
                    x.OrderLineNumber = _ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).OrderLineNumber;
                    // A part counts as sorted when it has no quantity or its order line is flagged
                    // deleted; for example, a live line with quantity 0 still gives IsSorted true.
                    x.IsSorted = x.QuantityRequired == 0 || x.QuantityRequired == null || Convert.ToBoolean(_ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).IsDeleted);
                    x.IsSelected = false;
                }
            });

            _addtoOrderLine = false;
            bool isNotIncluded = false;

            if (!(IsServices && SelectedComponent != null))
            {
                // Inside this branch the conditional always picks _ordelineParametres.ComponentId.
                // The result is true when some order line belongs to a different component, or
                // when no local part has the order's component. It is never true for consumables.
                isNotIncluded = _ordelineParametres.Orderlines.Any(x => !_localPartList.Where(y => y.ComponentId == (!IsServices || SelectedComponent == null ? _ordelineParametres.ComponentId : SelectedComponent.Identifier)).Any(y => y.ComponentId == x.ComponentId)) && !IsConsumable;
            }

            _localPartList.ToList().ForEach(x => x.IsInitialLoad = true);
            if (isNotIncluded)
            {
                IsIncludeChildComponent = true;
            }

            UpdatePartList(false);
            // Keeps the recommended-lines flag if already set, otherwise sets it only when every
            // part's larger of technical and OPR quantity is zero; a part with tech 2 and OPR 5
            // yields 5, which alone leaves it false.
            _isRecommendedOrderLineOpen = _isRecommendedOrderLineOpen || !_localPartList.Any(x => (Convert.ToInt32(x.QuantityRequiredasPerTech) > Convert.ToInt32(x.QuantityRequiredAsPerOPR) ? Convert.ToInt32(x.QuantityRequiredasPerTech) : Convert.ToInt32(x.QuantityRequiredAsPerOPR)) != 0);
            RaiseCommandChanges();
            RemoveIsBusy();
        }
        private void UpdatePartList(bool includeChildComponent)
        {
            // Because the argument is overwritten with true, the component clause of the filter
            // below always passes. Filtering then depends only on criticality, the selected-lines
            // switch and the sorted state.
            includeChildComponent = true;
            if (_localPartList != null && PartList != null)
            {
                if (this.IsConsumable && _isPartListLoaded)
                {
                    // Clearing the flag makes this merge from PartList run once per load; later
                    // calls only refilter the local list.
                    _isPartListLoaded = false;
                    _localPartList.AddRange(PartList.Where(x => !_localPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId) && !x.IsSorted));

                    _localPartList.ToList().ForEach(x =>
                    {
                        if (PartList.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                        {
                            x.QuantityRequired = PartList.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).QuantityRequired;
                            x.OrderLineNumber = PartList.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).OrderLineNumber;
                        }
                    });
                }

                // Unsorted parts pass whatever the other tests say. The ordering puts selected
                // parts first, then unsorted before sorted, then order line number, then component
                // name.
                var filteredPartList = _localPartList.Where(part => ((!this.IsCritical || part.IsCritical == this.IsCritical) && (!_showSelectedLinesParts || (part.QuantityRequired != null && part.QuantityRequired > 0))
                 && (includeChildComponent || ((this.IsServices && SelectedComponent != null) ? (SelectedComponent.Description == Constant.All) ?
                 this.ComponentList.Where(x => x.Description != Constant.All).Select(x => x.Identifier).Contains(part.ComponentId)
                : part.ComponentId == SelectedComponent.Identifier : this.IsConsumable || part.ComponentId == _ordelineParametres.ComponentId))) || !part.IsSorted)
                .OrderBy(part => !part.IsSelected).ThenBy(part => part.IsSorted).ThenBy(part => part.OrderLineNumber)
                 .ThenBy(part => part.ComponentName).ToList();
                PartList.Clear();
                this.PartList.AddRange(filteredPartList);
                PartList.ToList().ForEach(x => x.SetStartMarkDirty());
                this.PartList.ParentRaiseNavigationChangedCommand += this.RaiseCommandChanges;
                ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                // Counts over the whole local list, not the filtered view, so parts hidden by the
                // filter still count as selected lines.
                LinesSelectedCount = _localPartList.Count(x => !x.IsSorted && (x.QuantityRequired != null && x.QuantityRequired > 0));
                
                // Highest order line number in use, or 0 when the local list is empty.
                _orderSequenceCount = _localPartList.Any() ? _localPartList.Max(x => x.OrderLineNumber) : 0;
                PartListCount = PartList.ItemsCount;
                this.RaisePropertyChanged(() => this.PartListCount);
                RaiseCommandChanges();
            }
        }
    }
}
