/*
 * Loads navigation parameters into the add-order-line screen and narrows the component category
 * tree down to a target component. RefreshAsync reads an OrderLineParameters object. From it, it
 * fills the catalogue validation request, the marketplace texts and the optional column choices,
 * and builds the part lists that fit consumable, service or spare-part components. When a
 * component id is given, it then starts the system area tree or the hierarchy explorer.
 * TraverseThroughComponentAreaList walks _componentHierarchy from the root, calling
 * RefreshComponentTree before each step, pruning siblings at the system area and first PGR levels.
 * RaiseCommandChanges re-evaluates whichever commands exist.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Uses _selectedCategoryComponent as a cursor and treats each entry of _componentHierarchy
        /// as one level deeper than the last. For example, entries [SYA "A", PGR "G", ParentId "C"]
        /// move the cursor from the root to SYA A, then to category G, then to component C, pruning
        /// the siblings of A and of G along the way.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            // With no hierarchy there is nothing to locate, so _locateComponent keeps its value
            // and no selection change is raised.
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }

            //Here first free hierarchy node we have after root node, So need to keep hide that node
            bool topPgrFound = false;

            // The cursor starts at the first root node of the category tree.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (ComponentHierarchyResponse item in _componentHierarchy)
            {
                // The tree is reloaded through SelectedCategoryComponent before each entry, so the
                // cursor's children are loaded when the entry is matched against them.
                await RefreshComponentTree();
                // A null entry ends the walk at once, so the final refresh and the reset of
                // _locateComponent are skipped.
                if (item == null)
                {
                    return;
                }

                // System area step: the entry has a TopSystemAreaId but no PgrId, and the cursor
                // has a child with that SyaId. All other children are removed, so only the path to
                // the target stays visible, and the cursor moves to the match.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))//SYA
                {
                    IEnumerable<ComponentCategoryTreeResponseViewModel> nodesToBeRemoved = _selectedCategoryComponent.ChildCategoryComponent.Where(x => x.SyaId != item.TopSystemAreaId);
                    // RemoveRange is only called when at least one sibling differs from the
                    // target.
                    if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                    {
                        _selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                    }
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        //Select PTR
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        // Siblings are pruned only at the first PGR level reached; deeper PGR
                        // levels keep all their children because topPgrFound stays true
                        // afterwards.
                        if (!topPgrFound)
                        {
                            IEnumerable<ComponentCategoryTreeResponseViewModel> nodesToBeRemoved = _selectedCategoryComponent.ChildCategoryComponent.Where(x => x.CategoryId != item.PgrId);
                            if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                            {
                                _selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                            }
                        }

                        topPgrFound = true;
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }

            //We have found target component remove LoadMore flag
            if (_selectedCategoryComponent != null)
            {
                // A last refresh loads the children of the node that was found. Clearing
                // _locateComponent and raising SelectedCategoryComponent then lets the view select
                // it.
                await RefreshComponentTree();
                _locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Builds a tree search for _vesselId, without the master tree or a forced refresh and with
        /// Belvito categories included, then refreshes SelectedCategoryComponent through it.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released whether the call completes, is cancelled or throws.
            AddIsBusy();
            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = true
            };
            // A cancelled refresh is swallowed and leaves the tree as it was. Callers such as the
            // traversal loop carry on with the nodes already loaded, while any other exception
            // still propagates.
            try
            {
                await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Private Methods

        #region BaseScrollViewModel

        protected override void Initialise()
        {
            // RefreshAsync writes into _request without creating it, so this must run before
            // RefreshAsync.
            _request = new ValidateCatalogueRequest();
        }

        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter skips all setup; only the component-tree check at the end runs,
            // using any parameters kept from an earlier call.
            if (parameter != null)
            {
                RaisePropertyChanged(() => IsServices);
                // The parameter is cast with as, so the fields below are only filled when it is an
                // OrderLineParameters from the common module.
                _ordelineParametres = parameter as Common.Module.ViewModel.Data.OrderLineParameters;
                if (_ordelineParametres != null)
                {
                    // The component combo is rebuilt only when the list has entries, and its first
                    // entry is preselected.
                    if (_ordelineParametres.ComponentDetailList != null && _ordelineParametres.ComponentDetailList.Any())
                    {
                        RaisePropertyChanged(() => IsServices);
                        ComponentList = new SpecialisedObservableCollection<Lookup>();
                        ComponentList.AddRange(_ordelineParametres.ComponentDetailList);
                        SelectedComponent = ComponentList.FirstOrDefault();
                    }

                    _request.VesselId = _ordelineParametres.VesselId;
                    // Only the CatId of each catalogue is sent; a null list becomes an empty list
                    // rather than null.
                    _request.CatalogueIds = _ordelineParametres.CatalogueIds != null ? _ordelineParametres.CatalogueIds.Select(x => x.CatId).ToList() : new List<string>();
                    // Marks the catalogue request as a catalogue lookup rather than another scan
                    // type.
                    _request.ScanType = (int)ScanType.GetCatalogue;
                    _request.PtrId = _ordelineParametres.ComponentId;
                    IsBelvitoCatalogueAvailable = _ordelineParametres.IsBelvitoCatalogAvailable;

                    // Each marketplace text is found by the VlkId key of its MarketPlaceTextEnum
                    // value. A missing entry leaves the old text and raises nothing, and found
                    // texts set backing fields, so each change is raised by hand.
                    if (_ordelineParametres.MarketPlaceTexts != null && _ordelineParametres.MarketPlaceTexts.Any())
                    {
                        MarketPlaceTextResponse marketPlaceEnabledTag = _ordelineParametres.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceEnabled));
                        if (marketPlaceEnabledTag != null)
                        {
                            _belvitoCatalogTagText = marketPlaceEnabledTag.VlkDescription;
                            RaisePropertyChanged(() => BelvitoCatalogTagText);
                        }

                        MarketPlaceTextResponse browseInventoryImportantNote = _ordelineParametres.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.BrowseInventoryImportantNote));
                        if (browseInventoryImportantNote != null)
                        {
                            _browseInventoryImportantNote = browseInventoryImportantNote.VlkDescription;
                            RaisePropertyChanged(() => BrowseInventoryImportantNote);
                        }

                        MarketPlaceTextResponse marketPlaceActivatedText = _ordelineParametres.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceActivated));
                        if (marketPlaceActivatedText != null)
                        {
                            _marketPlaceActivatedText = marketPlaceActivatedText.VlkDescription;
                            RaisePropertyChanged(() => MarketPlaceActivatedText);
                        }

                        MarketPlaceTextResponse marketPlaceItemMappedText = _ordelineParametres.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceMapItem));
                        if (marketPlaceItemMappedText != null)
                        {
                            _marketPlaceItemMappedText = marketPlaceItemMappedText.VlkDescription;
                            RaisePropertyChanged(() => MarketPlaceItemMappedText);
                        }
                    }
                }

                CurrencyName = _ordelineParametres.CurrencyName;

                // The cost entries substitute the currency into Description but keep the literal
                // "{0}" in Identifier. With CurrencyName "USD", the Description is "Estimated Cost
                // (USD)" while the Identifier stays "Estimated Cost ({0})", which is the string
                // matched further down.
                var additionColumnList = new List<Lookup>
                {
                    new Lookup { Description = "Component Model", Identifier = "Component Model"},
                    new Lookup {Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No."},
                    new Lookup {Description = string.Format("Last Purchase Cost ({0})", CurrencyName), Identifier = "Last Purchase Cost ({0})" },
                    new Lookup {Description = string.Format("Estimated Cost ({0})", CurrencyName), Identifier = "Estimated Cost ({0})" }
                };

                // With a catalogue, Min Reorder Level and Pending Order become optional columns;
                // without one, those columns are shown at all times through their visibility
                // flags.
                if (IsCatalogueAvailble)
                {
                    additionColumnList.AddRange(new List<Lookup>
                    {
                        new Lookup {Description = "Min Reorder Level", Identifier = "Min Reorder Level"},
                        new Lookup {Description = "Pending Order", Identifier = "Pending Order"}});
                }
                else
                {
                    IsMinOrderlevelVisible = true;
                    IsPendingOrderVisible = true;
                }

                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup> { Entity = x }).ToList());
                if (IsCatalogueAvailble)
                {
                    // With a catalogue, Estimated Cost starts out selected and visible; the lookup
                    // uses the unformatted identifier, so it does not depend on the currency.
                    if (AdditionalColumns.Where(x => x.Entity.Identifier == "Estimated Cost ({0})").Any())
                    {
                        AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Estimated Cost ({0})").IsSelected = true;
                    }

                    IsEstimatedCostVisible = true;
                }
                //Note: It has been assumed that if any one comp from the list is CONS or SERVICE than all the comp from list are CONS/SERVICE that is why IsConsumable Property for all comp will either be TRUE/FALSE.
                if (IsConsumable)
                {
                    // Consumable components get a consumable part list for this vessel, company
                    // and order number, filtered to the component. It is refreshed at once, and
                    // ConsumablePartListLoaded runs when it completes.
                    ConsumablePartList = new ConsumablePartScrollCollectionViewModel(NavigationContext, _ordelineParametres.VesselId, _ordelineParametres.AccountingCompanyId, _ordelineParametres.OrderNumber)
                    {
                        ComponentId = _ordelineParametres.ComponentId
                    };

                    ConsumablePartList.OnRefreshComplete += ConsumablePartListLoaded;
                    // For consumables, last purchase cost and estimated cost are shown and the
                    // plate/sheet number is hidden.
                    IsLastPurchaseCostVisible = true;
                    IsEstimatedCostVisible = true;
                    IsPlateSheetNumberVisible = false;
                    ConsumablePartList.Refresh();
                }
                else
                {
                    // Non-consumable, non-service components also get _localPartList, built from
                    // the same values as PartList. Here it is only subscribed to PartListLoaded,
                    // not refreshed.
                    if (!IsServices)
                    {
                        Common.Module.ViewModel.Data.OrderLineParameters paramService = new Common.Module.ViewModel.Data.OrderLineParameters()
                        {
                            VesselId = _ordelineParametres.VesselId,
                            ComponentId = _ordelineParametres.ComponentId,
                            CoyId = _ordelineParametres.AccountingCompanyId,
                            OrderNumber = _ordelineParametres.OrderNumber,
                            IsEditMode = false,
                            CurrencyName = _ordelineParametres.CurrencyName,
                            ParentId = ID
                        };

                        _localPartList = new SparePartScrollCollectionViewModel(NavigationContext, paramService);
                        _localPartList.OnRefreshComplete += PartListLoaded;
                    }
                }

                Common.Module.ViewModel.Data.OrderLineParameters param = new Common.Module.ViewModel.Data.OrderLineParameters
                {
                    VesselId = _ordelineParametres.VesselId,
                    ComponentId = _ordelineParametres.ComponentId,
                    CoyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    IsEditMode = false,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    ParentId = ID
                };

                // PartList is rebuilt on every call with parameters, whatever the component type.
                PartList = new SparePartScrollCollectionViewModel(NavigationContext, param);
                RaisePropertyChanged(() => IsConsumable);
                RaisePropertyChanged(() => IsComponentComboBoxVisible);
                // The consumable lookup reports its selection through SelectedItemChanged.
                ConsumableLookup = new ConsumableLookupControlViewModel(NavigationContext, _ordelineParametres.VesselId, SelectedItemChanged);
                _isRecommendedOrderLineOpen = _ordelineParametres.IsRecommendedOrderLineOpen;
                RaisePropertyChanged(() => IsChildComponentVisible);
                RaisePropertyChanged(() => IsCatalogueAvailble);
                // _vesselId and _vesselName are stored here for later use; RefreshComponentTree
                // reads _vesselId when it builds its search.
                _vesselId = _ordelineParametres?.VesselId;
                _vesselName = _ordelineParametres?.VesselName;
            }

            // Tree setup needs a component id. Non-consumables await the applicability check
            // before SetSystemAreaTree, while consumables use the hierarchy explorer instead.
            if (_ordelineParametres != null && !string.IsNullOrWhiteSpace(_ordelineParametres.ComponentId))
            {
                _componentId = _ordelineParametres.ComponentId;
                if (!IsConsumable)
                {
                    await CheckNewSysteamAreaComponentTreeApplicable();
                    SetSystemAreaTree();
                }
                else
                {
                    InitialiseHierarchyExplorer();
                }
            }
        }

        /// <summary>
        /// Each command is checked for null before being asked to re-evaluate CanExecute, and only
        /// the commands that exist are refreshed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddOrderLineCommand != null)
            {
                AddOrderLineCommand.RaiseCanExecuteChanged();
            }

            if (ViewHistoryCommand != null)
            {
                ViewHistoryCommand.RaiseCanExecuteChanged();
            }

            if (EditPartCommand != null)
            {
                EditPartCommand.RaiseCanExecuteChanged();
            }
            if (SuggestedOrderLineCommand != null)
            {
                SuggestedOrderLineCommand.RaiseCanExecuteChanged();
            }

            if (ViewHideSelectedPartsCommand != null)
            {
                ViewHideSelectedPartsCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (ValidateFromCatalogueCommand != null)
            {
                ValidateFromCatalogueCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion BaseScrollViewModel
    }
}
