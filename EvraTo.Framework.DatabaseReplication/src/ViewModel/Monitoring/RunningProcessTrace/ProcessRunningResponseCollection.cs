/*
 * Loads running-process detail records page by page from the replication core API and wraps each
 * one in a RunningProcessDetailViewModel for a scrolling list. SetFilters only stores the keyword,
 * process text and record count, and GetItems reads them on every page request, so new filters
 * take effect at the next Refresh. GetItems raises the busy state if it is not already set, and
 * the constructor hooks RemoveIsBusy to refresh completion to lower it again.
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
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using System.Windows;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.RunningProcessTrace
{
    public class ProcessRunningResponseCollection : BaseScrollCollection<RunningProcessDetailViewModel>
    {
        private string _keyword;
        private string _processed;
        private int _noOfRecordToBeFetched;

        public ProcessRunningResponseCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            IsFilteringEnabled = true;
            OnRefreshComplete += RemoveIsBusy;
        }

        protected async override Task<ScrollResult<List<RunningProcessDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!IsBusy)
            {
                AddIsBusy();
            }

            PagedResponse<List<RunningProcessDetail>> data = null;
            try
            {
                RunningProcessRequest runningProcessRequest = new RunningProcessRequest
                {
                    searchText = _keyword,
                    processText = _processed,
                    numberOfRecord = _noOfRecordToBeFetched
                };
                // The incoming request is round-tripped through JSON so that its paging fields
                // land on the same-named properties of the typed CorePagedRequest, which then
                // carries the filter entity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<RunningProcessRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = runningProcessRequest;
 
                data = await this.VMService.DataService.ReplicationCoreAPI.GetRunningProcessListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }

            // Cancellation is swallowed, so data stays null when the call is cancelled. A null
            // response, a null Result or zero rows all give an empty scroll result instead of an
            // exception.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new RunningProcessDetailViewModel(x, this.NavigationContext)).ToList();
                return new ScrollResult<List<RunningProcessDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<RunningProcessDetailViewModel>>.EmptyResult();
        }

        public override void Refresh()
        {
            this.AutoPage = true;
            base.Refresh();
        }

        public void SetFilters(string keyword, string processed, int? fetchNoOfRecord)
        {
            _keyword = keyword;
            _processed = processed;
            // A null count is stored as 0.
            _noOfRecordToBeFetched = fetchNoOfRecord != null ? fetchNoOfRecord.Value : 0;
        }
    }
}
