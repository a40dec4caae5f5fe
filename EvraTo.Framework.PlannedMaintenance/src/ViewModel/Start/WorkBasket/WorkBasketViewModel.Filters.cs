/*
 * Turns the work basket's filter menus, or a one-time pending request, into status, reschedule,
 * type and priority filter values, and loads per-vessel data and the component/system area tree.
 * GetVesselDataAsync loads the header first and then the other vessel details in parallel. If the
 * vessel changed, it updates the job detail view and fetches vessel attributes, then rebuilds the
 * tree. Picking a node in the tree calls back into OnSelectedComponentSystemArea, which copies the
 * node's ids into the filter view and reloads the basket in the background. Selecting a work order
 * fetches its history id, defect and COW rights, then broadcasts a SelectionMessage; each busy
 * scope opened with AddIsBusy is closed with RemoveIsBusy in a finally block.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Set check status filter, type filter and reschedule type filter.
        /// </summary>
        private void SetAdditionalFilters()
        {
            // All three lists are reset first, so a list from an earlier call never survives; each
            // is filled again only when a narrowing selection or request value is found below.
            _statusFilterList = null;
            _typeFilterList = null;
            _rescheduleFilterList = null;
            MenuItemMultiSelection statusFilter;
            // With no pending request the menu checkboxes are read; with a request, its id lists
            // take precedence and the request is then consumed.
            if (_request == null)
            {
                // The menu is found by its label constant; if no such entry exists, statusFilter
                // is null and the status list stays null.
                statusFilter = WorkBasketFilterView
                               .Department
                               .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName)
                               .FirstOrDefault() as MenuItemMultiSelection;
                if (statusFilter != null)
                {
                    // A list is built only when the checked count differs from the item count: 5
                    // items with 3 checked gives a 3-id list, 5 of 5 checked leaves null, and 0 of
                    // 5 checked gives an empty list.
                    if (statusFilter.Items.Count != statusFilter.Items.Where(x => x.IsChecked).Count())
                    {
                        // Each checked item is cast to MenuItemCheckbox<Lookup>, so an item of any
                        // other type throws InvalidCastException here.
                        _statusFilterList = statusFilter.Items.Where(x => x.IsChecked)
                                                              .Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier)
                                                              .ToList();
                    }
                }

                var rescheduleFilter = WorkBasketFilterView
                                       .Department
                                       .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.RescheduleFilterName)
                                       .FirstOrDefault() as MenuItemMultiSelection;
                if (rescheduleFilter != null)
                {
                    if (rescheduleFilter.Items.Count != rescheduleFilter.Items.Where(x => x.IsChecked).Count())
                    {
                        // Reschedule items carry MaintenanceAttributeLookup entities, so their
                        // AttributeId is collected rather than an Identifier.
                        _rescheduleFilterList = rescheduleFilter.Items.Where(x => x.IsChecked)
                                                                      .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId)
                                                                      .ToList();
                    }
                }

                var typeFilter = WorkBasketFilterView
                                 .Department
                                 .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.TypeFilterName)
                                 .FirstOrDefault() as MenuItemMultiSelection;
                // Unlike the status and reschedule branches, the type branch also guards against a
                // null or empty Items collection before counting.
                if (typeFilter != null && typeFilter.Items != null && typeFilter.Items.Any())
                {
                    if (typeFilter.Items.Count != typeFilter.Items.Where(x => x.IsChecked).Count())
                    {
                        _typeFilterList = typeFilter.Items.Where(x => x.IsChecked)
                                                          .Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier)
                                                          .ToList();
                    }
                }
            }
            else
            {
                // Each request list is used only when non-null and non-empty; an empty list leaves
                // the field null rather than assigning an empty filter.
                if (_request.WorkOrderStatusIds != null && _request.WorkOrderStatusIds.Any())
                {
                    _statusFilterList = _request.WorkOrderStatusIds;
                }
                if (_request.RescheduleTypeIds != null && _request.RescheduleTypeIds.Any())
                {
                    _rescheduleFilterList = _request.RescheduleTypeIds;
                }
                if (_request.JobTypeIds != null && _request.JobTypeIds.Any())
                {
                    _typeFilterList = _request.JobTypeIds;
                }
                else
                {
                    // Only the type filter falls back to the menu when the request has no job type
                    // ids; status and reschedule stay null in that case.
                    var typeFilter = WorkBasketFilterView
                                    .Department
                                    .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.TypeFilterName)
                                    .FirstOrDefault() as MenuItemMultiSelection;
                    if (typeFilter != null && typeFilter.Items != null && typeFilter.Items.Any())
                    {
                        if (typeFilter.Items.Count != typeFilter.Items.Where(x => x.IsChecked).Count())
                        {
                            _typeFilterList = typeFilter.Items.Where(x => x.IsChecked)
                                                              .Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier)
                                                              .ToList();
                        }
                    }
                }
                // Clearing the request makes the next call read every filter from the menu.
                _request = null; // Set to null to avoid future use
            }
            // Get Critical and NonCritical
            var priorityFilter = WorkBasketFilterView
                                 .Department
                                 .Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.PriorityFilterName)
                                 .FirstOrDefault() as MenuItemMultiSelection;
            // Priority is read on both paths; _isCritical and _isNonCritical are assigned only
            // when a matching checkbox exists, otherwise they keep their previous values.
            if (priorityFilter != null && priorityFilter.Items != null && priorityFilter.Items.Any())
            {
                foreach (MenuItem item in priorityFilter.Items)
                {
                    // Items that are not priority checkboxes are skipped by the as-cast instead of
                    // throwing.
                    var itemDetail = item as MenuItemCheckbox<WorkBasketPriority>;
                    if (itemDetail != null)
                    {
                        if (itemDetail.Entity == WorkBasketPriority.Critical)
                        {
                            _isCritical = item.IsChecked;
                        }
                        else if (itemDetail.Entity == WorkBasketPriority.NonCritical)
                        {
                            _isNonCritical = item.IsChecked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get vessel header configuration and all the details.
        /// </summary>
        private async Task GetVesselDataAsync()
        {
            // With no vessel selected nothing is loaded, not even the hierarchy tree.
            if (SelectedVessel == null)
            {
                return;
            }
            // The busy state is released in the finally block, so it is cleared even if one of the
            // loads throws.
            AddIsBusy();
            // CancellationToken.None cannot be cancelled from here; the catch below only absorbs
            // cancellations raised inside the called methods.
            var cancelToken = CancellationToken.None;
            try
            {
                // The header is awaited on its own, so it finishes before any of the parallel
                // detail loads start.
                await GetVesselHeaderDetail(SelectedVessel.Identifier); // Header
                // The seven detail loads run concurrently; an exception other than
                // OperationCanceledException propagates after RemoveIsBusy, and the steps below
                // are then skipped.
                await Task.WhenAll(GetVesselConfigurationDetails(SelectedVessel.Identifier, cancelToken),    // Details
                                   CheckIfComponentCounterUpdated(cancelToken), GetPendingRequestCount(SelectedVessel.Identifier, cancelToken),
                                   GetPostponementDetails(SelectedVessel.Identifier, cancelToken), GetAwaitingRequestCount(SelectedVessel.Identifier, cancelToken),
                                   GetPurchaseBasketCount(SelectedVessel.Identifier, cancelToken),
                                   CheckNewSystemAreaComponentTreeApplicable(SelectedVessel.Identifier, cancelToken));
            }
            catch (OperationCanceledException) { } // Exception is expected if user changed the selection
            finally
            {
                RemoveIsBusy();
            }

            // The job detail view is updated only when the selection differs from _vesselId, so
            // re-selecting the same vessel does not refetch attributes. _vesselId is set here
            // before SetComponentSystemAreaTreeAsync reads it.
            if (WorkOrderJobDetailView != null && SelectedVessel != null && _vesselId != SelectedVessel.Identifier)
            {
                WorkOrderJobDetailView.VesselId = SelectedVessel.Identifier;
                // A non-blank _vesselName is preferred; otherwise the selection's display text is
                // used.
                WorkOrderJobDetailView.VesselName = !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : SelectedVessel.DisplayText;
                _vesselId = SelectedVessel.Identifier;
                // Get specific vessel attributes
                await GetVesselSpecificAttributes(GetCurrentCancellationToken());
            }

            //Hierarchy Tree
            await SetComponentSystemAreaTreeAsync();
        }

        /// <summary>
        /// Set Component SystemAreaTree
        /// </summary>
        private async Task SetComponentSystemAreaTreeAsync()
        {
            // The request is built from the _vesselId, _vesselName and _hierarchyTemplateId
            // fields, so they must be set before this runs; searching is fixed to component code,
            // without the master tree or a forced refresh.
            SystemAreaTreeSearchRequest systemAreaTreeSearchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                SearchByComponentCode = true,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId
            };
            // A new hierarchy view model replaces the previous one on every call, and its
            // selection callback routes tree clicks to OnSelectedComponentSystemArea.
            ComponentSystemAreaTree = new ComponentSystemAreaHierarchyViewModel(NavigationContext, systemAreaTreeSearchRequest)
            {
                OnSelectedComponentSystemArea = OnSelectedComponentSystemArea
            };
            // Awaiting the refresh means the tree is loaded before GetVesselDataAsync completes.
            await ComponentSystemAreaTree.RefreshView();
        }

        /// <summary>
        /// Set Selected Component System Area
        /// </summary>
        private void OnSelectedComponentSystemArea(ComponentCategoryTreeResponseViewModel selectedCategoryComponent)
        {
            // The selection is stored even when null, but a null selection leaves the filter ids
            // unchanged and triggers no reload.
            _selectedCategoryComponent = selectedCategoryComponent;
            if (_selectedCategoryComponent != null)
            {
                if (WorkBasketFilterView != null)
                {
                    WorkBasketFilterView.ComponentId = _selectedCategoryComponent.ComponentId;
                    WorkBasketFilterView.CategoryId = _selectedCategoryComponent.CategoryId;
                    WorkBasketFilterView.ParentComponentId = _selectedCategoryComponent.ParentComponentId;
                }
                // The task is discarded so the callback returns at once; exceptions from the
                // reload are not observed here.
                _ = OnSelectedComponentSystemAreaAsync();
            }
        }

        /// <summary>
        /// Loads the hierarchy path, locates the component once if requested, then reloads the work
        /// basket details under a single busy scope; if any step throws, RaiseCommandChanges at the
        /// end is skipped.
        /// </summary>
        private async Task OnSelectedComponentSystemAreaAsync()
        {
            AddIsBusy();
            try
            {
                await GetComponentAreaHierarcyPath(GetCurrentCancellationToken());
                if (_locateComponent)
                {
                    await LocateComponentAsync();
                    // The flag is cleared only after LocateComponentAsync succeeds, so a failed
                    // locate leaves it set for the next selection.
                    _locateComponent = false;
                }
                await GetWorkBasketDetails();
            }
            finally
            {
                RemoveIsBusy();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// On selected work order changed.
        /// </summary>
        private void OnSelectedWorkOrderChanged()
        {
            // Fire-and-forget keeps this handler synchronous while the async lookups continue in
            // the background.
            _ = OnSelectedWorkOrderChangedAsync();
        }

        /// <summary>
        /// Get Selected Work Order Change Details
        /// </summary>
        private async Task OnSelectedWorkOrderChangedAsync()
        {
            // The history id is fetched only while it is still blank and the status is
            // WorkInProgress, PostponedCompleted or Completed; it is stored on the detail, so
            // selecting the same work order again does not fetch it again.
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
                && string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId) && (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.WorkInProgress)
                || SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PostponedCompleted) || SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed)))
            {
                SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId = await GetWorkOrderHistoryId(_vesselId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId);
            }
            // Command states and the side panel are refreshed once the history id is known and
            // before the rights lookups.
            RaiseCommandChanges();
            CheckSideDetailsVisibility();
            // The defect approve/reschedule lookup runs only when this flag is set; the COW rights
            // lookup below always runs.
            if (_canCheckDefectRescheduleRule)
            {
                await GetDefectApproveRescheduleRuleAsync();
            }
            // The two rights lookups are awaited one after the other, and each calls
            // ReleaseCurrentCancelationToken before creating its own token.
            await GetCOWControlRightsAsync();
            // The message is sent last and carries the selected detail, or null when nothing is
            // selected, tagged with the NavigationContext ID or an empty string when there is no
            // context.
            Messenger.Default.Send(new SelectionMessage<WorkBasketDetailResponseViewModel>(SelectedWorkOrder != null ? SelectedWorkOrder.WorkBasketJobDetail : null, NavigationContext != null ? NavigationContext.ID : string.Empty));
        }

        /// <summary>
        /// Gets the COW control rights of the selected work order.
        /// </summary>
        private async Task GetCOWControlRightsAsync()
        {
            // Rights are nulled before the fetch, so while the request is pending, or when there
            // is no planning id, no rights from the previous work order remain.
            if (_availableCOWActionRights != null)
            {
                _availableCOWActionRights = null;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // ppwId is null when there is no selection or detail; the service is then not called
            // and the rights stay null.
            string ppwId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null ? SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningId : null;
            try
            {
                if (!string.IsNullOrWhiteSpace(ppwId))
                {
                    _availableCOWActionRights = await VMService.DataService.SSWorkPlanningAPI.GetCOWControlRights(ppwId, token);
                }
            }
            catch (OperationCanceledException) { } // Exception is expected if user changed the selection
            finally
            {
                RemoveIsBusy();
                // Commands are re-evaluated in finally, so they update after success, cancellation
                // or failure alike.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets the defect approve and reschedule control rights of the selected work order.
        /// </summary>
        private async Task GetDefectApproveRescheduleRuleAsync()
        {
            // Existing rights are cleared in place and replaced by the fetched object on success;
            // if the field is null it stays null until a fetch succeeds.
            if (_availableActionRights != null)
            {
                _availableActionRights.Clear();
            }

            // Returning before AddIsBusy keeps the busy calls paired when nothing is selected.
            if (SelectedWorkOrder == null)
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            var request = new DefectWorkflowRequest()
            {
                VesselId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null ? SelectedWorkOrder.WorkBasketJobDetail.VesselId : null,
                DwoId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null ? SelectedWorkOrder.WorkBasketJobDetail.DwoId : null
            };

            try
            {
                // The service is called only when both DwoId and VesselId are present; otherwise
                // the rights stay cleared.
                if (request != null && !string.IsNullOrWhiteSpace(request.DwoId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    _availableActionRights = await VMService.DataService.SSDefectManagerAPI.GetDefectApproveRescheduleControlRights(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { } // Exception is expected if user changed the selection
            finally
            {
                RemoveIsBusy();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// This Method is to Check visibility of side details.
        /// </summary>
        private void CheckSideDetailsVisibility()
        {
            // The details panel flag follows the selection: true when a work order is selected,
            // false otherwise.
            IsShowDetails = _selectedWorkOrder != null ? true : false;
            // The job detail view is changed only while it is already visible, so deselecting
            // closes it but a new selection never opens it here.
            if (WorkOrderJobDetailView != null && WorkOrderJobDetailView.IsVisible)
            {
                WorkOrderJobDetailView.IsVisible = _isShowDetails;
            }
        }

        /// <summary>
        /// Is Jsa Selected
        /// </summary>
        private bool? IsJsaSelected()
        {
            // Returns true when the option is set and null otherwise, never false; a missing
            // filter view or filter also gives null.
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowJsa == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show Round Work Orders
        /// </summary>
        private bool? ShowRoundWorkOrders()
        {
            // Same pattern as IsJsaSelected: true when the flag is set, otherwise null.
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowRoundWorkOrder == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show In Range Work Orders
        /// </summary>
        private bool? ShowInRangeWorkOrders()
        {
            // Also returns only true or null, never false.
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowInRangeWorkOrders == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show Allocated Spare Work Orders
        /// </summary>
        private bool? ShowAllocatedSpareWorkOrders()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowAllocatedSpareWorkOrder == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show Tools Required Work Orders
        /// </summary>
        private bool? ShowToolsRequiredWorkOrders()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowToolsRequiredWorkOrders == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show Certificate And Training Work Orders
        /// </summary>
        private bool? ShowCertificateAndTrainingWorkOrders()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowCertificateAndTrainingRequiredWorkOrders == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show OffHire Work Orders
        /// </summary>
        private bool? ShowOffHireWorkOrders()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowOffHireWO == true)
            {
                return true;
            }
            return null;
        }

        private void OnRefreshComplete()
        {
            // After a refresh that followed an edit-defect click, the work order whose DwoId
            // matches _editedDefectId is re-selected. If none matches, the selection becomes null;
            // the flag is reset either way.
            if (_isEditDefectButtonClicked)
            {
                SelectedWorkOrder = WorkOrders.FirstOrDefault(workOrder => workOrder.WorkBasketJobDetail.DwoId == _editedDefectId);
                _isEditDefectButtonClicked = false;
            }
        }

        #endregion
    }
}
