/*
 * Pages through the audit log entries of one work order. The scroll base class calls GetItems with
 * a PagedRequest. GetItems wraps that request together with the stored work order id and fetches
 * the page from VesselPMSService. Each entry becomes a view model, and the page is returned with
 * the total pages, total records, page size and page number taken from the response. A blank id, a
 * canceled request or an empty page yields the empty scroll result instead. The design-mode
 * constructor fills two sample entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
 
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Represents the details scroll collection for schedule job audit log 
    /// </summary>
    public class HotelWorkOrderAuditLogScrollCollection : BaseScrollCollection<WorkOrderAuditLogDetailViewModel>
    {

        #region private members
        /// <summary>
        /// Set once by the constructor and sent with every page request.
        /// </summary>
        private string _workOrderId;
        #endregion
        #region constructor

        /// <summary>
        /// construct instance of <see cref="HotelWorkOrderAuditLogScrollCollection"/>
        /// </summary>
        /// <param name="context">instance of <see cref="INavigationContext"/></param>
        /// <param name="workOrderId">Work order Id for which the log needs to be feteched</param>
        public HotelWorkOrderAuditLogScrollCollection(INavigationContext context, string workOrderId)
            : base(context, false)
        {
            // A blank id is not rejected here. GetItems then skips the request and returns empty
            // pages.
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Construct instance of <see cref="HotelWorkOrderAuditLogScrollCollection"/>
        /// </summary>
        public HotelWorkOrderAuditLogScrollCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Design-time sample entries only.
            if (IsInDesignMode)
            {
                this.Add(new WorkOrderAuditLogDetailViewModel(new WorkOrderAuditLogDetail()
                {
                    LogDateLocal = new DateTime(2017, 10, 13),
                    LogDateUTC = new DateTime(2017, 10, 13),
                    Event = "Reschedule Work Order",
                    Action = "Work order reschedule requested - WO to RE",
                    Comment = "New requested date :  31 Oct 2017 Reason : Recondition Requester comment : Test Reschedule WorkOrder for audit log 3",
                    UserName="Jordan Blake",
                    UserRole="Superintendent"
                }, NavigationContext));

                this.Add(new WorkOrderAuditLogDetailViewModel(new WorkOrderAuditLogDetail()
                {
                    LogDateLocal = new DateTime(2017, 10, 16),
                    LogDateUTC = new DateTime(2017, 10, 16),
                    Event = "Reschedule Status Updated",
                    Action = "Work order reschedule request approved - RE to WO",
                    Comment = "New due date : 11 Nov 2017 Approver comment : Test reschedule work order approve for audit log 3",
                    UserName = "Jordan Blake",
                    UserRole = "Superintendent"
                }, NavigationContext));
            }
        }
        #endregion

        #region overrides

      

        protected override async Task<ScrollResult<List<WorkOrderAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<WorkOrderAuditLogDetail>> result = null;

            try
            {
                // Without a work order id no call is made and result stays null.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // The base class's paging request is combined with the work order filter.
                    // Resuming on the captured context lets SelectedItem be set below on that
                    // context.
                    result = await VMService.DataService.VesselPMSService.GetWorkOrderAuditLogDetail(new CorePagedRequest<GetWorkOrderAuditLogDetailRequest>(request, new GetWorkOrderAuditLogDetailRequest() { WorkOrderId = _workOrderId }),token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A canceled request leaves result null, so it falls through to the empty result just
            // like a page with no entries.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new WorkOrderAuditLogDetailViewModel(x, NavigationContext)).ToList();

                // Every fetched page moves the selection to its own first entry. Loading page 2,
                // for example, selects the first row of page 2.
                this.SelectedItem = data.FirstOrDefault();

                // Paging totals are taken from the response, not computed from the local list.
                return new ScrollResult<List<WorkOrderAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            // Returned for a blank id, cancellation, a null response or an empty page.
            return ScrollResult<List<WorkOrderAuditLogDetailViewModel>>.EmptyResult();
        }
        #endregion
    }
}
