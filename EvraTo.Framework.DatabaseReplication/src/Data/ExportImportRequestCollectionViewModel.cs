/*
 * Supplies pages of export/import replication requests to a scrolling list. The base scroll
 * collection calls GetItems with a generic paging request. GetItems copies that request's paging
 * fields into a typed CorePagedRequest by a JSON round trip, attaches the filter stored by
 * SetFilters, and awaits the replication API. The server's rows are wrapped as item view models
 * along with the server's paging totals. A new filter takes effect only on the next GetItems call,
 * and Cleanup drops the stored filter.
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
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ExportImportRequestCollectionViewModel : BaseScrollCollection<ReplicationRequestListResponseViewModel>
    {
        /// <summary>
        /// Sent as RequestEntity with every page request. It starts as an empty request, SetFilters
        /// replaces it, and Cleanup sets it to null, after which pages are requested with a null
        /// RequestEntity.
        /// </summary>
        private ReplicationRequestListRequest _filter;

        public ExportImportRequestCollectionViewModel(INavigationContext context) : base(context)
        {
            AutoPage = true;
            _filter = new ReplicationRequestListRequest();
        }
        public void SetFilters(ReplicationRequestListRequest parameter)
        {
            // Stores the caller's object by reference without reloading. Later edits to that
            // object change what the next page request sends.
            _filter = parameter;
        }
        protected override async Task<ScrollResult<List<ReplicationRequestListResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<ReplicationRequestListResponse>> packageList = null;
            // Paired with RemoveIsBusy in the finally block so the busy count is released even
            // when the API call throws.
            AddIsBusy();

            // Only OperationCanceledException is swallowed, which leaves packageList null and
            // yields an empty result. Any other exception still runs the finally block and then
            // propagates to the caller.
            try
            {
                // Serializing the base PagedRequest and reading it back as CorePagedRequest copies
                // every property whose JSON name matches, such as the paging values, without
                // mapping them by hand.
                var requestData = JsonConvert.SerializeObject(request);
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReplicationRequestListRequest>>(requestData);
                // Set after deserialization so the stored filter replaces whatever RequestEntity
                // the JSON produced.
                pagedRequest.RequestEntity = _filter;
                packageList = await VMService.DataService.ReplicationCoreAPI.GetExportImportRequestList(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result or a list with zero rows all take the empty-result
            // path below.
            if (packageList != null && packageList.Result != null && packageList.Result.Any())
            {
                // Each server row is wrapped with this collection's NavigationContext, and the
                // page metadata is taken from the server response rather than from the incoming
                // request.
                var result = packageList.Result.Select(x => new ReplicationRequestListResponseViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ReplicationRequestListResponseViewModel>>(result, packageList.TotalPages,
                    packageList.TotalRecords, packageList.PageSize, packageList.PageNumber);
            }
            return ScrollResult<List<ReplicationRequestListResponseViewModel>>.EmptyResult();
        }
        public override void Cleanup()
        {
            // Only the field reference is cleared. A filter object the caller still holds is left
            // untouched.
            if (_filter != null)
            {
                _filter = null;
            }
            base.Cleanup();
        }
    }
}
