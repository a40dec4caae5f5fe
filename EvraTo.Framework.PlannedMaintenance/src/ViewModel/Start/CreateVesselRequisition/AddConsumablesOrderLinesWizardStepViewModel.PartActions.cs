/*
 * Part-level actions for the consumables order-line wizard step. They walk a stored component
 * hierarchy down the category tree to preselect a node and decide per vessel whether the tree is
 * built with component hierarchy. They also toggle optional cost and reorder-level columns, open
 * history or edit screens for the selected part, and merge a part into the part list and shared
 * basket. The methods share _selectedCategoryComponent, _useTreeWithComponentHierarchy, PartList
 * and SharedData.SelectedItemBasket. CheckNewSystemAreaComponentTreeApplicable should settle
 * _useTreeWithComponentHierarchy before RefreshComponentTree runs, because the tree search request
 * reads that field.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Descends the category tree one level per hierarchy item, starting from the first
        /// CategoryComponent. Each item is matched against the current node's children in this
        /// order: top system area id (only when PgrId is empty), then PtrId as component id, then
        /// PgrId as category id, then ParentId as component id. When nothing matches, the selection
        /// stays put and the next item is tried against the same children. For example, items for
        /// area A, category C and component P select root, then A, then C, then P.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            // With no hierarchy to follow, the current selection and _locateComponent are left as
            // they are.
            if (this._componentHierarchy is null || !this._componentHierarchy.Any()) return;
            this._selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var item in this._componentHierarchy)
            {
                // The tree is reloaded before every match so that the children of the node reached
                // so far are present to search.
                await RefreshComponentTree();
                // A null item ends the walk at once, which also skips the final refresh and the
                // _locateComponent reset below.
                if (item is null) return;

                // An item that carries both a top system area and a PgrId skips this branch and is
                // matched by PtrId or PgrId instead.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) &&
                    this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent
                        .FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // PtrId takes precedence over PgrId and ParentId. If no child has that
                    // ComponentId, this item changes nothing, and its PgrId and ParentId are not
                    // tried.
                    if (this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent
                            .FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if ((!string.IsNullOrWhiteSpace(item.ParentId)) || (!string.IsNullOrWhiteSpace(item.PgrId)))
                {
                    // PgrId is checked first; ParentId is used only when PgrId is empty or matches
                    // no child category.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && this._selectedCategoryComponent.ChildCategoryComponent
                            .Any(x => x.CategoryId == item.PgrId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent
                            .FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) &&
                             this._selectedCategoryComponent.ChildCategoryComponent.Any(x =>
                                 x.ComponentId == item.ParentId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent
                            .FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }

            // The final refresh loads the children of the node that was reached. Clearing
            // _locateComponent and raising the change lets the view show the located selection.
            if (this._selectedCategoryComponent is not null)
            {
                await RefreshComponentTree();
                this._locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Reloads the tree under SelectedCategoryComponent for the current vessel without the
        /// master tree or a forced refresh. It passes the hierarchy flag and whether marketplace
        /// catalogue categories are wanted. The busy counter is released in finally, so it stays
        /// balanced whether the refresh completes, is cancelled or throws.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = this._vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy,
                GetBelvitoCategory = SharedData.IsMarketPlaceCatalogAvailable,
            };
            try
            {
                // Cancellation through the current token is swallowed, so a superseded refresh
                // ends quietly; other exceptions still propagate after RemoveIsBusy.
                await this.SelectedCategoryComponent.RefreshConsumablesRequisitionComponentSystemAreaTree(searchRequest,
                    GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Stores the vessel's AllowOrderingByComponentHierarchy bit in
        /// _useTreeWithComponentHierarchy. The flag falls back to false when the vessel id is
        /// blank, the call is cancelled, the attribute is absent or its bit is null.
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                // Without a vessel id no request is made, and the list stays null, which leads to
                // false below.
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                        new GetVesselSpecificAttributesRequest
                        {
                            VesselId = this._vesselId,
                            AttributeType = new List<VesselSpecificAttributeType>
                    {
                        VesselSpecificAttributeType.AllowOrderingByComponentHierarchy
                    }
                        }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The attribute is picked out by comparing its lookup code with the enum's key value,
            // not by relying on the request's type filter alone.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x =>
                x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AllowOrderingByComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x =>
                    x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AllowOrderingByComponentHierarchy));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    this._useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    this._useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                this._useTreeWithComponentHierarchy = false;
            }

            // This runs in every outcome, including cancellation, and only after the flag has been
            // settled.
            SetSystemAreaTree();
        }

        /// <summary>
        /// The selected count covers every optional column, while only the five identifiers listed
        /// below drive visibility flags; any other identifier is ignored.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns == null) return;

            AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();

            // Set property for column visibility toggle
            foreach (var columnOption in AdditionalColumns.ToList())
            {
                // Identifiers are compared verbatim, including the "{0}" placeholder, so an
                // identifier with the currency already formatted in would match no case.
                switch (columnOption.Entity.Identifier)
                {
                    case "Last Purchase Cost ({0})":
                        IsLastPurchaseCostVisible = columnOption.IsSelected;
                        break;

                    case "Estimated Cost ({0})":
                        IsEstimatedCostVisible = columnOption.IsSelected;
                        break;

                    case "Min Reorder Level":
                        IsMinOrderlevelVisible = columnOption.IsSelected;
                        break;

                    case "Max Reorder Level":
                        IsMaxOrderlevelVisible = columnOption.IsSelected;
                        break;

                    case "Component Model":
                        IsComponentModelColumnVisible = columnOption.IsSelected;
                        break;
                }
            }
        }

        /// <summary>
        /// ViewHistory repeats this check, so the navigation only runs with a selected part.
        /// </summary>
        private bool CanViewHistory() => PartList != null && PartList.SelectedItem != null;

        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, PartList.SelectedItem.Entity, this._orderLineParameters.VesselId, this._orderLineParameters.CurrencyName);
            }
        }

        /// <summary>
        /// Editing also needs some component context: either SharedData.ComponentDetails or a
        /// selected tree node.
        /// </summary>
        private bool CanEditPart() => (PartList != null) && (PartList.SelectedItem != null) &&
            (SharedData.ComponentDetails != null || SelectedCategoryComponent != null);

        /// <summary>
        /// Opens the add-part screen in edit mode for the selected part, carrying over vessel,
        /// currency, order and catalogue context. Nothing happens when _orderLineParameters is
        /// null.
        /// </summary>
        private void EditPart()
        {
            if (PartList != null && PartList.SelectedItem != null && this._orderLineParameters != null)
            {
                ComponentSearchResponse componentDetails = null;
                if (SelectedCategoryComponent is not null)
                {
                    componentDetails = new ComponentSearchResponse
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }

                // When both sources exist, the shared component details win over the ones built
                // from the tree node.
                if (SharedData.ComponentDetails is not null)
                {
                    componentDetails = SharedData.ComponentDetails;
                }

                var orderLine = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = componentDetails,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    VesselId = this._orderLineParameters.VesselId,
                    CurrencyName = this.CurrencyName,
                    AccountingCompanyId = SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                    OrderType = SharedData.OrderType,
                    CatalogueIds = GetCatalogueIds(),
                    IsEditMode = true,
                    ParentNavigationContext = NavigationContext,
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, orderLine);
            }
        }

        /// <summary>
        /// Returns a fresh list of the configured catalogue entries, or an empty list when
        /// parameters or entries are missing, so the caller never gets null.
        /// </summary>
        private List<AvailableCatalogResponse> GetCatalogueIds()
        {
            var output = new List<AvailableCatalogResponse>();
            if (this._orderLineParameters != null && this._orderLineParameters.CatalogueIds != null && this._orderLineParameters.CatalogueIds.Any())
            {
                this._orderLineParameters.CatalogueIds.ForEach(id => output.Add(id));
            }

            return output;
        }

        /// <summary>
        /// Merges a part into PartList. A part not yet listed is inserted at the top with the next
        /// order line number and marked selected. A part already listed has its fields overwritten
        /// from the incoming data and IsSelected set to false. Either way the entry is wired to the
        /// delete and quantity handlers and added to the basket if missing. The list is then
        /// re-sorted and its totals recomputed.
        /// </summary>
        private void UpdateSpare(VesselInventoryResponse selectedPart)
        {
            if (selectedPart != null)
            {
                _updateQuantityChangeAction = false;
                var isItemAlreadyInList = true;
                var part = new VesselInventoryResponseWrapper(selectedPart, NavigationContext, false)
                {
                    IsSorted = true,
                    IsItemNotValidatedWithMarketPlace = false,
                    ItemNotFoundInMarketPlace = false,
                };

                // Only an unknown VesselInventoryId is inserted; otherwise the new wrapper serves
                // purely as the source of values copied into the existing entry.
                if (!PartList.Any(x => x.VesselInventoryId == selectedPart.VesselInventoryId))
                {
                    part.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    //insert new in 1st
                    var selectedItemCount = SharedData?.SelectedItemBasket is not null ? SharedData.SelectedItemBasket.Count : 0;
                    // Numbering follows the basket size: with three items in the basket the new
                    // line gets 4, and with no basket it gets 1.
                    part.OrderLineNumber = selectedItemCount + 1;
                    isItemAlreadyInList = false;

                    this.PartList.Insert(0, part);
                }
                var response = this.PartList.FirstOrDefault(x => x.VesselInventoryId == part.VesselInventoryId);
                if (response != null)
                {
                    // QuantityRequired is assigned while IsInitialLoad is false, and IsInitialLoad
                    // is set back to true right after it.
                    response.IsInitialLoad = false;
                    response.SetStartMarkDirty();
                    response.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    response.PartName = part.PartName;
                    response.MakerReferenceNumber = part.MakerReferenceNumber;
                    response.DrawingPosition = part.DrawingPosition;
                    response.IsDangerousGood = part.IsDangerousGood;
                    response.EstimatedPrice = part.EstimatedPrice;
                    response.LastPurchaseCost = part.LastPurchaseCost;
                    response.IsCritical = part.IsCritical;
                    response.QuantityRequired = part.QuantityRequired;
                    response.IsInitialLoad = true;
                    response.QuantityROB = part.QuantityROB;
                    response.IsSelected = !isItemAlreadyInList;
                    response.CatalogueId = part.CatalogueId;
                    response.CatalogueItemId = part.CatalogueItemId;
                    response.CatalogueSourceId = part.CatalogueId;
                    response.VlkIdCatalogSource = part.VlkIdCatalogSource;
                    response.CatalogueName = part.CatalogueName;
                    // Lines with a positive required quantity get IsSorted false; zero or
                    // non-positive quantities get true.
                    response.IsSorted = !(part.QuantityRequired > 0);
                    // Catalogue items are priced at quantity times BaseSupplierUnitCost, other
                    // items at quantity times LastPurchaseCostValue; for example, 5 units at 12.50
                    // give 62.50.
                    response.EstimatedCostValue = Convert.ToDecimal(!string.IsNullOrWhiteSpace(part.CatalogueId) ? (Convert.ToDecimal(part.QuantityRequired) * Convert.ToDecimal(part.BaseSupplierUnitCost)) : (Convert.ToDecimal(part.QuantityRequired) * part.LastPurchaseCostValue));
                    // Event has been subscribed
                    response.RaiseItemDeleted = SelectedItemDeleted;
                    response.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                    // The basket holds one entry per VesselInventoryId, and a null basket is left
                    // untouched.
                    if (SharedData.SelectedItemBasket != null && !SharedData.SelectedItemBasket.Any(a => a.VesselInventoryId == response.VesselInventoryId))
                    {
                        SharedData.SelectedItemBasket.Add(response);
                    }
                }
                this.GetSortedPartList();
                // Counts lines with no usable estimated cost, that is, zero or null.
                this.ExcludedOrderLine = this.PartList.Count(x => x.EstimatedCostValue == decimal.Zero || x.EstimatedCostValue == null);
                // Tracks the highest order line number in the list, or 0 when the list is empty.
                _orderSequenceCount = PartList.Any() ? PartList.Max(x => x.OrderLineNumber) : 0;
                RefreshOrderLineSelected();
            }
        }

        // commands
        private bool CanAddNewPart() => (PartList != null) && (SelectedCategoryComponent != null) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) &&
            VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;

        /// <summary>
        /// The command guard CanAddNewPart above requires a part list, a selected node with a
        /// component id and the module security permission before this runs.
        /// </summary>
        private void AddNewPart()
        {
            NavigateNewPart();
        }
    }
}
