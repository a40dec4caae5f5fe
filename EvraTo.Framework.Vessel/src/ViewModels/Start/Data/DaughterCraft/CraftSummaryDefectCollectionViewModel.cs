/*
 * Supplies a paged, scrolling list of defect work-basket rows for one vessel. RefreshCollection
 * stores the query and calls Refresh. GetItems then pairs each page request with that stored
 * query, fetches the page from the vessel core API, and wraps every row in a view model. Until a
 * query is stored, or when the fetch is cancelled or returns no rows, GetItems returns an empty
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft
{
    public class CraftSummaryDefectCollectionViewModel : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        /// <summary>
        /// Holds the query between refreshes; it stays null until RefreshCollection receives a
        /// non-null request.
        /// </summary>
        private DefectWorkBasketResquest _request;
        public CraftSummaryDefectCollectionViewModel(INavigationContext navigationContext)
           : base(navigationContext, false)
        {
           this.AutoPage = true;
        }

        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_request != null)
            {
                PagedResponse<List<DefectWorkBasketResponse>> result = null;

                // Cancellation is swallowed, so result stays null and the method falls through to
                // the empty result instead of throwing.
                try
                {
                    CorePagedRequest<DefectWorkBasketResquest> corePagedRequest = new CorePagedRequest<DefectWorkBasketResquest>(request, _request);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkBasket(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null && result.Result != null && result.Result.Any())
                {
                    // Each row gets the stored query's VesselId, so every row in a page carries
                    // the same vessel.
                    var data = result.Result.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false) { VesselId = _request.VesselId }).ToList();
                    // The port callout is initialised only after construction and after VesselId
                    // is set.
                    data.ForEach(d => d.InitialisePortCallout());
                    // Paging figures are passed through unchanged from the service response.
                    return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        public void RefreshCollection(DefectWorkBasketResquest request)
        {
            // A null request is ignored, so the previous query is kept and no refresh happens.
            if (request != null)
            {
                _request = request;
                Refresh();
            }
        }
    }
}
