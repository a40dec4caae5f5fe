/*
 * Scroll collection that loads HOB vessel report details page by page from CrewHOBService. It
 * sends one shared HOBVesselReportDetailRequest, whose filter fields are set by callers through
 * Request. Each GetItems call copies paging values into that request, awaits the service under a
 * busy marker and wraps every result row in a HOBVesselReportDetailResponseViewModel. Cancellation
 * or an empty response yields an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper.Generated;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HobReportsAdvancedSearchCollectionViewModel : BaseScrollCollection<HOBVesselReportDetailResponseViewModel>
    {
        private HOBVesselReportDetailRequest _request;
        public HOBVesselReportDetailRequest Request
        {
            get
            {
                return _request;
            }
            set
            {
                Set(() => Request, ref _request, value);
            }
        }

        public HobReportsAdvancedSearchCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // AutoPage lets the base collection request further pages itself.
            AutoPage = true;
            Request = new HOBVesselReportDetailRequest();
        }

        protected override async Task<ScrollResult<List<HOBVesselReportDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<HOBVesselReportDetailResponse>> response = null;

            // The page size is forced to 1500, overriding what the base request asked for; both
            // the paged request and the service request carry it.
            request.PageSize = 1500;
            _request.PageNumber = request.PageNumber;
            _request.PageSize = request.PageSize;

            // The busy marker is removed in finally, so the count stays balanced when the call
            // fails or is cancelled.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewHOBService.GetHOBVesselReportsDetail(_request, token);
            }
            catch (OperationCanceledException)
            {
                //Cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, and a null or empty Result also falls through
            // to EmptyResult.
            if (response != null && response.Result != null && response.Result.Any())
            {
                var hobGrpDetails = new List<HOBVesselReportDetailResponseViewModel>();
                hobGrpDetails.AddRange(response.Result.Select(x => new HOBVesselReportDetailResponseViewModel(x, NavigationContext, false)));
                
                // Paging figures come from the service response, not from the request, so the base
                // collection pages by what the server reports.
                return new ScrollResult<List<HOBVesselReportDetailResponseViewModel>>(hobGrpDetails, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<HOBVesselReportDetailResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // After this, GetItems would dereference a null request, so the collection must not be
            // paged again.
            _request = null;
        }
    }
}
