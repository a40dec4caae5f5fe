/*
 * Fetches ports page by page from the vessel service using the caller-supplied SearchPortRequest
 * and wraps each result as a PortLookupWrapper. A cancelled fetch or an empty response gives an
 * empty page rather than an error. Selection changes go to an optional callback. Cleanup clears
 * both the callback and the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class PortLookupPreviewViewModel : BaseScrollCollection<PortLookupWrapper>
    {

        #region Properties

        /// <summary>
        /// Criteria must be set by the caller before a fetch; the current value is passed to the
        /// service as-is on every page request.
        /// </summary>
        private SearchPortRequest _searchPortRequest;
        public SearchPortRequest SearchPortRequest
        {
            get { return _searchPortRequest; }
            set { _searchPortRequest = value; }
        }
        #endregion

        public Action OnSelectedItemChange;

        #region Overrides

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Only OperationCanceledException is caught and turned into an empty page; any other
        /// failure from the service call propagates to the caller.
        /// </summary>
        protected override async Task<ScrollResult<List<PortLookupWrapper>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        { 
            try
            {
                var data = await VMService.DataService.VesselServiceCoreAPI.SearchPortsPaged(new CorePagedRequest<SearchPortRequest>(request, SearchPortRequest), cancellationToken);

                if (data != null && data.Result != null)
                {
                    var pagedData = data.Result.Select(x => new PortLookupWrapper(x)).ToList();
                    // Paging figures come straight from the service response, so the scroll
                    // collection follows the server's page count and size.
                    return new ScrollResult<List<PortLookupWrapper>>(pagedData, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

            }
            catch (OperationCanceledException)
            { }

            return ScrollResult<List<PortLookupWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Clears the callback and search criteria before base cleanup; a fetch after this would
        /// send a null request.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            if (SearchPortRequest != null)
            {
                SearchPortRequest = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
