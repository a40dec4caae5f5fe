/*
 * Loads replication detail records page by page and wraps each one in a view model for a scrolling
 * list. It has two query modes: a hub query that sends the stored filter request, and a vessel
 * query that sends no filter entity. SetFilters stores the mode and the filter, so the owner must
 * call it before Refresh for GetItems to use them. Refresh turns AutoPage on, while Reset and
 * Cleanup turn it off.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ReplicationDetail = EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.Replication
{
    public class ReplicationCollectionViewModel:BaseScrollCollection<ReplicationDetailViewModel>
    {
        /// <summary>
        /// Filter sent as the request entity, but only in hub mode; the vessel query ignores it.
        /// </summary>
        private ReplicationDetailRequest _replicationRequest;

        private bool _isHUB;



        public ReplicationCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {

        }
        public override void Refresh()
        {
            AutoPage = true;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        public override void Cleanup()
        {
            AutoPage = false;
            base.Cleanup();
        }

        /// <summary>
        /// Copies the base paging request into the generic CorePagedRequest type by serializing it
        /// to JSON and reading it back, so properties that share a name carry over. Hub mode then
        /// attaches the stored filter.
        /// </summary>
        protected override async Task<ScrollResult<List<ReplicationDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<ReplicationDetail>> data;
            if (_isHUB)
            {
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReplicationDetailRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = _replicationRequest;
                data = await VMService.DataService.ReplicationCoreAPI.GetReplicationDetail(pagedRequest,token);
            }
            else
            {
                CorePagedRequest<string> pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
                data = await VMService.DataService.ReplicationCoreAPI.GetReplicationDetailForVessel(pagedRequest, token);

            }
            // A null response, a null result list or an empty list all give the empty scroll
            // result.
            if (data != null && data.Result!=null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new ReplicationDetailViewModel(x, NavigationContext,true)).ToList();
                data.Result.Select(x => new ReplicationDetailViewModel(x, NavigationContext, true)).ToList();
                // The paging figures are passed through unchanged from the server response.
                return new ScrollResult<List<ReplicationDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<ReplicationDetailViewModel>>.EmptyResult();
        }

        public void SetFilters(ReplicationDetailRequest replicationDetailRequest,bool isHUB)
        {
            _isHUB = isHUB;
            _replicationRequest = replicationDetailRequest;
        }
    }
}
