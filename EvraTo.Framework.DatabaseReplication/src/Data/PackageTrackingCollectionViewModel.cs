/*
 * Supplies pages of replication package tracking details to a scrolling list with filtering
 * enabled. The base collection calls GetItems with a generic paging request. GetItems copies the
 * paging fields into a typed CorePagedRequest by a JSON round trip, attaches the parameter stored
 * by SetRequestParameter, and awaits the paged tracking API. The server's rows are wrapped as item
 * view models along with the server's paging totals. The request parameter starts as null, so
 * SetRequestParameter should be called before a page is loaded if a filter is needed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class PackageTrackingCollectionViewModel : BaseScrollCollection<PackageTrackerDetailViewModel>
    {
        /// <summary>
        /// Sent as RequestEntity with every page request. It stays null until SetRequestParameter
        /// is called and is set back to null by Cleanup.
        /// </summary>
        private PackageTrackerRequest _requestParameter;
        public PackageTrackingCollectionViewModel(INavigationContext context) : base(context)
        {
            IsFilteringEnabled = true;
        }

        protected override async Task<ScrollResult<List<PackageTrackerDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Set on every page load rather than in the constructor, so AutoPage is true only once
            // GetItems has run.
            AutoPage = true;
            PagedResponse<List<PackageTrackerDetail>> packageTrackingList = null;

            // Paired with RemoveIsBusy in the finally block so the busy count is released even
            // when the API call throws.
            AddIsBusy();
            // Only OperationCanceledException is swallowed, which leaves the list null and returns
            // an empty result. Other exceptions propagate after the finally block runs.
            try
            {
                // The JSON round trip copies every property of the base request whose name matches
                // one on CorePagedRequest, which carries the paging values across.
                var requestData = JsonConvert.SerializeObject(request);
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<PackageTrackerRequest>>(requestData);
                pagedRequest.RequestEntity = _requestParameter;

                packageTrackingList = await VMService.DataService.ReplicationCoreAPI.GetPackageTrackingListPaged(pagedRequest, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result or zero rows all produce EmptyResult.
            if (packageTrackingList != null && packageTrackingList.Result != null && packageTrackingList.Result.Any())
            {
                // Page metadata is taken from the server response, not from the incoming request.
                var result = packageTrackingList.Result.Select(x => new PackageTrackerDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<PackageTrackerDetailViewModel>>(result, packageTrackingList.TotalPages, packageTrackingList.TotalRecords, packageTrackingList.PageSize, packageTrackingList.PageNumber);
            }

            return ScrollResult<List<PackageTrackerDetailViewModel>>.EmptyResult();
        }

        public void SetRequestParameter(PackageTrackerRequest requestParameter)
        {
            // Stores the caller's object by reference without reloading, so later edits to it
            // affect the next page request.
            _requestParameter = requestParameter;
        }

        public override void Cleanup()
        {
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }
            base.Cleanup();
        }
    }
}
