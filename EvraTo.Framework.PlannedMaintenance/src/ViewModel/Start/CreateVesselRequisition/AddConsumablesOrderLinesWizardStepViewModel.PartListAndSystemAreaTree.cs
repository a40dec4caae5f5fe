/*
 * Manages the part list and system-area tree of the consumables order-line wizard step. When the
 * selected part's quantity is edited, a matching entry in SharedData.SelectedItemBasket is added,
 * updated, marked deleted or removed; the part list is then re-sorted, and the totals and
 * selected-line count are refreshed. Choosing a tree node reloads its children, moves the
 * selection off the vessel root node to its first child, and reloads the parts for that node.
 * Catalogue validation copies the selected part into _orderLineParameters and then either queries
 * marketplace products and navigates according to how many match, or opens the catalogue view. The
 * _updateQuantityChangeAction flag, the basket and _orderLineParameters are the state shared
 * across these methods.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Custom;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// This represents the wizard step for AddConsumablesOrderLinesWizardStep
    /// </summary>
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// To change the quantity of the corresponding component and also to add/remove it from Basket
        /// </summary>
        private async Task QuantityRequiredChangedAsync()
        {
            // The basket is only touched when a part is selected and _updateQuantityChangeAction
            // is set. Either way the list is re-sorted afterwards, and the flag is set back to
            // true at the end.
            if (PartList != null && PartList.SelectedItem != null && _updateQuantityChangeAction)
            {
                VesselInventoryResponseWrapper selectedBasketItem = null;
                // Finds an existing basket entry for the same VesselInventoryId. It stays null
                // when the basket is null or has no match.
                if (SharedData.SelectedItemBasket != null &&
                        SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId))
                {
                    selectedBasketItem = SharedData.SelectedItemBasket
                        .FirstOrDefault(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId);
                }
                // Only an edit that marked the part dirty changes the basket. GetSortedPartList
                // clears IsDirty on every part, so a later call without a new edit skips this
                // block.
                if (PartList.SelectedItem.IsDirty)
                {
                    if (PartList.SelectedItem.QuantityRequired != null
                        && PartList.SelectedItem.QuantityRequired != 0)
                    {
                        // A part gets a line number only once, as the basket count plus one. For
                        // example, with three entries in the basket the newly edited part gets 4,
                        // and a part that already has a nonzero number keeps it.
                        if (PartList.SelectedItem.OrderLineNumber == 0)
                        {
                            int selectedItemsCount = SharedData == null || SharedData.SelectedItemBasket == null ? 0 :
                                SharedData.SelectedItemBasket.Count;
                            PartList.SelectedItem.OrderLineNumber = selectedItemsCount + 1;
                        }
                        // Before a new entry is added, SelectedItemDeleted and
                        // SelectedItemQuantityChanged are hooked onto the part, so deletions and
                        // quantity changes made from the basket reach this view model.
                        if (SharedData.SelectedItemBasket != null && selectedBasketItem == null)
                        {
                            PartList.SelectedItem.RaiseItemDeleted = SelectedItemDeleted;
                            PartList.SelectedItem.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                            SharedData.SelectedItemBasket.Add(PartList.SelectedItem);
                        }
                        else if (selectedBasketItem != null)
                        {
                            // An existing entry takes the new quantity and is un-deleted, which
                            // revives a line that an earlier cleared quantity had marked deleted.
                            selectedBasketItem.QuantityRequired = PartList.SelectedItem.QuantityRequired;
                            selectedBasketItem.IsDeleted = false;
                            if (PartList.SelectedItem.QuantityRequired == 0)
                            {
                                PartList.SelectedItem.IsSorted = true;
                                SharedData.SelectedItemBasket.Remove(selectedBasketItem);
                            }
                        }
                        // IsSorted false keeps the part in the first group of GetSortedPartList,
                        // because the ordering puts false before true.
                        PartList.SelectedItem.IsSorted = false;
                        // Catalogue validation runs only for parts with a positive quantity that
                        // CanValidateFromCatalogue finds not yet linked to a catalogue item.
                        if (CanValidateFromCatalogue() && PartList.SelectedItem.QuantityRequired != null &&
                            PartList.SelectedItem.QuantityRequired > 0)
                        {
                            await ValidateFromCatalogueAsync(PartList.SelectedItem);
                        }
                    }
                    else
                    {
                        // A null or zero quantity on a part that is already in the basket takes
                        // that part out of the order.
                        if (selectedBasketItem != null && (PartList.SelectedItem.QuantityRequired == null || PartList.SelectedItem.QuantityRequired == 0))
                        {
                            // When the edited part carries an OrderLineId, both the part and its
                            // basket entry are marked deleted with quantity zero, so the line
                            // stays in the basket as a deletion instead of disappearing.
                            if (!string.IsNullOrWhiteSpace(PartList.SelectedItem.OrderLineId))
                            {
                                PartList.SelectedItem.IsDeleted = true;
                                selectedBasketItem.IsDeleted = true;
                                selectedBasketItem.QuantityRequired = 0;
                            }

                            else
                            {
                                // Otherwise a basket entry with its own OrderLineId is only
                                // flagged deleted, while an entry without one is removed from the
                                // basket outright.
                                if (!string.IsNullOrWhiteSpace(selectedBasketItem.OrderLineId))
                                {
                                    selectedBasketItem.IsDeleted = true;
                                }
                                else
                                {
                                    SharedData.SelectedItemBasket.Remove(selectedBasketItem);
                                }

                            }

                            // IsSorted true moves the cleared part into the second group after
                            // sorting.
                            PartList.SelectedItem.IsSorted = true;
                        }
                    }

                    // Totals span the whole part list, not just the basket. Sum over the nullable
                    // cost skips nulls, and parts whose cost is null or zero are counted as
                    // excluded lines.
                    EstimatedTotalCost = PartList.Sum(x => x.EstimatedCostValue);
                    ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                    RefreshOrderLineSelected();
                    // Re-raises the reorder-level warnings so the view re-checks the new quantity
                    // against the minimum and maximum reorder levels.
                    PartList.SelectedItem.RaisePropertyChangedReqQtyLessThanMinReorderLevel();
                    PartList.SelectedItem.RaisePropertyChangedReqQtyMoreThanMaxReorderLevel();
                }
            }

            // Sorting runs even when no edit was applied, and it also clears dirty and selection
            // flags.
            GetSortedPartList();
            _updateQuantityChangeAction = true;
        }

        /// <summary>
        /// To get sorted PartList
        /// </summary>
        private void GetSortedPartList()
        {
            // Parts with IsSorted false come first, then parts with IsSorted true. Within each
            // group they are ordered by OrderLineNumber, then ComponentName, then PartName.
            List<VesselInventoryResponseWrapper> sortedList = PartList
                .OrderBy(part => part.IsSorted)
                .ThenBy(part => part.OrderLineNumber)
                .ThenBy(part => part.ComponentName)
                .ThenBy(part => part.PartName).ToList();
            // The collection is emptied through a ToList snapshot and refilled in sorted order, so
            // the existing PartList instance keeps being used.
            PartList.RemoveRange(PartList.ToList());
            PartList.AddRange(sortedList);
            // Every part leaves with IsDirty cleared and IsSelected false, so the next quantity
            // edit starts from a clean state.
            PartList.ToList().ForEach(x =>
            {
                x.ClearIsDirty();
                x.IsSelected = false;
            });
            // Command availability depends on the selected part and node, so it is re-evaluated
            // after the list is rebuilt.
            RaiseCommandChanged();
            RefreshOrderLineSelected();
        }

        /// <summary>
        /// To refresh OrderLine Selected
        /// </summary>
        private void RefreshOrderLineSelected()
        {
            // LinesSelectedCount counts only entries not marked deleted, while Orderlines receives
            // every basket entry, deleted ones included.
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.LinesSelectedCount = SharedData.SelectedItemBasket.Count(x => !x.IsDeleted);
                // Orderlines is created on first use, then cleared and refilled so that it mirrors
                // the basket contents.
                if (_orderLineParameters.Orderlines == null)
                {
                    _orderLineParameters.Orderlines = new List<VesselInventoryResponseWrapper>();
                }
                _orderLineParameters.Orderlines.Clear();
                _orderLineParameters.Orderlines.AddRange(SharedData.SelectedItemBasket);
            }
            else
            {
                // With an empty or missing basket the count drops to zero, and any existing
                // Orderlines list is emptied.
                SharedData.LinesSelectedCount = 0;
                if (_orderLineParameters.Orderlines != null)
                {
                    _orderLineParameters.Orderlines.Clear();
                }
            }
        }

        /// <summary>
        /// To check whether can Validate From Catalogues or not
        /// </summary>
        private bool CanValidateFromCatalogue()
        {
            // True only when the selected part has neither a CatalogueName nor a
            // CatalogItemSourceId, and a catalogue can be reached through
            // IsBelvitoCatalogueAvailable, the selected node's IsBelvitoCatalogAvailable flag, or
            // a non-blank BelvitoCategoryId on that node.
            return (PartList != null && PartList.SelectedItem != null && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogueName) && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogItemSourceId)) && (IsBelvitoCatalogueAvailable || (SelectedCategoryComponent != null && (SelectedCategoryComponent.IsBelvitoCatalogAvailable || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.BelvitoCategoryId))));
        }

        /// <summary>
        /// To Validate From Catalogue
        /// </summary>
        private void ValidateFromCatalogue()
        {
            if (PartList != null && PartList.SelectedItem is VesselInventoryResponseWrapper selectedItem)
            {
                // Starts validation of the selected part without awaiting it, so this method
                // returns before any navigation takes place.
                var task = ValidateFromCatalogueAsync(selectedItem);
            }
        }

        /// <summary>
        /// To Validate From Catalogue
        /// </summary>
        private async Task ValidateFromCatalogueAsync(VesselInventoryResponseWrapper selectedItem)
        {
            if (SharedData.IsMarketPlaceCatalogAvailable)
            {
                // The marketplace category detail is fetched first because
                // _marketPlaceCategoryDetail is copied into the parameters further down.
                await GetMarketPlaceCategoryDetailForComponent(selectedItem);
            }
            if (_orderLineParameters != null)
            {
                // The views receive a new wrapper that copies part of the selected item's fields,
                // not the list item itself.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(
                    new VesselInventoryResponse()
                    {
                        PartName = selectedItem.PartName,
                        MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                        DrawingPosition = selectedItem.DrawingPosition,
                        MeasurUnit = selectedItem.MeasurUnit,
                        QuantityROB = selectedItem.QuantityROB,
                        ComponentId = selectedItem.ComponentId,
                        QuantityRequired = selectedItem.QuantityRequired,
                        VesselInventoryId = selectedItem.VesselInventoryId,
                        PartHasImage = selectedItem.PartHasImage
                    }, NavigationContext, false);
                // These values mark the parameters as a catalogue validation for this inventory
                // item, as opposed to another use of the same order-line parameters.
                _orderLineParameters.IsValidateFromCatalogue = true;
                _orderLineParameters.VesselInventoryId = selectedItem.VesselInventoryId;
                // Without a selected tree node the node-based values stay empty.
                _orderLineParameters.IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable || SelectedCategoryComponent?.IsBelvitoCatalogAvailable == true || !string.IsNullOrWhiteSpace(SelectedCategoryComponent?.BelvitoCategoryId);
                _orderLineParameters.ComponentId = SelectedCategoryComponent?.ComponentId;
                _orderLineParameters.SyaId = SelectedCategoryComponent?.SyaId;
                _orderLineParameters.SystemAreaId = SelectedCategoryComponent?.CategoryId;
                // The marketplace path searches for products; the other path opens the catalogue
                // view directly.
                if (SharedData.IsMarketPlaceCatalogAvailable)
                {
                    _orderLineParameters.MarketPlaceCategoryDetail = _marketPlaceCategoryDetail;
                    // Asks for the first page of up to 500 products, matched on part name and
                    // maker reference, scoped to this vessel and order.
                    BelvitoProductRequest request = new()
                    {
                        PageNumber = 1,
                        PartName = selectedItem.PartName,
                        MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                        PageSize = 500,
                        VesselId = _vesselId,
                        OrderId = SharedData.OrderId
                    };
                    // Access token and base URL are set only when a token comes back; otherwise
                    // the request is sent without them.
                    BelvitoTokenResponse belvitoToken = await GetBelvitoToken();
                    if (belvitoToken != null)
                    {
                        request.AccessToken = belvitoToken.AccessToken;
                        request.BaseUrl = belvitoToken.BaseUrl;
                    }
                    List<CatalogueDetailsResponse> marketPlaceProducts = await GetMarketPlaceProducts(request);


                    // Exactly one match opens the confirmation view for mapping that product to
                    // the inventory item. The two callbacks passed in update the part list once
                    // mapping or inventory editing finishes.
                    if (marketPlaceProducts != null && marketPlaceProducts.Count == 1)
                    {
                        PMSNavigationParameter navigationParameter = new()
                        {
                            VesselId = _vesselId,
                            VivId = _orderLineParameters.VesselInventoryId,
                            SelectedInventory = _orderLineParameters.SelectedPart.Entity,
                            SelectedCatalogue = marketPlaceProducts.FirstOrDefault(),
                            MarketPlaceTexts = _orderLineParameters != null ? _orderLineParameters.MarketPlaceTexts : null,
                            CatalogueId = SelectedCategoryComponent != null ? SelectedCategoryComponent.BelvitoCategoryId : null,
                            CatalogItemMappedToInventory = BelvitoCatalogItemMappedToInventory,
                            NewInventoryAddedOrUpdated = NewInventoryAddedOrUpdated
                        };
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToConfirmMapCatalogueItemToInventoryView(NavigationContext, navigationParameter);
                    }
                    else if (marketPlaceProducts != null && marketPlaceProducts.Count > 1)
                    {
                        // Several matches are stored on the parameters, so the marketplace view
                        // can offer them for choice.
                        _orderLineParameters.MarketplaceMatchedProducts = marketPlaceProducts;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);
                    }
                    else
                    {
                        // A null or empty result only flags the part as not found in the
                        // marketplace, and no navigation happens.
                        selectedItem.ItemNotFoundInMarketPlace = true;
                    }
                }
                else
                {
                    // Without the marketplace catalogue the parameters go straight to the
                    // add-from-catalogue view.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddFromCatalogueView(NavigationContext, _orderLineParameters);
                }
            }
        }

        /// <summary>
        /// To Update part
        /// </summary>
        /// <param name="response"></param>
        private void BelvitoCatalogItemMappedToInventory(ValidateCatalogueResponse response)
        {
            // Called back from the confirm-mapping view through the navigation parameter, and
            // hands the result to UpdateEditedSpare.
            UpdateEditedSpare(response);
        }

        /// <summary>
        /// To Update part
        /// </summary>
        /// <param name="vesselInventory"></param>
        private void NewInventoryAddedOrUpdated(VesselInventoryResponse vesselInventory)
        {
            // Called back after an inventory item is added or updated from the confirm-mapping
            // view, and hands it to UpdateSpare.
            UpdateSpare(vesselInventory);
        }

        /// <summary>
        /// To raise command changed
        /// </summary>
        private void RaiseCommandChanged()
        {
            // Only commands whose backing field has already been created are re-evaluated.
            // Afterwards RaiseCommandChanges runs for the remaining commands.
            if (_viewHistoryCommand != null)
            {
                _viewHistoryCommand.RaiseCanExecuteChanged();
            }

            if (_editPartCommand != null)
            {
                _editPartCommand.RaiseCanExecuteChanged();
            }
            if (_addNewPartCommand != null)
            {
                _addNewPartCommand.RaiseCanExecuteChanged();
            }
            if (_validateFromCatalogueCommand != null)
            {
                _validateFromCatalogueCommand.RaiseCanExecuteChanged();
            }
            if (_showImagePreviewCommand != null)
            {
                _showImagePreviewCommand.RaiseCanExecuteChanged();
            }
            if (_showCatalogueImagePreviewCommand != null)
            {
                _showCatalogueImagePreviewCommand.RaiseCanExecuteChanged();
            }
            if (_viewConsumableImageCommand != null)
            {
                ViewConsumableImageCommand.RaiseCanExecuteChanged();
            }
            if (ValidateCatalogItemWithMarketplaceCommand != null)
            {
                ValidateCatalogItemWithMarketplaceCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// To set System Area Tree
        /// </summary>
        private void SetSystemAreaTree()
        {
            // The tree starts with a single root node named after the vessel.
            // RemoveNonConsumableNodes later recognises this root by that name.
            ComponentCategoryTreeResponseViewModel item =
                new(new ComponentCategoryTreeResponse()
                {
                    Name = _vesselName
                }, NavigationContext, new ComponentCategoryTreeParameters()
                {
                    IsComponentView = false,
                    IsFinalSystemAreaCheckRequired = false
                }, false)
                {
                    IsRootNode = true,
                };
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // Existing nodes are cleaned up before the collection is cleared, and the new root
            // becomes the only item and the selected node.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(item);
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// To get Child Components
        /// </summary>
        private void OnSelectedCategoryComponentChanged()
        {
            // Child loading starts without being awaited, so the commands are re-evaluated for the
            // new node before its children arrive.
            var task = GetChildComponents();
            RaiseCommandChanged();
        }

        private async Task GetChildComponents()
        {
            // With no selected node, nothing is loaded and the part list is left unchanged.
            if (_selectedCategoryComponent == null)
            {
                return;
            }
            // Marketplace categories are requested only when the marketplace catalogue is
            // available, which CanValidateFromCatalogue relies on through BelvitoCategoryId.
            SystemAreaTreeSearchRequest systemAreaSearchRequest = new()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = SharedData.IsMarketPlaceCatalogAvailable
            };
            if (systemAreaSearchRequest != null)
            {
                // The busy indicator is counted up here and counted down in finally, so it is
                // released even when refresh or node removal throws.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = default;
                try
                {
                    // Children are loaded before RemoveNonConsumableNodes runs, because that step
                    // moves the selection to the first loaded child.
                    await SelectedCategoryComponent.RefreshConsumablesRequisitionComponentSystemAreaTree(systemAreaSearchRequest, token);
                    await RemoveNonConsumableNodes();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

            }

            // The part list is told about the current node, which may now be the first child
            // instead of the root.
            if (PartList != null)
            {
                PartList.SelectedCategoryComponent = SelectedCategoryComponent;
            }
            // Locating a component waits until the consumable tree has been loaded at least once.
            if (_locateComponent && _isConsumableTreeLoaded)
            {
                await LocateComponentAsync();
            }
            // Parts are loaded unless the node's SyaId equals the fixed id, and only when
            // CanSearchSpares finds something to search by.
            if (SelectedCategoryComponent.SyaId != "SYST00001009" && CanSearchSpares())
            {
                await GetConsumablesParts();
            }


        }
        /// <summary>
        /// Moves the selection from the vessel root node to its first child node and refreshes the component tree.
        /// </summary>
        private async Task RemoveNonConsumableNodes()
        {
            // Applies only while the vessel root is selected and it has children. The backing
            // field is assigned directly, so the property setter does not run, and the change is
            // announced afterwards by raising PropertyChanged.
            if (_selectedCategoryComponent.Name.Equals(_vesselName) && _selectedCategoryComponent.ChildCategoryComponent != null && _selectedCategoryComponent.ChildCategoryComponent.Any())
            {
                _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
                await RefreshComponentTree();
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
            // The tree counts as loaded after the first pass, whether or not the selection moved.
            _isConsumableTreeLoaded = true;
        }

        /// <summary>
        /// Can search spares
        /// </summary>
        private bool CanSearchSpares()
        {
            // True when the node has a ComponentId, CategoryId or SyaId, or when a consumable name
            // or maker reference number has been typed. The root node built by SetSystemAreaTree
            // sets only Name, so it qualifies only through typed search text.
            return (SelectedCategoryComponent != null &&
                    !(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) &&
                    string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) &&
                    string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))) ||
                    (PartList != null && (!string.IsNullOrWhiteSpace(PartList.ConsumableName) ||
                    !string.IsNullOrWhiteSpace(PartList.MakersRefNumber)));
        }

        /// <summary>
        /// Get consumable spare part for vessel.
        /// </summary>
        private async Task GetConsumablesParts()
        {
            if (PartList == null)
            {
                // The scroll collection is created on first use with the vessel, accounting
                // company and order number, and is cleared and reused on later loads.
                PartList = new ConsumablePartScrollCollectionViewModel(NavigationContext, _vesselId, SharedData.AccountingCompanyId, _orderLineParameters.OrderNumber)
                {
                    SelectedCategoryComponent = SelectedCategoryComponent,
                };
            }
            else
            {
                PartList.Clear();
            }

            // The handler is removed before it is added, so PartListLoaded runs once per refresh.
            PartList.OnRefreshComplete -= PartListLoaded;
            PartList.OnRefreshComplete += PartListLoaded;
            // Reloads the parts, and PartListLoaded runs through OnRefreshComplete when the
            // refresh completes.
            await RefreshPartList();
        }

    }
}
