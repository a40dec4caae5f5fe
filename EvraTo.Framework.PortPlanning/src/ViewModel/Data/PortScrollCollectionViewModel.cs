/*
 * Pages through port search results for a scrolling list. SetSearchParameters stores country, port
 * name text and UN/LOCODE in one reusable SearchPortRequest. Each GetItems call pairs that request
 * with the base class's paged request and wraps every returned port in a PortLookupWrapper. A
 * selection change on any wrapper is forwarded to this collection's SelectionChanged action. A
 * cancelled request or a null result gives an empty scroll result instead of an exception.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortScrollCollectionViewModel : BaseScrollCollection<PortLookupWrapper>
    {
        #region Public Properties
        /// <summary>
        /// A single callback shared by every wrapper created in GetItems, so a selection change in
        /// any row reaches it.
        /// </summary>
        public Action SelectionChanged;
        #endregion

        #region Private Properties

        private SearchPortRequest _searchPortRequest;

        #endregion

        #region Constructor

        public PortScrollCollectionViewModel(INavigationContext context) : base(context, false)
        {
            _searchPortRequest = new SearchPortRequest();
        }

        #endregion

        #region Data Service

        /// <summary>
        /// The paging metadata (total pages, total records, page size and page number) is copied
        /// from the service response into the ScrollResult.
        /// </summary>
        protected override async Task<ScrollResult<System.Collections.Generic.List<PortLookupWrapper>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            try
            {
                var data = await VMService.DataService.VesselServiceCoreAPI.SearchPortsPaged(new CorePagedRequest<SearchPortRequest>(request, _searchPortRequest), cancellationToken);
                if (data.Result != null)
                {
                    // Every wrapper's SelectionChanged is pointed at RaiseSelectionChanged, so
                    // each row reports through this collection.
                    var pagedData = data.Result.Select(x => new PortLookupWrapper(x) { SelectionChanged = RaiseSelectionChanged }).ToList();
                    return new ScrollResult<System.Collections.Generic.List<PortLookupWrapper>>(pagedData, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException)
            {

            }
            return ScrollResult<System.Collections.Generic.List<PortLookupWrapper>>.EmptyResult();
        }

        #endregion

        /// <summary>
        /// Only updates the stored request; the new values take effect on the next GetItems call.
        /// After Cleanup the request is null and this call does nothing.
        /// </summary>
        public void SetSearchParameters(string countryId, string searchText, string uNLoCode)
        {
            if (_searchPortRequest != null)
            {
                _searchPortRequest.CountryId = countryId;
                _searchPortRequest.PortName = searchText;
                _searchPortRequest.UNLocode = uNLoCode;
            }
        }


        #region Commands

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }


        #endregion

        #region Basic method override

        public override void Cleanup()
        {
            SelectionChanged = null;
            // After this, SetSearchParameters leaves everything unchanged because its null check
            // skips the assignments.
            _searchPortRequest = null;
            base.Cleanup();
        }
        #endregion
    }

}
