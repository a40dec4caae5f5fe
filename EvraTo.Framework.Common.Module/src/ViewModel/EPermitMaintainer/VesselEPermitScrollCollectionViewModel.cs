/*
 * Supplies pages of vessel e-permit rows to a scrolling list. A caller first stores filters with
 * SetRequest. Each GetItems call then wraps the paging request and those filters, fetches a page
 * through the data service, and maps each returned record into a row view model that shares this
 * collection's navigation context. Cleanup drops the filters, so later loads return the empty
 * result until SetRequest is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EPermitMaintainer
{
    public class VesselEPermitScrollCollectionViewModel:BaseScrollCollection<VesselEPermitResponseViewModel>
    {
        public VesselEPermitScrollCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Sets the filters the next load searches with.
        /// </summary>
        public void SetRequest(VesselEPermitRequest request)
        {
            _request = request;
        }

        private VesselEPermitRequest _request;

        protected override async Task<ScrollResult<List<VesselEPermitResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<VesselEPermitResponse>> response = null;
            // Without stored filters no service call is made and the empty result is returned.
            if(_request!=null)
            {
                // A cancelled fetch is swallowed and leaves response null, so the method returns
                // the empty result instead of throwing; other exceptions still propagate.
                try
                {
                    CorePagedRequest<VesselEPermitRequest> corePagedRequest = new CorePagedRequest<VesselEPermitRequest>(request, _request);
                    response = await VMService.DataService.VesselJSAService.GetVesselEPermitListing(corePagedRequest, token);
                }
                catch (OperationCanceledException) { }
                if (response != null && response.Result!=null)
                {
                    var BaseScrollItemList = response.Result.Select(x => new VesselEPermitResponseViewModel(x, NavigationContext)).ToList();
                    // Paging totals and position come straight from the service response, not from
                    // the incoming request.
                    return new ScrollResult<List<VesselEPermitResponseViewModel>>(BaseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<VesselEPermitResponseViewModel>>.EmptyResult();
        }
        public override void Cleanup()
        {
            if(_request!=null)
            {
                _request = null;
            }
            base.Cleanup();
        }
    }
}
