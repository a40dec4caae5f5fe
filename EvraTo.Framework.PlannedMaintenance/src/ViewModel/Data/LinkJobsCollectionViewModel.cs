/*
 * Pages supporting job history for linking, and marks jobs whose ids were passed in at
 * construction as not selectable. RefreshList stores the search request and reloads, and GetItems
 * sends that request with each page request; until a request has been set every page is empty.
 * Bindable properties hold job name, criticality, job type and a date range, and ClearParameters
 * resets some of them. Cleanup releases the request and the id list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

#pragma warning disable 1591

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class LinkJobsCollectionViewModel : BaseScrollCollection<RescheduleLinkedWorkOrderViewModel>
    {
        private SupportingJobHistoryRequest _searchRequest;

        /// <summary>
        /// Ids of jobs the caller already has; rows whose WorkOrderHistoryId matches one are still
        /// shown but cannot be selected. The constructor keeps the list reference it is given
        /// instead of copying it.
        /// </summary>
        private List<string> _recievedJobIds;

        private string _jobName;

        private Framework.Common.Module.ViewModel.Data.Enumerations.Criticality _selectedCriticality;

        private string _jobTypeId;

        private DateTime? _fromDate;

        private DateTime? _toDate;

        public string JobName
        {
            get
            {
                return _jobName;
            }

            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        public Common.Module.ViewModel.Data.Enumerations.Criticality SelectedCriticality
        {
            get
            {
                return _selectedCriticality;
            }

            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }
        }

        public string JobTypeId
        {
            get
            {
                return _jobTypeId;
            }

            set
            {
                Set(() => JobTypeId, ref _jobTypeId, value);
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public LinkJobsCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context, List<string> recievedJobIds) : base(context, false)
        {
            AutoPage = true;
            _recievedJobIds = recievedJobIds;
        }

        public LinkJobsCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Outside the designer this constructor leaves the collection empty; the three sample
            // rows exist only for the design surface.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                this.AddRange(new List<RescheduleLinkedWorkOrderViewModel>()
                {
                    new RescheduleLinkedWorkOrderViewModel(
                        new RescheduleLinkedWorkOrder()
                        {
                            DoneDate = new DateTime(2017, 10, 03),
                            ClosedDate = new DateTime(2017, 10, 04),
                            ComponentName = "Main Engine",
                            JobName = "Check Fuel Oil (New)",
                            DepartmentShortCode = "Engr",
                            RankShortCode = "1/Engr",
                            ScheduleTaskId = "GLAS00000001",
                            JobTypeShortCode = "CHK",
                            IntervalValue=4000,
                            IntervalType="H"
                        }, context),

                    new RescheduleLinkedWorkOrderViewModel(
                        new RescheduleLinkedWorkOrder()
                        {
                            DoneDate = new DateTime(2017, 9, 03),
                            ClosedDate =  new DateTime(2017, 9, 03),
                            ComponentName = "Main Engine",
                            JobName = "Ships Work Order Test",
                            DepartmentShortCode = "Engr",
                            RankShortCode = "1/Engr",
                            JobTypeShortCode = "CHK",
                        }, context),

                    new RescheduleLinkedWorkOrderViewModel(
                        new RescheduleLinkedWorkOrder()
                        {
                            DoneDate = new DateTime(2017, 08, 03),
                            ClosedDate = new DateTime(2017, 08, 03),
                            ComponentName = "Main Engine",
                            JobName = "Defect Work Order Test",
                            DepartmentShortCode = "Engr",
                            RankShortCode = "1/Engr",
                            JobTypeShortCode = "CHK",
                        }, context)
                });
            }
        }

        protected override async Task<ScrollResult<List<RescheduleLinkedWorkOrderViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();
            PagedResponse<List<RescheduleLinkedWorkOrder>> result = null;
            try
            {
                // Without a request set by RefreshList no service call is made, so result stays
                // null and an empty result is returned.
                if (_searchRequest != null)
                {
                    var corePageRequest = new CorePagedRequest<SupportingJobHistoryRequest>(request, _searchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSupportingJobHistory(corePageRequest, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Released in finally so the busy count added above drops even when the call is
                // cancelled or fails; the cancellation itself is swallowed and leads to an empty
                // page.
                RemoveIsBusy();
            }

            // An empty result list is handled like a missing response and returns EmptyResult
            // instead of a page with no rows.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each service row gets the search request's vessel id before it is wrapped,
                // overwriting whatever VesselId it had.
                result.Result.ForEach(x => x.VesselId = _searchRequest != null ? _searchRequest.VesselId : null);

                var data = result.Result.Select(x => new RescheduleLinkedWorkOrderViewModel(x, NavigationContext)).ToList();


                // Example: with received ids "A" and "B" and a page holding rows whose
                // WorkOrderHistoryId is "B" and "C", row B gets IsJobSelectable false and row C
                // keeps the value its view model set. A null or empty id list leaves every row as
                // it is.
                if (_recievedJobIds != null && _recievedJobIds.Any())
                {
                    data.ForEach(job =>
                    {
                        if (_recievedJobIds.Any(jobId => jobId == job.WorkOrderHistoryId))
                        {
                            job.IsJobSelectable = false;
                        }
                    });
                }
                return new ScrollResult<List<RescheduleLinkedWorkOrderViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<RescheduleLinkedWorkOrderViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Resets the name, the job type and the criticality, which goes to the enum's zero value;
        /// FromDate and ToDate keep their values, and the list is not reloaded.
        /// </summary>
        public void ClearParameters()
        {
            JobName = null;
            JobTypeId = null;
            SelectedCriticality = 0;
        }

        public void RefreshList(SupportingJobHistoryRequest searchRequest)
        {
            // Every later page load reuses the stored request until RefreshList is called again.
            _searchRequest = searchRequest;
            Refresh();
        }

        public override void Cleanup()
        {
            _searchRequest = null;
            
            
            // Clear empties the same list object the caller passed to the constructor, so the
            // caller's list becomes empty too.
            if (_recievedJobIds != null)
            {
                _recievedJobIds.Clear();
                _recievedJobIds = null;
            }
            
            
            // The base cleanup runs after this class has released its own references.
            base.Cleanup();
        }
    }
}
#pragma warning restore 1591
