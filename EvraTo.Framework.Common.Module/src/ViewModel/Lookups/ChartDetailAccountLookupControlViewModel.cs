/*
 * Backs a chart detail account lookup control. GetItems sends the caller's Filter, with the search
 * text and an ascending sort on AccId, to the paged chart account service and wraps each result in
 * a view model. Lookup opens the full chart account lookup with the same Filter and passes
 * SelectedItemChanged, which stores whatever account is chosen there as SelectedItem. Filter must
 * be set by the owner first; without it, searches come back empty and Lookup does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ChartDetailAccountLookupControlViewModel : BaseLookupViewModel<ChartAccountDetailResponseViewModel>
    {
        /// <summary>
        /// Public and changed in place: GetItems overwrites SortDetail and SearchParameter, and
        /// Lookup overwrites SearchParameter, so the owner's object carries these values
        /// afterwards.
        /// </summary>
        public ChartAccountDetailRequest Filter;
        /// <summary>
        /// Taken from the constructor's source argument and passed to the full lookup on
        /// navigation.
        /// </summary>
        private string _listnerToken;

        public ChartDetailAccountLookupControlViewModel(INavigationContext context, Action<ChartAccountDetailResponseViewModel> selectionAction, string source = null)
            : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _listnerToken = source;
        }

        protected override async Task<ScrollResult<List<ChartAccountDetailResponseViewModel>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken cancellationToken)
        {
            // Blank or whitespace text returns an empty result without calling the service.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                var sortRequest = new PagingSortsFieldCore();
                sortRequest.ColumnName = "AccId";
                sortRequest.EntityName = "ChartDetail";
                sortRequest.SortDirection = SortDirection.Ascending;

                if (Filter != null)
                {
                    Filter.SortDetail = sortRequest;
                    Filter.SearchParameter = searchText;
                    PagedResponse<List<ChartAccountDetailResponse>> accounts = null;
                    // A cancelled request leaves accounts null and so gives an empty result; any
                    // other exception propagates.
                    try
                    {
                        accounts = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<ChartAccountDetailRequest>(request, Filter), cancellationToken);
                    }
                    catch (OperationCanceledException) { }

                    // Paging values come from the service response, unlike the fixed single page
                    // the bank lookup reports.
                    if (accounts != null && accounts.Result != null && accounts.Result.Any())
                    {
                        var vms = accounts.Result.Select(x => new ChartAccountDetailResponseViewModel(x, NavigationContext)).ToList();
                        return new ScrollResult<List<ChartAccountDetailResponseViewModel>>(vms, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }
                }
            }

            return ScrollResult<List<ChartAccountDetailResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                if (Filter != null)
                {
                    // The full lookup opens with the text typed into the control so far.
                    Filter.SearchParameter = CurrentTextSearch;
                    VMService.ModuleNavigationService.Common.NavigateChartDetailAccountLookup(NavigationContext, Filter, _listnerToken, SelectedItemChanged);
                }
            }
        }

        public void SelectedItemChanged(object obj)
        {
            // A null obj is assigned as null; any other type throws on the cast.
            var item = (ChartAccountDetailResponseViewModel)obj;
            SelectedItem = item;
        }
    }
}
