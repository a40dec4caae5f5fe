/*
 * Provides a scroll-paged list of event log rules filtered by the request stored through
 * SetFilters. The base collection calls GetItems with a page request. GetItems merges that request
 * with the filter, queries the server and wraps each returned rule in a detail view model together
 * with the response's paging totals. The busy flag is raised in GetItems and cleared when the base
 * raises OnRefreshComplete. Selection changes are forwarded to the callback given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules
{
    public class EventLogsRulesCollectionViewModel : BaseScrollCollection<EventLogRuleDetailViewModel>
    {
        private ReplicationEventLogRequest _searchRequest;
        private Action _onSelectedItemChanged;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EventLogsRulesCollectionViewModel(INavigationContext context, Action onSelectedItemChanged) : base(context, true)
        {
            // Ties removal of the busy flag set in GetItems to the end of each refresh.
            OnRefreshComplete += RaiseCommandChanges;
            _onSelectedItemChanged = onSelectedItemChanged;
            this.AutoPage = true;
        }

        /// <summary>
        /// Raise command changed.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Removes the busy flag only when it is set, so a completed refresh that never raised
            // it leaves the busy count alone.
            if (IsBusy)
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Set filter.
        /// </summary>
        public void SetFilters(ReplicationEventLogRequest filter)
        {
            // Stores only the reference; it takes effect on the next fetch, so callers refresh
            // afterwards.
            _searchRequest = filter;
        }

        /// <summary>
        /// Gets items and implements search. Base override.
        /// </summary>
        protected override async Task<ScrollResult<List<EventLogRuleDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Without a filter, no server call is made and an empty page is returned.
            if (_searchRequest != null)
            {
                // Guards against raising busy twice when several pages are fetched before a
                // refresh completes.
                if (!IsBusy)
                    this.AddIsBusy();

                DataServices.Shared.PagedResponse<List<EventLogRuleDetail>> ruleList = null;
                try
                {                   
                    // Copies the page number and size into the core request type by JSON property
                    // names, then attaches the stored filter.
                    var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReplicationEventLogRequest>>(JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = _searchRequest;
                    ruleList = await VMService.DataService.ReplicationCoreAPI.GetEventLogsRulesList(pagedRequest, token);
                }
                catch (OperationCanceledException) { }

                // A cancelled call leaves ruleList null, and an empty result list also falls
                // through to an empty page.
                if (ruleList != null && ruleList.Result != null && ruleList.Result.Any())
                {
                    List<EventLogRuleDetailViewModel> itemList = ruleList.Result.Select(x => new EventLogRuleDetailViewModel(x, NavigationContext)).ToList();
                    // Paging totals come from the server response, so the base collection can
                    // decide whether more pages remain.
                    return new ScrollResult<List<EventLogRuleDetailViewModel>>(itemList, ruleList.TotalPages, ruleList.TotalRecords, ruleList.PageSize, ruleList.PageNumber);
                }
                else
                    return ScrollResult<List<EventLogRuleDetailViewModel>>.EmptyResult();
            }
            return ScrollResult<List<EventLogRuleDetailViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Triggers when collection selected item is changed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The owner's callback runs before the base class handles the selection change.
            _onSelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the handler added in the constructor before the base cleanup.
            if (OnRefreshComplete != null)
                OnRefreshComplete -= RaiseCommandChanges;
            _searchRequest = null;
            base.Cleanup();
        }
    }
}
