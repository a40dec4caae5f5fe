/*
 * Loads pages of sales invoices for one company and project within an optional date range, each
 * shown with a shared list of table attributes. The base scroll collection calls GetItems for a
 * page. The stored filters are sent with that page to the accounts service. On the first
 * successful fetch, the attribute list for the invoice header table is also loaded and kept in a
 * field. Every row view model is built with that cached list. Cleanup turns off automatic paging
 * and drops the cache, so the next load fetches the attributes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data {
    public class EntProjectSalesInvoiceCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>> {
        private string _coyId;
        private string _prjId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// The cache is filled lazily inside GetItems and is shared by every row created
        /// afterwards. It stays null until the first fetch completes, and it is set back to null by
        /// Cleanup.
        /// </summary>
        private List<TableAttribute> _attributeList;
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
        public EntProjectSalesInvoiceCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// A null request or a null Result yields EmptyResult. Cancellation is caught, and the
        /// already assigned result still decides whether rows are returned.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EntProjectSalesInvoiceResponse>>();
            if (request != null) {
                var requestSalesInvoice = new EntProjectSalesOrderRequest();
                requestSalesInvoice.CoyId = this._coyId;
                requestSalesInvoice.ProjectId = this._prjId;
                requestSalesInvoice.FromDate = this._fromDate;
                requestSalesInvoice.ToDate = this._toDate;
                AddIsBusy();
                try {
                    // The attributes are requested only after the invoices arrive. If the invoice
                    // call is cancelled, the attribute call is skipped. If the attribute call is
                    // the one cancelled, the invoices are still mapped, with a null attribute
                    // list.
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetSalesOrderInvoicesByProjectId(new CorePagedRequest<EntProjectSalesOrderRequest>(request, requestSalesInvoice), token);
                    // Only the first page after construction or Cleanup pays for the attribute
                    // lookup. For example, when pages 1 to 3 load in turn, only page 1 makes the
                    // second service call.
                    if (this._attributeList == null) {
                        this._attributeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVHEADER", token);
                    }
                } catch (OperationCanceledException) {

                } finally {
                    // The busy state spans both awaited calls and is released once, whichever of
                    // them ends the try block.
                    RemoveIsBusy();
                }
                if (result != null && result.Result != null) {
                    var data = result.Result.Select(x => new BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>(new EntProjectSalesInvoiceResponseViewModel(x, NavigationContext, _attributeList))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>>>.EmptyResult();
        }

        /// <summary>
        /// AutoPage is switched off before the base cleanup runs, and clearing the cache means a
        /// reused instance will reload the attributes on its next fetch.
        /// </summary>
        public override void Cleanup() {
            AutoPage = false;
            _attributeList = null;
            base.Cleanup();
        }
    }
}
