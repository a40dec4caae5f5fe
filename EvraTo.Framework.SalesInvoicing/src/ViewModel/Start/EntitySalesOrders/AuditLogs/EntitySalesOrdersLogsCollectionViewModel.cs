/*
 * Loads one order's audit log page by page through the sales order service and wraps each returned
 * entry in a detail view model. The base scroll collection calls GetItems with a page request and
 * a cancellation token. The company id and order number are fixed at construction. A missing id, a
 * cancelled call or an empty response gives an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AuditLogs
{
    public class EntitySalesOrdersLogsCollectionViewModel : BaseScrollCollection<EntitySalesOrderAuditLogsDetailViewModel>
    {
        #region Constructors        
        /// <summary>
        /// Set only by the constructor; to show another order, the tab builds a new collection
        /// instead of changing these.
        /// </summary>
        private string _coyId;
        private string _ordNumber;

        public EntitySalesOrdersLogsCollectionViewModel(INavigationContext navigationContext, string coyId, string ordNumber)
            : base(navigationContext, false)
        {
            this._coyId = coyId;
            this._ordNumber = ordNumber;
        }
        #endregion
        #region -- Overrides Method --

        protected async override Task<ScrollResult<List<EntitySalesOrderAuditLogsDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrEmpty(_coyId) && !string.IsNullOrEmpty(_ordNumber))
            {
                PagedResponse<List<EntitySalesOrderAuditLogsDetail>> result = null;
                // Paging is switched off on every fetch before the request is sent.
                this.AutoPage = false;
                this.AddIsBusy();
                try
                {
                    // On cancellation the exception is swallowed and result stays null, so the
                    // method falls through to the empty result.
                    result = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderAuditLogs(new GetEntitySalesOrderAuditLogsPagedRequest { PageRequest = request, Request = new SalesOrderRequest { AccountingCompanyId = _coyId, OrderNumber = _ordNumber } }, token);
                }
                catch (OperationCanceledException)
                {

                }

                // Clearing the busy flag here lets the tab's Export run once a page has arrived.
                this.RemoveIsBusy();

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new EntitySalesOrderAuditLogsDetailViewModel(x, this.NavigationContext)).ToList();

                    // The paging totals come from the response, so the base collection can tell
                    // whether more pages remain.
                    return new ScrollResult<List<EntitySalesOrderAuditLogsDetailViewModel>>(data, result.TotalPages,
                                      result.TotalRecords, result.PageSize, result.PageNumber);
                }

            }
            return ScrollResult<List<EntitySalesOrderAuditLogsDetailViewModel>>.EmptyResult();
        }
        #endregion
    }

}
