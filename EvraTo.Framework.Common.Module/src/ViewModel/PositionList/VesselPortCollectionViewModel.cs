/*
 * Pages a vessel's port calls between two dates for a scrolling list, turning each record into a
 * VesselPortViewModel that shares one map-centring callback. GetItems requests a page from the
 * vessel service and sorts it by arrival. It records the next upcoming port from the first page
 * and nudges repeated ports apart so their map pins do not overlap. GetLatest reads the loaded
 * items, and Cleanup releases the items before the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Common;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Module.ViewModel.PositionList
{
    internal class VesselPortCollectionViewModel : BaseScrollCollection<VesselPortViewModel>
    {
        #region Fields

        private readonly string _vesselId;

        // Action do show an location in the Map
        private Action<Location, int, int> _centreAction;

        // View model session details
        private DateTime _fromDate;
        private DateTime _toDate;
        #endregion
        #region Properties

        /// <summary>
        /// Set only while page 1 loads, and raised with no change notification, so a binding sees
        /// it only if it reads the value after that page arrives.
        /// </summary>
        private VesselPortViewModel _VesselNextPort;

        public VesselPortViewModel VesselNextPort
        {
            get
            {
                return _VesselNextPort;
            }
        }

        #endregion
        #region Constructor

        public VesselPortCollectionViewModel(DateTime fromDate, DateTime toDate,
        string vesselId, Action<Location, int, int> centreAction)
            : base(false)
        {
            _fromDate = fromDate;
            _toDate = toDate;
            _vesselId = vesselId;

            _centreAction = centreAction;
        }

        #endregion


        #region Methods

        protected override async Task<ScrollResult<List<VesselPortViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request,
            CancellationToken token)
        {
            // Unset dates (DateTime.MinValue) skip the service call and fall through to an empty
            // result; a null response or a null Result does the same.
            if (_fromDate > DateTime.MinValue && _toDate > DateTime.MinValue)
            {
                var corePagedRequest = new CorePagedRequest<GetVesPosListRangePagedRequest>
                (request,
                    new GetVesPosListRangePagedRequest
                    {
                        VesselId = _vesselId,
                        StartDate = _fromDate,
                        EndDate = _toDate
                    }
                    );

                var result = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(corePagedRequest, token);

                if (result?.Result != null)
                {
                    var items = result.Result
                        .OrderBy(x => x.DateOfArrival)
                        .Select(x => new VesselPortViewModel(x, this.NavigationContext, _centreAction)).ToList();

                    // Chosen only from page 1: the earliest arrival strictly after the local
                    // current time, or null when every call on that page is already past.
                    if (request.PageNumber == 1)
                    {
                        _VesselNextPort = items.Where(x => x.Entity.DateOfArrival > DateTime.Now).OrderBy(x => x.Entity.DateOfArrival).FirstOrDefault();
                    }
                    // Having a slightly different location for duplicate locations in the list
                    var DuplicatePorts = (from a in items.OrderBy(x=>x.Entity.DateOfArrival)
                                          group a by a.Entity.FromPort into g
                                          where g.Count() > 1
                                          select g).Select(x => x.Key).ToList();

                    // Duplicates are found within this page only, by equal FromPort. On page 1 the
                    // first call keeps its spot and each later one moves 0.001 south and 0.001
                    // east of the one before: three calls at (10, 20) end at (10, 20), (9.999,
                    // 20.001) and (9.998, 20.002).
                    foreach (var location in DuplicatePorts)
                    {
                        var ports = items.Where(x => x.Entity.FromPort == location).OrderBy(x=>x.Entity.DateOfArrival).ToList();

                        double coordConst = 0.001;
                        double lon = coordConst * request.PageNumber;
                        double lat = coordConst;
                        for (int i = 1; i < ports.Count; i++)
                        {
                            var loc = new Location(ports[i].FromLocation.Latitude - lat, (ports[i].FromLocation.Longitude + lon));
                            int yindex = 0;
                            // On later pages yindex stays 0, so every call in the group, the first
                            // included, takes each new offset, and the group ends on the last one.
                            if (request.PageNumber == 1) yindex = i;
                            for (int y = yindex; y < ports.Count; y++)
                            {
                                ports[y].FromLocation = loc;
                            }
                       }
                    }
                    // Paging figures come from the service response, not from the request.
                    return new ScrollResult<List<VesselPortViewModel>>(
                        items,
                        result.TotalPages,
                        result.TotalRecords,
                        result.PageSize,
                        result.PageNumber
                        );
                }
            }
            return ScrollResult<List<VesselPortViewModel>>.EmptyResult();
        }

        public VesselPortViewModel GetLatest()
        {
            // Latest by arrival among all items loaded so far, whatever their page; null when none
            // are loaded.
            return Items.OrderByDescending(x => x.Entity.DateOfArrival).FirstOrDefault();
        }

        public override void Cleanup()
        {
            // Each item holds the same callback, so the items are cleaned first, then this
            // reference is dropped before the base cleanup.
            CleanupItems();
            _centreAction = null;
            base.Cleanup();

        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
        }
    }
}
