/*
 * Loads pages of voyage search results for a lookup in one of two modes chosen by
 * IsForPostFixture. In post-fixture mode it searches a company's voyage codes through the accounts
 * service, using the request stored by the VoyageCodeMaintainerRequest overload of Search.
 * Otherwise it searches a vessel's voyages through the vessel service, using the
 * VoyageSearchRequest overload. Each Search overload stores its request and calls Refresh, so the
 * mode flag and RecordContainingSearchText must be set before searching. Selection changes go to
 * OnSelectedItemChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VoyageLookupPreviewViewModel : BaseScrollCollection<VoyageSearchResponseViewModel>
    {
        public VoyageLookupPreviewViewModel(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region Private & Protected

        public Action OnSelectedItemChange;
        private VoyageSearchRequest _searchRequest;
        private VoyageCodeMaintainerRequest _voyageCodeSearchRequest;
        private bool _recordContainingSearchText;
        bool isForPostFixture = false;

        #endregion Private & Protected

        #region Public Properties

        /// <summary>
        /// Plain fields with no notification; changing either flag does not reload, and the next
        /// GetItems uses the new value.
        /// </summary>
        public bool RecordContainingSearchText { get { return _recordContainingSearchText; } set { _recordContainingSearchText = value; } }
        public bool IsForPostFixture { get { return isForPostFixture; } set { isForPostFixture = value; } }

        #endregion Public Properties

        /// <summary>
        /// Searches the voyages of a vessel with the given request.
        /// </summary>
        public void Search(VoyageSearchRequest request)
        {
            // Storing one request does not clear the other, so both can be held at once, and
            // IsForPostFixture alone decides which one GetItems uses.
            _searchRequest = request;
            Refresh();
        }

        /// <summary>
        /// Searches the voyage codes of a company with the given request.
        /// </summary>
        public void Search(VoyageCodeMaintainerRequest request)
        {
            _voyageCodeSearchRequest = request;
            Refresh();
        }

        protected override async Task<ScrollResult<List<VoyageSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            if (IsForPostFixture)
            {
                // Post-fixture mode needs a stored voyage code request with a non-blank company
                // id; any other case ends in the empty result.
                if (_voyageCodeSearchRequest != null && !string.IsNullOrWhiteSpace(_voyageCodeSearchRequest.CoyId))
                {
                    PagedResponse<List<VoyageSearchResponse>> data = null;
                    if (IsForPostFixture)
                    {
                        // The base paged request and the stored voyage code request are combined
                        // into one core paged request.
                        data = await VMService.DataService.AccountsServiceCoreAPI.PFSearchVoyageCodeForLookupPaged(new CorePagedRequest<VoyageCodeMaintainerRequest>(request, _voyageCodeSearchRequest), cancellationToken);

                        if (data.Result != null)
                        {
                            var response = data.Result.Select(x => new VoyageSearchResponseViewModel(x, NavigationContext)).ToList();
                            return new ScrollResult<List<VoyageSearchResponseViewModel>>(response, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                        }
                    }
                }
            }
            else
            {
                // Vessel mode needs a stored search request with a non-blank vessel id; otherwise
                // the empty result is returned.
                if (_searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.VesselId))
                {
                    PagedResponse<List<VoyageSearchResponse>> data;
                    // Picks between the lookup search endpoint and the general voyage search,
                    // which take the same request shape and return the same response type.
                    // Example: true sends the request to SearchVoyageForLookupPaged.
                    if (RecordContainingSearchText)
                    {
                        CorePagedRequest<VoyageSearchRequest> CorePgedRequest = new CorePagedRequest<VoyageSearchRequest>(request, _searchRequest);
                        data = await VMService.DataService.VesselServiceCoreAPI.SearchVoyageForLookupPaged(CorePgedRequest, cancellationToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.SearchVoyagesPaged(new CorePagedRequest<VoyageSearchRequest>(request, _searchRequest), cancellationToken);
                    }
                    // A null result list falls through to the empty result, and the paging totals
                    // of that response are dropped.
                    if (data.Result != null)
                    {
                        var response = data.Result.Select(x => new VoyageSearchResponseViewModel(x, NavigationContext)).ToList();
                        return new ScrollResult<List<VoyageSearchResponseViewModel>>(response, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
            }

            return ScrollResult<List<VoyageSearchResponseViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }
        /// <summary>
        /// Drops the selection delegate and the vessel search request, then lets the base
        /// collection clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
            base.Cleanup();
        }
    }
}
