/*
 * Fleet lookup control that fetches all matching fleets from the vessel service in one call and
 * presents them as a single page of LookupViewModel items. The caller's selection action goes
 * straight to the base. An optional SearchFleetRequest supplies extra filter fields that are
 * reused on every search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class FleetLookupControlViewModel : BaseLookupViewModel<LookupViewModel>
    {
        private SearchFleetRequest _searchFleetRequest;
        public FleetLookupControlViewModel(INavigationContext navigationContext, Action<LookupViewModel> selectionAction, SearchFleetRequest searchFleetRequest) : 
            base(navigationContext, selectionAction)
        {
            _searchFleetRequest = searchFleetRequest;
            AllowLookup = true;
        }

        protected async override Task<ScrollResult<List<LookupViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            IEnumerable<EvraTo.DataServices.Shared.Contracts.Common.Lookup> fleets = null;
            AddIsBusy();
            try
            {
                // When a request was supplied, that same object is reused and its SearchText
                // overwritten on each call; otherwise a blank request is built.
                SearchFleetRequest searchRequest = _searchFleetRequest ?? new SearchFleetRequest();
                searchRequest.SearchText = searchText;
                fleets = await VMService.DataService.VesselServiceCoreAPI.GetFleetLookup(searchRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally 
            { 
                // Placed in finally so the busy state is removed even when the call is cancelled
                // or throws.
                RemoveIsBusy(); 
            }
            // Worked example: seven fleets returned become one page with TotalPages 1 and
            // TotalRecords 7.
            if(fleets != null && fleets.Any())
            {
                var data = new EvraTo.DataServices.Shared.PagedResponse<List<LookupViewModel>>();
                data.Result = fleets.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                data.TotalPages = 1;
                data.TotalRecords = fleets.Count();
                data.PageSize = 1;
                return new ScrollResult<List<LookupViewModel>>((data.Result), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            // Returns null, not an empty result, when the search was cancelled or found no fleets.
            return null;
        }

        #region Clean Up
        public override void Cleanup()
        {
            if(_searchFleetRequest != null)
            {
                _searchFleetRequest = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
