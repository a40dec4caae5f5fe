/*
 * Loads pages of purchase invoices for one company and project, optionally limited by a from and
 * to date, for a scrolling list. When the base scroll collection asks for a page through GetItems,
 * the stored filters are copied into an EntProjectSalesOrderRequest. That request and the page are
 * combined in a CorePagedRequest and sent to the accounts service's purchase invoice lookup. The
 * returned records become wrapped row view models, and the total pages, total records, page size
 * and page number from the response are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data {
    public class EntProjectPurchInvoiceCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>> {
        private string _coyId;
        private string _prjId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        public string CoyId {
            get { return this._coyId; }
            set { this._coyId = value; }
        }
        /// <summary>
        /// The property setters only assign fields and raise nothing, so callers set the filters
        /// before the list loads, and a change applies only to pages fetched afterwards.
        /// </summary>
        public string PrjId {
            get { return this._prjId; }
            set { this._prjId = value; }
        }
        public DateTime? FromDate {
            get { return this._fromDate; }
            set { this._fromDate = value; }
        }
        public DateTime? ToDate {
            get { return this._toDate; }
            set { this._toDate = value; }
        }
        public EntProjectPurchInvoiceCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// Returns EmptyResult when request is null or when the response or its Result is null. A
        /// cancelled call is caught here, and result then remains the object built on the first
        /// line, so the checks below still decide the outcome.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EntProjectPurchInvoiceResponse>>();
            if (request != null) {
                var requestSalesInvoice = new EntProjectSalesOrderRequest();
                requestSalesInvoice.CoyId = this._coyId;
                requestSalesInvoice.ProjectId = this._prjId;
                requestSalesInvoice.FromDate = this._fromDate;
                requestSalesInvoice.ToDate = this._toDate;
                // Busy tracking is balanced by RemoveIsBusy in finally, so neither a cancellation
                // nor another exception leaves the busy state raised.
                AddIsBusy();
                try {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityPurchInvoicesByProjectId(new CorePagedRequest<EntProjectSalesOrderRequest>(request, requestSalesInvoice), token);
                } catch (OperationCanceledException) {

                } finally {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null) {
                    // For example, a response of 25 records on page 2 of 4 yields 25
                    // BaseScrollItem rows, with 4 and 2 passed through as total pages and page
                    // number.
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>(new EntProjectPurchInvoiceResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>>>.EmptyResult();
        }
    }
}
