/*
 * Handles the spare-parts step of a requisition wizard. A quantity edit in the part list adds,
 * updates or marks a line deleted in the shared item basket, and afterwards the list is re-sorted
 * and the order-line parameters are copied again from the basket. Choosing a node in the
 * system-area tree refreshes that subtree, can locate a component, and reloads the part list when
 * the node carries an id or search text is present. A part with no catalogue source can be checked
 * against a catalogue, where the marketplace search result leads to a mapping view, a match-list
 * view or a not-found flag. Lines only enter the basket after InitialiseItemBasket has created it,
 * and _orderLineParameters is state that these methods both read and write.
 */
using GalaSoft.MvvmLight.Views;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Methods

        /// <summary>
        /// Acts only when a row is selected and _updateQuantityChangeAction is set. Whether or not
        /// it acts, it always re-sorts the list and sets the flag back to true at the end.
        /// </summary>
        private async Task QuantityRequiredChangedAsync()
        {
            if (PartList?.SelectedItem != null && _updateQuantityChangeAction)
            {
                VesselInventoryResponseWrapper selectedBasketItem = null;
                // The basket entry is found by VesselInventoryId rather than by reference, so an
                // entry that is a different object from the list row still matches.
                if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId))
                {
                    selectedBasketItem = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId);
                }

                // Only edited rows are processed. GetSortedPartList clears the dirty flag on every
                // row, so a later call without a new edit changes nothing.
                if (PartList.SelectedItem.IsDirty)
                {
                    if (PartList.SelectedItem.QuantityRequired != null && PartList.SelectedItem.QuantityRequired != 0)//Line is selected with a quantity greater than zero
                    {
                        //set ordernumber
                        if (PartList.SelectedItem.OrderLineNumber == 0)
                        {
                            // The new number is the basket count plus one, so with 3 entries in
                            // the basket the row gets 4. Soft-deleted entries still count. The
                            // number is only set while it is 0, so a row keeps its number when it
                            // is added again.
                            var selectedItemsCount = SharedData?.SelectedItemBasket != null ? SharedData.SelectedItemBasket.Count : 0;
                            PartList.SelectedItem.OrderLineNumber = selectedItemsCount + 1;
                        }

                        //Add line to basket. if not exist, else just update it
                        if (SharedData.SelectedItemBasket != null && selectedBasketItem == null)
                        {
                            //Existing line not in basket, add it
                            PartList.SelectedItem.RaiseItemDeleted = SelectedItemDeleted;
                            // These handlers let delete and quantity edits made on the basket row
                            // reach this view model.
                            PartList.SelectedItem.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                            // The list row instance itself goes into the basket, so the list and
                            // the basket share the same object.
                            SharedData.SelectedItemBasket.Add(PartList.SelectedItem);
                        }
                        else if (selectedBasketItem != null)
                        {
                            //Existing line is already in basket,  update it just update it
                            selectedBasketItem.QuantityRequired = PartList.SelectedItem.QuantityRequired;
                            // Entering a nonzero quantity again brings back a basket line that was
                            // earlier marked deleted.
                            selectedBasketItem.IsDeleted = false;
                            if (PartList.SelectedItem.QuantityRequired == 0)
                            {
                                PartList.SelectedItem.IsSorted = true;
                                SharedData.SelectedItemBasket.Remove(selectedBasketItem);
                            }
                        }

                        // Setting IsSorted to false places the row among the first rows, because
                        // the sort orders false before true.
                        PartList.SelectedItem.IsSorted = false;
                        //chack if line is from catalogue
                        if (CanValidateFromCatalogue() && PartList.SelectedItem.QuantityRequired != null && PartList.SelectedItem.QuantityRequired > 0)
                        {
                            // Catalogue validation is awaited only for a positive quantity on a
                            // row that passes CanValidateFromCatalogue.
                            await ValidateFromCatalogueAsync(PartList.SelectedItem);
                        }
                    }
                    else //remove line from basket
                    {
                        //selected item already exist in basket Removed it
                        if (selectedBasketItem != null && (PartList.SelectedItem.QuantityRequired == 0 || PartList.SelectedItem.QuantityRequired == null))
                        {
                            // A row with an OrderLineId is soft-deleted with quantity 0 and stays
                            // in the basket, so the deletion still reaches the order lines.
                            if (!string.IsNullOrWhiteSpace(PartList.SelectedItem.OrderLineId))
                            {
                                PartList.SelectedItem.IsDeleted = true;
                                selectedBasketItem.IsDeleted = true;
                                selectedBasketItem.QuantityRequired = 0;
                            }
                            else
                            {
                                // The basket copy can carry an OrderLineId even when the list row
                                // has none. In that case it is soft-deleted too.
                                if (!string.IsNullOrWhiteSpace(selectedBasketItem.OrderLineId))
                                {
                                    selectedBasketItem.IsDeleted = true;
                                }
                                else
                                {
                                    // A line that never had an OrderLineId is removed outright.
                                    SharedData.SelectedItemBasket.Remove(selectedBasketItem);
                                }
                            }

                            // Setting IsSorted to true sends the cleared row after the unsorted
                            // rows when the list is re-sorted.
                            PartList.SelectedItem.IsSorted = true;
                        }
                    }

                    // Totals are taken over the visible part list, not the basket. For example,
                    // costs of 10, null, 0 and 5 give a total of 15 and 2 excluded lines.
                    EstimatedTotalCost = PartList.Sum(x => x.EstimatedCostValue);
                    ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                    RefreshOrderLineSelected();
                    // The reorder-level warnings are raised again because the quantity they
                    // compare against has changed.
                    PartList.SelectedItem.RaisePropertyChangedReqQtyLessThanMinReorderLevel();
                    PartList.SelectedItem.RaisePropertyChangedReqQtyMoreThanMaxReorderLevel();
                }
            }

            GetSortedPartList();
            _updateQuantityChangeAction = true;
        }

        private void GetSortedPartList()
        {
            // Rows are ordered by IsSorted (false first), then order line number, component name
            // and part name. For example, (false, #2), (true, #0) and (false, #1) come out as #1,
            // #2, then the IsSorted row.
            var sortedList = PartList.OrderBy(part => part.IsSorted).ThenBy(part => part.OrderLineNumber).ThenBy(part => part.ComponentName).ThenBy(part => part.PartName).ToList();
            // The list is emptied and refilled, not reordered in place. The ToList snapshot keeps
            // the removal from enumerating the collection it is changing.
            PartList.RemoveRange(PartList.ToList());
            PartList.AddRange(sortedList);
            // Clearing dirty and selected state on every row means the next quantity change only
            // reacts to rows edited after this point.
            PartList.ToList().ForEach(x => { x.ClearIsDirty(); x.IsSelected = false; });
            RaiseCommandChanged();
            RefreshOrderLineSelected();
        }

        private void RefreshOrderLineSelected()
        {
            // LinesSelectedCount leaves out soft-deleted entries, but Orderlines receives every
            // basket entry, deleted ones included.
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.LinesSelectedCount = SharedData.SelectedItemBasket.Count(x => !x.IsDeleted);

                if (_orderLineParameters.Orderlines == null)
                {
                    // Orderlines is created on first use so that the Clear and AddRange calls
                    // below always have a list to work on.
                    _orderLineParameters.Orderlines = new List<VesselInventoryResponseWrapper>();
                }

                _orderLineParameters.Orderlines.Clear();
                _orderLineParameters.Orderlines.AddRange(SharedData.SelectedItemBasket);
            }
            else
            {
                SharedData.LinesSelectedCount = 0;
                if (_orderLineParameters.Orderlines != null)
                {
                    _orderLineParameters.Orderlines.Clear();
                }
            }
        }

        /// <summary>
        /// True only when a row is selected and has neither a catalogue name nor a catalogue item
        /// source id, and either the step-wide IsBelvitoCatalogueAvailable flag is set or the
        /// selected tree node has a catalogue flag or a category id.
        /// </summary>
        private bool CanValidateFromCatalogue()
        {
            return PartList?.SelectedItem != null && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogueName) && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogItemSourceId) &&
                    (IsBelvitoCatalogueAvailable || (SelectedCategoryComponent != null
                        && (SelectedCategoryComponent.IsBelvitoCatalogAvailable || (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.BelvitoCategoryId)))));
        }

        /// <summary>
        /// Starts catalogue validation for the selected row and returns without waiting for it to
        /// finish.
        /// </summary>
        private void ValidateFromCatalogue()
        {
            if (PartList?.SelectedItem != null)
            {
                var selectedItem = PartList.SelectedItem;
                var _ = ValidateFromCatalogueAsync(selectedItem);
            }
        }

        private async Task ValidateFromCatalogueAsync(VesselInventoryResponseWrapper selectedItem)
        {
            // The marketplace category detail is awaited before the parameters are built, ahead of
            // the copy of _marketPlaceCategoryDetail further down.
            if (SharedData.IsMarketPlaceCatalogAvailable)
            {
                await GetMarketPlaceCategoryDetailForComponent(selectedItem);
            }

            if (_orderLineParameters != null)
            {
                // SelectedPart is a new wrapper built from a subset of the row's fields, not the
                // row itself.
                _orderLineParameters.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse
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

                _orderLineParameters.IsValidateFromCatalogue = true;
                _orderLineParameters.VesselInventoryId = selectedItem.VesselInventoryId;
                // SelectedCategoryComponent may be null here;
                // CanValidateFromCatalogue can pass with it null when IsBelvitoCatalogueAvailable
                // is true.
                _orderLineParameters.IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable || SelectedCategoryComponent?.IsBelvitoCatalogAvailable == true
                    || !string.IsNullOrWhiteSpace(SelectedCategoryComponent?.BelvitoCategoryId);
                // The tree node ids are copied as they are and become null when no node is
                // selected.
                _orderLineParameters.ComponentId = SelectedCategoryComponent?.ComponentId;
                _orderLineParameters.SyaId = SelectedCategoryComponent?.SyaId;
                _orderLineParameters.SystemAreaId = SelectedCategoryComponent?.CategoryId;
                if (SharedData.IsMarketPlaceCatalogAvailable)
                {
                    _orderLineParameters.MarketPlaceCategoryDetail = _marketPlaceCategoryDetail;
                    BelvitoProductRequest request = new BelvitoProductRequest
                    {
                        PageNumber = 1,
                        PartName = selectedItem.PartName,
                        MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                        PageSize = 500, // get all the matches in one call as variant parts need do be checked
                        VesselId = _vesselId,
                        OrderId = SharedData.OrderId
                    };

                    // The token is optional. Without it the product request goes out with no
                    // access token or base URL set.
                    var belvitoToken = await GetBelvitoToken();
                    if (belvitoToken != null)
                    {
                        request.AccessToken = belvitoToken.AccessToken;
                        request.BaseUrl = belvitoToken.BaseUrl;
                    }

                    var marketPlaceProducts = await GetMarketPlaceProducts(request);
                    // The number of products found picks the path: exactly one match opens the
                    // confirm-mapping view.
                    if (marketPlaceProducts != null && marketPlaceProducts.Count == 1)
                    {
                        PMSNavigationParameter navigationParameter = new PMSNavigationParameter
                        {
                            VesselId = _vesselId,
                            VivId = _orderLineParameters.VesselInventoryId,
                            SelectedInventory = _orderLineParameters.SelectedPart.Entity,
                            SelectedCatalogue = marketPlaceProducts.FirstOrDefault(),
                            MarketPlaceTexts = _orderLineParameters != null ? _orderLineParameters.MarketPlaceTexts : null,
                            CatalogueId = SelectedCategoryComponent != null ? SelectedCategoryComponent.BelvitoCategoryId : null,
                            CatalogItemMappedToInventory = BelvitoCatalogItemMappedToInventory,
                            NewInventoryAddedOrUpdated = NewInventoryAddedOrUpdated,
                        };
                        // The two callbacks passed in the parameter lead back to UpdateEditedSpare
                        // and UpdateSpare after mapping or inventory changes.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToConfirmMapCatalogueItemToInventoryView(NavigationContext, navigationParameter);
                    }
                    else if (marketPlaceProducts != null && marketPlaceProducts.Count > 1)
                    {
                        _orderLineParameters.MarketplaceMatchedProducts = marketPlaceProducts;
                        // Several matches are stored on the shared parameters so the match-list
                        // view can show them.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateFromMarketPlaceView(NavigationContext, _orderLineParameters);
                    }
                    else
                    {
                        // A null result or an empty list only flags the row and opens no view.
                        selectedItem.ItemNotFoundInMarketPlace = true;
                    }
                }
                else
                {
                    // Without the marketplace, the add-from-catalogue view receives the same
                    // parameters built above.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddFromCatalogueView(NavigationContext, _orderLineParameters);
                }
            }
        }

        /// <summary>
        /// Passed as CatalogItemMappedToInventory in the confirm-mapping navigation parameter.
        /// </summary>
        private void BelvitoCatalogItemMappedToInventory(ValidateCatalogueResponse response)
        {
            UpdateEditedSpare(response);
        }

        /// <summary>
        /// Passed as NewInventoryAddedOrUpdated in the same navigation parameter.
        /// </summary>
        private void NewInventoryAddedOrUpdated(VesselInventoryResponse vesselInventory)
        {
            UpdateSpare(vesselInventory);
        }

        /// <summary>
        /// Each command re-checks whether it can run. The ?. skips any command field that is still
        /// null.
        /// </summary>
        private void RaiseCommandChanged()
        {
            _viewHistoryCommand?.RaiseCanExecuteChanged();
            _editPartCommand?.RaiseCanExecuteChanged();
            _addNewPartCommand?.RaiseCanExecuteChanged();
            _validateFromCatalogueCommand?.RaiseCanExecuteChanged();
            _showImagePreviewCommand?.RaiseCanExecuteChanged();
            _showCatalogueImagePreviewCommand?.RaiseCanExecuteChanged();
            _searchCommand?.RaiseCanExecuteChanged();
            _clearSearchCommand?.RaiseCanExecuteChanged();
            _viewSpareImageCommand?.RaiseCanExecuteChanged();
            ValidateCatalogItemWithMarketplaceCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void SetSystemAreaTree()
        {
            // The root node is named after the vessel and carries no component, category or
            // system-area id.
            ComponentCategoryTreeResponseViewModel componentCategoryViewModel = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext, new ComponentCategoryTreeParameters() { IsComponentView = false, IsFinalSystemAreaCheckRequired = false }, false) { IsRootNode = true };

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            // Existing nodes are cleaned up before they are cleared, so the tree always ends up
            // with this single root.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(componentCategoryViewModel);

            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Starts GetChildComponents without waiting, so the command states are refreshed before
        /// the tree and spares finish loading.
        /// </summary>
        private void OnSelectedCategoryComponentChanged()
        {
            var _ = GetChildComponents();
            RaiseCommandChanged();
        }

        private async Task GetChildComponents()
        {
            // Returns without loading when the backing field holds no node.
            if (_selectedCategoryComponent == null)
            {
                return;
            }

            var systemAreaSearchRequest = new SystemAreaTreeSearchRequest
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
                // The busy indicator is always removed in the finally block, also after a failure
                // or a cancellation.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                CancellationToken cancellationToken = default(CancellationToken);

                try
                {
                    // Only the currently selected node's subtree is refreshed, with the request
                    // built above.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshSparesRequisitionComponentSystemAreaTree(systemAreaSearchRequest, cancellationToken));
                }
                catch (OperationCanceledException )
                {
                    // do nothing, we just ignore it
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Locating runs after the tree refresh so the nodes it looks for have been loaded.
            if (_locateComponent)
            {
                await LocateComponentAsync();
            }

            if (CanSearchSpares())
            {
                await GetSpareParts();
            }
        }

        /// <summary>
        /// True when the selected node has any of the three ids, or when a part name or maker
        /// reference is entered. For example, the freshly built root with empty search fields gives
        /// false.
        /// </summary>
        private bool CanSearchSpares()
        {
            return (SelectedCategoryComponent != null &&
                !(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) &&
                string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) &&
                string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))) ||
                (!string.IsNullOrWhiteSpace(PartName) || !string.IsNullOrWhiteSpace(MakerRefNumber));
        }

        private async Task GetSpareParts()
        {
            // This parameter is only used when PartList is first created. An existing list is
            // cleared and keeps the parameters it was built with.
            var parameter = new OrderLineParameters
            {
                VesselId = _vesselId,
                ComponentId = _orderLineParameters.ComponentId,
                CoyId = _orderLineParameters.AccountingCompanyId,
                OrderNumber = _orderLineParameters.OrderNumber,
                IsEditMode = false,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID,
                IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable,
                BelvitoToken = SharedData.BelvitoToken,
                MarketPlaceTexts = _marketPlaceTexts
            };


            if (PartList == null)
            {
                PartList = new SparePartScrollCollectionViewModel(NavigationContext, parameter);
            }
            else
            {
                PartList.Clear();
            }
           

                PartList.SelectedCategoryComponent = SelectedCategoryComponent;
            // The search filters are copied onto the list before every refresh, so it always
            // searches with the current node and text.
            PartList.PartName = PartName;
            PartList.MakerRefNumber = MakerRefNumber;
            // The handler is removed before it is added, so PartListLoaded runs once per refresh.
            PartList.OnRefreshComplete -= PartListLoaded;
            PartList.OnRefreshComplete += PartListLoaded;
            // The recommended-order-line flag is read again from the shared parameters on each
            // load.
            _isRecommendedOrderLineOpen = _orderLineParameters.IsRecommendedOrderLineOpen;

            await RefreshPartList();
        }

        /// <summary>
        /// Replaces any existing basket with a new, empty collection.
        /// </summary>
        private void InitialiseItemBasket()
        {
            var parameters = new OrderLineParameters
            {
                VesselId = _vesselId,
                ComponentId = _orderLineParameters.ComponentId,
                CoyId = SharedData.IsCopyOrder ? _ordersCoyId : SharedData.AccountingCompanyId,
                OrderNumber = SharedData.OrderNumber,
                IsEditMode = SharedData.IsEditMode || SharedData.IsCopyOrder,
                CurrencyName = SharedData.CurrencyName,
                ParentId = ID
            };

            SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(NavigationContext, parameters);
        }
        #endregion Methods
    }
}
