/*
 * Maintains the working order line: spare parts picked by the user are merged into _localPartList,
 * and the visible PartList is rebuilt from it. UpdateSpare merges a single inventory response and
 * AddToWorkingOrderLine merges a batch. Both give each new entry the next _orderSequenceCount
 * number and subscribe it to QuantityRequiredChanged. Both raise _addtoOrderLine while they
 * bulk-update entries, then either switch IsIncludeChildComponent on or call UpdatePartList, and
 * finally refresh the command states. GetSpareParts replaces _localPartList with a freshly
 * filtered collection, and the search and view/hide commands adjust the filters or the display
 * mode before rebuilding.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        #region Event Handlers

        /// <summary>
        /// Merges one inventory response into _localPartList, matched by VesselInventoryId. A part
        /// not yet present is appended with a new order line number; a part already present keeps
        /// its number and has its fields overwritten from the response.
        /// </summary>
        private void UpdateSpare(VesselInventoryResponse selectedParts)
        {
            if (selectedParts != null)
            {
                // Stays true when the part already existed. At the end it decides selection: a
                // newly added part becomes selected, while an edited one is deselected.
                var isPartEdited = true;
                // The wrapper is built even for an existing part, so it can act as the source of
                // the field copy below. For a new part this wrapper is itself the list entry, so
                // the copy writes its values onto itself.
                VesselInventoryResponseWrapper part =
                    new VesselInventoryResponseWrapper(selectedParts, NavigationContext, false) { IsSorted = true };
                if (
                    !_localPartList.Any(
                        x =>
                            x.VesselInventoryId == selectedParts.VesselInventoryId))
                {                    
                    part.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                    part.OrderLineNumber = ++_orderSequenceCount;
                    isPartEdited = false;
                    _localPartList.Add(part);
                }
                // Raised only for the duration of the field copy and cleared again right after it.
                _addtoOrderLine = true;
                _localPartList.ToList().ForEach(x =>
                {
                    if (part != null && part.VesselInventoryId == x.VesselInventoryId)
                    {
                        // QuantityRequired is assigned while IsInitialLoad is false, and the flag
                        // is set back to true before the ROB quantities are copied.
                        x.IsInitialLoad = false;
                        x.SetStartMarkDirty();
                        x.PartName = part.PartName;
                        x.MakerReferenceNumber = part.MakerReferenceNumber;
                        x.DrawingPosition = part.DrawingPosition;
                        x.PlateSheetNumber = part.PlateSheetNumber;
                        x.IsDangerousGood = part.IsDangerousGood;
                        x.EstimatedPrice = part.EstimatedPrice;
                        x.LastPurchaseCost = part.LastPurchaseCost;
                        x.IsCritical = part.IsCritical;
                        x.TechnicalMinimumQuantity = part.TechnicalMinimumQuantity;
                        x.OperationalMinimumQuantity = part.OperationalMinimumQuantity;
                        x.MinimunStock = part.MinimunStock;
                        x.RecommendedQuantity = part.RecommendedQuantity;
                        x.ReorderLevel = part.ReorderLevel;
                        x.QuantityRequired = part.QuantityRequired;
                        x.IsInitialLoad = true;
                        x.NewROBQuantity = part.NewROBQuantity;
                        x.ReconditionedROBQuantity = part.ReconditionedROBQuantity;
                        x.QuantityROB = part.QuantityROB;
                        x.IsSelected = !isPartEdited;
                        x.CatalogueId = part.CatalogueId;
                        x.CatalogueItemId = part.CatalogueItemId;
                        x.CatalogueName = part.CatalogueName;
                        // The cost uses the last purchase cost when no catalogue is linked,
                        // otherwise the supplier unit cost. For example, quantity 3 at 12.50 gives
                        // 37.50. Convert.ToDecimal turns a null boxed quantity into 0.
                        x.EstimatedCostValue = string.IsNullOrWhiteSpace(part.CatalogueId)
                            ? Convert.ToDecimal(part.QuantityRequired) * part.LastPurchaseCostValue
                            : Convert.ToDecimal(part.QuantityRequired) * Convert.ToDecimal(part.BaseSupplierUnitCost);
                    }
                });
                _addtoOrderLine = false;
                var isComponentSelected = false;
                if (IsServices && SelectedComponent != null)
                {
                    // For the "All" entry, the part counts as selected when its component is one
                    // of the real (non-All) components in ComponentList and appears in the local
                    // list.
                    if (SelectedComponent.Description == Constant.All)
                    {
                        isComponentSelected = _localPartList.Where(y => ComponentList.Where(x => x.Description != Constant.All).Select(x => x.Identifier).Contains(y.ComponentId)).Any(y => y.ComponentId == part.ComponentId);
                    }
                    else
                    {
                        isComponentSelected = _localPartList.Where(y => y.ComponentId == SelectedComponent.Identifier).Any(y => y.ComponentId == part.ComponentId);
                    }
                }
                else
                {
                    // In this branch the inner condition is false, so the part is compared against
                    // the component from _ordelineParametres.
                    isComponentSelected = _localPartList.Where(y => y.ComponentId == (IsServices && SelectedComponent != null ? SelectedComponent.Identifier : _ordelineParametres.ComponentId)).Any(y => y.ComponentId == part.ComponentId);
                }

                // A part outside the selected component is hidden while child components are
                // excluded, so the flag is switched on instead of rebuilding here. Otherwise the
                // list is rebuilt with the current flag.
                if (!IsIncludeChildComponent && !isComponentSelected)
                {
                    IsIncludeChildComponent = true;
                }
                else
                {
                    UpdatePartList(IsIncludeChildComponent);
                }                   
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Search Consumable
        /// <summary>
        /// Enabled when the lookup holds a selected entity or a consumable name is typed. A maker's
        /// reference number alone also enables it.
        /// </summary>
        private bool CanSearchComponent()
        {
            return !((this.ConsumableLookup == null || this.ConsumableLookup.SelectedItem == null || this.ConsumableLookup.SelectedItem.Entity == null) && string.IsNullOrWhiteSpace(this.ConsumableName)) || !string.IsNullOrWhiteSpace(MakersRefNumber);
        }

        /// <summary>
        /// Copies the three filters onto ConsumablePartList and reloads it. The component id is
        /// null when nothing is chosen in the lookup.
        /// </summary>
        private void SearchComponent()
        {
            if (ConsumablePartList != null)
            {
                ConsumablePartList.ComponentId = this.ConsumableLookup.SelectedItem != null && this.ConsumableLookup.SelectedItem.Entity != null ? this.ConsumableLookup.SelectedItem.Entity.Identifier : null;
                ConsumablePartList.MakersRefNumber = this.MakersRefNumber;
                ConsumablePartList.ConsumableName = this.ConsumableName;

                // Marks the list as loading and adds a busy indicator before starting the refresh.
                _isPartListLoaded = true;
                AddIsBusy();
                ConsumablePartList.Refresh();
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Builds the parameters for a new spare part collection from the order context and the
        /// current component or category selection, then loads it asynchronously.
        /// </summary>
        private async Task GetSpareParts()
        {
            string _components = string.Empty;
            // The assignment inside the condition is what fills _components; the empty body does
            // nothing. For components "All", "C1" and "C2" the result is "C1,C2".
            if (ComponentList != null && (_components = ComponentList.Any() ? ComponentList.Where(x => x.Description != Constant.All).Select(x => x.Identifier).Aggregate((a, x) => a + "," + x) : _components) != null)
            { }
            Common.Module.ViewModel.Data.OrderLineParameters parameter = new Common.Module.ViewModel.Data.OrderLineParameters()
            {
                VesselId = _ordelineParametres.VesselId,
                CoyId = _ordelineParametres.AccountingCompanyId,
                OrderNumber = _ordelineParametres.OrderNumber,
                IsEditMode = false,
                CurrencyName = _ordelineParametres.CurrencyName,
                ParentId = this.ID
            };
            if (SelectedComponent!= null)
            {
                // Choosing "All" filters by the comma-joined identifiers rather than by a single
                // component.
                parameter.ComponentId = SelectedComponent.Description == Constant.All ? _components : SelectedComponent.Identifier;
            }

            // A category selection takes precedence. Without a component id it filters by SyaId
            // and CategoryId as the system area; with one, it overrides the component chosen
            // above.
            if (SelectedCategoryComponent != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    parameter.SyaId = SelectedCategoryComponent.SyaId;
                    parameter.SystemAreaId = SelectedCategoryComponent.CategoryId;
                }
                else
                {
                    parameter.ComponentId = SelectedCategoryComponent.ComponentId;
                }
            }

            // Replaces the previous local list entirely. PartListLoaded is attached so the rebuild
            // can run once the refresh completes.
            _localPartList = new SparePartScrollCollectionViewModel(NavigationContext, parameter);
            _localPartList.OnRefreshComplete += PartListLoaded;
            _isRecommendedOrderLineOpen = false;
            _isPartListLoaded = true;
            AddIsBusy();
            await _localPartList.RefreshAsync();
            // Raised after the awaited refresh so the visibility reflects the newly loaded parts.
            this.RaisePropertyChanged(() => IsChildComponentVisible);
        }
        #endregion

        #region View Hide Selected Parts Command

        /// <summary>
        /// Enabled while the selected-only view is showing, so it can be switched back. It is also
        /// enabled when any unsorted part has a non-null, non-zero quantity required. Wrappers
        /// created in UpdateSpare are marked sorted and do not count.
        /// </summary>
        private bool CanViewHideSelectedParts()
        {
            return this.PartList != null && this.PartList.Any() && (this.ShowSelectedLinesParts || this.PartList.Any(x => !x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0));
        }

        /// <summary>
        /// Toggles the selected-only view, notifies the binding, and rebuilds the list with the
        /// current child-component setting.
        /// </summary>
        private void ViewHideSelectedParts()
        {
            this.ShowSelectedLinesParts = !this.ShowSelectedLinesParts;
            this.RaisePropertyChanged(() => this.ShowSelectedLinesParts);
            UpdatePartList(this.IsIncludeChildComponent);
            RaiseCommandChanges();
        }
        #endregion

        #region Load working oder line for creating requisiton       
        /// <summary>
        /// Merges a batch of selected parts into the working list. When isFromValidateSpares is
        /// set, it also zeroes quantities and publishes the selection.
        /// </summary>
        private void AddToWorkingOrderLine(List<VesselInventoryResponseWrapper> selectedParts)
        {
            if (selectedParts != null && selectedParts.Any())
            {
                if (isFromValidateSpares)
                {
                    // On the validate path, every visible part is deselected first so that only
                    // this batch ends up selected.
                    this.PartList.ToList().ForEach(x => x.IsSelected = false);
                }
                // Only parts whose VesselInventoryId is not yet present are appended, each
                // subscribed and numbered in list order.
                _localPartList.AddRange(selectedParts.Where(x => !_localPartList.Select(y => y.VesselInventoryId).Contains(x.VesselInventoryId)).Select(x =>
                {
                    x.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                    x.OrderLineNumber = ++_orderSequenceCount;
                    return x;
                }));

                if (!isFromValidateSpares)
                {
                    // Adds any selected part still absent from the list, without subscribing it or
                    // giving it a number.
                    selectedParts.Where(x => !_localPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId)).ToList().ForEach(x => _localPartList.Add(x));
                }
                               
                _addtoOrderLine = true;

                // Every entry matching a part in the batch is marked selected, including entries
                // that were already present.
                _localPartList.ToList().ForEach(x =>
                {
                    if (selectedParts.Select(y => y.VesselInventoryId).Contains(x.VesselInventoryId))
                    {
                        x.IsSelected = true;
                    }
                });

                _addtoOrderLine = false;
                var isComponentSelected = false;
                if (IsServices && SelectedComponent != null)
                {
                    if (SelectedComponent.Description == Constant.All)
                    {
                        // True when any part in the batch belongs to one of the real components
                        // listed under "All".
                        isComponentSelected = selectedParts.Any(y => ComponentList.Where(x => x.Description != Constant.All).Select(x => x.Identifier).Contains(y.ComponentId));
                    }
                    else
                    {
                        isComponentSelected = selectedParts.Any(y => y.ComponentId == SelectedComponent.Identifier);
                    }
                }
                else
                {
                    isComponentSelected = selectedParts.Any(y => y.ComponentId == (IsServices && SelectedComponent != null ? SelectedComponent.Identifier : _ordelineParametres.ComponentId));
                }

                // The list is rebuilt without child components unless the flag is switched on
                // here.
                if (!IsIncludeChildComponent && isComponentSelected)
                {
                    IsIncludeChildComponent = true;
                }
                else
                {
                    UpdatePartList(false);
                }

                if (isFromValidateSpares)
                {
                    // Quantities are reset to zero before the selected parts are sent to "Order
                    // Lines" subscribers through the default messenger.
                    PartList.ToList().ForEach(x => x.QuantityRequired = 0);
                    Messenger.Default.Send(PartList.Where(x => x.IsSelected).ToList(), "Order Lines");
                    _addtoOrderLine = false;
                    RaiseCommandChanges();
                    RefreshOrderLineSelected();
                }

                RaiseCommandChanges();
                // Cleared after use, so the next call takes the normal path unless the flag is set
                // again.
                isFromValidateSpares = false;
            }
        }
        #endregion

        /// <summary>
        /// Enabled as soon as a part list exists, even an empty one.
        /// </summary>
        private bool CanShowSuggestedOrderLine()
        {
            return this.PartList != null;
        }
    }
}
