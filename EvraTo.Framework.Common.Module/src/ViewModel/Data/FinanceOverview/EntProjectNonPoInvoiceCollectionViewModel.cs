/*
 * Pages through non-PO invoices for one company and project, optionally limited by a from and to
 * date, wrapping each as a scroll item. CoyId, PrjId, FromDate and ToDate must be set before a
 * page is loaded. Every GetItems call builds a new request from their current values. The service
 * call is wrapped in the busy indicator, and a null request or a missing result gives an empty
 * page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common.Queries;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;


namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public class EntProjectNonPoInvoiceCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectNonPoInvoiceResponseViewModel>>
    {
        /// <summary>
        /// These filter properties set plain fields with no change notification. Changing them does
        /// not reload, and it only takes effect on the next GetItems call.
        /// </summary>
        private string _coyId;
        private string _prjId;

        private System.DateTime? _fromDate;
        private System.DateTime? _toDate;

        public string CoyId
        {
            get { return this._coyId; }
            set { this._coyId = value; }
        }

        public string PrjId
        {
            get { return this._prjId; }
            set { this._prjId = value; }
        }

        public System.DateTime? FromDate
        {
            get { return this._fromDate; }
            set { this._fromDate = value; }
        }

        public System.DateTime? ToDate
        {
            get { return this._toDate; }
            set { this._toDate = value; }
        }

        public EntProjectNonPoInvoiceCollectionViewModel(INavigationContext navigationContext)

            : base(navigationContext)

        {

        }


        protected async override Task<ScrollResult<List<BaseScrollItem<EntProjectNonPoInvoiceResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Starts as a new response, so result is null only if the service itself returns null.
            EvraTo.DataServices.Shared.PagedResponse<List<EntProjectNonPoInvoiceResponse>> result = new EvraTo.DataServices.Shared.PagedResponse<List<EntProjectNonPoInvoiceResponse>>();

            // With a null paged request, no call is made and the busy indicator is never raised.
            if (request != null)
            {
                var requestSalesInvoice = new EntProjectSalesOrderRequest();
                requestSalesInvoice.CoyId = _coyId;
                requestSalesInvoice.ProjectId = _prjId;
                requestSalesInvoice.FromDate = _fromDate;
                requestSalesInvoice.ToDate = _toDate;

                // Paired with RemoveIsBusy in the finally block, so the indicator comes down
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetEntNonPoInvoiceByProjectId(new CorePagedRequest<EntProjectSalesOrderRequest>(request, requestSalesInvoice), token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty Result list still gets through, giving an empty page that carries the
                // server's paging figures.
                if (result != null &&
                   result.Result != null)
                {
                    // Each response row is wrapped twice: first in its view model, then in a
                    // BaseScrollItem for the collection.
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectNonPoInvoiceResponseViewModel>(new EntProjectNonPoInvoiceResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectNonPoInvoiceResponseViewModel>>>(data, result.TotalPages,
                                                                                     result.TotalRecords,
                                                                                     result.PageSize,
                                                                                     result.PageNumber);
                }
            }

            // Reached for a null request or when result or its Result is null.
            return ScrollResult<List<BaseScrollItem<EntProjectNonPoInvoiceResponseViewModel>>>.EmptyResult();
        }

    }
}
