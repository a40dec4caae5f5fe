/*
 * Loads one vessel's port calls page by page for a scrolling list, wrapping each position record
 * from the vessel service in a VesselPortViewModel. A load happens only when both range dates are
 * set; otherwise an empty page comes back. Loading page one also picks the next upcoming port.
 * Within each page, repeated calls at the same port get their map locations nudged apart. The
 * centring callback given to the constructor is handed to every item and released in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.PositionList.ViewModel.Start.PositionList
{
    public class VesselPortCollection : BaseScrollCollection<VesselPortViewModel>
    {
        private readonly string _vesselId;
        /// <summary>
        /// Passed unchanged to each VesselPortViewModel built in GetItems; set to null in Cleanup.
        /// </summary>
        private Action<Location, int, int> _centreAction;
        private DateTime _fromDate;
        private DateTime _toDate;

        private VesselPortViewModel _VesselNextPort;
        /// <summary>
        /// Earliest arrival later than the local current time, recomputed only when page one loads;
        /// null if no call is upcoming.
        /// </summary>
        public VesselPortViewModel VesselNextPort
        {
            get { return this._VesselNextPort; }
            set { this.Set(() => this.VesselNextPort, ref this._VesselNextPort, value); }
        }
        public VesselPortCollection(INavigationContext context, DateTime fromDate, DateTime toDate, string vesselId, Action<Location, int, int> centreAction) : base(context, false)
        {
            this._fromDate = fromDate;
            this._toDate = toDate;
            this._vesselId = vesselId;
            this._centreAction = centreAction;
        }
        protected async override Task<ScrollResult<List<VesselPortViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Both dates must be later than DateTime.MinValue; a default date on either side skips
            // the service call and yields an empty result.
            if (_fromDate > DateTime.MinValue && _toDate > DateTime.MinValue)
            {
                var corePagedRequest = new CorePagedRequest<GetVesPosListRangePagedRequest>(request, new GetVesPosListRangePagedRequest()
                {
                    VesselId = _vesselId,
                    StartDate = _fromDate,
                    EndDate = _toDate
                });
                PagedResponse<List<VesselPosition>> result = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(corePagedRequest, token);
                if (result != null && result.Result != null)
                {
                    var items = result.Result.OrderBy(x=>x.DateOfArrival).Select(x => new VesselPortViewModel(x, NavigationContext, _centreAction)).ToList();
                    if (request.PageNumber == 1)
                    {
                        VesselNextPort = items.Where(x=> x.Entity.DateOfArrival > DateTime.Now ).OrderBy(x=>x.Entity.DateOfArrival).FirstOrDefault();
                    }
                    // Grouping covers only this page's items, so a port repeated on different
                    // pages is not detected here.
                    var DuplicatePorts = items.OrderBy(x => x.Entity.DateOfArrival).GroupBy(x => x.Entity.FromPort).Where(g => g.Count() > 1).Select(x=>x.Key).ToList();
                    foreach(var location in DuplicatePorts)
                    {
                        var ports = items.Where(x=>x.Entity.FromPort == location).OrderBy(x => x.Entity.DateOfArrival).ToList();

                        // On page 1, take three calls at (10, 20): the first stays put, i = 1
                        // moves the second and third to (9.999, 20.001), then i = 2 moves the
                        // third to (9.998, 20.002). Each pass reads FromLocation after earlier
                        // passes wrote it, so the shifts add up. On later pages the first call is
                        // shifted too, and the longitude step is 0.001 times the page number.
                        var coordConst = 0.001;
                        var lon = coordConst * request.PageNumber;
                        var lat = coordConst;
                        for (int i = request.PageNumber == 1 ? 1 : 0; i < ports.Count; i++)
                        {                            
                            var loc = new Location(ports[i].FromLocation.Latitude - lat, ports[i].FromLocation.Longitude + lon);
                            int yindex = i;
                            if (request.PageNumber == 1)
                                yindex = i;
                            for (int y = yindex; y < ports.Count; y++)
                            {
                                ports[y].FromLocation = loc;
                            }
                        }
                    }
                    return new ScrollResult<List<VesselPortViewModel>>(items,
                    result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
                }
            }
            return ScrollResult<List<VesselPortViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Scans the loaded items for the latest DateOfArrival; returns null when nothing is
        /// loaded.
        /// </summary>
        public VesselPortViewModel GetLatest()
        {
            return this.OrderByDescending(x => x.Entity.DateOfArrival).FirstOrDefault();
        }

        /// <summary>
        /// Items are cleaned up before the callback is dropped and the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            this.CleanupItems();
            this._centreAction = null;
            base.Cleanup();
        }
    }
}
