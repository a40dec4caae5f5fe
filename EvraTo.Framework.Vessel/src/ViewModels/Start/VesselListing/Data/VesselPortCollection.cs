/*
 * A paged scroll collection of one vessel's positions in a date window from now to three months
 * ahead. The constructor stores the vessel id and starts the first load through Refresh. GetItems
 * wraps the paging request with the vessel filter and calls the vessel service. It sorts the
 * returned page by arrival date and numbers each row, continuing from the rows already loaded. It
 * returns the items together with the paging totals, or an empty result when nothing came back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselListing.Data
{
    public class VesselPortCollection : BaseScrollCollection<VesselPositionViewModel>
    {
        private string _vesselId;
        public VesselPortCollection(INavigationContext context, string vesselId) : base(context, false)
        {
            // Has to be set before Refresh, because GetItems reads it.
            _vesselId = vesselId;
            this.Refresh();
        }
        protected async override Task<ScrollResult<List<VesselPositionViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            DataServices.Shared.PagedResponse<System.Collections.Generic.List<VesselPosition>> result = null;
            this.AddIsBusy();
            try
            {
                // The window is taken from the clock at each page request, so later pages use a
                // window computed at their own request time.
                var corePagedRequest = new CorePagedRequest<GetVesPosListRangePagedRequest>(request, new GetVesPosListRangePagedRequest()
                {
                    VesselId = _vesselId,
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now.AddMonths(3)
                });
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled or failed request leaves result null and falls through to EmptyResult.
            if (result?.Result != null)
            {
                // Numbering starts at 1 for the first page; later pages continue from the current
                // item count. Example: with 20 loaded items the next page is numbered 21, 22 and
                // so on.
                int count = 1;

                if (this.Items != null && this.Items.Any())
                {
                    count = this.Items.Count + 1;
                }

                // Sorting applies only within this page; count++ gives each row the next number in
                // order.
                var items = result.Result.OrderBy(x => x.DateOfArrival).Select(x => new VesselPositionViewModel(x, this.NavigationContext, count++)).ToList();
                return new ScrollResult<List<VesselPositionViewModel>>(items, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<VesselPositionViewModel>>.EmptyResult();
        }
    }
}
