/*
 * Supplies pages of voyage transactions to a scrolling collection. Each page request is sent with
 * the stored filter, and each returned row becomes a TransactionListDetailViewModel sharing this
 * collection's NavigationContext. Paging figures from the service are passed back unchanged.
 * Without a filter, or after Cleanup, every request yields an empty result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VoyageListTranCollectionViewModel : BaseScrollCollection<TransactionListDetailViewModel>
    {
        /// <summary>
        /// This is kept for the collection's lifetime and reused for every page request until
        /// Cleanup clears it.
        /// </summary>
        private GLTransactionFilter _filters;

        public VoyageListTranCollectionViewModel(INavigationContext context, GLTransactionFilter filters) : base(context, false)
        {
            _filters = filters;
        }

        protected override async Task<ScrollResult<List<TransactionListDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_filters != null)
            {
                // AddIsBusy and RemoveIsBusy come in pairs. If the call throws or is cancelled,
                // RemoveIsBusy still runs in the finally block.
                AddIsBusy();
                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetListTransactionByVoyage(new CorePagedRequest<GLTransactionFilter>(request, _filters), token);
                    // A null response, a null list or an empty list all fall through to the empty
                    // result below, so the service's paging totals are dropped in those cases.
                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        var transList = result.Result.Select(x => new TransactionListDetailViewModel(x, NavigationContext)).ToList();
                        return new ScrollResult<List<TransactionListDetailViewModel>>(transList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    }
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Also reached when the filter is null, in which case no service call is made at all.
            return ScrollResult<List<TransactionListDetailViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (_filters != null)
            {
                // Once cleared, later GetItems calls skip the service and return empty pages.
                _filters = null;
            }
            base.Cleanup();
        }
    }
}
