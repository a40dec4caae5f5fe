/*
 * Supplies a paged fleet lookup for the base lookup control, wrapping each returned fleet as a
 * scroll item. GetItems copies the search text into a request object, which is either the one
 * given to the constructor or a new one, and sends it through the vessel core service. Blank text
 * and empty or cancelled responses all produce the empty result. Cleanup drops the stored request
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MarineFleetLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// A template supplied by the caller; GetItems writes into this same object, so the
        /// caller's request always holds the latest search text.
        /// </summary>
        private SearchFleetRequest _searchFleetRequest;
        
        public MarineFleetLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<Lookup>> selectionAction, SearchFleetRequest searchFleetRequest) : base(navigationContext,
            selectionAction, false)
        {

            _searchFleetRequest = searchFleetRequest;
            // Set after the base constructor, so it takes effect whatever the base set during
            // construction.
            AllowLookup = true;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText,
            System.Threading.CancellationToken token)
        {

            PagedResponse<List<Lookup>> fleets = null;
            
            // Raised before the text check, so each exit path below calls RemoveIsBusy exactly
            // once: in finally after a search, and at the end when the text is blank.
            AddIsBusy();

            // With no template given, a fresh SearchFleetRequest is built on each call and carries
            // only the search text.
            var searchRequest = _searchFleetRequest ?? new SearchFleetRequest();
            searchRequest.SearchText = searchText;

            if (!String.IsNullOrWhiteSpace(searchText))
            {
                try
                {
                    
                    fleets = await VMService.DataService.VesselServiceCoreAPI.GetMarineFleetLookupPaged(
                        new CorePagedRequest<SearchFleetRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty result list is treated the same as a failed or cancelled call and
                // returns EmptyResult.
                if (fleets != null && fleets.Result != null && fleets.Result.Any())
                {
                    var vms = fleets.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();                        
                    
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, fleets.TotalPages, fleets.TotalRecords,
                        fleets.PageSize, fleets.PageNumber);                    
                }                
                return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
            }
            
            // Releases the busy state taken above when the search is skipped because the text is
            // blank.
            RemoveIsBusy();

            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Releases only this view model's reference; the caller's request object itself is not
            // changed here.
            if(_searchFleetRequest != null)
                _searchFleetRequest = null;

            base.Cleanup();
        }
    }
}
