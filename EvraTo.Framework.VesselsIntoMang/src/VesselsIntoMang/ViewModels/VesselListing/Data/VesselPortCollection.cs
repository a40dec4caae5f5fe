/*
 * Supplies pages of one vessel's positions to a scrolling list, requesting from the vessel service
 * the window from the current time to three months ahead. Each page returned is ordered by arrival
 * date and wrapped in view models that carry a running number. A cancelled request or a missing
 * result gives an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing.Data
{
    public class VesselPortCollection : BaseScrollCollection<VesselPositionViewModel>
    {
        private string _vesselId;

        public VesselPortCollection(INavigationContext context, string vesselId) : base(context, false)
        {
            // Assigned before Refresh so the id is set for any load it starts.
            _vesselId = vesselId;
            Refresh();
        }

        protected async override Task<ScrollResult<List<VesselPositionViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<VesselPosition>> result = null;

            // The busy count is released in finally, so it drops again even when the call is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                CorePagedRequest<GetVesPosListRangePagedRequest> req = new CorePagedRequest<GetVesPosListRangePagedRequest>(request, new GetVesPosListRangePagedRequest { VesselId = _vesselId, StartDate =  DateTime.Now , EndDate = DateTime.Now.AddMonths(3) });

                result = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(req, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                // Numbering starts at 1 on an empty list; otherwise it resumes from the item
                // count, so 20 loaded items number the next page 20, 21 and so on.
                int count = 1;
                if (Items != null && Items.Any())
                {
                    count = Items.Count;
                }

                // Sorting applies within this page only, not across earlier pages.
                var items = result.Result.OrderBy(x=> x.DateOfArrival).Select(x => new VesselPositionViewModel(x, NavigationContext, count++)).ToList();

                return new ScrollResult<List<VesselPositionViewModel>>(items, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<VesselPositionViewModel>>.EmptyResult();
        }
    }
}
