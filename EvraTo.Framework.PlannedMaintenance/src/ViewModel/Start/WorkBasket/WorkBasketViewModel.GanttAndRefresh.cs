/*
 * Rebuilds the work basket's item view models from _workBasketList, recomputes the job status
 * counters, builds the component hierarchy path and opens the defect and unplanned work order
 * pages. Items become recurrence view models when ShowGanttChart is set and plain job detail view
 * models otherwise. Each item gets vessel details, and the item matching _workOrderId is selected
 * again. SetupGanttCharts and RefreshListAsync run the same rebuild; RefreshListAsync also clears
 * the dirty flags and only runs when VMService is set. RefreshList is the callback handed to every
 * non-Gantt item, so an item can trigger that rebuild itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region [ Methods ]

        #region [ PRIVATE ]


        #region [ WORK BASKET METHOD ]


        /// <summary>
        /// Replaces the contents of WorkOrders with fresh view models and updates every counter
        /// from the new items. Nothing happens at all when WorkOrders is null, so the counters then
        /// keep their previous values.
        /// </summary>
        private void SetupGanttCharts()
        {
            if (WorkOrders != null)
            {
                // CleanupItems runs while the old items are still in the collection; after Clear
                // they can no longer be reached through it.
                WorkOrders.CleanupItems();
                WorkOrders.Clear();

                if (_workBasketList != null && _workBasketList.Any() == true)
                {
                    if (_workBasketList != null && _workBasketList.Any() == true)
                    {
                        if (ShowGanttChart)
                        {
                            // Gantt mode builds recurrence view models bounded by
                            // VisibleRange.Start and VisibleRange.End. An item without a
                            // DueDate uses the default date.
                            WorkOrders.AddRange(_workBasketList.Select(x => new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, x, null,
                           x.DueDate.GetValueOrDefault().Date, x.DueDate.GetValueOrDefault().Date, null, RaiseConditionalRaiseCommandChanges,
                           VisibleRange.Start, VisibleRange.End)).ToList());
                        }
                        else
                        {
                            // List mode passes RefreshList as an extra callback, so an item can
                            // ask for the whole list to be rebuilt. Both the start and the end
                            // date come from the item's DueDate at midnight.
                            WorkOrders.AddRange(_workBasketList.Select(x => new WorkBasketJobDetailViewModel(NavigationContext, x, null,
                                x.DueDate.GetValueOrDefault().Date, x.DueDate.GetValueOrDefault().Date, null, RaiseConditionalRaiseCommandChanges, RefreshList)));
                        }

                        // The vessel display name falls back to _vesselName when the selected
                        // vessel's DisplayText is null, empty or whitespace. For example, a
                        // DisplayText of "  " gives _vesselName. With no selected vessel, the
                        // items get no vessel details.
                        if (_workOrders.Any() && _selectedVessel != null)
                        {
                            // ToList gives a List so that ForEach can be used; each order receives
                            // the same vessel id and name.
                            _workOrders.ToList().ForEach(order => order.SetVesselDetails(_vesselId,
                                !string.IsNullOrWhiteSpace(_selectedVessel.DisplayText) ? _selectedVessel.DisplayText : _vesselName));
                        }

                        // Restores the selection after the rebuild. If no new item has a matching
                        // WorkOrderId, SelectedWorkOrder becomes null. When _workOrderId is blank,
                        // SelectedWorkOrder is not reassigned here.
                        if (!string.IsNullOrWhiteSpace(_workOrderId))
                        {
                            SelectedWorkOrder = WorkOrders.FirstOrDefault(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderId == _workOrderId);
                        }

                        // The detail view is only made visible, never hidden, here; with no
                        // selection it keeps its current visibility.
                        if (SelectedWorkOrder != null && WorkOrderJobDetailView != null)
                        {
                            WorkOrderJobDetailView.IsVisible = true;
                        }
                    }
                }

                // The counters are computed even when _workBasketList is null or empty, which
                // gives all zeros. Unplanned and Planned always count as scheduled.
                // RescheduleRequested and RejectedForClosure count only when the item has a
                // non-blank ScheduleTaskId. For example, a RescheduleRequested item without a
                // schedule task is not counted here, but it can count as a ship or defect work
                // order below.
                _scheduledJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && ((x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Unplanned) ||
                               x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Planned)) || (!string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId) && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)))));
                this.RaisePropertyChanged(() => ScheduledJobsCount);

                // Counts items whose WorkOrderStatusId equals the Completed key; items without a
                // WorkBasketJobDetail are skipped.
                _completedJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed));
                this.RaisePropertyChanged(() => CompletedJobsCount);

                // An item is overdue when its status is one of five open statuses and its due date
                // is strictly before today's local date. For example, an item due today is not
                // overdue, but one due yesterday is. An item with no DueDate is never overdue,
                // even though Gantt items use the default date for display.
                _overdueJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Unplanned) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Planned) ||
               x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PostponedOrDeferred) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForUpdate) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested)) && x.WorkBasketJobDetail.DueDate.HasValue && x.WorkBasketJobDetail.DueDate.Value.Date < DateTime.Now.Date);
                this.RaisePropertyChanged(() => OverdueJobsCount);

                // Counts items whose WorkOrderStatusId equals the Reported key.
                _reportedJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Reported));
                this.RaisePropertyChanged(() => ReportedJobsCount);


                // Ship work orders have neither a schedule task nor an indication type, and are
                // PostponedOrDeferred, RescheduleRequested or RejectedForClosure.
                _shipsWorkOrderCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId)
                          && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.WorkOrderIndicationTypeId)
                          && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PostponedOrDeferred) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)));
                this.RaisePropertyChanged(() => ShipsWorkOrderCount);

                // Defect work orders have no schedule task, have the Defect indication type, and
                // are RejectedForUpdate, RescheduleRequested or RejectedForClosure. Unlike ship
                // work orders, this count takes RejectedForUpdate and leaves out
                // PostponedOrDeferred.
                _defectWorkOrderCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId)
                           && !string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.WorkOrderIndicationTypeId) && x.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect)
                          && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForUpdate) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)));

                this.RaisePropertyChanged(() => DefectWorkOrderCount);

                // The last three counters are assigned without a property change notification in
                // this method. A PlannedForCount of null, zero or a negative value is not counted.
                _plannedForCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.PlannedForCount != null && x.WorkBasketJobDetail.PlannedForCount > 0);

                // Counts every RescheduleRequested item, with or without a schedule task, so it
                // can overlap the scheduled, ship and defect counts.
                _rescheduleRequestCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested));

                // Counts items whose report eform status is InDraft; a blank status is never
                // counted.
                _reportEformInDraftCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ReportEformStatusId) && x.WorkBasketJobDetail.ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.InDraft));
            }
        }


        /// <summary>
        /// Method to raise the delegate command changes when the gantt chart is shown.
        /// </summary>
        private void RaiseConditionalRaiseCommandChanges()
        {
            // Every item receives this as a callback; in list mode the call does nothing, so only
            // the Gantt view refreshes the command states.
            if (ShowGanttChart)
            {
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Method to  get component hirerachy path.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // The service is only called when there is a vessel id, a selected component and a
            // non-blank CategoryId. Otherwise the code falls back to a single-entry hierarchy
            // built from SyaId.
            if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedCategoryComponent != null && !string.IsNullOrWhiteSpace(_selectedCategoryComponent.CategoryId))
            {
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
                try
                {
                    // A selection without a ComponentId is treated as a system area: the request
                    // sends ParentComponentId plus CategoryId as SystemAreaId. Otherwise it sends
                    // the ComponentId alone, with SystemAreaId null.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId) ? _selectedCategoryComponent.ParentComponentId : _selectedCategoryComponent.ComponentId,
                        SystemAreaId = string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId) ? _selectedCategoryComponent.CategoryId : null
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // Silenty ignore since the caller has cancelled the operation.
                }

                // After a cancellation, or when the service returns null or nothing,
                // componentHierarchy is null or empty. The code then takes the else branch and
                // clears the list, and SystemAreaPath keeps its earlier value.
                if (componentHierarchy != null && componentHierarchy.Any() == true)
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                    // Entries are ordered by Index from highest to lowest, so the entry with the
                    // largest Index comes first in the breadcrumb.
                    ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();

                    _breadCrumbString = null;

                    // Every name is followed by " > ". For example, names A and B give "A > B > ".
                    foreach (ComponentHierarchyResponseViewModel componentObject in ComponentAreaHierarchyList)
                    {
                        _breadCrumbString = _breadCrumbString + componentObject.Entity.Name + " > ";
                    }

                    // Removes the trailing three-character separator, turning "A > B > " into "A >
                    // B". The list is non-empty here, so at least one separator exists to remove.
                    _breadCrumbString = _breadCrumbString.Remove(_breadCrumbString.Length - 3);
                    string _systemAreaPathAppending = "";

                    if (componentHierarchy != null && componentHierarchy.Any() == true)
                    {
                        // Builds the displayed path from the raw responses in the same descending
                        // Index order, joined with " > ". This gives no trailing separator to
                        // strip.
                        _systemAreaPathAppending = string.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                    }

                    SystemAreaPath = _systemAreaPathAppending;
                }
                else
                {
                    // Only the hierarchy list is cleared; SystemAreaPath and _breadCrumbString
                    // keep their earlier values.
                    ComponentAreaHierarchyList = null;
                }
            }
            else
            {
                // In the fallback there is no service call. The hierarchy holds one synthetic
                // entry carrying the selection's Name and SyaId, and the path is just that name.
                if (_selectedCategoryComponent != null && !string.IsNullOrWhiteSpace(_selectedCategoryComponent.SyaId))
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>() { new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                        {
                            Name = _selectedCategoryComponent.Name,
                            TopSystemAreaId = _selectedCategoryComponent.SyaId,
                        }, NavigationContext)};

                    SystemAreaPath = _selectedCategoryComponent.Name;
                }
            }

            // Ensures the bound path is never null. This matters when neither branch assigned it
            // and it was never set before.
            if (SystemAreaPath == null)
            {
                SystemAreaPath = string.Empty;
            }
        }


        /// <summary>
        /// Method to refresh the list once the search job is fired. 
        /// </summary>
        private void RefreshList(bool isRefreshed)
        {
            // Not asking for user confirmation to save changes
            this.ClearIsDirty();

            // The context's dirty flag is cleared as well, so no save prompt appears for the
            // refresh.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // When isRefreshed is false, only the dirty flags are cleared and the list stays as it
            // is.
            if (isRefreshed)
            {
                // The task is not awaited, so RefreshList returns without waiting on the rebuild
                // and exceptions from the task are not observed here.
                Task task = RefreshListAsync();
            }
        }


        /// <summary>
        /// Contains no await, so the whole rebuild runs on the calling thread before the task is
        /// returned. Apart from clearing the dirty flags and the VMService guard, it repeats
        /// SetupGanttCharts step for step.
        /// </summary>
        private async Task RefreshListAsync()
        {
            // Not asking for user confirmation to save changes
            this.ClearIsDirty();

            NavigationContext.ClearIsDirty();

            // With no VMService, the list and the counters are left exactly as they were.
            if (VMService != null)
            {
                // Old items are cleaned up and removed before new ones are added, the same as in
                // SetupGanttCharts.
                if (WorkOrders != null)
                {
                    WorkOrders.CleanupItems();
                    WorkOrders.Clear();                 
                }

                if (_workBasketList != null && _workBasketList.Any() == true)
                {
                    if (_workBasketList != null && _workBasketList.Any() == true)
                    {
                        if (ShowGanttChart)
                        {
                            WorkOrders.AddRange(_workBasketList.Select(x => new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, x, null,
                                x.DueDate.GetValueOrDefault().Date, x.DueDate.GetValueOrDefault().Date, null, RaiseConditionalRaiseCommandChanges,
                                VisibleRange.Start, VisibleRange.End)).ToList());
                        }
                        else
                        {
                            // Non-Gantt items again get RefreshList, so a refresh requested by an
                            // item comes back into this method.
                            WorkOrders.AddRange(_workBasketList.Select(x => new WorkBasketJobDetailViewModel(NavigationContext, x, null,
                                x.DueDate.GetValueOrDefault().Date, x.DueDate.GetValueOrDefault().Date, null, RaiseConditionalRaiseCommandChanges, RefreshList)));
                        }

                       if (_workOrders.Any() && _selectedVessel != null)
                        {
                            _workOrders.ToList().ForEach(order => order.SetVesselDetails(_vesselId,
                                !string.IsNullOrWhiteSpace(_selectedVessel.DisplayText) ? _selectedVessel.DisplayText : _vesselName));
                        }

                        // An item is reselected only when _workOrderId is set; no match gives
                        // null.
                        if (!string.IsNullOrWhiteSpace(_workOrderId))
                        {
                            SelectedWorkOrder = WorkOrders.FirstOrDefault(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderId == _workOrderId);
                        }

                        if (SelectedWorkOrder != null && WorkOrderJobDetailView != null)
                        {
                            WorkOrderJobDetailView.IsVisible = true;
                        }
                    }
                }

                // The counters follow the same rules as in SetupGanttCharts and also run when the
                // list is empty, which gives zeros.
                _scheduledJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && ((x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Unplanned) ||

                               x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Planned)) || (!string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId) && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)))));
                this.RaisePropertyChanged(() => ScheduledJobsCount);

                _completedJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed));
                this.RaisePropertyChanged(() => CompletedJobsCount);

                _overdueJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Unplanned) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Planned) ||
                    x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PostponedOrDeferred) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForUpdate) || x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested)) && x.WorkBasketJobDetail.DueDate.HasValue && x.WorkBasketJobDetail.DueDate.Value.Date < DateTime.Now.Date);
                this.RaisePropertyChanged(() => OverdueJobsCount);

                _reportedJobsCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Reported));
                this.RaisePropertyChanged(() => ReportedJobsCount);


                _shipsWorkOrderCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId)
                          && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.WorkOrderIndicationTypeId)
                          && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PostponedOrDeferred) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)));
                this.RaisePropertyChanged(() => ShipsWorkOrderCount);

                _defectWorkOrderCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ScheduleTaskId)
                           && !string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.WorkOrderIndicationTypeId) && x.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect)
                          && (x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForUpdate) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested) ||
                          x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedForClosure)));

                this.RaisePropertyChanged(() => DefectWorkOrderCount);

                // As in SetupGanttCharts, these three counters are set without raising property
                // changes here.
                _plannedForCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.PlannedForCount != null && x.WorkBasketJobDetail.PlannedForCount > 0);

                _rescheduleRequestCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && x.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested));

                _reportEformInDraftCount = WorkOrders.Count(x => x.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(x.WorkBasketJobDetail.ReportEformStatusId) && x.WorkBasketJobDetail.ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.InDraft));
              
            }
        }


        /// <summary>
        /// Method to check whether can navigate to the add edit defect page for the selected defect work order.
        /// </summary>
        private bool CanNavigateEditDefectWorkOrder()
        {
            // Editing is allowed only for a selected defect work order whose JobStatus is
            // RejectedForUpdate. The check uses the item's JobStatus property, not
            // WorkOrderStatusId.
            return SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId)
                        && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect) && SelectedWorkOrder.JobStatus == JobStatus.RejectedForUpdate;
        }

       
        /// <summary>
        /// Method to navigate to add edit defect page.
        /// </summary>
        private void NavigateEditDefectWorkOrder()
        {
            // The flag and the defect id are stored before the navigation call. The call reads
            // _selectedVessel.DisplayText and _selectedCategoryComponent.ParentComponentId, so
            // both must be non-null.
            _isEditDefectButtonClicked = true;
            _editedDefectId = SelectedWorkOrder.WorkBasketJobDetail.DwoId;

            // Navigate to add edit defect page.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId, SelectedWorkOrder.WorkBasketJobDetail.ComponentId, _vesselId, _selectedVessel.DisplayText,
               SelectedWorkOrder.WorkBasketJobDetail.DwoId, VMService.ModuleService.GlobalSettings.DefectFormName, _selectedCategoryComponent.ParentComponentId, false, false);
        }


        /// <summary>
        /// Method to receive the selected component list and navigate to the unplanned work order page.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            // Only a List of HierarchyExplorerMappingDetailViewModel is handled; any other object,
            // including null, is ignored.
            if (recievedObject is List<HierarchyExplorerMappingDetailViewModel>)
            {
                var conponentList = recievedObject as List<HierarchyExplorerMappingDetailViewModel>;

                // An empty list causes no navigation.
                if (conponentList != null && conponentList.Any() == true)
                {
                    // The first component supplies ComponentId and CategoryId, while the whole
                    // list goes along under ComponentListKey. ParentId carries this view model's
                    // ID, and WorkOrderId is null because a new work order is being added.
                    Dictionary<string, object> parameterDictionary = new Dictionary<string, object>()
                    {
                        { "VesselId", _vesselId },
                        { "ComponentId", conponentList.FirstOrDefault().PtrId },
                        { "CategoryId", conponentList.FirstOrDefault().PgrId },
                        { "AddSWO", true },
                        { "ViewSWO", false },
                        { "WorkOrderId", null },
                        { "VesselName", _vesselName },
                        { "ParentId", ID },
                        { "ComponentListKey", conponentList }
                    };

                    // The HierarchyTemplateId key is present only when a template id is set;
                    // otherwise the dictionary has no such key at all.
                    if (!string.IsNullOrWhiteSpace(_hierarchyTemplateId))
                    {
                        parameterDictionary.Add("HierarchyTemplateId", _hierarchyTemplateId);
                    }

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameterDictionary);
                }
            }
        }


        /// <summary>
        /// Method to navigate to unplanend work order selection page.
        /// </summary>
        /// <param name="selectedComponent"> Compoent selected object.</param>
        private void NavigateUnplannedWorkOrder(SearchJobMapComponentResponseViewModel selectedComponent)
        {
            // selectedComponent must be non-null. CategoryId comes from its SystemAreaId. Unlike
            // RecieveObject, this dictionary has no ParentId and passes a null ComponentListKey.
            Dictionary<string, object> parameterDictionary = new Dictionary<string, object>()
            {
                { "VesselId", _vesselId },
                { "ComponentId", selectedComponent.ComponentId },
                { "CategoryId", selectedComponent.SystemAreaId },
                { "AddSWO", true },
                { "ViewSWO", false },
                { "WorkOrderId", null },
                { "VesselName", _vesselName },
                { "ComponentListKey", null }
            };

            // As in RecieveObject, the template id key is added only when it is set.
            if (!string.IsNullOrWhiteSpace(_hierarchyTemplateId))
            {
                parameterDictionary.Add("HierarchyTemplateId", _hierarchyTemplateId);
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameterDictionary);
        }

        #endregion

        #endregion

        #endregion
    }
}
