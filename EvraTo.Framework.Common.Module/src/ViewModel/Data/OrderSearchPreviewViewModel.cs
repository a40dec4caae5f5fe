/*
 * Loads purchase order search results page by page for a scrolling list, using the search criteria
 * held in Input. The scroll base class calls GetItems with a paged request. GetItems sends the
 * criteria and paging to the purchasing data service, wraps each returned order in a view model
 * and passes the service's paging totals back. Cleanup turns auto-paging off and clears the
 * criteria before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class OrderSearchPreviewViewModel : BaseScrollCollection<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>
    {
        #region Constructors
        #endregion
        #region Variables
        /// <summary>
        /// Search criteria for every page request; may be null, in which case the date check is
        /// skipped and the service is called with a null payload.
        /// </summary>
        private PurchaseOrderSearchRequest _input;
        #endregion
        #region Properties
        public PurchaseOrderSearchRequest Input
        {
            get { return _input; }
            set { Set(() => Input, ref _input, value); }
        }
        #endregion
        #region Commands
        #endregion
        #region Private methods
        protected async override Task<ScrollResult<List<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Switched on at every fetch, undoing the false that Cleanup sets.
            AutoPage = true;

            // quick sanity check: if dates are both populated and the from is after the to, no results
            if (Input?.FromOrderDate != null && Input?.ToOrderDate != null
                && Input.FromOrderDate > Input.ToOrderDate)
            {
                return ScrollResult<List<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>>.EmptyResult();
            }

            PagedResponse<List<PurchaseOrderSearchResponse>> data = null;
            // The busy count is raised before the call and lowered in finally, so it stays
            // balanced whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                var corePagedRequest = new CorePagedRequest<PurchaseOrderSearchRequest>(request, Input);

                // Cancellation is swallowed by the catch below, leaving data null so the method
                // returns an empty result instead of throwing. Any other exception propagates
                // after the busy count is released.
                data = await VMService.DataService.PurchasingDataserviceAPI.SearchPurchaseOrdersPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && data.Result != null)
            {
                // Each order is wrapped with the shared NavigationContext, and the service's total
                // pages, total records, page size and page number are passed through unchanged.
                var vms = data.Result.Select(x => new BaseScrollItem<PurchaseOrderSearchResponseViewModel>(new PurchaseOrderSearchResponseViewModel(x, NavigationContext))).ToList();
                return new ScrollResult<List<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>>.EmptyResult();
        }

        public override void Cleanup()
        {
            AutoPage = false;
            Input = null;
            base.Cleanup();
        }
        #endregion
        #region Public methods
        #endregion
        #region Command handlers
        #endregion
    }
}
