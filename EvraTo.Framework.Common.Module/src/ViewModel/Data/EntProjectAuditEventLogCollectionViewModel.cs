/*
 * Pages audit event log entries for one project into a scrolling list. The scroll base calls
 * GetItems for each page, and GetItems passes the PagedRequest and ProjectId to the sales order
 * service. Each returned record is wrapped in a detail view model that shares this collection's
 * NavigationContext. The response's paging figures are passed on so the base can work out further
 * pages.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.PurchaseRequest;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntProjectAuditEventLogCollectionViewModel : BaseScrollCollection<EntityProjectAuditEventLogDetailViewModel>
    {
        public string ProjectId;

        protected async override Task<ScrollResult<List<EntityProjectAuditEventLogDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // A null request or a blank ProjectId skips the service call and gives an empty
            // result, so ProjectId must be set before the first page is requested.
            if (request != null && !string.IsNullOrWhiteSpace(ProjectId))
            {
                this.AutoPage = true;
                PagedResponse<List<EntityProjectAuditEventLogDetail>> result = new PagedResponse<List<EntityProjectAuditEventLogDetail>>();
                GetEntityProjectAuditEventLogsPagedRequest req = new GetEntityProjectAuditEventLogsPagedRequest();

                {
                    req.ProjectId = ProjectId;
                }
                req.PageRequest = request;

                AddIsBusy();
                try
                {
                    // The request is sent with GetCurrentCancellationToken(). A cancellation is
                    // swallowed, so result stays as the freshly built response and the null checks
                    // below decide what is returned.
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectAuditEventLogs(req, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new EntityProjectAuditEventLogDetailViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<EntityProjectAuditEventLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }

            }
            return ScrollResult<List<EntityProjectAuditEventLogDetailViewModel>>.EmptyResult();
        }
    }
}
