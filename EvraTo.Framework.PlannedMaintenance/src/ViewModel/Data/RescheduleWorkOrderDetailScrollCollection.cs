/*
 * Supplies pages of audit-log detail for one work order to a scrolling list. GetItems asks the
 * vessel PMS service for the requested page, filtered by the work order id given at construction.
 * It wraps each returned record in a WorkOrderAuditLogDetailViewModel and returns the rows with
 * the server's paging totals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class RescheduleWorkOrderDetailScrollCollection : BaseScrollCollection<WorkOrderAuditLogDetailViewModel>
    {
        /// <summary>
        /// Fixed at construction; every page request uses it as the work order filter.
        /// </summary>
        private string _workOrderId;
       
        public RescheduleWorkOrderDetailScrollCollection(INavigationContext context, string workOrderId) : base(context, false)
        {
            _workOrderId = workOrderId;
        }

        protected override async Task<ScrollResult<List<WorkOrderAuditLogDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            AddIsBusy();
            PagedResponse<List<WorkOrderAuditLogDetail>> result = null;

            // A cancelled request is swallowed and leaves result null, so it falls through to the
            // empty result below. The busy counter is decremented in finally whatever the outcome.
            try
            {
                result = await VMService.DataService.VesselPMSService.GetWorkOrderAuditLogDetail(new CorePagedRequest<GetWorkOrderAuditLogDetailRequest>(request, 
                    new GetWorkOrderAuditLogDetailRequest() { WorkOrderId = _workOrderId }), 
                    token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                // Remove is busy here to ensure this is always called in the UI thread.
                RemoveIsBusy();
            }
            // Both the response and its list must be present; otherwise an empty page is returned
            // instead of throwing.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new WorkOrderAuditLogDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<WorkOrderAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords,
                    result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<WorkOrderAuditLogDetailViewModel>>.EmptyResult();
            }
        }
    }
}
