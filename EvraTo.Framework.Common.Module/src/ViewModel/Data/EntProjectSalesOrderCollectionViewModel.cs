/*
 * Loads pages of sales orders for one company, project and stage within an optional date range,
 * for a scrolling list. When the base scroll collection asks for a page, GetItems copies the
 * stored filters and the page itself into one EntProjectSalesOrderRequest, which is sent directly
 * to the sales order service rather than being wrapped in a CorePagedRequest. The orders returned
 * become wrapped row view models, and the response's paging values are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data {
    public class EntProjectSalesOrderCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectSalesOrderResponseViewModel>> {
        private string _coyId;
        /// <summary>
        /// StageId is the only filter this collection adds over the other project lists, and like
        /// the rest it is forwarded as is, including null.
        /// </summary>
        private string _stageId;
        private string _prjId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        public string CoyId {
            get { return this._coyId; }
            set { this._coyId = value; }
        }
        public string StageId {
            get { return this._stageId; }
            set { this._stageId = value; }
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
        public EntProjectSalesOrderCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// Filters are captured per call, so changing StageId or the dates between pages changes
        /// only later pages. A null request or a null Result returns EmptyResult. A swallowed
        /// cancellation leaves result as first created, and it meets the same check.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntProjectSalesOrderResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EntProjectSalesOrderResponse>>();
            if (request != null) {
                var requestSalesOrder = new EntProjectSalesOrderRequest();
                requestSalesOrder.CoyId = this._coyId;
                requestSalesOrder.ProjectId = this._prjId;
                requestSalesOrder.FromDate = this._fromDate;
                requestSalesOrder.ToDate = this._toDate;
                requestSalesOrder.StageId = this._stageId;
                // Paging travels inside the filter object through PageRequest here, so this
                // request has to carry both the page and the filters for the service to return the
                // right slice.
                requestSalesOrder.PageRequest = request;
                // Matched by RemoveIsBusy in finally, so the busy state drops on success, on
                // cancellation, or before any other exception reaches the caller.
                AddIsBusy();
                try {
                    result = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrdersByProjectId(requestSalesOrder, token);
                } catch (OperationCanceledException) {

                } finally {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null) {
                    // For example, 8 orders on page 3 of 3 become 8 rows, with 3 and 3 passed
                    // through as the page number and total pages.
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectSalesOrderResponseViewModel>(new EntProjectSalesOrderResponseViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectSalesOrderResponseViewModel>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntProjectSalesOrderResponseViewModel>>>.EmptyResult();
        }
    }
}
