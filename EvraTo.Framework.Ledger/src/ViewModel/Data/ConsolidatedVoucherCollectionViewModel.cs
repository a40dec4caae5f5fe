/*
 * Loads consolidated GL voucher details page by page for a scrolling list and wraps each returned
 * item in a ConsolidatedGLVoucherDetailsWrapper. The filter passed to the constructor decides
 * whether any query runs at all. GetItems writes the current paging request into that same filter
 * object before calling the finance API. Selection changes are forwarded to a caller-supplied
 * callback, and Cleanup drops the filter so later loads come back empty.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Common.Model.Finance;
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class ConsolidatedVoucherCollectionViewModel : BaseScrollCollection<ConsolidatedGLVoucherDetailsWrapper>
    {        
        private string _title;        
        private Action _onSelectedItemChangedAction;
        private ConsolidatedGLVoucherPagedRequest _searchFilter;
        public ConsolidatedGLVoucherPagedRequest SearchFilter
        {
            get { return _searchFilter; }
            set { Set(() => SearchFilter, ref _searchFilter, value); }
        }
        public ConsolidatedVoucherCollectionViewModel(ConsolidatedGLVoucherPagedRequest searchFilter, INavigationContext context, string title, Action onSelectedItemChangeAction) : base(context, false)
        {
            _onSelectedItemChangedAction = onSelectedItemChangeAction;
            SearchFilter = searchFilter;
            _title = title;
            // Refresh is called last, after the filter and callback are assigned, so anything it
            // triggers already sees them.
            Refresh();
        }

        protected override async Task<ScrollResult<System.Collections.Generic.List<ConsolidatedGLVoucherDetailsWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A query needs the filter, its inner voucher request and a CoyId, plus at least one
            // of JournalType, Voucher or FromDate. For example, a CoyId with all three of those
            // null skips the API call and returns the empty result.
            if (SearchFilter != null && SearchFilter.GlVoucherRequest != null && SearchFilter.GlVoucherRequest.CoyId != null && (SearchFilter.GlVoucherRequest.JournalType != null || SearchFilter.GlVoucherRequest.Voucher != null || SearchFilter.GlVoucherRequest.FromDate != null))
            {
                // The busy count is raised only inside the guard, and the finally block always
                // lowers it again. This holds whether the call returns data, returns nothing, is
                // cancelled or throws.
                AddIsBusy();
                try
                {
                    // This mutates the shared SearchFilter instance in place, so the filter always
                    // carries the paging state of the most recent request.
                    SearchFilter.PagedRequest = request;
                    var data = await VMService.DataService.SSFinanceAPI.GetConsolidatedGLVoucherDetails(_searchFilter, token);
                    if (data != null && data.Result != null &&
                                            data.Result.Any())
                    {
                        var vms = data.Result.Select(item => new ConsolidatedGLVoucherDetailsWrapper(item, NavigationContext)).ToList();
                        return new ScrollResult<System.Collections.Generic.List<ConsolidatedGLVoucherDetailsWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                    // So basically ignore it - return the empty below
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Reached when the guard fails, the response is null or empty, or the request was
            // cancelled.
            return ScrollResult<System.Collections.Generic.List<ConsolidatedGLVoucherDetailsWrapper>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            if (_onSelectedItemChangedAction != null)
            {
                _onSelectedItemChangedAction();
            }
        }
        public override void Cleanup()
        {
            if(_searchFilter != null)
            {
                // The backing field is set directly, so no SearchFilter change notification is
                // raised. After this, the guard in GetItems always fails.
                _searchFilter = null;
            }
            base.Cleanup();
        }
    }
}
