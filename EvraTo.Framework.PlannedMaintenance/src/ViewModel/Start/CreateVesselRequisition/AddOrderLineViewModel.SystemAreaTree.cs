/*
 * Manages the order-line side of a vessel requisition: it tracks which spare parts carry a
 * non-zero required quantity, keeps cost totals and line numbers, loads consumable parts into a
 * local list, and finds components through a system-area tree or a hierarchy explorer.
 * _ordelineParametres is the shared carrier: it holds the chosen order lines and component id, and
 * the selected part that is passed to catalogue navigation. _orderSequenceCount hands out line
 * numbers. _useTreeWithComponentHierarchy is set by CheckNewSysteamAreaComponentTreeApplicable and
 * read by GetChildComponents, so the check has to finish before a tree search if that search is to
 * follow the vessel setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Reacts to an edit of the selected part's quantity. The order-line list and the totals
        /// change only when the part is dirty, but the list is re-sorted whenever a part is
        /// selected and order-line parameters exist.
        /// </summary>
        private void QuantityRequiredChanged()
        {
            if (PartList != null && PartList.SelectedItem != null && _ordelineParametres != null && _ordelineParametres.Orderlines != null)
            {
                if (PartList.SelectedItem.IsDirty)
                {
                    if (PartList.SelectedItem.QuantityRequired != null
                           && PartList.SelectedItem.QuantityRequired != 0)
                    {
                        if (PartList.SelectedItem.OrderLineNumber == 0)
                            PartList.SelectedItem.OrderLineNumber = ++_orderSequenceCount;
                        RaiseCommandChanges();
                        // The match is by VesselInventoryId, so a part is added to Orderlines only
                        // once. IsSorted false makes RefreshOrderLineSelected count the part as a
                        // selected line.
                        if (!_ordelineParametres.Orderlines.Any(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId))
                        {
                            PartList.SelectedItem.IsSorted = false;
                            _ordelineParametres.Orderlines.Add(PartList.SelectedItem);
                        }
                    }
                    else if (_ordelineParametres.Orderlines.Any(x => x.VesselInventoryId == PartList.SelectedItem.VesselInventoryId))
                    {
                        _ordelineParametres.Orderlines.Remove(PartList.SelectedItem);
                    }

                    // Both figures cover the whole PartList, not only the order lines. For
                    // example, parts costing 10, 0 and null give a total of 10 and an
                    // ExcludedOrderLine of 2.
                    EstimatedTotalCost = PartList.Sum(x => x.EstimatedCostValue);
                    ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                    RefreshOrderLineSelected();

                    // These notifications are raised after the quantity changes so that the
                    // warnings for below-minimum and above-maximum reorder levels are evaluated
                    // again.
                    PartList.SelectedItem.RaisePropertyChangedReqQtyLessThanMinReorderLevel();
                    PartList.SelectedItem.RaisePropertyChangedReqQtyMoreThanMaxReorderLevel();
                    // Navigation to catalogue validation opens by itself only when a catalogue is
                    // available, the part has neither a catalogue name nor a catalogue source id,
                    // and the quantity is positive.
                    if (IsCatalogueAvailble && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogueName)
                        && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogItemSourceId)
                        && PartList.SelectedItem.QuantityRequired != null && PartList.SelectedItem.QuantityRequired > 0)
                    {
                        ValidateFromCatalogue();
                    }
                }
                GetSortedList();
            }
        }

        /// <summary>
        /// Counts the parts that have a non-zero, non-null quantity and are not flagged IsSorted.
        /// An empty or null PartList yields 0.
        /// </summary>
        private void RefreshOrderLineSelected()
        {
            if (PartList != null && PartList.Any())
            {
                this.LinesSelectedCount = PartList.Count(x => !x.IsSorted && (x.QuantityRequired != null && x.QuantityRequired != 0));
            }
            else
            {
                LinesSelectedCount = 0;
            }
        }

        /// <summary>
        /// A null selection, or one without an entity, leaves the previous ComponentId in place;
        /// the command states are refreshed either way.
        /// </summary>
        private void SelectedItemChanged(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                _ordelineParametres.ComponentId = selectedItem.Entity.Identifier;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds _localPartList from ConsumablePartList. The first call creates it with
        /// parameters copied from _ordelineParametres in non-edit mode, and later calls clear and
        /// reuse it. PartListLoaded then takes over.
        /// </summary>
        private void ConsumablePartListLoaded()
        {
            if (_localPartList == null)
            {
                var orderLineParameters = new OrderLineParameters()
                {
                    VesselId = _ordelineParametres.VesselId,
                    ComponentId = _ordelineParametres.ComponentId,
                    CoyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    IsEditMode = false,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    ParentId = ID
                };
                _localPartList = new SparePartScrollCollectionViewModel(NavigationContext, orderLineParameters);
            }
            else
            {
                _localPartList.Clear();
            }

            if (PartList != null && PartList.Any())             //remove locally added items
            {
                PartList.RemoveRange(PartList.Where(x => x.IsSorted == true));
            }
            if (ConsumablePartList != null && ConsumablePartList.Any())
            {
                // Each consumable is wrapped as a new inventory response flagged IsSorted, which
                // is the flag that the removal above and RefreshOrderLineSelected test. Only the
                // listed fields are copied, and QuantityRequired is not among them.
                _localPartList.AddRange(
                    ConsumablePartList.Select(x => new VesselInventoryResponseWrapper(
                        new VesselInventoryResponse
                        {
                            DangerousGoodType = x.DangerousGoodType,
                            IsDangerousGood = x.IsDangerousGood,
                            PendingOrderCount = x.PendingOrderCount,
                            LastPurchaseCost = x.LastPurchaseCost,
                            EstimatedPrice = x.EstimatedPrice,
                            QuantityROB = x.QuantityROB,
                            ModelName = x.ModelName,
                            IsCritical = x.IsCritical,
                            DrawingPosition = x.DrawingPosition,
                            MakerReferenceNumber = x.MakerReferenceNumber,
                            PartName = x.PartName,
                            VesselInventoryId = x.VesselInventoryId,
                            ComponentName = x.ComponentName,
                            ComponentId = x.ComponentId,
                            MeasurUnit = x.MeasurUnit,
                            SystemAreaName = x.SystemAreaName
                        }, NavigationContext, false)
                    { IsSorted = true }).ToList());
            }
            PartListLoaded();
        }

        /// <summary>
        /// True only when a part is selected and it has neither a catalogue name nor a catalogue
        /// source id. This is the same part test as the automatic validation, without the checks on
        /// catalogue availability and quantity.
        /// </summary>
        private bool CanValidateFromCatalogue()
        {
            return PartList != null && PartList.SelectedItem != null && string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogueName) &&
                                        string.IsNullOrWhiteSpace(PartList.SelectedItem.CatalogItemSourceId);
        }
        /// <summary>
        /// Requires PartList.SelectedItem to be non-null. A fresh wrapper copies the identifying
        /// fields and the quantity of the selected part into SelectedPart, and the flags are set
        /// before navigating so the catalogue view receives a complete parameter object.
        /// </summary>
        private void ValidateFromCatalogue()
        {
            if (_ordelineParametres != null)
            {
                _ordelineParametres.SelectedPart = new VesselInventoryResponseWrapper(new VesselInventoryResponse()
                {
                    PartName = PartList.SelectedItem.PartName,
                    MakerReferenceNumber = PartList.SelectedItem.MakerReferenceNumber,
                    DrawingPosition = PartList.SelectedItem.DrawingPosition,
                    MeasurUnit = PartList.SelectedItem.MeasurUnit,
                    QuantityROB = PartList.SelectedItem.QuantityROB,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    QuantityRequired = PartList.SelectedItem.QuantityRequired,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                }, NavigationContext, false);

                _ordelineParametres.IsValidateFromCatalogue = true;
                _ordelineParametres.VesselInventoryId = PartList.SelectedItem.VesselInventoryId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddFromCatalogueView(NavigationContext, _ordelineParametres);
            }
        }
        /// <summary>
        /// Stores the supplier list string as given; nothing here parses it.
        /// </summary>
        private void GetSuplierList(string supplierList)
        {
            _supplierList = supplierList;
        }

        /// <summary>
        /// Cancels any earlier request, then asks for the vessel's
        /// USE_TREE_WITH_COMPONENT_HIERARCHY attribute. A blank vessel id skips the call, and a
        /// cancellation is swallowed; the busy counter is released in every case.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable()
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.USE_TREE_WITH_COMPONENT_HIERARCHY
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The flag becomes true only when a matching attribute comes back with a ValueBit that
            // is set. A blank vessel id, a cancelled call, a missing attribute or a null ValueBit
            // all give false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.USE_TREE_WITH_COMPONENT_HIERARCHY.GetKeyValue()))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.USE_TREE_WITH_COMPONENT_HIERARCHY.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }
        /// <summary>
        /// Resets any existing explorer's component list and counters, creates the explorer on the
        /// first call, and then brings its vessel id, vessel name and button state in line with the
        /// current vessel on every call. The button is enabled only when the vessel id is not
        /// blank.
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.CleanupItems();
                    HierarchyExplorer.ComponentList.Clear();
                }
                HierarchyExplorer.ComponentCount = 0;
                HierarchyExplorer.IsMultipleComponents = false;
            }

            if (HierarchyExplorer == null)
            {
                var parameter = new HierarchyExplorerParameter(_vesselId, this._vesselName, this.ID, HierarchySelection.Component)
                {
                    PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance)
                };
                HierarchyExplorer = new HierarchyExplorerControlViewModel(this.NavigationContext, parameter)
                {
                    IsButtonEnabled = !string.IsNullOrWhiteSpace(_vesselId),
                    OnComponentChanged = OnHierarchyExplorerComponentChanged
                };
            }

            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.Parameter != null)
                {
                    HierarchyExplorer.Parameter.VesselId = _vesselId;
                    HierarchyExplorer.Parameter.VesselName = _vesselName;
                }
                HierarchyExplorer.IsButtonEnabled = !string.IsNullOrWhiteSpace(_vesselId);
            }
        }

        /// <summary>
        /// Copies the selected component's PtrId into the order-line parameters and into the
        /// consumable list's filters, along with the current maker reference and consumable name,
        /// before refreshing that list. Nothing is refreshed when the explorer has no selected
        /// component.
        /// </summary>
        private void OnHierarchyExplorerComponentChanged()
        {
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.SelectedComponent != null)
                {
                    _ordelineParametres.ComponentId = this.HierarchyExplorer.SelectedComponent.PtrId;

                    if (ConsumablePartList != null)
                    {
                        ConsumablePartList.ComponentId = HierarchyExplorer.SelectedComponent.PtrId;
                        ConsumablePartList.MakersRefNumber = MakersRefNumber;
                        ConsumablePartList.ConsumableName = ConsumableName;
                    }
                    _isPartListLoaded = true;

                    AddIsBusy();
                    ConsumablePartList.Refresh();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears a part's quantity and line number and steps the sequence back by one when the part
        /// held the last line number. This does not renumber the other lines.
        /// </summary>
        private void RemoveOldSpareQuantiy(string vivId)
        {
            if (this.PartList.Any(x => x.VesselInventoryId == vivId))
            {
                this.PartList.FirstOrDefault(x => x.VesselInventoryId == vivId).QuantityRequired = 0;
                if (_orderSequenceCount > 0 && this.PartList.FirstOrDefault(x => x.VesselInventoryId == vivId).OrderLineNumber == _orderSequenceCount)
                    _orderSequenceCount--;
                this.PartList.FirstOrDefault(x => x.VesselInventoryId == vivId).OrderLineNumber = 0;
            }
        }

        /// <summary>
        /// Replaces the whole tree with a single root node named after the vessel, in system-area
        /// view rather than component view, and selects that root.
        /// </summary>
        private void SetSystemAreaTree()
        {
            var systemTreeRoot = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = this._vesselName
            }, this.NavigationContext, new ComponentCategoryTreeParameters { IsComponentView = false, IsFinalSystemAreaCheckRequired = false}, false)
            {
                IsRootNode = true
            };

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            this.CategoryComponent.CleanupItems();
            this.CategoryComponent.Clear();
            this.CategoryComponent.Add(systemTreeRoot);

            this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// The load is started without being awaited, so the command states are raised before the
        /// tree has finished loading.
        /// </summary>
        private void OnSelectedCategoryComponentChanged()
        {
            var t = GetChildComponents();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the children of the selected node using the vessel's hierarchy flag and the
        /// Belvito catalogue flag. When _locateComponent is set and a component id is present, the
        /// component's path is located; when _locateComponent is not set, spare parts are loaded
        /// instead. If _locateComponent is set but the id is blank, neither happens.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (this.SelectedCategoryComponent != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = null,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                    GetBelvitoCategory = IsBelvitoCatalogueAvailable
                };
                try
                {
                    await this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
            if (!string.IsNullOrWhiteSpace(_componentId) && _locateComponent)
            {
                await this.LocateComponentAsync();
            }
            if (!_locateComponent)
            {
                await this.GetSpareParts();
            }
        }

        /// <summary>
        /// Fills _componentHierarchy first and then runs the traversal, so the traversal starts
        /// only after the path request has completed.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await this.GetSelectedComponentPathList();
            await this.TraverseThroughComponentAreaList();
        }

        /// <summary>
        /// Requests the hierarchy path of _componentId and stores it in descending Index order; for
        /// example, indexes 0, 1 and 2 are stored as 2, 1, 0.
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Starting from an empty list means a cancelled request reaches the check below with
            // no entries instead of a null reference.
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy =
                    await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves the previous _componentHierarchy unchanged.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }
        #endregion Private Methods
    }
}
