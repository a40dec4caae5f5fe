/*
 * Loads movement detail rows for one daughter craft into a collection that pages as the user
 * scrolls. RefreshCollection stores the caller's request and calls Refresh; the base class then
 * calls GetItems with its own paging state. GetItems copies the requested page number onto the
 * stored request, fetches that page and wraps each row in a view model. It returns an empty result
 * when no request is stored, the craft id is blank, the call is cancelled or the response has no
 * result list.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft
{
    public class DaughterCraftMovementDetailsCollectionViewModel : BaseScrollCollection<DaughterCraftMovementDetailsResponseViewModel>
    {
        public DaughterCraftMovementDetailsCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            this.AutoPage = true;
        }
        DaughterCraftMovementRequest _request;
        protected async override Task<ScrollResult<List<DaughterCraftMovementDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_request != null)
            {
                EvraTo.DataServices.Shared.PagedResponse<List<DaughterCraftMovementDetailsResponse>> response = null;

                // Paging here is driven by the base class's page number, so each call makes the
                // stored request ask for exactly the page the scroll logic wants.
                _request.PageNumber = request.PageNumber;

                this.AddIsBusy();

                try
                {
                    if (string.IsNullOrWhiteSpace(_request.CraftId) == false)
                    {
                        response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftMovementDetails(_request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // This runs on cancellation or error too, so the busy count added above is
                    // released on every path.
                    this.RemoveIsBusy();
                }

                if (response != null && response.Result != null)
                {
                    var data = response.Result.Select(x => new DaughterCraftMovementDetailsResponseViewModel(x, NavigationContext, false)).ToList();
                   
                    return new ScrollResult<List<DaughterCraftMovementDetailsResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<DaughterCraftMovementDetailsResponseViewModel>>.EmptyResult();
        }
        /// <summary>
        /// The request is used as given, with no reset of its page size; its page number follows the
        /// collection's paging. A null request is ignored.
        /// </summary>
        public void RefreshCollection(DaughterCraftMovementRequest request)
        {
            if (request != null)
            {
                _request = request;
                Refresh();
            }
        }

    }
}
