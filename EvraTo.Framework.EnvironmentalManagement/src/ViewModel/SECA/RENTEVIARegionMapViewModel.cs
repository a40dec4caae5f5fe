/*
 * Loads the stage points of one voyage for the id passed to Refresh, numbers them from 1 in the
 * order the service returns them, and pairs each point with the next to build TripParts, then
 * announces the load with a messenger message. GetPositionList separately fetches region outline
 * points and groups them by region name into RegionCollection, one LocationCollection per name.
 * ShiftMarksList moves every stage point by a longitude offset and needs Cities to be loaded
 * first. SetupVesselPosition fills VesselPosition with a fixed chain of track segments. Cleanup
 * tears down all six collections before the base class runs its own cleanup.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Telerik.Windows.Controls.Map;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
    using GalaSoft.MvvmLight.Messaging;
    /// <summary>
    /// View model for the RENTEVIA region map: loads the stage points of one voyage, pairs consecutive
    /// points into trip segments and groups region outline coordinates by region name.
    /// </summary>
    public class RENTEVIARegionMapViewModel : BaseNavigationViewModel 
    {
        #region [Private Fields]

        /// <summary>
        /// Voyage id taken from the Refresh parameter and read by GetChangeOverLocations when it
        /// requests the stage coordinates; it is null when the parameter is not a string.
        /// </summary>
        private string EdlId;
        /// <summary>
        /// Backing field for Cities, replaced as a whole on each completed load rather than edited
        /// in place.
        /// </summary>
        private SpecialisedObservableCollection<RENTEVIAStageCoordinatesDetailViewModel> _cities;
        private List<PositionViewModel> _vesselPosition;
        /// <summary>
        /// Wrapped region coordinate rows from the last GetPositionList call, kept only in this
        /// field and read while building RegionCollection.
        /// </summary>
        private SpecialisedObservableCollection<RENTEVIARegionCoordinatesDetailViewModel> _coordinateList;
        private LocationCollection _locationList;
        /// <summary>
        /// Backing field for RegionCollection, which maps each non-null region name to its outline
        /// points.
        /// </summary>
        private Dictionary<string, LocationCollection> _regionCollection;

        #endregion [Private Fields]
        /// <summary>
        /// Rebuilt as a whole by InitializeTripParts; as a plain auto-property it is assigned
        /// without a Set call, unlike the properties below, and listeners learn of a new value
        /// through the messenger message instead.
        /// </summary>
        public SpecialisedObservableCollection<TripPartModel> TripParts { get; set; }
        #region [Public Props]

        public SpecialisedObservableCollection<RENTEVIAStageCoordinatesDetailViewModel> Cities
        {
            get { return _cities; }
            set
            {
                Set(() => Cities, ref _cities, value);
            }
        }
        public List<PositionViewModel> VesselPosition
        {
            get { return _vesselPosition; }
            set
            {
                Set(() => VesselPosition, ref _vesselPosition, value);

            }
        }
        public LocationCollection LocationList
        {
            get { return _locationList; }
            set
            {
                Set(() => LocationList, ref _locationList, value);

            }
        }
        public Dictionary<string, LocationCollection> RegionCollection
        {
            get { return _regionCollection; }
            set
            {
                Set(() => RegionCollection, ref _regionCollection, value);

            }
        }
        #endregion [Public Props]

        #region [ctor]

        /// <summary>
        /// Only passes the title, module name and icon to the base class; no data is loaded until
        /// Refresh receives a parameter.
        /// </summary>
        public RENTEVIARegionMapViewModel() : base("RENTEVIA Region Map", "RENTEVIA", new ResourceIcon("EnvironmentalManagementGeometry"))
        {

        }

        #endregion [ctor]
        #region [Public Methods]

        /// <summary>
        /// A null parameter skips loading but still reaches base.Refresh. GetChangeOverLocations is
        /// not awaited, so base.Refresh runs while the request is still pending, and Cities and
        /// TripParts change later, when the response arrives.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a string leaves EdlId null, and that null is still sent
                // to the service.
                EdlId = parameter as string;
                GetChangeOverLocations();
            }

            base.Refresh(parameter);
        }

        #endregion [Public Methods]
        #region [Private Methods]

        /// <summary>
        /// Fetches the stage coordinates, wraps each one in a view model, and then builds the trip
        /// segments from them. A cancelled request leaves coordinatesDetail null, so the earlier
        /// Cities and TripParts stay as they were.
        /// </summary>
        private async Task GetChangeOverLocations()
        {
            List<RENTEVIAStageCoordinatesDetail> coordinatesDetail = null;

            // Raised before the request and lowered in the finally block, so the busy count is
            // balanced whether the call succeeds or is cancelled.
            AddIsBusy();
            try
            {
                coordinatesDetail = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaStageCoordinates(EdlId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            // A null result, from cancellation or from the service, skips the rebuild and keeps
            // the previous stage list on screen.
            if (coordinatesDetail != null)
            {
                // Numbering starts at 1: with three stages returned, the first gets TripIndex 1,
                // the second 2 and the third 3.
                int index = 1;
                Cities = new SpecialisedObservableCollection<RENTEVIAStageCoordinatesDetailViewModel>(NavigationContext,
                coordinatesDetail.Select(x => new RENTEVIAStageCoordinatesDetailViewModel(x, NavigationContext, false)
                {
                    TripIndex = index++
                }));
                // Must run after Cities is assigned, because InitializeTripParts reads the new
                // list to build the segments.
                InitializeTripParts();
            }
        }

        /// <summary>
        /// Each call builds a new RegionCollection from the service data and replaces the old one.
        /// If the service returns null, every region property keeps its previous value.
        /// </summary>
        public async Task GetPositionList()
        {
            var data = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaRegionCoordinates(GetCurrentCancellationToken());

            if (data != null)
            {
                _coordinateList = new SpecialisedObservableCollection<RENTEVIARegionCoordinatesDetailViewModel>(NavigationContext, data.Select(x => new RENTEVIARegionCoordinatesDetailViewModel(x, NavigationContext)));

                // LocationList is reset to an empty collection; the outlines built below go into
                // RegionCollection instead.
                LocationList = new LocationCollection();
                // Grouping yields each distinct region name once, in order of first appearance.
                // With rows named A, B, A the result is [A, B], and A's outline later receives
                // both A rows in their original order.
                List<string> distinctRegion = _coordinateList.GroupBy(x => x.RegionName).ToList().Select(y => y.Key)?.ToList();

                // A new dictionary is made on every call, so regions from an earlier load do not
                // linger. If the data holds no rows, it stays empty.
                RegionCollection = new Dictionary<string, LocationCollection>();

                if (distinctRegion != null && distinctRegion.Any())
                {
                    foreach (var regionName in distinctRegion)
                    {
                        // A separate collection for each region, so outlines from different
                        // regions never share points.
                        LocationCollection locationList = new LocationCollection();
                        // A region whose name is whitespace fails this test and is still added,
                        // but with an empty outline; a null name is not added.
                        if (_coordinateList.Any(x => !String.IsNullOrWhiteSpace(x.RegionName) && x.RegionName.Equals(regionName)))
                        {
                            // The test above guarantees regionName is not null, so Equals is
                            // called on it rather than on a RegionName that may be null.
                            foreach (var location in _coordinateList.Where(x => regionName.Equals(x.RegionName))
                        .ToList())
                            {
                                // Points are added in the order they appear in _coordinateList,
                                // and the map draws the outline in that order.
                                locationList.Add(location.LocationValue);
                            }
                        }
                        // Keys come from distinct group keys, so Add never meets a duplicate. A
                        // null region name is skipped, because Dictionary keys cannot be
                        // null.
                        if (regionName != null)
                            RegionCollection.Add(regionName, locationList);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one segment for each pair of neighbouring stages, so N stages give N - 1
        /// segments: four stages give 1-2, 2-3 and 3-4. With zero or one stage there are no
        /// segments, but the message is still sent.
        /// </summary>
        private void InitializeTripParts()
        {
            TripParts = new SpecialisedObservableCollection<TripPartModel>();
            // With an empty Cities the bound is -1, so the loop body never runs and Cities[i + 1]
            // is never read past the end.
            for (int i = 0; i < Cities.Count - 1; i++)
            {
                RENTEVIAStageCoordinatesDetailViewModel coordinate1details = Cities[i];
                RENTEVIAStageCoordinatesDetailViewModel coordinate2details = Cities[i + 1];


                TripParts
               .Add(new TripPartModel(coordinate1details.CoordinateLocation, coordinate2details.CoordinateLocation));
            }

            // Sent after TripParts is filled so that listeners on the "RENTEVIAMapLoaded" token see
            // complete segments.
            Messenger.Default.Send<bool>(true, "RENTEVIAMapLoaded");
        }
        /// <summary>
        /// Adds the offset to each stage's longitude and leaves its latitude unchanged; for example
        /// a longitude of -130 with an offset of 360 becomes 230, with no wrapping into a fixed
        /// range. Cities must already be loaded, because the loop reads it directly.
        /// </summary>
        internal void ShiftMarksList(double offset)
        {
            foreach (RENTEVIAStageCoordinatesDetailViewModel city in this.Cities)
            {
                Location k = new Location(city.CoordinateLocation.Latitude, city.CoordinateLocation.Longitude + offset);

                // The new location is assigned back through the CoordinateLocation property;
                // segments already in TripParts are not rebuilt here.
                city.CoordinateLocation = k;
            }
        }
        /// <summary>
        /// Builds 21 segments in which each one starts exactly where the previous one ended, giving
        /// a single continuous track. Every segment gets the same two numeric arguments, 1.0 and
        /// 90.0. When editing the points, keep each from point equal to the previous to point so
        /// the chain stays unbroken.
        /// </summary>
        private void SetupVesselPosition()
        {


            List<PositionViewModel> positions = new List<PositionViewModel>();

            Location _fromPosition;
            Location _toPosition;

            _fromPosition = new Location();
            _toPosition = new Location();
            _fromPosition = new Location();
            _fromPosition.Latitude = 53.4880455360563;
            _fromPosition.Longitude = -142.119140625;
            _toPosition = new Location();
            _toPosition.Latitude = 53.4357192066943;
            _toPosition.Longitude = -140.2734375;


            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 53.4357192066943;
            _fromPosition.Longitude = -140.2734375;
            _toPosition = new Location();
            _toPosition.Latitude = 53.3833283675716;
            _toPosition.Longitude = -138.427734375;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 53.3833283675716;
            _fromPosition.Longitude = -138.427734375;
            _toPosition = new Location();
            _toPosition.Latitude = 52.9618750590761;
            _toPosition.Longitude = -136.318359375;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 52.9618750590761;
            _fromPosition.Longitude = -136.318359375;
            _toPosition = new Location();
            _toPosition.Latitude = 52.3219108859478;
            _toPosition.Longitude = -135.17578125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 52.3219108859478;
            _fromPosition.Longitude = -135.17578125;
            _toPosition = new Location();
            _toPosition.Latitude = 51.6725551483968;
            _toPosition.Longitude = -134.033203125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 51.6725551483968;
            _fromPosition.Longitude = -134.033203125;
            _toPosition = new Location();
            _toPosition.Latitude = 50.8475729536539;
            _toPosition.Longitude = -132.626953125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 50.8475729536539;
            _fromPosition.Longitude = -132.626953125;
            _toPosition = new Location();
            _toPosition.Latitude = 50.0077390146369;
            _toPosition.Longitude = -131.220703125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 50.0077390146369;
            _fromPosition.Longitude = -131.220703125;
            _toPosition = new Location();
            _toPosition.Latitude = 48.9802169853751;
            _toPosition.Longitude = -129.814453125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 48.9802169853751;
            _fromPosition.Longitude = -129.814453125;
            _toPosition = new Location();
            _toPosition.Latitude = 47.8721439688874;
            _toPosition.Longitude = -128.583984375;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 47.8721439688874;
            _fromPosition.Longitude = -128.583984375;
            _toPosition = new Location();
            _toPosition.Latitude = 46.6795944656402;
            _toPosition.Longitude = -127.529296875;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 46.6795944656402;
            _fromPosition.Longitude = -127.529296875;
            _toPosition = new Location();
            _toPosition.Latitude = 45.4601306379211;
            _toPosition.Longitude = -126.474609375;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 45.4601306379211;
            _fromPosition.Longitude = -126.474609375;
            _toPosition = new Location();
            _toPosition.Latitude = 43.707593504053;
            _toPosition.Longitude = -126.650390625;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 43.707593504053;
            _fromPosition.Longitude = -126.650390625;
            _toPosition = new Location();
            _toPosition.Latitude = 41.5743613059892;
            _toPosition.Longitude = -127.001953125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 41.5743613059892;
            _fromPosition.Longitude = -127.001953125;
            _toPosition = new Location();
            _toPosition.Latitude = 39.3682791491602;
            _toPosition.Longitude = -126.73828125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 39.3682791491602;
            _fromPosition.Longitude = -126.73828125;
            _toPosition = new Location();
            _toPosition.Latitude = 37.1603165467368;
            _toPosition.Longitude = -125.15625;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 37.1603165467368;
            _fromPosition.Longitude = -125.15625;
            _toPosition = new Location();
            _toPosition.Latitude = 34.957995310868;
            _toPosition.Longitude = -123.57421875;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 34.957995310868;
            _fromPosition.Longitude = -123.57421875;
            _toPosition = new Location();
            _toPosition.Latitude = 32.6948659778751;
            _toPosition.Longitude = -121.9921875;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 32.6948659778751;
            _fromPosition.Longitude = -121.9921875;
            _toPosition = new Location();
            _toPosition.Latitude = 30.3728751881181;
            _toPosition.Longitude = -120.41015625;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 30.3728751881181;
            _fromPosition.Longitude = -120.41015625;
            _toPosition = new Location();
            _toPosition.Latitude = 27.9944014110462;
            _toPosition.Longitude = -118.65234375;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 27.9944014110462;
            _fromPosition.Longitude = -118.65234375;
            _toPosition = new Location();
            _toPosition.Latitude = 25.5622650144275;
            _toPosition.Longitude = -116.89453125;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));
            _fromPosition = new Location();
            _fromPosition.Latitude = 25.5622650144275;
            _fromPosition.Longitude = -116.89453125;
            _toPosition = new Location();
            _toPosition.Latitude = 23.0797317624499;
            _toPosition.Longitude = -115.13671875;

            positions.Add(new PositionViewModel(_fromPosition, _toPosition, 1.0, 90.0));

            // The list is assigned once, after it is complete, so the VesselPosition setter raises
            // a single change notification for the whole track.
            this.VesselPosition = positions;
        }
        #endregion [Private Methods]

        #region [Cleanup]

        /// <summary>
        /// Each collection is cleaned or cleared and then set to null, so later reads find null
        /// instead of torn-down objects. base.Cleanup runs last, after every field of this class
        /// has been released.
        /// </summary>
        public override void Cleanup()
        {



            if (TripParts != null)
            {
                TripParts.Cleanup();
                TripParts = null;
            }
            if (Cities != null)
            {
                Cities.Cleanup();
                Cities = null;
            }
            // VesselPosition is a plain List, so it is cleared rather than given a Cleanup call.
            if (VesselPosition != null)
            {
                VesselPosition.Clear();
                VesselPosition = null;
            }

            // _coordinateList has no public property and is cleaned up through the field directly.
            if (_coordinateList != null)
            {
                _coordinateList.Cleanup();
                _coordinateList = null;
            }
            if (LocationList != null)
            {
                LocationList.Clear();
                LocationList = null;
            }
            if (RegionCollection != null)
            {
                RegionCollection.Clear();
                RegionCollection = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
