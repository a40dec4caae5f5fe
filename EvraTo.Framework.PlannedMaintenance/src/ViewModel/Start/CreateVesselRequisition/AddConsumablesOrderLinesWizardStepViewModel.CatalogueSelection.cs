/*
 * Keeps the wizard step's catalogue part list and the shared item basket in step with each other
 * as the user picks a catalogue and enters quantities. When a catalogue is chosen, the part list
 * is emptied, and the basket is cleared, or its lines are flagged deleted in edit mode. The
 * catalogue header, the mapped components and the section tree are then loaded in that order under
 * one cancellation token. Entering a quantity adds, updates, flags or removes the matching basket
 * entry. It then recomputes the cost totals, re-sorts the list and may run marketplace validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : Common.Module.Patterns.Wizard.WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Private Methods

        /// <summary>
        /// Catalogue part quantity required changed.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void CatalogueQuantityRequiredChanged(CatalogueItemDetailsResponseViewModel selectedItem)
        {
            // The selection is cleared before the list is changed and re-sorted, and is restored
            // at the end of the method to the item with the same CidId.
            CataloguePartList.SelectedItem = null;

            // Stays null unless the basket already holds an entry for this catalogue item; the
            // branches below choose between add, update, flag and remove from whether it was
            // found.
            VesselInventoryResponseWrapper item = null;

            // Basket entries are matched to list items by CatalogueItemId against CidId.
            if (selectedItem != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedItem.CidId))
            {
                item = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedItem.CidId);
            }

            // A positive quantity means the part is ordered. For example, a quantity of 3 marks
            // the item sorted, gives it a line number if it has none, and either adds a basket
            // entry or updates the existing one.
            if (selectedItem != null && selectedItem.RequiredQuantity != null && selectedItem.RequiredQuantity > 0)
            {
                selectedItem.IsSorted = true;

                if (selectedItem != null && selectedItem.OrderLineNumber == 0)
                {
                    selectedItem.OrderLineNumber = ++_orderSequenceCount;
                }

                if (SharedData.SelectedItemBasket != null && item == null)
                {
                    // Only reached when no entry exists yet, so each catalogue item appears at
                    // most once in the basket.
                    SharedData.SelectedItemBasket.Add(TransformToVesselInventoryResponseWrapper(selectedItem));
                    // The loop covers every basket entry, not just the new one. It sets the
                    // vessel, reattaches the delete and quantity callbacks and calls
                    // SetStartMarkDirty on each entry.
                    SharedData.SelectedItemBasket.ToList().ForEach(x =>
                    {
                        x.SelectedVessel = new DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel };
                        x.RaiseItemDeleted = SelectedItemDeleted;
                        x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;

                        x.SetStartMarkDirty();
                    });
                }
                else if (item != null)
                {
                    // The catalogue item is already in the basket, so its quantity is updated, any
                    // deletion flag is cleared and no second entry is created.
                    item.IsDeleted = false;
                    // An existing entry, possibly flagged deleted earlier, is revived with the new
                    // quantity.
                    item.QuantityRequired = selectedItem.RequiredQuantity;
                }
            }
            else if (item != null && (selectedItem.RequiredQuantity == null || selectedItem.RequiredQuantity == 0))
            {
                selectedItem.IsSorted = false;

                // When the list item carries an order line id, the basket entry is kept, flagged
                // deleted and given a quantity of zero.
                if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
                {
                    item.IsDeleted = true;
                    item.QuantityRequired = 0;
                }
                else
                {
                    // Otherwise an entry with its own order line id is only flagged deleted. Only
                    // entries without an order line id on either side are removed outright.
                    if (!string.IsNullOrWhiteSpace(item.OrderLineId))
                    {
                        item.IsDeleted = true;
                    }
                    else
                    {
                        SharedData.SelectedItemBasket.Remove(item);
                    }
                }
            }

            //Get estimate total cost
            EstimatedTotalCost = CataloguePartList.Sum(x => x.EstimatedCostValue);
            // Lines with a quantity whose estimated cost is zero or null are counted as excluded,
            // so a caller can tell how many lines the total leaves out.
            ExcludedOrderLine = CataloguePartList.Count(x => x.RequiredQuantity > 0 && (x.EstimatedCostValue == 0 || x.EstimatedCostValue == null));

            // The list item with the same CidId has its selection flag cleared through
            // SetPrivateIsSelected.
            if (CataloguePartList.Any(x => x.CidId == selectedItem.CidId))
            {
                CatalogueItemDetailsResponseViewModel parent = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);
                if (parent != null)
                {
                    parent.SetPrivateIsSelected(false);
                }
            }

            // Re-sorting rebuilds the list order, which is why the selection is restored by CidId
            // on the next line rather than kept from before.
            GetSortedCataloguePartList();

            CataloguePartList.SelectedItem = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);

            // Marketplace validation runs only for a positive quantity and only when
            // CanValidateCatalogItemInMarketPlace allows it, so withdrawing a line never triggers
            // it.
            if (CanValidateCatalogItemInMarketPlace() && selectedItem.RequiredQuantity != null && selectedItem.RequiredQuantity > 0)
            {
                ValidateCatalogItemInMarketPlace();
            }
        }

        /// <summary>
        /// Transforms to VesselInventoryResponseWrapper.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private VesselInventoryResponseWrapper TransformToVesselInventoryResponseWrapper(CatalogueItemDetailsResponseViewModel item)
        {
            // Catalogue name and component fields come from the current selections, not from the
            // item, so they reflect whatever catalogue and component are selected when the line is
            // added.
            VesselInventoryResponseWrapper model = new VesselInventoryResponseWrapper(NavigationContext)
            {
                CatalogueId = item.CatId,
                CatalogueName = SelectedCatalogue?.CatalogName,
                CatalogueItemId = item.CidId,
                DrawingPosition = item.DrawingPosition,
                MakerReferenceNumber = item.MakerReferenceNumber,
                MeasurUnit = item.UnitOfMeasurement,
                OrderLineNumber = item.OrderLineNumber,
                PartName = item.PartName,
                QuantityRequired = item.RequiredQuantity,
                UnitCost = item.UnitCost,
                VesselInventoryId = item.VivId,
                OrderLineId = item.OrderLineId,
                ComponentName = SelectedCatalogueComponent?.ComponentName,
                ComponentId = SelectedCatalogueComponent?.ComponentId,
                ModelName = SelectedCatalogueComponent?.Model,
                IsSorted = true,
                CatalogItemSourceId = SharedData.IsMarketPlaceCatalogAvailable ? item.InternalReferenceNumber : null,
                VlkIdCatalogSource = SharedData.IsMarketPlaceCatalogAvailable ? DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<CatalogSource>(CatalogSource.Catalog) : null,
                IsBelvitoCatalogItemMapped = SharedData.IsMarketPlaceCatalogAvailable && !string.IsNullOrWhiteSpace(item.InternalReferenceNumber)
            };

            // Called once all properties are assigned, as the basket loop does for every entry.
            model.SetStartMarkDirty();
            return model;
        }

        #endregion Private Methods

        #region Private Methods

        /// <summary>
        /// Selected catalogue changed.
        /// </summary>
        private void OnSelectedCatalogueChanged()
        {
            // The task is discarded, so the handler returns before loading finishes. Passing true
            // makes the existing basket lines be cleared or flagged deleted.
            _ = OnSelectedCatalogChangedAsync(true);
        }

        /// <summary>
        /// Sets the selected catalog changed asynchronously.
        /// </summary>
        /// <param name="removeExistingOrderLines">if set to <c>true</c> [remove existing order lines].</param>
        /// <returns></returns>
        async Task OnSelectedCatalogChangedAsync(bool removeExistingOrderLines)
        {
            // Dirty state is cleared on each part before the list is emptied; ToList iterates a
            // copy of the list.
            CataloguePartList.ToList().ForEach(x => x.ClearIsDirty());
            CataloguePartList.Clear();
            IsImagePreviewVisible = false;

            if (removeExistingOrderLines)
            {
                if (SharedData != null && SharedData.SelectedItemBasket != null)
                {
                    // In edit mode lines are kept but flagged deleted, while a new requisition
                    // simply empties the basket. The selected line count is reset to zero in both
                    // cases.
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

            // With no catalogue selected the part list stays empty and nothing is loaded.
            if (SelectedCatalogue != null)
            {
                CataloguePartList.SelectedCatalog = SelectedCatalogue;
                await GetCatalogSectionAndMappedComponent();
            }
        }

        /// <summary>
        /// Gets the catalog section and mapped component.
        /// </summary>
        /// <returns></returns>
        async Task GetCatalogSectionAndMappedComponent()
        {
            // The busy marker is removed in the finally block, so it is released even if a load
            // throws. The current token is released and a new one created, and that one token is
            // shared by all three loads.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                // The header must load first: it sets GoToMarketPlace, which is read next, and
                // _catalogueHeaderDetail, which the mapped component load reads.
                await GetCatalogueHeaderDetail(cancellationToken);
                // GoToMarketPlace is compared with true, so a null value counts as no marketplace.
                if (SelectedCatalogue.GoToMarketPlace == true)
                {
                    SharedData.IsMarketPlaceCatalogAvailable = true;
                }
                else
                {
                    SharedData.IsMarketPlaceCatalogAvailable = false;
                }

                await GetCatalogueMappedComponent(cancellationToken);

                await GetCatalogueSectionDetail(cancellationToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the catalog detail by identifier.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        async Task GetCatalogueHeaderDetail(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // The request is sent only for a non-blank catalogue id. If it is skipped or
                // cancelled, _catalogueHeaderDetail keeps whatever value it held before, and the
                // block below applies that value.
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId))
                {
                    _catalogueHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailById(
                        new GetCatalogueDetailByIdRequest { CatalogueId = SelectedCatalogue.CatId },
                        cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Request was cancelled.
            }

            if (_catalogueHeaderDetail != null)
            {
                // The marketplace flag is copied onto the selected catalogue, where the caller
                // reads it straight after this method returns.
                SelectedCatalogue.GoToMarketPlace = _catalogueHeaderDetail.CatGoToMarketPlace;

                if (SharedData != null)
                {
                    SharedData.CatalogHeaderDetail = new CatalogueHeaderDetailViewModel(_catalogueHeaderDetail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Gets the component associated with vessel and catalog id.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        async Task GetCatalogueMappedComponent(System.Threading.CancellationToken cancellationToken)
        {
            List<CatalogueMappedComponentResponse> result = null;
            //.. if the catalog type is configured through back office
            string cattype = _catalogueHeaderDetail == null ? DataServices.Shared.Enumerations.EnumsHelper.GetDescription(_orderLineParameters.OrderType) : _catalogueHeaderDetail.CatType;
            // The request pairs the current vessel with the selected catalogue. It is sent only
            // when both ids are non-blank.
            var request = new CatalogueMappedComponentRequest
            {
                VesId = _vesselId,
                CatId = SelectedCatalogue.CatId,
            };

            try
            {
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.SSCatalogueAPI.GetCatalogueMappedComponents(
                        request,
                        cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Request was cancelled.
            }

            // The component is reset before one is chosen, so a previous catalogue's component
            // never carries over.
            SelectedCatalogueComponent = null;
            if (result != null && result.Any())
            {
                MappedComponents = new SpecialisedObservableCollection<CatalogueMappedComponentResponse>(NavigationContext, result);

                // A component id preset in the order line parameters wins if it is among the
                // results. Otherwise the first component with IsMappedToCatalogue set to true is
                // chosen, and the selection may stay null if there is none.
                if (!string.IsNullOrWhiteSpace(_orderLineParameters.ComponentId))
                {
                    //Use preset component id.
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.ComponentId == _orderLineParameters.ComponentId);
                }
                if (SelectedCatalogueComponent == null)
                {
                    //Select first default component.
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.IsMappedToCatalogue == true);
                }
            }
            else
            {
                // This branch also runs when the request was skipped or cancelled, since result is
                // then still null.
                MappedComponents = null;
                VMService.DialogService.Alert("Selected catalogue has no mapped components.");
            }

            // Recorded on the catalogue so that whether it has mapped components can be read from
            // the catalogue itself.
            if (SelectedCatalogue != null)
                SelectedCatalogue.AreComponentMapped = MappedComponents != null && MappedComponents.Any();
        }

        /// <summary>
        /// Gets the catalog section group detail.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        private async Task GetCatalogueSectionDetail(System.Threading.CancellationToken cancellationToken)
        {
            List<EvraTo.Contracts.Custom.Catalogue.CatalogueSectionDetail> result = null;
            string catalogueId = SelectedCatalogue.CatId;

            // A second busy marker covers just this request, nested inside the one held by
            // GetCatalogSectionAndMappedComponent.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetCatalogueSectionDetail(catalogueId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                //Request was cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }

            // The tree has a single root node named after the catalogue and built from an empty
            // section detail, with one child per parent section. For example, rows A/x, A/y and
            // B/z give a root with two children: A, built from two rows, and B, built from one.
            if (result != null && result.Any())
            {
                if (SectionsGroupTree == null)
                {
                    SectionsGroupTree = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(NavigationContext);
                }
                SectionsGroupTree.Clear();
                SectionsGroupTree.Add(new CatalogueSectionDetailViewModel(new EvraTo.Contracts.Custom.Catalogue.CatalogueSectionDetail(), NavigationContext, RaiseCommandChanges, null)
                {
                    SectionsName = SelectedCatalogue.CatalogName,
                    IsExpanded = true
                });

                IsSectionGroupBoxVisible = true;
                // GroupBy keeps the order in which keys first appear, so the parent groups follow
                // the ParentSectionName ordering.
                var catalogeData = result.OrderBy(y => y.ParentSectionName).GroupBy(x => x.ParentSectionId).ToList();

                if (SectionsGroupTree.FirstOrDefault().ChildSectionGroup == null)
                {
                    SectionsGroupTree.FirstOrDefault().ChildSectionGroup = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>();
                }
                foreach (var record in catalogeData)
                {
                    // Groups with a blank parent id are skipped. The first row of each group
                    // supplies the node's name, id and document fields.
                    if (record.Any() && !string.IsNullOrWhiteSpace(record.Key) && result.Any(x => x.ParentSectionId == record.Key))
                    {
                        var data = result.FirstOrDefault(x => x.ParentSectionId == record.Key);

                        SectionsGroupTree.FirstOrDefault().ChildSectionGroup.Add(
                            new CatalogueSectionDetailViewModel(data, NavigationContext, RaiseCommandChanges, data.ParentSectionId)
                            {
                                SectionsName = data.ParentSectionName,
                                SectionsId = data.ParentSectionId,
                                IsRootNode = true,
                                ParentSectionId = data.ParentSectionId,
                                ParentSectionName = data.ParentSectionName,
                                SectionDocumentId = data.SectionDocumentId,
                                SectionCloudDocumentStatus = data.SectionCloudDocumentStatus,
                                ChildSectionGroup = record.Key == "Unassigned" ? new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>() : new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(GetSubSectionCategory(
                                                        result.Where(x => x.ParentSectionId == record.Key)
                                                        .ToList()))
                            }
                        );
                    }
                }

                if (SectionsGroupTree.Any())
                {
                    // The root node becomes the selected section group.
                    SelectedSectionGroup = SectionsGroupTree.FirstOrDefault();
                }
            }
            else
            {
                // A catalogue without sections hides the section box and loads its items directly.
                IsSectionGroupBoxVisible = false;

                await GetCatalogItems();
            }
        }
        #endregion Private Methods

    }

}
