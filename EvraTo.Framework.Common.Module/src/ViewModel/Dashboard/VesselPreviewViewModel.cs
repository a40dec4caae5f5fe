/*
 * Backs one vessel's preview on the dashboard map. It wraps a VesselPreview entity and fills
 * bindable properties from the routing, voyage and replication services. RefreshVessel drives the
 * main path: RefreshPositionFromCache sets the tracked fix, weather readings and a trail of
 * PositionViewModel segments, and falls back to the latest noon report when the fix is stale;
 * replication state and charter route figures follow. GetVesselVoyagDetails runs from a command
 * and loads charter and port details once, keeping them in VesseRoutDetails. The map owner
 * supplies a centring callback that is invoked with a location and a window size, and Cleanup
 * releases commands, plots and that callback.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselRoutingInfo;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ColourResource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Map;
using System.Collections.ObjectModel;
using VoyageLandingPageDetails = EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageLandingPageDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.Dashboard
{
    public partial class VesselPreviewViewModel : BaseScrollItem<VesselPreview>
    {
        #region Fields

        /// <summary>
        /// Flags that gate map recentring in WindowWidthChanged: after a width change, the callback
        /// runs only when one of these is true.
        /// </summary>
        private bool _IsWindowWidthChanged = false;
        private bool _IsWindowHeightChanged = false;

        /// <summary>
        /// Centring callback supplied by the owner, taking a location, a height and a width. It may
        /// be null, and each of the three places that invoke it checks for null first.
        /// </summary>
        private Action<Location, int, int> _centreMapAction;
        private bool _isChecked = false;
        private DateTime? _lastReported;
        /// <summary>
        /// Backing store for Location. RefreshPositionFromCache resets it to an empty Location at
        /// the start through the field, so that reset raises no change notification.
        /// </summary>
        private Location _location;
        private List<PositionViewModel> _vesselCompletePlot;
        private List<PositionViewModel> _vesselFuturePlot;
        /// <summary>
        /// Filled only by OverlayWeatherWarnings and returned as is by the VesselWeatherLocations
        /// getter.
        /// </summary>
        private ObservableCollection<JourneyRoutesWeatherWpf> _vesselWeatherLocations;
        private List<MapLine> _vesselFuturePlotWeather;

        private ObservableCollection<MapLine> _seaRoutesWeatherFuturePlotRed;
        private ObservableCollection<MapLine> _seaRoutesWeatherFuturePlotOrange;
        private ObservableCollection<MapLine> _seaRoutesWeatherFuturePlotYellow;
        private ObservableCollection<MapLine> _seaRoutesWeatherFuturePlotGreen;




        private bool _isLoaded;
        private bool _isPositionValid;
        private string _positionPopupLabel;
        private double _angle;
        private double _speedReported;

        private List<PositionViewModel> _positions;

        private double _AirPressure;
        private int _WindDirection;

        private double _WindSpeed;
        private int _waveDirection;
        private int _waveHeight;

        private DateTime _ForecastTime;


        private int _WindowWidth;
        private int _WindowHeight;

        private bool _isOutwithCharter;
        private bool _isSevereWeather;

        private bool _hasReplicationIssue;
        private string _replicationType;
        private DateTime _lastReplicated;

        private bool _isJourneyComplete;
        private string _fromPortName;
        private string _toPortId;
        private string _toPortName;
        private DateTime? _faopDate;
        private DateTime? _eospDate;
        private double _charterSpeed;
        private double _charterFuel;
        private double _averageSpeed;
        private double _averageFuel;


        private bool _isCharterWeatherExpanded;

        private bool _hasToPortAlert = false;
        /// <summary>
        /// Voyage summary rows. A non-null value also marks that GetVesselVoyagDetails has already
        /// loaded, so later calls stop early until Cleanup sets it back to null.
        /// </summary>
        private List<Lookup> _vesseRoutDetails;
        private DateTime? _nextPortDate;
        private string _plaId;
        private DateTime? _toPortDate;
        private string _nextPortId;
        private string _nextPortName;
        private string _toCntCode;
        private string _nextPortCntCode;
        private bool _isBarbs = false;

        private ICommand _WindowHeightChanged;
        private ICommand _WindowWidthChanged;

        #endregion

        #region Properties

        public string ManagementStatus
        {
            get
            {
                // Falls back to the literal text Unknown when there is no entity.
                if (Entity != null) { return Entity.Status; }
                else { return "Unknown"; }
            }
        }

        public ObservableCollection<JourneyRoutesWeatherWpf> VesselWeatherLocations
        {
            get
            {
                // Copies the current IsBarbs onto every item on each read, so a change to IsBarbs
                // reaches the items the next time a binding reads this property.
                _vesselWeatherLocations.ForEach(x => x.IsBarbs = this.IsBarbs);
                return _vesselWeatherLocations;
            }
        }
        
        public ICommand WindowHeightChangedCommand
        {
            // Created on first read and cached; the command passes its raw parameter to
            // WindowHeightChanged.
            get { return _WindowHeightChanged ?? (_WindowHeightChanged = new RelayCommand<object>(WindowHeightChanged)); }
        }

        public ICommand WindowWidthChangedCommand
        {
            get { return _WindowWidthChanged ?? (_WindowWidthChanged = new RelayCommand<object>(WindowWidthChanged)); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command below is created on first read and cached in its field. Cleanup clears
        /// these fields for every command except the dashboard one, so a later read would build a
        /// new instance.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        public RelayCommand NavigateVoyageReportingCommand
        {
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport)); }
        }

        private RelayCommand _navigateVesselDetailsCommand;
        public RelayCommand NavigateVesselDetailsCommand
        {
            get { return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails)); }
        }

        private RelayCommand _navigateVesselDashboardCommand;
        public RelayCommand NavigateVesselDashboardCommand
        {
            get
            {
                // Pairs NavigateVesselDashboard with CanNavigateVesselDashboard, so a bound
                // control is disabled while the entity or its Id is missing.
                return _navigateVesselDashboardCommand
                    ?? (_navigateVesselDashboardCommand = new RelayCommand(NavigateVesselDashboard, CanNavigateVesselDashboard));
            }
        }

        private RelayCommand _getVesselVoyagDetailsCommand;
        public RelayCommand GetVesselVoyagDetailsCommand
        {
            // Wraps the load in an async lambda, so the command returns at the first await that
            // yields and the load carries on by itself.
            get { return _getVesselVoyagDetailsCommand ?? (_getVesselVoyagDetailsCommand = new RelayCommand(async () => await GetVesselVoyagDetails())); }
        }

        private RelayCommand<VesselPreviewViewModel> _getToPortServicesInfoCommand;
        public RelayCommand<VesselPreviewViewModel> GetToPortServicesInfoCommand
        {
            // Takes a vessel view model as its parameter and hands it to GetPortServiceDetails,
            // which does nothing for a null one.
            get { return _getToPortServicesInfoCommand ?? (_getToPortServicesInfoCommand = new RelayCommand<VesselPreviewViewModel>(GetPortServiceDetails)); }
        }

        #endregion

        /// <summary>
        /// Main constructor, to which every other constructor chains. It subscribes to
        /// PropertyChanged, and Cleanup later removes that subscription.
        /// </summary>
        public VesselPreviewViewModel(INavigationContext context, VesselPreview entity, Action<Location, int, int> centreMapAction)
            : base(entity, context)
        {
            _centreMapAction = centreMapAction;

            this.PropertyChanged += VesselPreviewViewModel_PropertyChanged;
        }

        /// <summary>
        /// Subscribed in the constructor and removed in Cleanup; its body does nothing for any
        /// change.
        /// </summary>
        private void VesselPreviewViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void NavigateVoyageReport()
        {
            // Opens voyage reporting for this vessel over a 60-day window, from 30 days before now
            // to 30 days after. The vessel detail passed on is a new VesselPreview carrying only
            // Id and Name.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new ModuleNavigation.VoyageReporting.VoyageListParameter() { FilterStartDate = DateTime.Now.AddDays(-30), FilterEndDate = DateTime.Now.AddDays(30), VesselDetail = new VesselPreview() { Id = this.Entity.Id, Name = this.Entity.Name }, VesselId = this.Entity.Id });
        }

        public void NavigateVesselDetails()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigateItem(Entity.Id, false, false);
        }

        private void NavigateVesselDashboard()
        {
            // Repeats the CanExecute test because Execute can be called directly, which bypasses
            // the check that a bound control makes.
            if (!CanNavigateVesselDashboard())
            {
                return;
            }
            VMService.ModuleNavigationService.Home.NavigateVesselOverview(Entity.Id);
        }

        private void WindowHeightChanged(object param)
        {
            // A null parameter leaves the height unchanged. Otherwise Convert.ToInt32 rounds a
            // double with halves going to the even integer, so 812.5 becomes 812 and 813.5 becomes
            // 814.
            if (param == default(object)) { return; }
            WindowHeight = Convert.ToInt32(param);
        }

        private void WindowWidthChanged(object param)
        {
            if (param == default(object)) { return; }
            WindowWidth = Convert.ToInt32(param);
            // Only a width change can recentre the map, and only when a callback exists and one of
            // the two change flags is set. The height passed is whatever a height change stored
            // earlier.
            if (_centreMapAction != null && (_IsWindowWidthChanged || _IsWindowHeightChanged))
            {
                _centreMapAction.Invoke(Location, WindowHeight, WindowWidth);
            }
        }

        private async Task GetVesselReplicationState()
        {
            // Reads this vessel's replication entries. A null or empty result leaves the three
            // replication properties as they were.
            var replication = await VMService.DataService.SuperintendentDashboardService.GetMissingReplicationCountData(Entity.Id);
            if (replication != null && replication.Any())
            {
                // The entry with the newest LastReplicatedDate supplies the date and transport
                // text that are shown.
                var latest = replication.OrderByDescending(x => x.LastReplicatedDate).First();
                LastReplicated = latest.LastReplicatedDate;
                ReplicationType = latest.TransportDesc;
                // The issue flag checks every entry, not just the latest one. Any entry overdue by
                // 2 or more days sets it, so entries overdue by 0 and 3 days give true.
                HasReplicationIssue = replication.Where(x => x.OverdueReplicationDays >= 2).Any();
            }
        }

        private void SetRouteInfo(RouteDetails route)
        {
            // A null route changes nothing, so earlier route values stay on screen.
            if (route != null)
            {
                IsJourneyComplete = route.journeyCompleted;
                // Port name and country are joined with one space, so a name A and a country B
                // give the text A B.
                FromPortName = $"{route.startPortName} {route.startPortCountry}";
                ToPortName = $"{route.endPortName} {route.endPortCountry}";

                FaopDate = route.journeyStartDate;
                // The end date is the completion date for a finished journey and the ETA
                // otherwise. GetVesselVoyagDetails may later overwrite EospDate from voyage data.
                EospDate = route.journeyCompleted ? route.journeyCompletedDate : route.eta;

                // Missing values become 0. Each present value is rounded to one decimal before the
                // charter check below uses it.
                CharterSpeed = route.charterSpeed.HasValue ? Math.Round(route.charterSpeed.Value, 1) : 0;
                CharterFuel = route.charterFuelOil.HasValue ? Math.Round(route.charterFuelOil.Value, 1) : 0;
                AverageSpeed = route.averageNoonReportSpeed.HasValue ? Math.Round(route.averageNoonReportSpeed.Value, 1) : 0;
                AverageFuel = route.averageNoonReportFuelOil.HasValue ? Math.Round(route.averageNoonReportFuelOil.Value, 1) : 0;

                // Flags an unfinished journey when the average speed is 10 percent or more off
                // charter speed in either direction, or the average fuel is 10 percent or more
                // above charter fuel. A zero on either side of a pair skips that pair. With
                // charter speed 12, averages of 13.5 or 10.5 flag it and 11 does not; with charter
                // fuel 30, an average of 34 flags it and 31 does not.
                if (!IsJourneyComplete && ((AverageSpeed > 0 && CharterSpeed > 0 && (AverageSpeed >= CharterSpeed * 1.1 || AverageSpeed <= CharterSpeed * 0.9)) || ((AverageFuel > 0 && CharterFuel > 0 && AverageFuel >= CharterFuel * 1.1))))
                    IsOutwithCharter = true;
                else IsOutwithCharter = false;
            }
        }

        private async Task GetVesselVoyagDetails()
        {
            // Recentres the map and sends the vessel Id with the SetDefaultVesselPosition token
            // before any check, so both happen on every invocation, including when the details are
            // already loaded.
            if (_centreMapAction != null)
            {
                _centreMapAction.Invoke(Location, WindowHeight, WindowWidth);
            }
            Messenger.Default.Send(Entity.Id, "SetDefaultVesselPosition");
            // Details load only once: a non-null VesseRoutDetails ends the method here.
            if (Entity == null || VesseRoutDetails != null)
            {
                return;
            }
            ReleaseCurrentCancelationToken();
            // This token goes to the service call. A cancellation is caught below and leaves
            // voyageLanding null, so nothing further is set.
            var token = CreateCurrentCancelationToken();
            List<VoyageLandingPageDetails> voyageLanding = null;
            // Drops the Local kind from the current time, so the request carries the clock reading
            // with no zone attached.
            var currentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

            var filter = new UserMenuItem() { Identifier = Entity.Id, UserMenuItemType = UserMenuItemType.Vessel };
            // Paired with RemoveIsBusy in finally, so the busy state is released on success, on
            // cancellation and when another exception propagates.
            AddIsBusy();
            try
            {
                voyageLanding = await VMService.DataService.VesselServiceCoreAPI.GetVoyageLandingPageDetail(new GetVoyageLandingPageDetailRequest() { ItemType = filter, CurrentDate = currentDate }, token);
            }
            catch (OperationCanceledException)
            {
                //Cancellation was canceled to early by the CurrentCancellationToken
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only the first returned entry is read; every value below comes from it.
            if (voyageLanding != null && voyageLanding.Any())
            {
                // The two speed rows are always present, with an empty description when a value is
                // null. The 0.## format shows 12.5 as 12.5 knots and 12.0 as 12 knots.
                VesseRoutDetails = new List<Lookup>
                {
                    new Lookup() { Identifier = "Average Speed", Description = voyageLanding.FirstOrDefault().AvgSpeed == null ? string.Empty : voyageLanding.FirstOrDefault().AvgSpeed.Value.ToString("0.##") + " knots" },
                    new Lookup() { Identifier = "Charter Speed", Description = voyageLanding.FirstOrDefault().CharterSpeed == null ? string.Empty : voyageLanding.FirstOrDefault().CharterSpeed.Value.ToString("0.##") + " knots" }
                };

                // Each charter and average fuel row is added only when its value is present and
                // non-zero, and the rows keep this fixed order. A value of 25.5 adds a row reading
                // 25.5 mt, while 0 or null leaves the row out.
                if (voyageLanding.FirstOrDefault().CharterestFoCons != null && voyageLanding.FirstOrDefault().CharterestFoCons != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Charter Fo", Description = voyageLanding.FirstOrDefault().CharterestFoCons.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().CharterestLsFoCons != null && voyageLanding.FirstOrDefault().CharterestLsFoCons != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Charter LsFo", Description = voyageLanding.FirstOrDefault().CharterestLsFoCons.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().CharterestDoCons != null && voyageLanding.FirstOrDefault().CharterestDoCons != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Charter Do", Description = voyageLanding.FirstOrDefault().CharterestDoCons.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().CharterestGoCons != null && voyageLanding.FirstOrDefault().CharterestGoCons != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Charter Go", Description = voyageLanding.FirstOrDefault().CharterestGoCons.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().CharterestLNGCons != null && voyageLanding.FirstOrDefault().CharterestLNGCons != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Charter LNG", Description = voyageLanding.FirstOrDefault().CharterestLNGCons.Value.ToString("0.##") + " mt" });

                if (voyageLanding.FirstOrDefault().FOConsumption != null && voyageLanding.FirstOrDefault().FOConsumption != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Average FO", Description = voyageLanding.FirstOrDefault().FOConsumption.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().LSFOConsumption != null && voyageLanding.FirstOrDefault().LSFOConsumption != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Average LsFO", Description = voyageLanding.FirstOrDefault().LSFOConsumption.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().DOConsumption != null && voyageLanding.FirstOrDefault().DOConsumption != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Average DO", Description = voyageLanding.FirstOrDefault().DOConsumption.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().GOConsumption != null && voyageLanding.FirstOrDefault().GOConsumption != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Average GO", Description = voyageLanding.FirstOrDefault().GOConsumption.Value.ToString("0.##") + " mt" });
                if (voyageLanding.FirstOrDefault().LNGConsumption != null && voyageLanding.FirstOrDefault().LNGConsumption != 0)
                    VesseRoutDetails.Add(new Lookup() { Identifier = "Average LNG", Description = voyageLanding.FirstOrDefault().LNGConsumption.Value.ToString("0.##") + " mt" });

                // Port fields are replaced only when both the name and its country code are
                // present; otherwise values from SetRouteInfo or an earlier load stay. The id is
                // copied together with them, even when it is null.
                if (voyageLanding.FirstOrDefault().ToPortName != null && voyageLanding.FirstOrDefault().ToCntCode != null)
                {
                    ToPortName = voyageLanding.FirstOrDefault().ToPortName;
                    ToCntCode = voyageLanding.FirstOrDefault().ToCntCode;
                    ToPortId = voyageLanding.FirstOrDefault().ToPortId;
                }
                if (voyageLanding.FirstOrDefault().NextPortName != null && voyageLanding.FirstOrDefault().NextCntCode != null)
                {
                    NextPortName = voyageLanding.FirstOrDefault().NextPortName;
                    NextPortId = voyageLanding.FirstOrDefault().NextPortId;
                    NextPortCntCode = voyageLanding.FirstOrDefault().NextCntCode;
                }
                // Each date, PLA_ID and EospDate is copied only when present, so a null never
                // clears a value that is already held.
                if (voyageLanding.FirstOrDefault().NextPortDate != null)
                {
                    NextPortDate = voyageLanding.FirstOrDefault().NextPortDate;
                }
                if (voyageLanding.FirstOrDefault().ToDate != null)
                {
                    ToPortDate = voyageLanding.FirstOrDefault().ToDate;
                }
                if (voyageLanding.FirstOrDefault().PLA_ID != null)
                {
                    PlaId = voyageLanding.FirstOrDefault().PLA_ID;
                }
                if (voyageLanding.FirstOrDefault().EospDate != null)
                {
                    EospDate = voyageLanding.FirstOrDefault().EospDate;
                }
                // True when either the to-port alert or the next-port alert is true. Null counts
                // as false, so two nulls give false.
                HasToPortAlert = voyageLanding.FirstOrDefault().HasToPortAlert != null && voyageLanding.FirstOrDefault().HasToPortAlert == true ? true : voyageLanding.FirstOrDefault().HasNextPortAlert != null && voyageLanding.FirstOrDefault().HasNextPortAlert == true ? true : false;
                // Expands the charter and weather section; this point is reached only when data
                // came back.
                IsCharterWeatherExpanded = true;
            }
        }

        private void GetPortServiceDetails(VesselPreviewViewModel vessel)
        {
            if (vessel != null)
            {
                // The port is ToPortId, or NextPortId when ToPortId is null or empty. ParentId is
                // this view model's ID, and the vessel Id is read from this view model's entity,
                // not from the parameter.
                Dictionary<string, object> npms = new Dictionary<string, object>();
                npms.Add("ParentId", ID);
                npms.Add("PortId", string.IsNullOrEmpty(vessel.ToPortId) ? vessel.NextPortId : vessel.ToPortId);
                npms.Add("VesselId", Entity.Id);
                VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, npms);
            }
        }

        public async Task RefreshVessel(bool isSingleVessel, DateTime fromDate, DateTime? toDate, RouteDetails route)
        {
            try
            {
                // The position window always starts seven days before today and has no end. The
                // route is applied after the position refresh, and the catch swallows any
                // exception that reaches it, leaving properties as far as they got.
                await RefreshPositionFromCache(DateTime.Today.AddDays(-7), null, isSingleVessel);
                GetVesselReplicationState();
                SetRouteInfo(route);
            }

            catch (Exception)
            {
            }

        }

        private async Task RefreshPositionFromCache(DateTime fromDate, DateTime? toDate, bool isSingleVessel)
        {
            // Clears the trail and the location before loading. Without an entity and a non-blank
            // IMO, nothing below runs and the trail stays empty.
            Positions = new List<PositionViewModel>();
            _location = new Location();
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.Imo))
            {
                AddIsBusy();
                VesselInsightInfo info = await VMService.DataService.RoutingForVesselService.GetCurrentLocation(Entity.Imo);
                if (info != null)
                {
                    LastReported = info.DateReported;
                    PositionPopupLabel = "Last known Position information provided by Polestar";
                    // A fix older than one day marks the position invalid, which enables the
                    // noon-report fallback further down. A null LastReported compares false here,
                    // so it counts as valid.
                    if (LastReported < DateTime.Now.AddDays(-1))
                        IsPositionValid = false;
                    else IsPositionValid = true;
                    // The location is replaced only when both latitude and longitude are non-zero;
                    // otherwise the empty Location set at the start remains.
                    if (info.Location != null && info.Location.Latitude != 0 && info.Location.Longitude != 0)
                        Location = new Location(info.Location.Latitude, info.Location.Longitude);
                    Angle = Math.Round(info.Cog, 1);
                    // Course is rounded to one decimal. Speed is scaled by a fixed factor before
                    // rounding, so a Sog of 20 gives 10.79914, shown as 10.8.
                    SpeedReported = Math.Round(info.Sog * 0.539957, 1);

                    if (info.Weather != null && info.Weather.objects.Any())
                    {
                        double Pressure = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("PRMSL_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault()) * 0.01;

                        double UWindSpeed = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("U_GRD_GDS0_HTGL_10")).Select(x => x.value).FirstOrDefault());
                        double VWindSpeed = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("V_GRD_GDS0_HTGL_10")).Select(x => x.value).FirstOrDefault());
                        double primaryWaveDirection = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("DIRPW_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault());
                        double windWaveHeight = Convert.ToDouble(info.Weather.objects.Where(x => x.name.Equals("HTSGW_GDS0_SFC_10")).Select(x => x.value).FirstOrDefault());

                        DateTime LastForecast = Convert.ToDateTime(info.Weather.meta.nearest_time);

                        AirPressure = Math.Round(Pressure, 0);
                        // Wind speed is the length of the U and V components times a fixed factor,
                        // rounded to one decimal. U 3 and V 4 give a length of 5, then 9.7192,
                        // shown as 9.7.
                        WindSpeed = Math.Round(Math.Sqrt((UWindSpeed * UWindSpeed) + (VWindSpeed * VWindSpeed)) * 1.94384, 1);
                        // Atan2 of the negated components gives degrees between -180 and 180; U 3
                        // and V 4 give about -143. The check below adds 360 to a negative result,
                        // which gives 217 here.
                        WindDirection = Convert.ToInt32(180 / Math.PI * Math.Atan2(-UWindSpeed, -VWindSpeed));

                        if (WindDirection < 0)
                            WindDirection = WindDirection + 360;
                        else if (WindDirection > 360)
                            WindDirection = WindDirection - 360;
                        // Convert.ToInt32 rounds halves to even, so a wave height of 2.5 gives 2
                        // and 3.6 gives 4.
                        WaveDirection = Convert.ToInt32(primaryWaveDirection);
                        WaveHeight = Convert.ToInt32(windWaveHeight);
                        ForecastTime = LastForecast;
                    }
                    else
                    {
                        // With no weather data, wind, pressure and forecast time are reset, while
                        // both wave fields keep their previous values.
                        AirPressure = 0;
                        WindSpeed = 0;
                        WindDirection = 0;
                        ForecastTime = DateTime.MinValue;
                    }

                    if (isSingleVessel && Location != null && _centreMapAction != null)
                    {
                        // For a single vessel the map is centred on the fix, with the fixed values
                        // 0 and -200 passed in place of the window height and width.
                        _centreMapAction.Invoke(Location, 0, -200);
                    }
                }
                else
                {
                    // With no fix, the position is cleared and marked invalid, so the noon-report
                    // fallback below runs.
                    LastReported = null;
                    Location = new Location();
                    Angle = 0;
                    SpeedReported = 0;
                    IsPositionValid = false;
                }

                // Severe weather needs a wind speed of at least 22 and a wave height of at least 4
                // together; 25 with 3 gives false. The values are those currently held, which may
                // come from an earlier refresh wherever this one did not reset them.
                if (WindSpeed >= 22 && WaveHeight >= 4)
                    IsSevereWeather = true;
                else IsSevereWeather = false;


                // When the tracking fix is missing or older than a day, the latest noon report may
                // give a newer position. It replaces the fix when there is no LastReported, or when
                // it is strictly later than LastReported.
                if (!IsPositionValid && !string.IsNullOrEmpty(Entity.Imo))
                {
                    List<NoonReportInfo> noonReports = await VMService.DataService.RoutingForVesselService.GetAllNoonReports(Entity.Imo);
                    if (noonReports != null && noonReports.Any())
                    {
                        // The report with the latest spaDate is taken, whatever order the service
                        // returns them in.
                        var latest = noonReports.OrderByDescending(x => x.spaDate).First();

                        if ((LastReported == null || latest.spaDate > LastReported) && !string.IsNullOrWhiteSpace(latest.coordinates))
                        {
                            // Coordinates are read as longitude first, then latitude: -5.2,50.1
                            // gives latitude 50.1 and longitude -5.2. Any other number of parts
                            // leaves the position unchanged.
                            var splitcoords = latest.coordinates.Split(',');
                            if (splitcoords.Length == 2)
                            {
                                double latidue = Convert.ToDouble(splitcoords[1]);
                                double longitude = Convert.ToDouble(splitcoords[0]);
                                Location = new Location(latidue, longitude);
                                // Noon-report speed is kept to two decimals, unlike the one
                                // decimal used for the tracked fix.
                                SpeedReported = Math.Round(latest.speed, 2);
                                LastReported = latest.spaDate;
                                PositionPopupLabel = $"Last known Position information provided by most recent Sea Passage noon report";
                            }
                        }
                    }
                }
                // Marks the preview loaded once the position is settled, before the trail is
                // fetched.
                IsLoaded = true;

                //get trail points
                if (info != null)
                {
                    // The trail window starts six hours before fromDate. It ends six hours after
                    // toDate, or at LastReported when there is no toDate, or at the current time
                    // when LastReported is also null.
                    fromDate = fromDate.AddHours(-6.0);
                    DateTime dateTo = toDate == null ? LastReported == null ? DateTime.Now : (DateTime)LastReported : toDate.Value.AddHours(6.0);

                    List<InsightInfo> positions = await VMService.DataService.RoutingForVesselService.GetCurrentLocationByDate(Entity.Imo, fromDate, dateTo);
                    if (positions != null && positions.Any())
                    {
                        // Points are sorted oldest first, so each one pairs with the next point in
                        // time.
                        positions = positions.OrderBy(b => b.dateReported).ToList();
                        List<PositionViewModel> locs = new List<PositionViewModel>();
                        // nextIndex stays one ahead of x, including after a skipped pair, so point
                        // x is always joined to point x+1.
                        int nextIndex = 0;
                        for (var x = 0; x < positions.Count; x++)
                        {
                            nextIndex++;
                            if (nextIndex < positions.Count)
                            {
                                var lastLon = positions[x].location.longitude;
                                var nextLon = positions[nextIndex].location.longitude;
                                // Skips a segment that jumps between east of 120°E and west of
                                // 120°W, in either direction, which means the track crosses the
                                // antimeridian. Without the skip, the map would draw a line right
                                // across the whole world. The point still serves as the start of
                                // no segment.
                                if ((lastLon > 120 && nextLon < -120) || (lastLon < -120 && nextLon > 120))
                                {
                                    continue;
                                }
                            }
                            // Every point except the last becomes a segment from itself to the
                            // following point.
                            if (nextIndex < positions.Count)
                            {
                                locs.Add(new PositionViewModel(new Location(positions[x].location.latitude, positions[x].location.longitude), new Location(positions[nextIndex].location.latitude, positions[nextIndex].location.longitude), 100, positions[x].cog, Entity, positions[x]));
                            }
                            else
                            {
                                // For the last point, a missing LastReported, or an end date
                                // earlier than LastReported, gives a zero-length segment at that
                                // point. With no toDate, dateTo equals LastReported whenever
                                // LastReported has a value, so the branch below runs instead.
                                if (nextIndex == positions.Count && !LastReported.HasValue || LastReported.HasValue && dateTo < LastReported.Value)
                                {
                                    locs.Add(new PositionViewModel(new Location(positions[x].location.latitude, positions[x].location.longitude), new Location(positions[x].location.latitude, positions[x].location.longitude), 100, positions[x].cog, Entity, positions[x]));
                                }
                                else if (nextIndex == positions.Count && LastReported.HasValue && dateTo >= LastReported.Value)
                                {
                                    // Steps back to the last trail point and draws the final
                                    // segment from it to the tracked fix in info.Location, which
                                    // joins the trail to the current position.
                                    nextIndex--;
                                    locs.Add(new PositionViewModel(new Location(positions[nextIndex].location.latitude, positions[nextIndex].location.longitude), new Location(info.Location.Latitude, info.Location.Longitude), 100, positions[nextIndex].cog, Entity, positions[nextIndex]));

                                }
                            }
                        }

                        // Assigning a new list raises a single change notification for the whole
                        // trail.
                        Positions = locs;

                    }
                }
                // Pairs with the AddIsBusy at the start of the entity branch.
                RemoveIsBusy();
            }

        }

        public async Task OverlayWeatherWarnings()
        {
            try
            {
                // Loads forecast alerts for the vessel's IMO and rebuilds the weather markers. The
                // catch swallows exceptions, leaving either the previous collection or a partly
                // filled new one.
                List<RouteForecastAlert> routeForecastAlerts = await VMService.DataService.RoutingForVesselService.GetAlertData(Entity.Imo);

                // Keeps one warning per WeatherDate, the one with the highest SpeedMS, so two
                // warnings at the same time with 10 and 15 keep the 15. Groups come out in the
                // order in which their dates first appear.
                var timeGroupedWeatherWarnings = routeForecastAlerts.Select(s => s.WeatherWarning).GroupBy(g => g.WeatherDate).Select(key => key.OrderByDescending(o => o.SpeedMS).First()).ToList();

                _vesselWeatherLocations = new ObservableCollection<JourneyRoutesWeatherWpf>();

                foreach (var weatherWarning in timeGroupedWeatherWarnings)
                {
                    // Each marker copies the warning's position, wind data and time, keeps the
                    // warning itself as Tag, and starts with the current IsBarbs.
                    _vesselWeatherLocations.Add(new JourneyRoutesWeatherWpf
                    {
                        Direction = weatherWarning.Direction,
                        Latitude = weatherWarning.Latitude,
                        Longitude = weatherWarning.Longitude,
                        SpeedBeaufort = weatherWarning.SpeedBeaufort,
                        SpeedMS = weatherWarning.SpeedMS,
                        WeatherDate = weatherWarning.WeatherDate,
                        ToolTip = GetToolTipInfo(weatherWarning),
                        IsBarbs = IsBarbs,
                        Tag = weatherWarning,
                        Imo = Entity.Imo
                    });
                }
            }
            catch (Exception)
            {
            }

        }

        private async Task GetFutureRoute()
        {
            try
            {
                // Starts from a new empty plot, so a failed fetch leaves an empty plot rather than
                // the previous one. Exceptions are swallowed.
                VesselFuturePlot = new List<PositionViewModel>();
                List<JourneyRoutesWeather> remainingWeatherPoints = await VMService.DataService.RoutingForVesselService.GetRemainingWeather(Entity.Imo);

                if (remainingWeatherPoints != null)
                {
                    for (int i = 0; i < remainingWeatherPoints.Count; i++)
                    {
                        JourneyRoutesWeather point = remainingWeatherPoints[i];
                        // Each point joins the next one, and the last point joins itself, giving a
                        // zero-length final segment. Three points give three segments, the third
                        // of zero length, and an empty list gives none.
                        JourneyRoutesWeather nextpoint = remainingWeatherPoints.Count > i + 1 ? remainingWeatherPoints[i + 1] : remainingWeatherPoints[i];

                        Location from = new Location(point.Latitude, (point.Longitude));
                        Location to =  new Location(nextpoint.Latitude, (nextpoint.Longitude));

                        // Passes 0 and null where the trail code passes a course and a position
                        // record.
                        VesselFuturePlot.Add(new PositionViewModel(from, to, 100, 0, Entity, null));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task GetCompleteRoute()
        {
            try
            {
                VesselCompletePlot = new List<PositionViewModel>();
                List<JourneyRoutesWeather> completeJouneyPoints = await VMService.DataService.RoutingForVesselService.GetCompleteJourney(Entity.Imo);

                // Fewer than two points leave the plot empty. N points give N-1 segments, each
                // running from the previous point to the current one.
                if (completeJouneyPoints != null && completeJouneyPoints.Count >= 2)
                {
                    for (int x = 1; x < completeJouneyPoints.Count; x++)
                    {
                        // A longitude outside -180 to 180 is shifted by one turn of 360, so -190
                        // becomes 170 and 200 becomes -160.
                        Location fromLocation = new Location(completeJouneyPoints[x - 1].Latitude, completeJouneyPoints[x - 1].Longitude < -180 ? 360 + completeJouneyPoints[x - 1].Longitude : completeJouneyPoints[x - 1].Longitude > 180 ? completeJouneyPoints[x - 1].Longitude - 360 : completeJouneyPoints[x - 1].Longitude);
                        Location toLocation = new Location(completeJouneyPoints[x].Latitude, completeJouneyPoints[x].Longitude < -180 ? 360 + completeJouneyPoints[x].Longitude : completeJouneyPoints[x].Longitude > 180 ? completeJouneyPoints[x].Longitude - 360 : completeJouneyPoints[x].Longitude);
                        VesselCompletePlot.Add(new PositionViewModel(fromLocation, toLocation, 100, 0, Entity, null));
                    }

                }

            }
            catch (Exception)
            {
            }
        }

        private async Task PlotSeaRoutesWeatherRoute()
        {
            VesselFuturePlotWeather = new List<MapLine>();
            var journeyRoutesWeatherList = await VMService.DataService.RoutingForVesselService.GetRemainingWeather(Entity.Imo);
            // Stamps the vessel IMO and name on every point, so each line's Tag carries them.
            journeyRoutesWeatherList.ForEach(a => a.VesselImo = Entity.Imo);
            journeyRoutesWeatherList.ForEach(b => b.VesselName = Entity.Name);
            // N points give N-1 lines. Each line is coloured and labelled by its starting point,
            // so that point's Beaufort level sets the colour of the whole line.
            for (int x = 0; x < journeyRoutesWeatherList.Count - 1; x++)
            {
                MapLine mapLine = new MapLine
                {
                    Point1 = new Location(journeyRoutesWeatherList[x].Latitude, journeyRoutesWeatherList[x].Longitude),
                    Point2 = new Location(journeyRoutesWeatherList[x + 1].Latitude, journeyRoutesWeatherList[x + 1].Longitude),
                    Stroke = new SolidColorBrush(GetColourIndicator(journeyRoutesWeatherList[x].SpeedBeaufort)),
                    StrokeThickness = 3,
                    ToolTip = GetToolTipInfo(journeyRoutesWeatherList[x]),
                    Tag = journeyRoutesWeatherList[x]
                };
                VesselFuturePlotWeather.Add(mapLine);
            }

        }

        private string GetToolTipInfo(JourneyRoutesWeather model)
        {
            // Produces three lines of text: Beaufort force with an F prefix and direction in
            // degrees, then the location text, then the time as HH:mm followed by day and full
            // month name. Force 6 with direction 270 starts the text with Wind: [F6, 270°].
            return string.Format("Wind: [F{0}, {1}°]\nlocation: [{2}]\nat {3:HH:mm} {3:d MMMM}", model.SpeedBeaufort, model.Direction, model.LocationStr, model.WeatherDate);
        }

        private Color GetColourIndicator(int beaufortScale)
        {
            // Maps each Beaufort level from 0 to 12 to its own colour, and any other value, such
            // as 13 or -1, takes the default one. Each call parses the hex text again.
            switch (beaufortScale)
            {
                case 0:
                    return (Color)ColorConverter.ConvertFromString("#FF73CBFD");
                case 1:
                    return (Color)ColorConverter.ConvertFromString("#FFAEF1F9");
                case 2:
                    return (Color)ColorConverter.ConvertFromString("#FF96F7DC");
                case 3:
                    return (Color)ColorConverter.ConvertFromString("#FF96F7B4");
                case 4:
                    return (Color)ColorConverter.ConvertFromString("#FF6FF46F");
                case 5:
                    return (Color)ColorConverter.ConvertFromString("#FF73ED12");
                case 6:
                    return (Color)ColorConverter.ConvertFromString("#FFA4ED12");
                case 7:
                    return (Color)ColorConverter.ConvertFromString("#FFDAED12");
                case 8:
                    return (Color)ColorConverter.ConvertFromString("#FFEDC212");
                case 9:
                    return (Color)ColorConverter.ConvertFromString("#FFED8F12");
                case 10:
                    return (Color)ColorConverter.ConvertFromString("#FFED6312");
                case 11:
                    return (Color)ColorConverter.ConvertFromString("#FFED2912");
                case 12:
                    return (Color)ColorConverter.ConvertFromString("#FFD5102D");
                default:
                    return (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            }
        }

        public void ResetPositionTolerance(double? charterSpeedMinTolerance, double? charterSpeedMaxTolerance)
        {
            // A comparison with a null bound is false under lifted operators, so a null minimum or
            // maximum sets no limit on that side. With minimum 10 and maximum 14, speeds of 15 and
            // 9 are outside and 12 is within.
            foreach (PositionViewModel position in Positions)
            {
                if (position.SpeedReported > charterSpeedMaxTolerance || position.SpeedReported < charterSpeedMinTolerance)
                    position.IswithinCharterTolerance = false;
                else
                    position.IswithinCharterTolerance = true;
            }
            // The list instance is unchanged, so this notification is what makes bindings re-read
            // the items' new flags.
            RaisePropertyChanged(() => Positions);
        }

        #region Dispose / Cleanup

        public override void Cleanup()
        {
            // Removes the handler added in the constructor before anything else is released.
            PropertyChanged -= VesselPreviewViewModel_PropertyChanged;

            // Dropping these command fields means a later read would build fresh commands.
            if (_WindowHeightChanged != null) _WindowHeightChanged = null;
            if (_WindowWidthChanged != null) _WindowWidthChanged = null;
            if (_navigateVoyageReportingCommand != null) _navigateVoyageReportingCommand = null;
            if (_navigateVesselDetailsCommand != null) _navigateVesselDetailsCommand = null;

            _centreMapAction = null;
            VesselFuturePlot = null;
            VesselFuturePlotWeather = null;
            SeaRoutesWeatherFuturePlotRed = null;
            SeaRoutesWeatherFuturePlotOrange = null;
            SeaRoutesWeatherFuturePlotYellow = null;
            SeaRoutesWeatherFuturePlotGreen = null;
            // Each trail segment is cleaned before the list itself is released.
            if (Positions != null)
            {
                foreach (PositionViewModel p in Positions)
                {
                    p.Cleanup();
                }
                Positions = null;
            }

            if (_vesseRoutDetails != null)
            {
                _vesseRoutDetails.Clear();
                _vesseRoutDetails = null;
            }

            _getVesselVoyagDetailsCommand = null;
            _getToPortServicesInfoCommand = null;

            // Base cleanup runs last, after this view model's own state has been released.
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Each property from here on stores the value and raises a change notification on every
        /// set, even when the value is unchanged.
        /// </summary>
        public List<PositionViewModel> VesselCompletePlot
        {
            get { return _vesselCompletePlot; }
            set
            {
                _vesselCompletePlot = value;
                RaisePropertyChanged(() => VesselCompletePlot);
            }
        }

        public List<PositionViewModel> VesselFuturePlot
        {
            get { return _vesselFuturePlot; }
            set
            {
                _vesselFuturePlot = value;
                RaisePropertyChanged(() => VesselFuturePlot);
            }
        }

        public List<MapLine> VesselFuturePlotWeather
        {
            get { return _vesselFuturePlotWeather; }
            set
            {
                _vesselFuturePlotWeather = value;
                RaisePropertyChanged(() => VesselFuturePlotWeather);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotRed
        {
            get { return _seaRoutesWeatherFuturePlotRed; }
            set
            {
                _seaRoutesWeatherFuturePlotRed = value;
                RaisePropertyChanged(() => SeaRoutesWeatherFuturePlotRed);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotOrange
        {
            get { return _seaRoutesWeatherFuturePlotOrange; }
            set
            {
                _seaRoutesWeatherFuturePlotOrange = value;
                RaisePropertyChanged(() => SeaRoutesWeatherFuturePlotOrange);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotYellow
        {
            get { return _seaRoutesWeatherFuturePlotYellow; }
            set
            {
                _seaRoutesWeatherFuturePlotYellow = value;
                RaisePropertyChanged(() => SeaRoutesWeatherFuturePlotYellow);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotGreen
        {
            get { return _seaRoutesWeatherFuturePlotGreen; }
            set
            {
                _seaRoutesWeatherFuturePlotGreen = value;
                RaisePropertyChanged(() => SeaRoutesWeatherFuturePlotGreen);
            }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        public string PositionPopupLabel
        {
            get { return _positionPopupLabel; }
            set
            {
                _positionPopupLabel = value;
                RaisePropertyChanged(() => PositionPopupLabel);
            }
        }

        public double Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                RaisePropertyChanged(() => Angle);
            }
        }

        public double SpeedReported
        {
            get { return _speedReported; }
            set
            {
                _speedReported = value;
                RaisePropertyChanged(() => SpeedReported);
            }
        }

        /// <summary>
        /// Trail segments built by RefreshPositionFromCache; ResetPositionTolerance and Cleanup
        /// both walk this list.
        /// </summary>
        public List<PositionViewModel> Positions
        {
            get { return _positions; }
            set
            {
                _positions = value;
                RaisePropertyChanged(() => Positions);
            }
        }

        public double AirPressure
        {
            get { return _AirPressure; }
            set
            {
                _AirPressure = value;
                RaisePropertyChanged(() => AirPressure);
            }
        }

        public int WindDirection
        {
            get { return _WindDirection; }
            set
            {
                _WindDirection = value;
                RaisePropertyChanged(() => WindDirection);
            }
        }

        public double WindSpeed
        {
            get { return _WindSpeed; }
            set
            {
                _WindSpeed = value;
                RaisePropertyChanged(() => WindSpeed);
            }
        }

        public int WaveDirection
        {
            get { return _waveDirection; }
            set
            {
                _waveDirection = value;
                RaisePropertyChanged(() => WaveDirection);
            }
        }

        public int WaveHeight
        {
            get { return _waveHeight; }
            set
            {
                _waveHeight = value;
                RaisePropertyChanged(() => WaveHeight);
            }
        }

        public DateTime ForecastTime
        {
            get { return _ForecastTime; }
            set
            {
                _ForecastTime = value;
                RaisePropertyChanged(() => ForecastTime);
            }
        }

        public int WindowWidth
        {
            get { return _WindowWidth; }
            set
            {
                _WindowWidth = value;
                RaisePropertyChanged(() => WindowWidth);
            }
        }

        public int WindowHeight
        {
            get { return _WindowHeight; }
            set
            {
                _WindowHeight = value;
                RaisePropertyChanged(() => WindowHeight);
            }
        }

        public bool HasReplicationIssue
        {
            get { return _hasReplicationIssue; }
            set
            {
                _hasReplicationIssue = value;
                RaisePropertyChanged(() => HasReplicationIssue);
            }
        }

        public string ReplicationType
        {
            get { return _replicationType; }
            set
            {
                _replicationType = value;
                RaisePropertyChanged(() => ReplicationType);
            }
        }

        public DateTime LastReplicated
        {
            get { return _lastReplicated; }
            set
            {
                _lastReplicated = value;
                RaisePropertyChanged(() => LastReplicated);
            }
        }

        public bool IsJourneyComplete
        {
            get { return _isJourneyComplete; }
            set
            {
                _isJourneyComplete = value;
                RaisePropertyChanged(() => IsJourneyComplete);
            }
        }

        public string FromPortName
        {
            get { return _fromPortName; }
            set
            {
                _fromPortName = value;
                RaisePropertyChanged(() => FromPortName);
            }
        }

        /// <summary>
        /// Used in preference to NextPortId when opening the port services dialog; an empty value
        /// falls back to NextPortId.
        /// </summary>
        public string ToPortId
        {
            get { return _toPortId; }
            set
            {
                _toPortId = value;
                RaisePropertyChanged(() => ToPortId);
            }
        }

        public string ToPortName
        {
            get { return _toPortName; }
            set
            {
                _toPortName = value;
                RaisePropertyChanged(() => ToPortName);
            }
        }

        public DateTime? FaopDate
        {
            get { return _faopDate; }
            set
            {
                _faopDate = value;
                RaisePropertyChanged(() => FaopDate);
            }
        }

        /// <summary>
        /// Written by both SetRouteInfo and GetVesselVoyagDetails, so whichever runs last decides
        /// the value shown.
        /// </summary>
        public DateTime? EospDate
        {
            get { return _eospDate; }
            set
            {
                _eospDate = value;
                RaisePropertyChanged(() => EospDate);
            }
        }

        public double CharterSpeed
        {
            get { return _charterSpeed; }
            set
            {
                _charterSpeed = value;
                RaisePropertyChanged(() => CharterSpeed);
            }
        }

        public double CharterFuel
        {
            get { return _charterFuel; }
            set
            {
                _charterFuel = value;
                RaisePropertyChanged(() => CharterFuel);
            }
        }

        public double AverageSpeed
        {
            get { return _averageSpeed; }
            set
            {
                _averageSpeed = value;
                RaisePropertyChanged(() => AverageSpeed);
            }
        }

        public double AverageFuel
        {
            get { return _averageFuel; }
            set
            {
                _averageFuel = value;
                RaisePropertyChanged(() => AverageFuel);
            }
        }

        public bool IsCharterWeatherExpanded
        {
            get { return _isCharterWeatherExpanded; }
            set
            {
                _isCharterWeatherExpanded = value;
                RaisePropertyChanged(() => IsCharterWeatherExpanded);
            }
        }

        public bool HasToPortAlert
        {
            get { return _hasToPortAlert; }
            set
            {
                _hasToPortAlert = value;
                RaisePropertyChanged(() => HasToPortAlert);
            }
        }

        /// <summary>
        /// Besides holding the rows, a non-null value stops GetVesselVoyagDetails from loading
        /// again.
        /// </summary>
        public List<Lookup> VesseRoutDetails
        {
            get { return _vesseRoutDetails; }
            set
            {
                _vesseRoutDetails = value;
                RaisePropertyChanged(() => VesseRoutDetails);
            }
        }

        public DateTime? NextPortDate
        {
            get { return _nextPortDate; }
            set
            {
                _nextPortDate = value;
                RaisePropertyChanged(() => NextPortDate);
            }
        }

        public string PlaId
        {
            get { return _plaId; }
            set
            {
                _plaId = value;
                RaisePropertyChanged(() => PlaId);
            }
        }

        public DateTime? ToPortDate
        {
            get { return _toPortDate; }
            set
            {
                _toPortDate = value;
                RaisePropertyChanged(() => ToPortDate);
            }
        }

        public string NextPortId
        {
            get { return _nextPortId; }
            set
            {
                _nextPortId = value;
                RaisePropertyChanged(() => NextPortId);
            }
        }

        public string NextPortName
        {
            get { return _nextPortName; }
            set
            {
                _nextPortName = value;
                RaisePropertyChanged(() => NextPortName);
            }
        }

        public string ToCntCode
        {
            get { return _toCntCode; }
            set
            {
                _toCntCode = value;
                RaisePropertyChanged(() => ToCntCode);
            }
        }

        public string NextPortCntCode
        {
            get { return _nextPortCntCode; }
            set
            {
                _nextPortCntCode = value;
                RaisePropertyChanged(() => NextPortCntCode);
            }
        }

        /// <summary>
        /// Copied onto every weather marker whenever VesselWeatherLocations is read.
        /// </summary>
        public bool IsBarbs
        {
            get { return _isBarbs; }
            set
            {
                _isBarbs = value;
                RaisePropertyChanged(() => IsBarbs);
            }
        }

        /// <summary>
        /// Compared with the noon-report date to choose the newer position, and used as the trail's
        /// end date when no end date is given.
        /// </summary>
        public DateTime? LastReported
        {
            get { return _lastReported; }
            set
            {
                _lastReported = value;
                RaisePropertyChanged(() => LastReported);
            }
        }

        public Location Location
        {
            get { return _location; }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        /// <summary>
        /// A false value sends RefreshPositionFromCache into the noon-report fallback.
        /// </summary>
        public bool IsPositionValid
        {
            get { return _isPositionValid; }
            set
            {
                _isPositionValid = value;
                RaisePropertyChanged(() => IsPositionValid);
            }
        }

        public bool IsOutwithCharter
        {
            get { return _isOutwithCharter; }
            set
            {
                _isOutwithCharter = value;
                RaisePropertyChanged(() => IsOutwithCharter);
            }
        }

        public bool IsSevereWeather
        {
            get { return _isSevereWeather; }
            set
            {
                _isSevereWeather = value;
                RaisePropertyChanged(() => IsSevereWeather);
            }
        }

        /// <summary>
        /// The vessel dashboard opens only for a vessel the preview knows.
        /// </summary>
        private bool CanNavigateVesselDashboard()
        {
            // An Id made only of whitespace counts as missing, so an Id of a single space returns
            // false.
            return Entity != null && !string.IsNullOrWhiteSpace(Entity.Id);
        }

        /// <summary>
        /// Each convenience constructor chains to the main one with no map callback, passing null
        /// for anything it omits.
        /// </summary>
        public VesselPreviewViewModel() : this(null, null, null)
        {
        }

        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context) : this(context, entity, null)
        {
        }

        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context, bool isStartMarkingDirty) : this(context, entity, null)
        {
        }

        public VesselPreviewViewModel(INavigationContext context) : this(context, null, null)
        {
        }
    }
}
