/*
 * Supplies a paged fleet search for the base lookup control through the marine API. Each returned
 * fleet is wrapped in a FleetDetailResponseViewModel built with this view model's navigation
 * context, which is then placed inside a scroll item. A cancelled search leaves the response null
 * and produces the empty result. The busy counter is raised before the call and released in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MarineFleetLookupViewModel : BaseLookupViewModel<BaseScrollItem<FleetDetailResponseViewModel>>
    {
        /// <summary>
        /// selectionAction may be null; it is passed straight to the base lookup.
        /// </summary>
        public MarineFleetLookupViewModel(Services.INavigationContext navigationContext, Action<BaseScrollItem<FleetDetailResponseViewModel>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<FleetDetailResponseViewModel>>>> GetItems(PagedRequest request, string searchText,
            CancellationToken token)
        {

            PagedResponse<List<FleetDetailResponse>> response =  null;

            AddIsBusy();

            try
            {
                // Stays null when searchText is blank, and that null is still passed to the
                // service, so a blank search sends neither text nor paging details.
                FleetLookupSearchRequest searchRequest = null;

                if (!string.IsNullOrWhiteSpace(searchText))
                    searchRequest = new FleetLookupSearchRequest { FleetDescription = searchText, PageRequest = request };

                response = await VMService.DataService.SSMarineAPI.GetFleetLookupSearchPaged(searchRequest, token);
            }
            catch(OperationCanceledException) {}
            finally
            {
                // Runs on success, cancellation and any other exception, keeping the busy counter
                // balanced.
                RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                // Each row gets its own view model, built with the shared NavigationContext and
                // false.
                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<FleetDetailResponseViewModel>(new FleetDetailResponseViewModel(x, NavigationContext, false))).ToList();
                // Paging figures are taken from the service response, so the control pages by the
                // server's totals.
                return new ScrollResult<List<BaseScrollItem<FleetDetailResponseViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<FleetDetailResponseViewModel>>>.EmptyResult();
        }
    }
}
