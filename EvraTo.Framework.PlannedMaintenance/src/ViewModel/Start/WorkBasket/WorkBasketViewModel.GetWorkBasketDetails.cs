/*
 * Loads the work basket for the selected vessel and refreshes the vessel data around it.
 * GetWorkBasketDetails clears the previous results and builds one WorkBasketDetailRequest from the
 * priority menu and the filter view. It then pulls every page from the vessel PMS service into
 * _workBasketList, and from that list builds the Gantt charts and statistics. RefreshAsync is the
 * entry point: it applies the additional filters and awaits the work basket load, the vessel
 * header and five vessel lookups. It then rebuilds the timeline and time ruler behaviours from the
 * visible range and the loaded total. Both methods wrap their work in AddIsBusy and RemoveIsBusy
 * and swallow OperationCanceledException.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.Messages;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Module;
using Telerik.Windows.Controls.Scheduling;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The order matters here. Results are cleared before the request is sent. The chart,
        /// statistics and command updates run after the busy indicator is removed, so they also run
        /// on whatever was loaded when a cancellation ended the fetch early.
        /// </summary>
        private async Task GetWorkBasketDetails()
        {
            //Show loading indicator
            AddIsBusy();

            //Create cancellation token
            CancellationToken cancellationToken = new CancellationToken();

            // The collection is created once and its selection event is hooked only then, so
            // repeated loads reuse it without adding the handler again.
            if (this.WorkOrders == null)
            {
                this.WorkOrders = new SpecialisedObservableCollection<WorkBasketJobDetailViewModel>();
                this.WorkOrders.OnSelectedItemsChanged += RaiseCommandChanges;
            }

            if (_workBasketList == null)
            {
                _workBasketList = new List<WorkBasketDetailResponse>();
            }
            _workBasketList?.Clear();

            // Items are cleaned up before being removed, and the selection is cleared so no row
            // from the previous load stays selected.
            this.WorkOrders.CleanupItems();
            this.WorkOrders?.Clear();
            this.SelectedWorkOrder = null;

            // The backing field is zeroed and the change raised, so the displayed total reads 0
            // while the new pages load.
            this._totalWorkOrders = 0;
            this.RaisePropertyChanged(() => TotalWorkOrders);

            // Inner Try - Handle Operation Cancelled
            try
            {
                // The priority filter is found by its label among the Department menu entries.
                // Only checkbox items typed with WorkBasketPriority update the two flags; other
                // items are ignored.
                var workOrderMenu = this.WorkBasketFilterView.Department.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.PriorityFilterName).FirstOrDefault() as MenuItemMultiSelection;
                if (workOrderMenu != null && workOrderMenu.Items != null && workOrderMenu.Items.Any())
                {
                    foreach (var x in workOrderMenu.Items)
                    {
                        var z = x as MenuItemCheckbox<WorkBasketPriority>;
                        if (z != null)
                        {
                            if (z.Entity == WorkBasketPriority.Critical)
                            {
                                this._isCritical = x.IsChecked;
                            }
                            else if (z.Entity == WorkBasketPriority.NonCritical)
                            {
                                this._isNonCritical = x.IsChecked;
                            }
                        }
                    }
                }
                // -1 : All
                //  0 : NonCritical
                //  1 : Critical
                if (this._isCritical && this._isNonCritical)
                {
                    // Checked before the single cases, so ticking both boxes gives the all value
                    // rather than Critical.
                    this._critical = -1;
                }
                else if (this._isCritical)
                {
                    this._critical = 1;
                }
                else if (this._isNonCritical)
                {
                    this._critical = 0;
                }

                // Dates are read with .Value, so the filter must have a start and end date before
                // a load. Responsibilities are sent only when the selected list's count differs
                // from TotalResponsibilities; when the counts match, null is sent instead.
                WorkBasketDetailRequest request = new WorkBasketDetailRequest
                {
                    VesselId = this.SelectedVessel.Identifier,
                    FromDate = this.WorkBasketFilterView.Filter.StartDate.Value,
                    ToDate = this.WorkBasketFilterView.Filter.EndDate.Value,
                    ShowDue = this.WorkBasketFilterView.Filter.ShowDue,
                    ShowPreviousMonthsOverdue = this.WorkBasketFilterView.Filter.ShowPreviousMonthsOverdue,
                    ShowCurrentMonthOverdue = this.WorkBasketFilterView.Filter.ShowCurrentMonthOverdue,
                    ShowAllScheduleTask = this.WorkBasketFilterView.Filter.ShowAllScheduleTask,
                    ShowJSARequiredWorkOrders = IsJsaSelected(),
                    WorkOrderStatusIds = this._statusFilterList,
                    RescheduleTypeIds = this._rescheduleFilterList,
                    DepartmentIds = null,
                    JobTypeIds = this._typeFilterList,
                    ResponsibilityIds = (this.WorkBasketFilterView != null && this.WorkBasketFilterView.ResponsibilityIdList != null && this.WorkBasketFilterView.ResponsibilityIdList.Count != this.WorkBasketFilterView.TotalResponsibilities) ? this.WorkBasketFilterView.ResponsibilityIdList : null,
                    OfficeApproval = -1,
                    Criticality = this._critical,
                    CalculateRecurrence = true,
                    ShowRoundsWorkOrder = ShowRoundWorkOrders(),
                    ShowInRangeWorkOrders = ShowInRangeWorkOrders(),
                    WOWithAllocatedSpare = ShowAllocatedSpareWorkOrders(),
                    ShowToolsRequiredWorkOrder = ShowToolsRequiredWorkOrders(),
                    ShowOffHire = ShowOffHireWorkOrders(),
                    ShowCertificateAndTrainingRequiredWorkOrder = ShowCertificateAndTrainingWorkOrders(),
                    ShowReportEformRequiredWorkOrders = ShowReportEformRequiredWorkOrders(),
                    ServiceRequisitionRequired = ShowServiceRequisitionRequired()
                };

                // A tree selection narrows the request in priority order. A top system area id
                // wins, then a component id, and only when neither is set are the category and
                // parent component sent together.
                if (_selectedCategoryComponent != null)
                {
                    if (string.IsNullOrWhiteSpace(_selectedCategoryComponent.SyaId))
                    {
                        if (!string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId))
                            request.ComponentId = _selectedCategoryComponent.ComponentId;
                        else
                        {
                            request.CategoryId = _selectedCategoryComponent.CategoryId;
                            request.ParentComponentId = _selectedCategoryComponent.ParentComponentId;
                        }
                    }
                    else
                    {
                        request.TopSystemAreaId = _selectedCategoryComponent.SyaId;
                    }
                }

                // totalPages stays null until the first non-null response, so page 1 is requested
                // before any page count is known. For example, if the first response reports 3
                // pages, pages 1, 2 and 3 are fetched and the loop ends when PageNumber reaches 4.
                int? totalPages = null;
                var pagedRequest = new PagedRequest
                {
                    PageNumber = 1,
                    PageSize = 600
                };
                while ((totalPages == null || pagedRequest.PageNumber <= totalPages) && !cancellationToken.IsCancellationRequested)
                {
                    request.PageNumber = pagedRequest.PageNumber;
                    request.PageSize = pagedRequest.PageSize;

                    PagedResponse<List<WorkBasketDetailResponse>> response = await VMService.DataService.VesselPMSService.GetVesselWorkBasketDetail(request, cancellationToken);

                    if (response != null && response.Result != null)
                    {
                        _workBasketList.AddRange(response.Result);
                        // The page count and record count are taken only from the first successful
                        // page. This lets TotalWorkOrders show the server total as soon as page 1
                        // arrives, before the remaining pages are added.
                        if (totalPages == null)
                        {
                            totalPages = response.TotalPages;

                            pagedRequest.TotalRecords = response.TotalRecords;
                            this._totalWorkOrders = response.TotalRecords;
                            this.RaisePropertyChanged(() => TotalWorkOrders);
                        }
                    }
                    else
                    {
                        // A null response or result sets totalPages to 0, which ends the loop
                        // because PageNumber is at least 1. Pages already added stay in the list.
                        totalPages = 0;
                    }
                    pagedRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Removes the indicator added at the start, whether the loop finishes, is
                // cancelled or throws.
                RemoveIsBusy();
            }

            if (_workBasketList != null && _workBasketList.Any())
            {
                SetupGanttCharts();
            }
            else
            {
                // With nothing loaded, every count is reset to 0, so the statistics do not show
                // figures from the previous load.
                this._totalWorkOrders = this._scheduledJobsCount = this._reportedJobsCount = this._completedJobsCount = this._shipsWorkOrderCount = this._overdueJobsCount = this._defectWorkOrderCount = this._rescheduleRequestCount = this._plannedForCount = 0;
                this._reportEformInDraftCount = 0;
            }
            // Statistics and command states are recalculated in both cases, then OnRefreshComplete
            // signals the end of the load.
            this.GetWorkBasketStatistics();
            this.RaiseCommandChanges();
            this.OnRefreshComplete();
        }

        /// <summary>
        /// Does nothing when no vessel is selected. SetAdditionalFilters runs before the load,
        /// which builds its request from the current filter state.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (this.SelectedVessel != null)
            {
                this.SetAdditionalFilters();
                // This busy marker spans the whole refresh, so it also covers the gaps between the
                // work basket load and the vessel lookups.
                AddIsBusy();

                // Inner Try - Handle Op Cancelled
                try
                {
                    await GetWorkBasketDetails();

                    // SelectedVessel is read again after each await, since it may have been
                    // cleared while a call was pending.
                    if (this.SelectedVessel != null)
                        await GetVesselHeaderDetail(this.SelectedVessel.Identifier);

                    if (this.SelectedVessel != null)
                    {
                        // These five lookups only need the vessel id, so they run at the same time
                        // instead of one after another.
                        await Task.WhenAll(
                            this.GetVesselPosition(this.SelectedVessel.Identifier, GetCurrentCancellationToken()),
                            this.GetPendingRequestCount(this.SelectedVessel.Identifier, GetCurrentCancellationToken()),
                            this.GetPostponementDetails(this.SelectedVessel.Identifier, GetCurrentCancellationToken()),
                            this.GetAwaitingRequestCount(this.SelectedVessel.Identifier, GetCurrentCancellationToken()),
                            this.GetVesselConfigurationDetails(this.SelectedVessel.Identifier, GetCurrentCancellationToken())
                        );
                    }
                }
                catch (OperationCanceledException) { } // Handle Op Cancelled
                finally
                {
                    RemoveIsBusy();
                }

                // Built after the try block, so it runs even when a lookup was cancelled. It uses
                // the visible range and the total set by the work basket load.
                TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(this.VisibleRange.Start, this.VisibleRange.End), _totalWorkOrders);

                // The position collection is created once with the current range. Later refreshes
                // only update its vessel id and reload it, then a new time ruler behaviour is
                // built around it.
                if (this.Positions == null)
                {
                    this.Positions = new VesselPostionCollection(this.NavigationContext, this._vesselId, this.VisibleRange.Start, this.VisibleRange.End);
                }
                this.Positions.VesselId = this._vesselId;
                this.Positions.Refresh();
                this.TimeRulerCustomBehavior = new TimeRulerCustomBehavior()
                {
                    PositionList = this.Positions
                };
            }
        }
    }
}
