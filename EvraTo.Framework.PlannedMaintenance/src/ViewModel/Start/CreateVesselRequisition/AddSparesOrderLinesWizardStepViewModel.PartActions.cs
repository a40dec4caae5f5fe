/*
 * Locates a component in the system area tree, chooses which tree variant to load, and drives the
 * part-level commands of this spares order-line wizard step. TraverseThroughComponentAreaList
 * walks _componentHierarchy from the first root node, calling RefreshComponentTree before each
 * item and moving _selectedCategoryComponent one matching child deeper. RefreshComponentTree
 * builds its request from _vesselId and _useTreeWithComponentHierarchy, and
 * CheckNewSystemAreaComponentTreeApplicable sets that flag from a vessel attribute before calling
 * SetSystemAreaTree. Each asynchronous step pairs AddIsBusy with RemoveIsBusy in a finally block
 * and ignores cancellation. Column chooser choices become visibility flags, and the history and
 * edit commands navigate using the selected part.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#endregion Namespaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition {
    /// <summary>
    /// The add spares order lines wizard step view model.
    /// </summary>
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<Data.CreateRequisitionRequestViewModelWrapper> {
        /// <summary>
        /// Method that expands the Component System Area treeview based on the component location
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            //return if there are no valid component ids
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                // With no hierarchy there is nothing to locate, so _locateComponent keeps its
                // value and no change notification is raised.
                return;
            }
            //start from the top component System area tree
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            // Each item picks one child of the current node: a top system area only when PgrId is
            // empty, otherwise PtrId, otherwise PgrId and then ParentId. If no child matches, the
            // node stays put and the next item is tried against the same children. For example,
            // items with TopSystemAreaId "A", then PgrId "G", then PtrId "C" move root to SyaId A,
            // then CategoryId G, then ComponentId C.
            foreach (var item in _componentHierarchy)
            {
                // The tree is refreshed before every match, so each item is tested against the
                // children present after that refresh.
                await RefreshComponentTree();

                // A null item ends the walk at once and skips the final refresh, the reset of
                // _locateComponent and the notification below.
                if (item == null)
                {
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    // The Any check just above uses the same predicate, so FirstOrDefault finds a
                    // child here and the node does not become null.
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // PtrId wins over PgrId and ParentId whenever it is set, even if no child has
                    // that ComponentId.
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // PgrId is tried first; ParentId is used only when PgrId is empty or no child
                    // has that CategoryId.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        // This picks the first child whose ComponentId equals ParentId.
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }
            // After the walk the tree is refreshed once more at the node reached. Clearing
            // _locateComponent ends the locate request, and the notification lets the view show
            // that node.
            if (_selectedCategoryComponent != null)
            {
                await RefreshComponentTree();
                _locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Method that refreshes the component treeview
        /// </summary>
        private async Task RefreshComponentTree()
        {
            // The finally block below always balances this busy call, including when the refresh
            // is cancelled or throws.
            AddIsBusy();
            // The request carries the vessel, the tree variant chosen by
            // CheckNewSystemAreaComponentTreeApplicable, and whether the marketplace catalogue
            // category is requested.
            var searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = SharedData.IsMarketPlaceCatalogAvailable
            };
            try
            {
                // A cancelled refresh is swallowed, so the traversal that called it goes on with
                // whatever children are already loaded.
                await SelectedCategoryComponent.RefreshSparesRequisitionComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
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
        /// Method that checks if the setting for new system area tree viewable
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable(CancellationToken token)
        {
            // Stays null when there is no vessel id or the call is cancelled, which later makes
            // the flag false.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();

            try
            {
                // Without a vessel id no attribute is requested.
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    var parameters = new EvraTo.Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseTreeWithComponentHierarchyForMaintainingRoutineTasks }
                    };
                    // Only the component-hierarchy attribute type is requested for this vessel.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(parameters, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                // Busy state is cleared before the result is read, whether the call finished or
                // was cancelled.
                RemoveIsBusy();
            }
            // The attribute is found by its lookup code. It turns the hierarchy tree on only when
            // present with a ValueBit, e.g. ValueBit true gives true. A missing attribute, a null
            // ValueBit or a cancelled call gives false, and SetSystemAreaTree runs afterwards in
            // every case.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchyForMaintainingRoutineTasks.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchyForMaintainingRoutineTasks.GetKeyValue());
                // Because Any has just matched the same lookup code, only a missing ValueBit leads
                // to the else branch.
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

            // Update System Area tree with the setting
            SetSystemAreaTree();
        }

        /// <summary>
        /// Automatically sets selected number of columns from column chooser selections.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // SelectedItemCount becomes the number of ticked columns, e.g. three ticked of six
                // gives 3.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected == true).Count();
                // Identifiers are compared as literal text, including the "{0}" placeholder in the
                // cost headers. Items with other identifiers leave every flag unchanged.
                foreach (var toggleItem in AdditionalColumns.ToList())
                {
                    switch (toggleItem.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlateSheetNumberVisible = toggleItem.IsSelected;
                            break;

                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = toggleItem.IsSelected;
                            break;

                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = toggleItem.IsSelected;
                            break;

                        case "Min Reorder Level":
                            IsMinOrderlevelVisible = toggleItem.IsSelected;
                            break;

                        case "Max Reorder Level":
                            IsMaxOrderlevelVisible = toggleItem.IsSelected;
                            break;

                        case "Component Model":
                            IsComponentModelColumnVisible = toggleItem.IsSelected;
                            break;
                    }
                }
            }
        }

        #region Commands / Actions

        /// <summary>
        /// Determines whether this instance [can view history].
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can view history]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanViewHistory()
        {
            // History needs a selected part, which ViewHistory checks again before navigating.
            return PartList != null && PartList.SelectedItem != null;
        }

        /// <summary>
        /// Views the history.
        /// </summary>
        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                // The history view gets the selected part's entity plus the vessel and currency of
                // the parameters this step was opened with.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, PartList.SelectedItem.Entity, _orderLineParameters.VesselId, _orderLineParameters.CurrencyName);
            }
        }

        /// <summary>
        /// Determines whether this instance [can edit part].
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can edit part]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditPart()
        {
            // Editing needs a selected part and some component context, taken either from shared
            // data or from the tree selection.
            return PartList != null && PartList.SelectedItem != null && (SharedData.ComponentDetails != null || SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Edits the part.
        /// </summary>
        private void EditPart()
        {
            if (PartList != null && PartList.SelectedItem != null && _orderLineParameters != null)
            {
                ComponentSearchResponse componentDetails = null;
                // A component summary is built from the tree node first.
                if (SelectedCategoryComponent != null)
                {
                    componentDetails = new ComponentSearchResponse()
                    {
                        ComponentCode = SelectedCategoryComponent.Code,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        ComponentName = SelectedCategoryComponent.Name,
                        SystemAreaId = SelectedCategoryComponent.PmsPgrId
                    };
                }
                // Component details in shared data replace the tree-based summary when both are
                // present.
                if (SharedData.ComponentDetails != null)
                {
                    componentDetails = SharedData.ComponentDetails;
                }
                // IsEditMode and the part's VesselInventoryId let the add-part view open the
                // selected line for editing, not as a new part.
                var orderLineParameters = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = componentDetails,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    VesselId = _orderLineParameters.VesselId,
                    CurrencyName = CurrencyName,
                    AccountingCompanyId = SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                    OrderType = SharedData.OrderType,
                    CatalogueIds = GetCatalogueIds(),
                    IsEditMode = true,
                    ParentNavigationContext = NavigationContext//pass the parent navigation context for refreshing the orderline view based on this parent navigation context
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, orderLineParameters);
            }
        }
        #endregion Commands / Actions

        #region Commands/Action for Catalogues Dropdown

        /// <summary>
        /// Gets the catalogue ids.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse> GetCatalogueIds()
        {
            // A new list is returned on every call, empty when there are no catalogue ids, so the
            // caller never receives null.
            List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse> catalogueIds = new List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse>();
            if (_orderLineParameters != null && _orderLineParameters.CatalogueIds != null && _orderLineParameters.CatalogueIds.Any())
            {
                // The entries are copied one by one, so adding to or removing from the returned
                // list leaves _orderLineParameters.CatalogueIds unchanged.
                _orderLineParameters.CatalogueIds.ForEach(id => catalogueIds.Add(id));
            }
            return catalogueIds;
        }
        #endregion
    }
}
