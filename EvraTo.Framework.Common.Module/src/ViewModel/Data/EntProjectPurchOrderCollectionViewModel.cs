/*
 * Loads pages of purchase orders tied to one company and project, optionally restricted to a date
 * range, for a scrolling list. The base scroll collection requests a page through GetItems. The
 * company, project and date filters stored on the instance go into an EntProjectSalesOrderRequest,
 * which is wrapped with the page in a CorePagedRequest and sent to the purchasing data service.
 * Each returned order becomes a wrapped row view model, and the paging counts from the response
 * are returned as they are.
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
    public class EntProjectPurchOrderCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>> {
        private string _coyId;
        private string _prjId;
        /// <summary>
        /// A null FromDate or ToDate is forwarded unchanged, so any open-ended range is left to the
        /// service to interpret.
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
        public EntProjectPurchOrderCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// The filters are read when the page is requested rather than when they are set, so every
        /// page uses whatever values the properties hold at that moment. A null request or a
        /// missing Result produces EmptyResult. A caught cancellation leaves result as the instance
        /// created above, and it is judged by the same check.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EvraTo.Framework.Common.Model.Purchasing.EntProjectPurchaseOrderResponse>>();
            if (request != null) {
                var requestSalesInvoice = new EntProjectSalesOrderRequest();
                requestSalesInvoice.CoyId = this._coyId;
                requestSalesInvoice.ProjectId = this._prjId;
                requestSalesInvoice.FromDate = this._fromDate;
                requestSalesInvoice.ToDate = this._toDate;
                // RemoveIsBusy in finally undoes this on every exit path, including exceptions
                // that are not caught here and therefore reach the caller.
                AddIsBusy();
                try {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetEntPurchaseOrderByProject(new CorePagedRequest<EntProjectSalesOrderRequest>(request, requestSalesInvoice), token);
                } catch (OperationCanceledException) {

                } finally {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null) {
                    // Mapping keeps the service's order. For example, 15 orders become 15
                    // BaseScrollItem rows in the same sequence, each built with this collection's
                    // NavigationContext.
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>(new EntProjectPurchaseOrderResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>>>.EmptyResult();
        }
    }
}
