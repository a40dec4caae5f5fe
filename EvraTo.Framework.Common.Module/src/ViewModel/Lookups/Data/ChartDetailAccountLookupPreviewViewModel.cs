/*
 * Loads pages of chart-of-accounts detail rows for a lookup list from the accounts service, using
 * a filter request the caller assigns. On each page request GetItems writes a fixed ascending sort
 * on AccId into that filter. It queries only when the filter and its SearchParameter are both set,
 * and wraps each row with the navigation context. A cancelled query gives an empty page instead of
 * an exception. Cleanup drops the filter and the selection callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ChartDetailAccountLookupPreviewViewModel : BaseScrollCollection<ChartAccountDetailResponseViewModel>
    {
        public Action OnSelectedItemChange;
        public ChartDetailAccountLookupPreviewViewModel(INavigationContext context) : base(context, false)
        {
            // In design mode, loading starts from the constructor. Otherwise it waits until the
            // base collection is refreshed.
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Must be set, with its SearchParameter, before a load returns rows. GetItems overwrites
        /// its SortDetail on every call, so any sort the caller placed there is replaced.
        /// </summary>
        public ChartAccountDetailRequest Filter;

        protected override async Task<ScrollResult<List<ChartAccountDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagingSortsFieldCore sortRequest = new PagingSortsFieldCore();
            sortRequest.ColumnName = "AccId";
            sortRequest.EntityName = "ChartDetail";
            sortRequest.SortDirection = EvraTo.DataServices.Shared.Enumerations.Common.SortDirection.Ascending;
            // Writes into the caller's filter object itself, so the sort remains on it after this
            // call.
            if (Filter != null)
            {
                Filter.SortDetail = sortRequest;
            }

            // Only OperationCanceledException is caught, and it leads to the empty result below.
            // Any other exception from the service call propagates to the caller.
            try
            {
                // Without a SearchParameter no service call is made and an empty result is
                // returned.
                if (Filter != null && Filter.SearchParameter != null)
                {
                    PagedResponse<List<ChartAccountDetailResponse>> data = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<ChartAccountDetailRequest>(request, Filter), token);

                    if (data.Result != null)
                    {
                        List<ChartAccountDetailResponseViewModel> vms = data.Result.Select(x => new ChartAccountDetailResponseViewModel(x, NavigationContext)).ToList();
                        return new ScrollResult<List<ChartAccountDetailResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }

            return ScrollResult<List<ChartAccountDetailResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// Clears the filter and callback first, so any page request made after cleanup returns an
        /// empty result and selection changes notify no one.
        /// </summary>
        public override void Cleanup()
        {
            Filter = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
