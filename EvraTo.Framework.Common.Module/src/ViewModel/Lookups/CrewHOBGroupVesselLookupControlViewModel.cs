/*
 * Backs a vessel lookup field that searches the HOB group vessel service by the text the user
 * types. Its lookup action opens the advanced search view and passes it the current text and a
 * callback. When a vessel is chosen in that view, the callback makes it this field's selected
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewHOBGroupVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<HOBGroupVesselSearchResponse>>
    {
        /// <summary>
        /// One request object is reused for every search, and only its name and paging fields are
        /// rewritten on each call.
        /// </summary>
        private HOBGroupVesselSearchRequest _searchRequest;
        
        public CrewHOBGroupVesselLookupControlViewModel(INavigationContext context,Action<BaseScrollItem<HOBGroupVesselSearchResponse>> selectionAction) : base(context, selectionAction, false)
        {
            this.AllowLookup = true;
            this.CanSelectSingleResultByDefault = false;
            this.RestrictedSearchCharacterCount = 2;
            _searchRequest = new HOBGroupVesselSearchRequest();
        }

        /// <summary>
        /// Overrides whatever page size the caller asked for with 1000 before copying the paging
        /// into the request, so a page of up to 1000 vessels is fetched per call.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<HOBGroupVesselSearchResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            request.PageSize = 1000;
            _searchRequest.VesName = searchText;

            _searchRequest.PageNumber = request.PageNumber;
            _searchRequest.PageSize = request.PageSize;
            PagedResponse<List<HOBGroupVesselSearchResponse>> response = new PagedResponse<List<HOBGroupVesselSearchResponse>>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewHOBService.GetHOBGroupVesselsLookup(_searchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call or a null response or result gives an empty scroll result instead
            // of an exception.
            if ((response != null && response.Result != null))
            {
                var result = response.Result.Select(x => new BaseScrollItem<HOBGroupVesselSearchResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<HOBGroupVesselSearchResponse>>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            };
            return ScrollResult < List<BaseScrollItem < HOBGroupVesselSearchResponse >>> .EmptyResult();
        }

        /// <summary>
        /// Navigates to the advanced view only when CanLookup allows it, but the base Lookup runs
        /// in both cases.
        /// </summary>
        protected override void Lookup()
        {
            if (this.CanLookup())
            {
                VMService.ModuleNavigationService.Common.CrewingHOBGroupVesselLookupViewNavigate(this.NavigationContext, this.CurrentTextSearch, this.SelectedItemChanged);
            }
            base.Lookup();
        }

        private void SelectedItemChanged(object selectedVessel)
        {
            // The cast throws if the view returns a different type, and a null vessel is ignored
            // so the current selection stays.
            BaseScrollItem<HOBGroupVesselSearchResponse> vessel = (BaseScrollItem<HOBGroupVesselSearchResponse>)selectedVessel;
            if (vessel != null)
            {
                this.SelectedItem = vessel;
            }
        }
    }
}
