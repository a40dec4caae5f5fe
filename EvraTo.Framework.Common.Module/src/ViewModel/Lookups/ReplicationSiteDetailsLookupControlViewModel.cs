/*
 * Feeds a scrolling lookup of replication site details. GetItems builds a site search request from
 * the search text and the IsHubRequired flag. It copies the paging fields into a core request,
 * fetches one page from the replication service and wraps each site in a scroll item.
 * OnSelectedItemChanged passes the new selection to the stored selection action before the base
 * handling runs. Cleanup drops the delegates this class holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{

    /// <summary>
    /// View Model for Replication Site Details Lookup Control
    /// </summary>
    public class ReplicationSiteDetailsLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<SiteDetail>>
    {
        public ReplicationSiteDetailsLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<SiteDetail>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        
        public System.Action<string> SearchTextChanged;

        /// <summary>
        /// Action to handle seletion change
        /// </summary>
        private System.Action<BaseScrollItem<SiteDetail>> _selectionAction;

        private string _searchText;

        public string SearchText { get => _searchText; set => _searchText = value; }

        /// <summary>
        /// This flag is read on every GetItems call, so a change takes effect on the next page
        /// fetch rather than immediately.
        /// </summary>
        private bool _isHubRequired;

        /// <summary>
        /// Get whether hub sites are required
        /// </summary>
        public bool IsHubRequired { get => _isHubRequired; set => _isHubRequired = value; }

        protected override async Task<ScrollResult<List<BaseScrollItem<SiteDetail>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {

            PagedResponse<List<SiteDetail>> items = null;
            try
            {
                // The hub flag travels with the text inside the request entity, so the service
                // receives both filters together.
                SiteSearchRequest siteSearchRequest = new SiteSearchRequest()
                {
                    searchText = searchText,
                    isHubRequired = IsHubRequired
                };
                // Serialising and deserialising copies the paging fields of request into the core
                // request type.
                CorePagedRequest<SiteSearchRequest> corepagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<SiteSearchRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                corepagedRequest.RequestEntity = siteSearchRequest;
                // If the call is cancelled, the exception is swallowed and items stays null, which
                // leads to the empty result.
                items = await VMService.DataService.ReplicationCoreAPI.GetSiteDetailListPaged(corepagedRequest, token);
            }
            catch (OperationCanceledException) { }

            // A non-null but empty Result list is still wrapped. This gives an empty page that
            // carries the service's paging totals.
            if (items != null && items.Result != null)
            {
                List<BaseScrollItem<SiteDetail>> temp1 = items.Result
                                            .Select(x => new BaseScrollItem<SiteDetail>(x))
                                            .ToList();
                return new ScrollResult<List<BaseScrollItem<SiteDetail>>>(temp1, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<SiteDetail>>>.EmptyResult();
        }

        /// <summary>
        /// Handle selected item change
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The action is optional. When it is null, only the base handling runs.
            if (_selectionAction != null)
            {
                _selectionAction(SelectedItem);
            }
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleanup ViewModel
        /// </summary>
        public override void Cleanup()
        {
            // The delegates are cleared before the base cleanup, so the view model stops holding
            // references to callers' handlers.
            _selectionAction = null;
            SearchTextChanged = null;

            base.Cleanup();
        }
    }
}
