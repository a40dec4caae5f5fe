/*
 * Searches voucher summaries and loads them, one page at a time, into row view models for copying
 * or editing transactions. The constructor stores the filter, title and selection callback and
 * then calls Refresh at once, so GetItems runs with those values. GetItems queries only when the
 * filter names a company and at least one of journal type, voucher number or from date. It uses
 * the vessel finance API for vessel companies and the core accounts API for the others. Selection
 * changes are forwarded to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class CopyEditTransactionCollectionViewModel : BaseScrollCollection<CopyEditTransactionViewModel>
    {
        private string _title;
        private SearchVoucherRequest _searchFilter;
        private Action _onSelectedItemChangedAction;
        public SearchVoucherRequest SearchFilter
        {
            get { return _searchFilter; }
            set
            {
                Set(() => SearchFilter, ref _searchFilter, value);
            }
        }

        /// <summary>
        /// Design-time constructor: with no filter GetItems returns an empty page, and no selection
        /// callback is set.
        /// </summary>
        public CopyEditTransactionCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        /// <summary>
        /// The callback and title are assigned before Refresh because loading and selection both
        /// use them.
        /// </summary>
        public CopyEditTransactionCollectionViewModel(SearchVoucherRequest searchFilter, INavigationContext context, string title, Action onSelectedItemChangeAction) : base(context, false)
        {
            this._onSelectedItemChangedAction = onSelectedItemChangeAction;
            this.SearchFilter = searchFilter;
            this._title = title;
            Refresh();
        }

        protected override async System.Threading.Tasks.Task<ScrollResult<List<CopyEditTransactionViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a company, or without any of these criteria, no service call is made and an
            // empty page comes back.
            if (SearchFilter != null && SearchFilter.AccountingCompanyId != null && (SearchFilter.JournalType != null || SearchFilter.VoucherNumber != null || SearchFilter.FromDate.HasValue))
            {
                try
                {
                    // Marks the view busy for the duration of the call.
                    AddIsBusy();
                    PagedResponse<List<VoucherSummary>> data;

                    if (SearchFilter.AccountingCompanyType != AccountingCompanyType.Vessel)
                    {
                        // The core API takes the paged request and filter wrapped together; the
                        // vessel API takes them as properties of its own request type.
                        CorePagedRequest<SearchVoucherRequest> coreRequest = new CorePagedRequest<SearchVoucherRequest>(request, _searchFilter);
                        data = await this.VMService.DataService.AccountsServiceCoreAPI.GetVoucherSummaryListPaged(coreRequest, token);
                    }
                    else
                    {
                        SearchVoucherRequestPaged SearchFilterApi = new SearchVoucherRequestPaged()
                        {
                            SearchVoucherRequest = SearchFilter,
                            PagedRequest = request
                        };
                        data = await this.VMService.DataService.SSFinanceAPI.GetVouchersSummaryList(SearchFilterApi, token);
                    }
                    // Busy is cleared in the finally block, whether the load succeeds, is
                    // cancelled or fails.
                    if (data != null && data.Result != null)
                    {
                        List<CopyEditTransactionViewModel> vms = new List<CopyEditTransactionViewModel>();
                        // A title containing "Undo Voucher" passes true to each row. In either
                        // case rows are sorted newest DateEntered first, within this page only.
                        if (_title.Contains("Undo Voucher"))
                            vms = data.Result.Select(x => new CopyEditTransactionViewModel(x, NavigationContext, true)).OrderByDescending(x=> x.Entity.DateEntered).ToList();
                        else
                            vms = data.Result.Select(x => new CopyEditTransactionViewModel(x, NavigationContext, false)).OrderByDescending(x => x.Entity.DateEntered).ToList();
                        return new ScrollResult<List<CopyEditTransactionViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                    // A cancelled load returns an empty page.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return ScrollResult<List<CopyEditTransactionViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Forwards every selection change to the callback given at construction.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            _onSelectedItemChangedAction();
        }

        /// <summary>
        /// Clearing the filter makes any later GetItems return an empty page.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchFilter != null)
            {
                SearchFilter = null;
            }
            base.Cleanup();
        }
    }
}
