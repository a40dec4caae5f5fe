/*
 * Feeds a scrolling lookup of site details restricted to one company. The constructor creates a
 * single SearchRequest that GetItems reuses. On each call, GetItems fills that request with the
 * search text and SelectedOfficeId and sends it, along with the copied paging fields, to the
 * replication service. Results are wrapped as scroll items. OnSelectedItemChanged forwards the
 * selection to the stored action, and Cleanup clears the delegates.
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
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{

    /// <summary>
    /// View Model for Replication Site Details Lookup Control
    /// </summary>
    public class ReplicationSiteDetailsWithCompanyLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<SiteDetail>>
    {
        
        public System.Action<string> SearchTextChanged;

        /// <summary>
        /// Action to handle seletion change
        /// </summary>
        private System.Action<BaseScrollItem<SiteDetail>> _selectionAction;

        private string _selectedOfficeId;

        /// <summary>
        /// The caller sets this before searching. GetItems copies it into CompanyId on every fetch,
        /// so the value present at fetch time decides the company filter.
        /// </summary>
        public string SelectedOfficeId { get => _selectedOfficeId; set => _selectedOfficeId = value; }

        private string _searchText;
        public string SearchText { get => _searchText; set => _searchText = value; }

        private SiteDetailsWithCompanyRequest _searchRequest;
        /// <summary>
        /// Callers can read the instance that GetItems sends. Its SearchText and CompanyId are
        /// overwritten on every fetch.
        /// </summary>
        public SiteDetailsWithCompanyRequest SearchRequest
        {
            get { return _searchRequest; }
            private set { _searchRequest = value; }
        }

        public ReplicationSiteDetailsWithCompanyLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<SiteDetail>> selectionAction)
           : base(context, selectionAction, false)
        {
            // The request is created up front so that it exists before the first fetch.
            SearchRequest = new SiteDetailsWithCompanyRequest();
        }

        /// <summary>
        /// Get Items in pages
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<SiteDetail>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {

            // The request is rebuilt only if it has been cleared. Otherwise the same instance is
            // reused across fetches.
            if (SearchRequest == null) SearchRequest = new SiteDetailsWithCompanyRequest();
            // Both fields are overwritten on each call, so values from an earlier search never
            // carry into a new one.
            SearchRequest.SearchText = searchText;
            SearchRequest.CompanyId = SelectedOfficeId;

            PagedResponse<List<SiteDetail>> items = null;
            try
            {
                // The paging fields are copied by a JSON round trip. The shared SearchRequest
                // instance is then attached as the entity.
                CorePagedRequest<SiteDetailsWithCompanyRequest> corepagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<SiteDetailsWithCompanyRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                corepagedRequest.RequestEntity = SearchRequest;
                // A cancellation is swallowed, which leaves items null and produces the empty
                // result.
                items = await VMService.DataService.ReplicationCoreAPI.GetSiteDetailWithCompanyListPaged(corepagedRequest, token);
            }
            catch (OperationCanceledException) { }

            // An empty but non-null list is still wrapped, together with the service's paging
            // totals.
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
            // When no action is held, only the base handling runs.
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
            // The delegates are released before the base cleanup runs.
            _selectionAction = null;
            SearchTextChanged = null;

            base.Cleanup();
        }
    }
}
