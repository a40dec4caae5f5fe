namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord.Rules
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;

    /// <summary>
    /// Failed Record Rules Collection ViewModel
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{ConflictRuleDetailViewModel}" />
    public class FailedRecordRulesCollectionViewModel : BaseScrollCollection<ConflictRuleDetailViewModel>
    {
        #region Private Members

        /// <summary>
        /// The search request, exposed locally by collection view so that it determines when to Load and Refresh.
        /// </summary>
        private ReplicationConflictRuleRequest _searchRequest;

        /// <summary>
        /// Action to perform when Selected item changed
        /// </summary>
        private System.Action _onSelectedItemChanged = null;

        #endregion Private Members

        #region Constructor/Destructor

        /// <summary>
        /// Constructor of <see cref="FailedRecordRulesCollectionViewModel"/>
        /// </summary>
        public FailedRecordRulesCollectionViewModel(INavigationContext context, System.Action onSelectedItemChanged)
            : base(context, true)
        {
            // The busy flag set in GetItems is cleared by this handler once a refresh completes.
            OnRefreshComplete += RaiseCommandChanges;
            _onSelectedItemChanged = onSelectedItemChanged;
            //Always Autopage this collection
            AutoPage = true;

        }

        #endregion Constructor/Destructor

        #region Private Methods

        /// <summary>
        /// Clears the busy state once a refresh has completed.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Busy is removed only once, matching the single AddIsBusy guarded in GetItems.
            if (IsBusy)
                RemoveIsBusy();
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Sets the filter for this view.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void SetFilters(ReplicationConflictRuleRequest filter)
        {
            _searchRequest = filter;
        }

        /// <summary>
        /// Called when collection requires partial refresh
        /// </summary>
        /// <param name="request">The pagination request</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>Task</returns>
        protected override async Task<ScrollResult<List<ConflictRuleDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Until SetFilters has been called with a request, every page is empty.
            if (_searchRequest != null)
            {
                // The guard keeps busy from being added again for each page loaded while a refresh
                // is still running.
                if (!IsBusy)
                    AddIsBusy();


                PagedResponse<List<ConflictRuleDetail>> ruleList = null;
                try
                {
                    // The paging fields of the base request are copied into the core request by
                    // JSON round-trip before the filter is attached.
                    CorePagedRequest<ReplicationConflictRuleRequest> pagedRequest =
                        JsonConvert.DeserializeObject<CorePagedRequest<ReplicationConflictRuleRequest>>(
                            JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = _searchRequest;

                    ruleList = await VMService.DataService.ReplicationCoreAPI.GetConflictRulesList(pagedRequest, token);
                }
                catch (OperationCanceledException)
                { }

                if (ruleList != null && ruleList.Result != null && ruleList.Result.Any())
                {
                    var result = ruleList.Result
                        .Select(x => new ConflictRuleDetailViewModel(x, NavigationContext))
                        .ToList();
                    // Paging totals are taken from the service response rather than from the
                    // request.
                    return new ScrollResult<List<ConflictRuleDetailViewModel>>(result,
                        ruleList.TotalPages, ruleList.TotalRecords, ruleList.PageSize, ruleList.PageNumber);
                }
                else
                {
                    // An empty or cancelled page is returned as an empty result rather than null.
                    return ScrollResult<List<ConflictRuleDetailViewModel>>.EmptyResult();
                }
            }
            else
            {
                return ScrollResult<List<ConflictRuleDetailViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Raised when selected item changes
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The owner's callback runs before the base handling of the selection change.
            _onSelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
                OnRefreshComplete -= RaiseCommandChanges;
            _onSelectedItemChanged = null;
            _searchRequest = null;
            base.Cleanup();
        }

        #endregion Public Methods
    }
}
