/*
 * Loads defective orders page by page through the purchasing data service for a scrolling
 * collection. SearchRequest holds the filter, and each GetItems call wraps it with that page's
 * paging values and turns every response row into a row view model that shares this collection's
 * navigation context. Cleanup drops the filter before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common.Queries;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public partial class DefectiveOrderDetailsCollectionViewModel : BaseScrollCollection<DefectiveOrderDetailsResponseViewModel>
    {
        /// <summary>
        /// Must be set before items are loaded, otherwise every page is empty.
        /// </summary>
        private DefectiveOrderDetailsRequest _searchRequest;

        protected async override Task<ScrollResult<List<DefectiveOrderDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a paged request or a filter, no service call is made and an empty page is
            // returned.
            if (request != null && SearchRequest != null)
            {
                // Declared outside the try block, so a cancelled call leaves it null and the
                // method falls through to the empty page.
                EvraTo.DataServices.Shared.PagedResponse<List<DefectiveOrderDetailsResponse>> data = null;
                // Only cancellation is caught here; any other exception from the service goes up
                // to the caller.
                try
                {
                    // SearchRequest is read again for each page, so replacing it changes the
                    // filter for later pages.
                    var corePagedRequest = new CorePagedRequest<DefectiveOrderDetailsRequest>(request, SearchRequest);
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetDefectiveOrdersByCoyPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                { }

                // An empty result still returns a ScrollResult with the service's paging totals,
                // unlike the cost approval collection.
                if (data != null
                 && data.Result != null)
                {
                    var vms = data.Result.Select(x => new DefectiveOrderDetailsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<DefectiveOrderDetailsResponseViewModel>>(
                                            vms, data.TotalPages,
                                             data.TotalRecords,
                                             data.PageSize,
                                             data.PageNumber);
                }
                return ScrollResult<List<DefectiveOrderDetailsResponseViewModel>>.EmptyResult();
            }

            return ScrollResult<List<DefectiveOrderDetailsResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Setting the filter to null raises PropertyChanged, and any later GetItems call
            // returns an empty page.
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }
            base.Cleanup();
        }

        public DefectiveOrderDetailsRequest SearchRequest
        {
            get { return _searchRequest; }
            set
            {
                _searchRequest = value;
                // This only notifies bindings of the new filter and does not reload any items.
                RaisePropertyChanged(() => SearchRequest);
            }
        }
    }

}
