/*
 * Loads pages of project details for one company, filtered by a list of status IDs, and turns each
 * returned record into a row view model for a scrolling list. The base scroll collection calls
 * GetItems with the page it wants. The company ID and status list set beforehand are copied into a
 * search request that carries that page, and the request is sent to the sales order service. The
 * response's paging figures are handed back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data {
    public class EntProjectPerEntityCollectionViewModel : BaseScrollCollection<EvraTo.Framework.Common.Module.ViewModelBase.Accounting.EntityProjectDetailsResponseViewModel> {
        private string _coyId;
        private List<string> _status;
        /// <summary>
        /// Setting CoyId or Status only stores the value and nothing here reloads the list, so a
        /// new filter takes effect from the next GetItems call.
        /// </summary>
        public string CoyId {
            get { return this._coyId; }
            set { this._coyId = value; }
        }
        public List<string> Status {
            get { return this._status; }
            set { this._status = value; }
        }
        public EntProjectPerEntityCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) {
        }

        /// <summary>
        /// A null request skips the service call and yields EmptyResult. A cancelled call is
        /// swallowed and result keeps the instance created on the first line, so the null checks
        /// below decide between mapped rows and EmptyResult.
        /// </summary>
        protected override async Task<ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.Accounting.EntityProjectDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token) {
            var result = new PagedResponse<List<EvraTo.Framework.Common.Model.Accounts.EntityProjectDetailsResponse>>();
            if (request != null) {
                var ProjectRequest=new EntityProjectDetailsSearchRequest();
                var inputreq=new EntityProjectDetailsRequest();
                inputreq.CoyId= this._coyId;
                inputreq.StatusIds= this._status;
                ProjectRequest.PagedRequest=request;
                ProjectRequest.Request= inputreq;
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released on success, on cancellation and on any other exception, which then
                // passes to the caller.
                AddIsBusy();
                try {
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.GetProjectDetailsForEntityPaged(ProjectRequest, token);
                } catch (OperationCanceledException) {

                } finally {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null) {
                    // Rows here are the view models themselves rather than BaseScrollItem
                    // wrappers. For example, 20 records with TotalRecords 57 give 20 view models,
                    // and 57, the page size and the page number are copied into the ScrollResult
                    // as they are.
                    var data = result.Result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.Accounting.EntityProjectDetailsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.Accounting.EntityProjectDetailsResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.Accounting.EntityProjectDetailsResponseViewModel>>.EmptyResult();
        }
    }
}
