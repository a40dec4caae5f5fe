/*
 * A paged scroll collection of ledger voucher view models with auto-paging switched on, whose item
 * source returns an empty result for every page request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class EntRecurringJournalsCollectionViewModel : BaseScrollCollection<LedgerVoucherViewModel>
    {
        public EntRecurringJournalsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
            // AutoPage is enabled after the base constructor has run, which receives false as its
            // second argument.
            AutoPage = true;
        }

        /// <summary>
        /// Ignores both the request and the token and returns ScrollResult.EmptyResult on every
        /// call. Since nothing is awaited, the method completes synchronously.
        /// </summary>
        protected override async Task<ScrollResult<List<LedgerVoucherViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        { 
            return ScrollResult<List<LedgerVoucherViewModel>>.EmptyResult();
        }
    }
}
