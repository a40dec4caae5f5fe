/*
 * Loads pages of purchase invoice comparator rows for one company and project within an optional
 * date range, for a scrolling list. The base scroll collection calls GetItems with the page it
 * needs. The filter fields set beforehand are copied into an EntProjectSalesOrderRequest, which is
 * wrapped together with that page in a CorePagedRequest and sent to the accounts service. Each
 * returned record becomes a view model wrapped in a BaseScrollItem, and the response's paging
 * figures are passed back unchanged.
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
    public class EntProjectPurchInvComparatorCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>> {
        private string _coyId;
        private string _prjId;
        /// <summary>
        /// FromDate and ToDate are nullable, and a null is sent to the service as it is, with no
        /// default range applied in this class.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        public string CoyId {
            get { return this._coyId; }
            set { this._coyId = value; }
        }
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
        public EntProjectPurchInvComparatorCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// The filter fields are read at call time, so changing a property between pages changes
        /// what the next page is fetched with. A null request, or a response whose Result is null,
        /// gives EmptyResult. Cancellation is swallowed and falls through to those same checks.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EntProjectPurchInvComparatorResponse>>();
            if (request != null) {
                var requestSalesInvoice = new EntProjectSalesOrderRequest();
                requestSalesInvoice.CoyId = this._coyId;
                requestSalesInvoice.ProjectId = this._prjId;
                requestSalesInvoice.FromDate = this._fromDate;
                requestSalesInvoice.ToDate = this._toDate;
                // The finally block always runs RemoveIsBusy to match this call, even when the
                // request throws something other than a cancellation.
                AddIsBusy();
                try {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityPurchComparatorInvoicesByProjectId(new CorePagedRequest<EntProjectSalesOrderRequest>(request, requestSalesInvoice), token);
                } catch (OperationCanceledException) {

                } finally {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null) {
                    // Each record gets its own view model sharing this collection's
                    // NavigationContext. For example, a page of 10 records yields 10 wrapped
                    // items.
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>(new EntProjectPurchInvComparatorResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>>>.EmptyResult();
        }
    }
}
