/*
 * Supplies pages of audit log entries for one work order to a scrolling list. The base collection
 * calls GetItems with a PagedRequest. GetItems wraps that request together with the work order id
 * and asks the vessel PMS service for the page. It then maps each WorkOrderAuditLogDetail to a
 * view model and returns the paging totals from the response. A blank work order id, a cancelled
 * call, or a page with no rows all yield an empty result. The parameterless constructor fills two
 * sample entries for the designer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// View model to hold planned work order's audit log list/collection
    /// </summary>
    public class WorkOrderAuditLogScrollCollection : BaseScrollCollection<WorkOrderAuditLogDetailViewModel>
    {
        /// <summary>
        /// Set once by the constructor; when it is blank, GetItems never calls the service.
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderAuditLogScrollCollection"/> class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="workOrderId"></param>
        public WorkOrderAuditLogScrollCollection(INavigationContext context, string workOrderId) : base(context, false)
        {
            // No data is fetched here; entries arrive only through GetItems.
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Design constructor
        /// </summary>
        public WorkOrderAuditLogScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Design-time only: two fixed entries so the list renders in the designer.
            if (IsInDesignMode)
            {
                Add(new WorkOrderAuditLogDetailViewModel(new WorkOrderAuditLogDetail()
                {
                    LogDateLocal = new System.DateTime(2017, 10, 13),
                    LogDateUTC = new System.DateTime(2017, 10, 13),
                    Event = "Reschedule Work Order",
                    Action = "Work order reschedule requested - WO to RE",
                    Comment = "New requested date :  31 Oct 2017 Reason : Recondition Requester comment : Test Reschedule WorkOrder for audit log 3",
                    UserName = "Alex Morgan",
                    UserRole = "Superintendent"
                }, NavigationContext));

                Add(new WorkOrderAuditLogDetailViewModel(new WorkOrderAuditLogDetail()
                {
                    LogDateLocal = new System.DateTime(2017, 10, 16),
                    LogDateUTC = new System.DateTime(2017, 10, 16),
                    Event = "Reschedule Status Updated",
                    Action = "Work order reschedule request approved - RE to WO",
                    Comment = "New due date : 11 Nov 2017 Approver comment : Test reschedule work order approve for audit log 3",
                    UserName = "Alex Morgan",
                    UserRole = "Superintendent"
                }, NavigationContext));
            }
        }

        /// <summary>
        /// GetItems
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<WorkOrderAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<WorkOrderAuditLogDetail>> result = null;
            try
            {
                // The caller's page number and size pass through unchanged inside
                // CorePagedRequest; only the work order filter is added.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    result = await VMService.DataService.VesselPMSService.GetWorkOrderAuditLogDetail(new CorePagedRequest<GetWorkOrderAuditLogDetailRequest>(request, new GetWorkOrderAuditLogDetailRequest() { WorkOrderId = _workOrderId }), token);
                }
            }
            catch (OperationCanceledException) { }

            // A response whose Result list is empty returns EmptyResult, so that response's paging
            // totals are not passed on.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new WorkOrderAuditLogDetailViewModel(x, NavigationContext)).ToList();

                // Each successful page load moves SelectedItem to the first entry of that page, so
                // loading page 2 selects page 2's first row.
                SelectedItem = data.FirstOrDefault();

                // Totals come from the service response, not from data.Count. For example, a page
                // of 20 rows can report TotalRecords 45 and TotalPages 3.
                return new ScrollResult<List<WorkOrderAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<WorkOrderAuditLogDetailViewModel>>.EmptyResult();
            }
        }
    }
}
