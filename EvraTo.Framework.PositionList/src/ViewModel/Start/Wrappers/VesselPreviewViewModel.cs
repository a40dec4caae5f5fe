/*
 * Holds one vessel's live state for a position list and map: its latest report time, position,
 * course, speed, weather and an optional track of past segments. Two refresh methods fill the same
 * properties. RefreshPositionFromCache uses the routing service's current-location and
 * dated-history calls, while RefreshPosition uses the vessel info service plus a separate weather
 * lookup. Both store the map-centring callback first, because the constructor's PropertyChanged
 * handler invokes it whenever Location changes. A track is built only when showJourney is true and
 * Positions is null, and ResetPositionTolerance later flags its segments against speed limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PositionList.ViewModel.Start.Wrappers
{
    /// <summary>
    /// Wraps a VesselPreview passed to the base constructor and exposed as Entity; every property
    /// setter goes through Set so bindings are notified of changes.
    /// </summary>
    public class VesselPreviewViewModel : BaseScrollItem<VesselPreview>
    {

        /// <summary>
        /// Map-centring callback from the latest refresh call; it is invoked with the new Location
        /// each time Location changes, and is null until a refresh has run.
        /// </summary>
        private Action<Location, int, int> _centreMapAction;
        private bool _isChecked;
        private DateTime? _lastReported;
        private Location _location;
        private bool _isLoaded;
        private bool _isPositionValid;
        private double _angle;
        private double _speedReported;
        private List<PositionViewModel> _positions;

        /// <summary>
        /// Built lazily by the Actions getter.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _actions;
        private double _AirPressure;
        private int _WindDirection;
        private double _WindSpeed;
        private int _waveDirection;
        private int _waveHeight;
        private DateTime _ForecastTime;
        private bool _isLocationDataNotAvaiable;


        public string VesselId
        {
            // Null when no entity is attached.
            get { return Entity?.Id; }
        }

        public string ManagementStatus
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.Status;
                }
                else
                {
                    // Fallback text returned whenever Entity is null.
                    return "Unknown";
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                Set(() => IsChecked, ref _isChecked, value);
            }
        }

        public DateTime? LastReported
        {
            get
            {
                return _lastReported;
            }
            set
            {
                Set(() => LastReported, ref _lastReported, value);
            }
        }

        /// <summary>
        /// Assigning a new value raises PropertyChanged, which the handler registered in the
        /// constructor turns into a map-centring call.
        /// </summary>
        public Location Location
        {
            get { return _location; }
            set
            {
                Set(() => Location, ref _location, value);
            }
        }

        /// <summary>
        /// Becomes true only at the end of a refresh that reached a service call, and stays false
        /// when the entity or its Imo is missing.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            private set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        /// <summary>
        /// True when the last report is no more than one day old, as computed by both refresh
        /// methods.
        /// </summary>
        public bool IsPositionValid
        {
            get
            {
                return _isPositionValid;
            }
            set { Set(() => IsPositionValid, ref _isPositionValid, value); }
        }

        public double Angle
        {
            get
            {
                return _angle;
            }
            private set { Set(() => Angle, ref _angle, value); }
        }

        public double SpeedReported
        {
            get
            {
                return _speedReported;
            }
            private set { Set(() => SpeedReported, ref _speedReported, value); }
        }

        /// <summary>
        /// Track segments for the journey view; null when no journey is shown, and always replaced
        /// as a whole list, so bindings see a single property change.
        /// </summary>
        public List<PositionViewModel> Positions { 
            get {
                return _positions;
            }
            set { 

                Set(() => Positions, ref _positions, value);
            } 
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Created on first read from GetActions and reused after that.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetActions())); }
        }

        public double AirPressure
        {
            get
            {
                return _AirPressure;
            }
            set
            {
                Set(() => AirPressure, ref _AirPressure, value);
            }
        }

        public int WindDirection
        {
            get
            {
                return _WindDirection;
            }
            set
            {
                Set(() => WindDirection, ref _WindDirection, value);
            }
        }

        public double WindSpeed
        {
            get
            {
                return _WindSpeed;
            }
            set
            {
                Set(() => WindSpeed, ref _WindSpeed, value);
            }
        }

        public int WaveDirection
        {
            get
            {
                return _waveDirection;
            }
            set
            {
                Set(() => WaveDirection, ref _waveDirection, value);
            }
        }

        public int WaveHeight
        {
            get
            {
                return _waveHeight;
            }
            set
            {
                Set(() => WaveHeight, ref _waveHeight, value);
            }
        }

        public DateTime ForecastTime
        {
            get
            {
                return _ForecastTime;
            }
            set
            {
                Set(() => ForecastTime, ref _ForecastTime, value);
            }
        }

        /// <summary>
        /// Set only by RefreshPositionFromCache, and true when the routing service returned no
        /// current location.
        /// </summary>
        public bool IsLocationDataNotAvailable
        {
            get
            {
                return _isLocationDataNotAvaiable;
            }
            set
            {
                Set(() => IsLocationDataNotAvailable, ref _isLocationDataNotAvaiable, value);
            }
        }

        public VesselPreviewViewModel(VesselPreview entity) : base(entity)
        {
            // Subscribes to its own notifications so that a changed Location recentres the map
            // through _centreMapAction.
            PropertyChanged += VesselPreviewViewModel_PropertyChanged;
        }

        private void VesselPreviewViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case (nameof(Location)):
                    // Runs after every Location change, including the reset to (0, 0) when no data
                    // is found, and does nothing until a refresh has stored a callback.
                    _centreMapAction?.Invoke(Location, 0, 0);
                    break;
                case (nameof(Positions)):
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does not subscribe to PropertyChanged, so Location changes on an instance built this way
        /// never call the centring callback.
        /// </summary>
        public VesselPreviewViewModel()
        {
        }

        /// <summary>
        /// Loads the current position, speed and weather from the routing service. When showJourney
        /// is true it also loads the dated history between fromDate and toDate, widened by six
        /// hours on each side. Does nothing when there is no entity or its Imo is blank.
        /// </summary>
        public async Task RefreshPositionFromCache(CancellationToken token, Action<Location, int, int> centreMapAction, bool showJourney, DateTime fromDate, DateTime? toDate)
        {
            // Clearing Positions first means the journey branch below always rebuilds the track
            // when showJourney is true.
            Positions = null;
            IsLocationDataNotAvailable = false;
            // Stored before any Location assignment so that the PropertyChanged handler uses this
            // call's callback.
            _centreMapAction = centreMapAction;
            // Writing the field directly clears the previous position without raising
            // PropertyChanged, so the map is recentred only when a new Location is assigned below.
            _location = default;
            if (Entity != null)
            {
                if (string.IsNullOrWhiteSpace(Entity.Imo) == false)
                {
                    // Paired with RemoveIsBusy in the finally block, so the busy state is released
                    // even when the wait is cancelled or a service call throws.
                    AddIsBusy();
                    try
                    {

                    // WithWaitCancellation lets the token end the wait for the current location.
                    var info = await VMService.DataService.RoutingForVesselService.GetCurrentLocation(Entity.Imo).WithWaitCancellation(token);
                    if (info != null && info.Location != null)
                    {
                        LastReported = info.DateReported;
                        // Reports older than one day mark the position invalid; for example, a
                        // report 30 hours old gives false and one 5 hours old gives true.
                        if (LastReported < DateTime.Now.AddDays(-1))
                        {
                            IsPositionValid = false;
                        }
                        else
                        {
                            IsPositionValid = true;
                        }
                        // A point with a zero latitude or longitude is not assigned, so Location
                        // keeps the value reset above and the map is not recentred.
                        if(info.Location.Latitude!=0 && info.Location.Longitude!=0)
                        Location = new Location(info.Location.Latitude, info.Location.Longitude);
                        Angle = Math.Round(Convert.ToDouble(info.Cog), 1);
                        // Speed over ground is scaled by 0.539957, the kilometre-to-nautical-mile
                        // ratio, and rounded to one decimal, so 20 becomes 10.8.
                        SpeedReported = Math.Round(Convert.ToDouble(info.Sog * 0.539957), 1);

                        if (info.Weather!=null && info.Weather.objects.Any())
                        {
                            // The pressure value is scaled by 0.01 and rounded below; for example,
                            // 101325 gives 1013.
                            double Pressure = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("PRMSL_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault()) * 0.01;
                            double UWindSpeed = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("U_GRD_GDS0_HTGL_10")).Select(x => x.value).FirstOrDefault());
                            double VWindSpeed = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("V_GRD_GDS0_HTGL_10")).Select(x => x.value).FirstOrDefault());

                            double primaryWaveDirection = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("DIRPW_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault());
                            double windWaveHeight = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("HTSGW_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault());
                            DateTime LastForecast = Convert.ToDateTime(info.Weather.meta.nearest_time);

                            AirPressure = Math.Round(Pressure);
                            // Wind speed is the length of the (U, V) vector times 1.94384, the
                            // metres-per-second-to-knots factor, rounded to one decimal; U = 3 and
                            // V = 4 give 5 × 1.94384 = 9.7.
                            WindSpeed = Math.Round(Math.Sqrt(UWindSpeed * UWindSpeed + VWindSpeed * VWindSpeed) * 1.94384, 1);
                            // 57.29577951308232 is degrees per radian. Negating both components
                            // gives the direction the wind comes from: U = 0, V = −5 gives
                            // atan2(0, 5) = 0°, and U = 5, V = 0 gives −90°, which the next step
                            // shifts to 270°.
                            WindDirection = Convert.ToInt32(57.29577951308232 * Math.Atan2(-UWindSpeed, -VWindSpeed));
                            // Atan2 returns values from −180° to 180°, so adding 360 moves
                            // negative results into the 0 to 360 range.
                            if (WindDirection < 0)
                                WindDirection += 360;
                            else if (WindDirection > 360)
                                WindDirection -= 360;

                            // Convert.ToInt32 rounds to the nearest integer and sends halves to
                            // the even value, so 2.5 becomes 2 and 3.5 becomes 4.
                            WaveDirection = Convert.ToInt32(primaryWaveDirection);
                            WaveHeight = Convert.ToInt32(windWaveHeight);
                            ForecastTime = LastForecast;
                        }
                        else
                        {
                            // Set defaults in case of no data, so that VMG values can be updated in time period selection
                            AirPressure = 0;
                            WindSpeed = 0;
                            WindDirection = 0;
                            ForecastTime = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        // With no current location, the flag is raised and every position field is
                        // reset; setting Location to (0, 0) still triggers the centring callback.
                        IsLocationDataNotAvailable = true;
                        LastReported = null;
                        Location = new Location(0, 0);
                        Angle = 0;
                        SpeedReported = 0;
                        IsPositionValid = false;
                    }
                    // Set before the history lookup, so IsLoaded is already true while the track
                    // is being fetched.
                    IsLoaded = true;
                    // Positions was cleared at the start, so this branch runs whenever showJourney
                    // is true and the service returned anything, even without a location.
                    if (info != null && Positions == null && showJourney)
                    {
                        Positions = null;
                        fromDate = fromDate.AddHours(-6);
                        // End of the history window: without toDate it is the last report time, or
                        // now when there is none; with toDate it is six hours past it. For
                        // example, fromDate 08:00 and toDate 20:00 request 02:00 to 02:00 the next
                        // day.
                        var dateTo = !toDate.HasValue == true ? LastReported == null ? DateTime.Now : LastReported.Value : toDate.Value.AddHours(6);

                        List<EvraTo.Framework.Common.Model.VesselRoutingInfo.InsightInfo> positions = null;

                        positions = await VMService.DataService.RoutingForVesselService.GetCurrentLocationByDate(Entity.Imo, fromDate, dateTo);


                        if (positions != null && positions.Any())
                        {
                            // Sorted by report time so each segment runs from a point to the next
                            // later one.
                            positions = positions.OrderBy(e => e.dateReported).ToList();
                            List<PositionViewModel> locs = new List<PositionViewModel>();
                            var opac = 1d / (positions.Count / 2);
                            // Runs one step ahead of x. It is incremented at the top of every
                            // iteration, including those ended by continue, so inside the body it
                            // always equals x + 1.
                            int nextIndex = 0;

                            for (int x = 0; x < positions.Count; x++)
                            {

                                nextIndex++;
                                if (nextIndex < positions.Count)
                                {
                                    float lastLon = positions[x].location.longitude;
                                    float nextLon = positions[nextIndex].location.longitude;
                                    // A jump between east of 120° and west of -120°, in either
                                    // direction, crosses the date line. A straight segment would
                                    // span the whole map, so no segment is drawn from this point.
                                    if ((lastLon > 120f && nextLon < -120f) || (lastLon < -120f && nextLon > 120f))
                                    {
                                        // ignore - cannot draw straight line
                                        continue;
                                    }
                                }

                                if (nextIndex < positions.Count)
                                {
                                    // Ordinary segment from point x to the following point,
                                    // carrying the course and the source record of point x.
                                    locs.Add(new PositionViewModel(new Location(positions[x].location.latitude, positions[x].location.longitude),
                                                              new Location(positions[nextIndex].location.latitude, positions[nextIndex].location.longitude), 100,
                                                              (double)positions[x].cog, Entity
                                                              , positions[x]
                                                              ));

                                }
                                else
                                {
                                    // For the last history point, when there is no current report
                                    // time or the window ends before it, a zero-length segment
                                    // marks only the final point.
                                    if ((nextIndex == positions.Count && LastReported == null) || (LastReported is DateTime && dateTo < LastReported))
                                    {
                                        locs.Add(new PositionViewModel(new Location(positions[x].location.latitude, positions[x].location.longitude),
                                                          new Location(positions[x].location.latitude, positions[x].location.longitude), 100,
                                                          (double)positions[x].cog, Entity
                                                          ,positions[x]
                                                          ));

                                    }
                                    // if the date indicates that the item being processed is actually the one which REPLACES reportedPosition then
                                    // don't do it.
                                    else if (nextIndex == positions.Count && LastReported is DateTime && dateTo >= LastReported)
                                    {
                                        // Steps back to the last history point so the closing
                                        // segment runs from it to the current reported position;
                                        // this is the final iteration, so no other point is
                                        // affected.
                                        nextIndex--;
                                        locs.Add(new PositionViewModel(new Location(positions[nextIndex].location.latitude, positions[nextIndex].location.longitude),
                                                              new Location(info.Location.Latitude, info.Location.Longitude), 100,
                                                              (double)positions[nextIndex].cog, Entity
                                                              ,positions[nextIndex]
                                                              ));
                                    }
                                }
                            }
                            // Assigned as a new list, so a single notification refreshes the drawn
                            // track.
                            Positions = locs;
                        }
                    }
                    else if (Positions != null && showJourney==false)
                    {
                        Positions = null;
                    }
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the current position from the vessel info service, then the weather for that
        /// position through a second call, and returns the resulting Location. With showJourney it
        /// also builds a thinned track covering the seven days before the last report. Returns the
        /// reset default when there is no entity or Imo.
        /// </summary>
        public async Task<Location> RefreshPosition(CancellationToken token, Action<Location, int, int> centreMapAction, bool showJourney)
        {
            _centreMapAction = centreMapAction;
            _location = default;
            if(Entity!=null)
            {
                if (string.IsNullOrWhiteSpace(Entity.Imo) == false)
                {
                    AddIsBusy();

                    // The token is passed both to the service call and to the wait.
                    var info = await VMService.VesselInfoService.GetVesselInfo(Entity.Imo, token).WithWaitCancellation(token);
                    if (info != null)
                    {

                        LastReported = new DateTime?(info.LastPositionReported);
                        if (LastReported < DateTime.Now.AddDays(-1))
                        {
                            IsPositionValid = false;
                        }
                        else
                        {
                            IsPositionValid = true;
                        }

                        // Assigned without the zero check used in the cache path, so a (0, 0)
                        // position from the service is shown and recentres the map.
                        Location = info.Location;
                        Angle = Math.Round(Convert.ToDouble(info.Cog), 1);
                        SpeedReported = Math.Round(Convert.ToDouble(info.Sog_Reported * 0.539957), 1);


                        // The weather lookup comes after the position call because it needs
                        // info.Location.
                        var weatherInfo = await VMService.VesselInfoService.GetWeatherInfo(info.Location, token).WithWaitCancellation(token);
                        if (weatherInfo != null)
                        {
                            // Here the pressure is only rounded, with no scaling.
                            AirPressure = Math.Round(Convert.ToDouble(weatherInfo.Pressure));
                            WindSpeed = Math.Round(Math.Sqrt(weatherInfo.UWindSpeed * weatherInfo.UWindSpeed + weatherInfo.VWindSpeed * weatherInfo.VWindSpeed) * 1.94384, 1);
                            WindDirection = Convert.ToInt32(57.29577951308232 * Math.Atan2(-weatherInfo.UWindSpeed, -weatherInfo.VWindSpeed));
                            if (WindDirection < 0)
                                WindDirection += 360;
                            else if (WindDirection > 360)
                                WindDirection -= 360;

                            WaveDirection = Convert.ToInt32(weatherInfo.PrimaryWavedirection);
                            WaveHeight = Convert.ToInt32(weatherInfo.WindWaveHeight);
                            ForecastTime = weatherInfo.LastForecast;

                        }
                        else
                        {
                            // Set defaults in case of no data, so that VMG values can be updated in time period selection
                            AirPressure = 0;
                            WindSpeed = 0;
                            WindDirection = 0;
                            ForecastTime = DateTime.MinValue;

                        }
                    }
                    else
                    {
                        LastReported = null;
                        Location = new Location(0, 0);
                        Angle = 0;
                        SpeedReported = 0;
                        IsPositionValid = false;
                    }
                    IsLoaded = true;
                    if (info != null && Positions == null && showJourney)
                    {
                        Positions = null;
                        var dateTo = LastReported == null ? DateTime.Now : LastReported.Value;
                        // The window runs from seven days before the last report up to the report
                        // itself; a report at noon on the 10th requests noon on the 3rd to noon on
                        // the 10th.
                        var positions = await VMService.VesselInfoService.GetVesselPositionsInRange(info.Id, info.LastPositionReported.AddDays(-7), dateTo, token);

                        if (positions != null )
                        {
                            List<PositionViewModel> locs = new List<PositionViewModel>();

                            // Points to drop are gathered first and removed after the scan, so the
                            // indices used during the scan stay valid.
                            List<PolestarVesselPosition> deleted = new List<PolestarVesselPosition>();
                            double lastLat = 0;
                            double lastLon = 0;
                            // Set after dropping a point whose gap measured below 2; while it is
                            // true, the next point is kept whatever its distance.
                            bool stationary = false;
                            for (int x = 0; x < positions.Count; x++)
                            {

                                int nextIndex = x + 1;

                                if (nextIndex < positions.Count)
                                {
                                    // The first point is never dropped, and the last point is
                                    // never tested because it has no successor, so both ends of
                                    // the track survive.
                                    if (x>0)
                                    {
                                        // Measures from the last kept point to the point after x,
                                        // so x is dropped when its neighbours are close enough to
                                        // join directly. With points 10 apart on a line and A
                                        // kept, B is dropped because A to C is 20, and C is kept
                                        // because A to D is 30.
                                        var distance = VMService.VesselInfoService.DistanceTo(lastLat, lastLon, positions[nextIndex].Location.Latitude, positions[nextIndex].Location.Longitude, 'K');
                                        if (distance < 30 && !stationary)
                                        {
                                            // After a very short gap the flag makes the following
                                            // point a keeper, so a run of near-identical points is
                                            // thinned to every other point instead of removed.
                                            if (distance < 2)
                                                stationary = true;

                                            deleted.Add(positions[x]);
                                            continue;
                                        }
                                        else
                                        {
                                            stationary = false;

                                        }
                                    }
                                    // Only kept points update the reference position.
                                    lastLat = positions[x].Location.Latitude;
                                    lastLon = positions[x].Location.Longitude;
                                }
                            }

                            foreach (var delete in deleted)
                            {
                                // Removes each collected entry from positions.
                                positions.Remove(delete);
                            }

                            // Per-step factor for the segments: Count / 2 is integer division, so
                            // 10 points give 1 / 5 = 0.2.
                            var opac = 1d / (positions.Count / 2);
                            for (int x = 0; x < positions.Count; x++)
                            {

                                int nextIndex = x + 1;

                                if (nextIndex < positions.Count)
                                {
                                    // Each segment gets the factor (Count − nextIndex) × opac,
                                    // which falls by opac along the list; with 10 points the first
                                    // segment gets 9 × 0.2 = 1.8 and the last gets 0.2.
                                    locs.Add(new PositionViewModel(positions[x].Location,
                                                              positions[nextIndex].Location, (positions.Count - nextIndex) * opac,
                                                              positions[x].Angle, Entity
                                                              ,null));

                                }
                            }
                            Positions = locs;
                        }
                    }
                    // Releases the busy state taken at the start of this branch.
                    RemoveIsBusy();
                }
            }
            return Location;
        }

        private void Positions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Flags each track segment whose reported speed lies outside the given range. A null bound
        /// makes its lifted comparison false, so a null limit never flags a segment; with min 10
        /// and max null, only speeds below 10 are flagged. Positions must be non-null when this is
        /// called.
        /// </summary>
        public void ResetPositionTolerance(double? charterSpeedMinTolerance, double? charterSpeedMaxTolerance)
        {
            foreach (var position in Positions)
            {
                if (position.SpeedReported > charterSpeedMaxTolerance || position.SpeedReported < charterSpeedMinTolerance)
                    position.IswithinCharterTolerance = false;
                else
                    position.IswithinCharterTolerance = true;
            }

            // The list instance is unchanged, so the property is raised by name to make bindings
            // re-read the segments' flags.
            RaisePropertyChanged("Positions");
        }

        private List<MenuItem> GetActions()
        {
            var actions = new List<MenuItem>();

            return actions;
        }

    }
}
