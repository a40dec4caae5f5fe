using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Device.Location;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.PortWeather;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ParticleSimulation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.PositionList.ViewModel.Start.Wrappers;
using EvraTo.Framework.PositionList.ViewModel.Workspace.Parameters.Wrappers;
using EvraTo.Framework.PositionList.Service;
using EvraTo.Framework.Common.WeatherForecast;


namespace EvraTo.Framework.PositionList.ViewModel.Start.PositionList {
    /// <summary>
    /// Many property setters here do more than store a value: they reclassify reports, reload
    /// weather or move the playback marker. Assigning a property can therefore start asynchronous
    /// work that is not awaited by the caller.
    /// </summary>
    public class PositionListTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// int.Parse throws when this setting is missing or non-numeric, so construction fails.
        /// </summary>
        private readonly int _weatherParticleMagnitude = int.Parse(ConfigurationManager.AppSettings["WEATHER_PARTICLE_MAGNITUDE"]);
        /// <summary>
        /// Percentage applied around the charter speed, both above and below it, by
        /// ClassifyNoonReports and PlotFourHourPerformance. The default of 10 turns 12 kn into a
        /// band of 10.8 to 13.2 kn.
        /// </summary>
        private int _noonReportSpeedTolerance = 10;
        /// <summary>
        /// Percentage added on top of the charter consumption to give the only consumption limit.
        /// The default of 10 turns 30 t into a maximum of 33 t.
        /// </summary>
        private int _noonReportConsumptionTolerance = 10;

        // Backing fields
        private PositionListFilterViewModel                     _filter;
        /// <summary>
        /// Holds the last filter received through the messenger in OnFilterChanged. LoadFleet sends
        /// it as the fleet query, and it stays null until the first message arrives.
        /// </summary>
        private VesselPreviewFilter                             _vesselPreviewFilter;
        private string                                          _mapUri;
        private SpecialisedObservableCollection<VesselPreviewViewModel> _vessels;
        private VesselPreviewViewModel                          _vessel;
        private VesselPortViewModel                             _selectedPastPort;
        /// <summary>
        /// Set by SetNextLocationToPlot to the port called after the selected past port, or null
        /// when the route ends at the vessel's own position. RefreshVesselPositions uses it to
        /// close the window of positions it fetches.
        /// </summary>
        private VesselPortViewModel                             _nextPort;
        /// <summary>
        /// Stays DateTime.MinValue until a port sets it. RefreshVesselPositions tests for that
        /// value and then starts its window today.
        /// </summary>
        private DateTime                                        _userDepartureDate;
        /// <summary>
        /// Holds at most three port calls, in ascending arrival order, so Last() is the most recent
        /// one. SetNextLocationToPlot and the auto-selection in several loaders depend on that
        /// order.
        /// </summary>
        private List<VesselPortViewModel>                       _pastPorts;
        private VesselPortCollection                            _vesselPorts;
        private SpecialisedObservableCollection<WarehouseDetailViewModel>       _warehouse;
        private Location                                        _mapCenter;
        private int                                             _zoomLevel;
        private bool                                            _showcharterDetails;
        private bool                                            _showChartConsumption;
        private bool                                            _showCharterSpeed;
        private ObservableCollection<MapPolyline>               _seaRoutesPastPlot;
        private ObservableCollection<MapPolyline>               _seaRoutesFuturePlot;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherPastPlotRed;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherPastPlotOrange;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherPastPlotYellow;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherPastPlotGreen;

        private ObservableCollection<MapLine>                   _polestarWeatherPastPlotRed;
        private ObservableCollection<MapLine>                   _polestarWeatherPastPlotOrange;
        private ObservableCollection<MapLine>                   _polestarWeatherPastPlotYellow;
        private ObservableCollection<MapLine>                   _polestarWeatherPastPlotGreen;

        private ObservableCollection<MapLine>                   _seaRoutesWeatherFuturePlotRed;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherFuturePlotOrange;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherFuturePlotYellow;
        private ObservableCollection<MapLine>                   _seaRoutesWeatherFuturePlotGreen;
        private ObservableCollection<PlotPinPoint>              _blueNoonReportMapPinPoints;
        private ObservableCollection<PlotPinPoint>              _purpleNoonReportMapPinPoints;
        private ObservableCollection<PlotPinPoint>              _greenNoonReportMapPinPoints;
        private ObservableCollection<PlotPinPoint>              _orangeNoonReportMapPinPoints;
        private ObservableCollection<PlotPinPoint>              _redNoonReportMapPinPoints;
        private ObservableCollection<MapPolyline>               _ecdisPlot;
        private ObservableCollection<PlotPinPoint>              _ecdisWaypoints;
        /// <summary>
        /// Destination of the past route. It holds either the vessel's Location or the next port's
        /// entity, and both are passed unchanged to GetSeaRouteV2. A null value means no past route
        /// is built.
        /// </summary>
        private object                                          _nextLocationToPlot;
        private bool                                            _isVesselLocation;      // Only for dynamically generating the next port from vessel current location - Should never replace an actual vessel port call data from Gcargo
        private double                                          _charterPartySpeed;
        private double                                          _charterSpeedMinTolerance;
        private double                                          _charterSpeedMaxTolerance;
        private double                                          _charterPartyConsumption;
        private double                                          _charterConsumptionMaxTolerance;
        private ChartererDetail                                 _charter;
        /// <summary>
        /// Every located noon report for the selected port. ClassifyNoonReports starts each pass
        /// from this list, so tolerance changes can reclassify without a new fetch.
        /// </summary>
        private List<NoonReportModel>                           _allNoonReports;
        private List<NoonReportModel>                           _blueNoonReports;
        private List<NoonReportModel>                           _purpleNoonReports;
        private List<NoonReportModel>                           _greenNoonReports;
        private List<NoonReportModel>                           _orangeNoonReports;
        private List<NoonReportModel>                           _redNoonReports;
        private readonly SeaRoutesService                        _seaRoutesService;
        /// <summary>
        /// Route points with cumulative TrackDistance in nautical miles. The last point's
        /// TrackDistance is the length of the route, read by UpdatePlaybackTimePeriods and walked
        /// by UpdateVesselWeatherSimulation.
        /// </summary>
        private SeaRoutesPointModel                             _pastSeaRoutesPointModel;
        private SeaRoutesPointModel                             _futureSeaRoutesPointModel;
        /// <summary>
        /// Raw route geometry whose coordinates are pairs of [longitude, latitude].
        /// PlotPolestarWeatherRoute replaces its features with reported positions before the past
        /// weather is requested.
        /// </summary>
        private SeaRoutesRouteResponse                          _pastSeaRoutesRouteResponse;
        private SeaRoutesRouteResponse                          _futureSeaRoutesRouteResponse;
        /// <summary>
        /// Zero until CalculateAverageSpeed succeeds, then in metres per second. Consumers that
        /// need knots multiply by 1.944 again.
        /// </summary>
        private double                                          _averageSpeed;
        /// <summary>
        /// Readonly, so it can only be assigned in the constructor, where TryParse writes it
        /// directly through out.
        /// </summary>
        private readonly double                                 _globalDefaultVesselSpeed;
        private const double                                    Tolerance = 0.001;  // Used to determine 'non-empty' latitude/longitude double values
        /// <summary>
        /// Created with this view model, and driven by the playback, pause and reset commands
        /// through StartPlayback and AbortSimulation.
        /// </summary>
        private readonly VesselWeatherSimulationEngine           _vesselWeatherSimulationEngine;
        /// <summary>
        /// Holds the thread started by AnimationPlayback. DisposeSimulationPlayback drops the
        /// reference after asking the engine to abort.
        /// </summary>
        private Thread                                          _vesselWeatherSimulationPlaybackThread;

        // Weather
        private readonly DynamicWeatherService                   _dynamicWeatherService;
        /// <summary>
        /// Created once in CreateEmitters. BeaufortFilterChanged and UpdateVisibleMapArea push new
        /// settings into it, while Particles keeps the set generated at construction.
        /// </summary>
        private Emitter                                         _windEmitter;
        /// <summary>
        /// Last north-west and south-east corners parsed from RadMapGeoBounds, after clamping. They
        /// are also handed to the emitter.
        /// </summary>
        private Location                                        _geoBoundsLocationNW;
        private Location                                        _geoBoundsLocationSE;
        private bool                                            _isPlaybackControlsVisible;
        private List<string>                                    _weatherTypes;
        private string                                          _selectedWeatherType;
        private BitmapImage                                     _weatherLegend;
        private int                                             _beaufortFilter;
        private int                                             _maxBeaufort;
        private string                                          _geoBounds;
        private bool                                            _particlesActivated = false;
        private string                                          _windParticleLayerVisiblity;
        private ObservableCollection<Particle>                  _particles;
        private double                                          _canvasHeight;
        private double                                          _canvasWidth;
        private ObservableCollection<PlotPinPoint>              _vesselPlaybackLocation;
        private string                                          _vesselPlaybackLocationTime;
        private string                                          _vesselPlaybackLocationDistance;
        /// <summary>
        /// Number of three-hour steps the slider spans, set by UpdatePlaybackTimePeriods.
        /// </summary>
        private int                                             _sliderMaximumValue;
        /// <summary>
        /// Current three-hour step. Its setter moves the playback marker along the past route.
        /// </summary>
        private int                                             _sliderPlaybackValue;
        private bool                                            _isPlaybackEnabled;
        private bool                                            _isPauseEnabled;
        private bool                                            _isResetEnabled;
        private RelayCommand                                    _animationPlaybackCommand;
        private RelayCommand                                    _animationPauseCommand;
        private RelayCommand                                    _animationResetCommand;
        /// <summary>
        /// The _show fields record the filter flags this tab last acted on.
        /// UpdateVesselSelectionFilters compares them with the live filter to decide what to load
        /// or clear, and ToggleOverlays reads two of them.
        /// </summary>
        private bool                                            _showWarehouses;
        private bool                                            _showNoonReports;
        private bool                                            _showJourney;
        private bool                                            _showCharterParty;
        private bool                                            _showFleet;
        private bool                                            _showCalculatedRoute;
        private bool                                            _showCalculatedRouteWeather;


        public string MapUri
        {
            get
            {
                return _mapUri;
            }
            set
            {
                Set(() => this.MapUri, ref _mapUri, value);
            }
        }

        public SpecialisedObservableCollection<VesselPreviewViewModel> Vessels
        {
            get
            {
                return _vessels;
            }
            set
            {
                Set(() => this.Vessels, ref _vessels, value);
            }
        }

        /// <summary>
        /// Only LoadNewVesselSelection assigns this. Most loaders read Vessel.Location,
        /// Vessel.Entity or Vessel.Positions without a null check, so they are meant to run after a
        /// vessel has been selected.
        /// </summary>
        public VesselPreviewViewModel Vessel
        {
            get
            {
                return _vessel;
            }
            private set
            {
                Set(() => this.Vessel, ref _vessel, value);
            }
        }

        public VesselPortViewModel SelectedPastPort
        {
            get
            {
                return _selectedPastPort;
            }
            set
            {
                // Reselecting the same port does nothing. Setting null clears the selection
                // without clearing or reloading anything.
                if (_selectedPastPort == value) return;

                Set(() => this.SelectedPastPort, ref _selectedPastPort, value);

                if (SelectedPastPort != null)
                {
                    // Must run before SelectedPortChanged, because the route and position loads it
                    // starts read _nextLocationToPlot and _nextPort. SelectedPortChanged is async
                    // void, so the setter returns while that work continues.
                    SetNextLocationToPlot();
                    SelectedPortChanged();
                }
            }
        }

        public DateTime UserDepartureDate
        {
            get { return _userDepartureDate; }
            set
            {
                // A changed departure date moves the playback range and reloads route weather,
                // depending on which overlays are enabled.
                if (_userDepartureDate == value) return;
                {
                    Set(() => this.UserDepartureDate, ref _userDepartureDate, value);

                    if (_filter.Filter.ShowCalculatedRoute)
                    {
                        // Recomputes the slider range from the new departure time, with the same
                        // route length and average speed.
                        UpdatePlaybackTimePeriods();
                    }

                    if (_filter.Filter.ShowCalculatedRouteWeather)
                    {
                        // Started without awaiting, so the setter returns before the weather lines
                        // are rebuilt.
                        LoadWeatherPlots();
                    }
                }
            }
        }

        public List<VesselPortViewModel> PastPorts
        {
            get
            {
                return _pastPorts;
            }
            set
            {
                Set(() => this.PastPorts, ref _pastPorts, value);
            }
        }

        public VesselPortCollection VesselPorts
        {
            get
            {
                return _vesselPorts;
            }
            set
            {
                Set(() => this.VesselPorts, ref _vesselPorts, value);
            }
        }

        public SpecialisedObservableCollection<WarehouseDetailViewModel> Warehouses 
        {
            get
            {
                return _warehouse;
            }
            set
            {
                Set(() => this.Warehouses, ref _warehouse, value);
            }
        }

        public Location MapCenter
        {
            get
            {
                return _mapCenter;
            }
            set
            {
                Set(() => this.MapCenter, ref _mapCenter, value);
            }
        }

        public int ZoomLevel
        {
            get 
            { 
                // A zero zoom is treated as unset and reported as 6.
                if (_zoomLevel == 0)
                    _zoomLevel = 6;

                return _zoomLevel;
            }
            set
            {
                // Storing 0 here is possible, but the getter turns it into 6 on the next read.
                Set(() => this.ZoomLevel, ref _zoomLevel, value);
            }
        }

        public bool ShowCharterDetails
        {
            get
            {
                return _showcharterDetails;
            }
            set
            {
                Set(() => this.ShowCharterDetails, ref _showcharterDetails, value);
            }
        }

        public bool ShowCharterConsumption
        {
            get
            {
                return _showChartConsumption;
            }
            set
            {
                Set(() => this.ShowCharterConsumption, ref _showChartConsumption, value);
            }
        }

        public bool ShowCharterSpeed
        {
            get
            {
                return _showCharterSpeed;
            }
            set
            {
                Set(() => this.ShowCharterSpeed, ref _showCharterSpeed, value);
            }
        }

        // Only appropriate for dynamically generating the next port from vessel current location - Should never replace an actual vessel port call data from Gcargo
        private VesselPortViewModel VesselNextPort { get; set; }

        public ObservableCollection<MapPolyline> SeaRoutesPastPlot
        {
            get
            {
                return _seaRoutesPastPlot;
            }
            set
            {
                Set(() => this.SeaRoutesPastPlot, ref _seaRoutesPastPlot, value);
            }
        }
        public ObservableCollection<MapPolyline> SeaRoutesFuturePlot
        {
            get
            {
                return _seaRoutesFuturePlot;
            }
            set
            {
                Set(() => this.SeaRoutesFuturePlot, ref _seaRoutesFuturePlot, value);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherPastPlotRed
        {
            get
            {
                return _seaRoutesWeatherPastPlotRed;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherPastPlotRed, ref _seaRoutesWeatherPastPlotRed, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherPastPlotOrange
        {
            get
            {
                return _seaRoutesWeatherPastPlotOrange;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherPastPlotOrange, ref _seaRoutesWeatherPastPlotOrange, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherPastPlotYellow
        {
            get
            {
                return _seaRoutesWeatherPastPlotYellow;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherPastPlotYellow, ref _seaRoutesWeatherPastPlotYellow, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherPastPlotGreen
        {
            get
            {
                return _seaRoutesWeatherPastPlotGreen;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherPastPlotGreen, ref _seaRoutesWeatherPastPlotGreen, value);
            }
        }

        public ObservableCollection<MapLine> PolestarWeatherPastPlotRed
        {
            get
            {
                return _polestarWeatherPastPlotRed;
            }
            set
            {
                Set(() => this.PolestarWeatherPastPlotRed, ref _polestarWeatherPastPlotRed, value);
            }
        }

        public ObservableCollection<MapLine> PolestarWeatherPastPlotOrange
        {
            get
            {
                return _polestarWeatherPastPlotOrange;
            }
            set
            {
                Set(() => this.PolestarWeatherPastPlotOrange, ref _polestarWeatherPastPlotOrange, value);
            }
        }

        public ObservableCollection<MapLine> PolestarWeatherPastPlotYellow
        {
            get
            {
                return _polestarWeatherPastPlotYellow;
            }
            set
            {
                Set(() => this.PolestarWeatherPastPlotYellow, ref _polestarWeatherPastPlotYellow, value);
            }
        }

        public ObservableCollection<MapLine> PolestarWeatherPastPlotGreen
        {
            get
            {
                return _polestarWeatherPastPlotGreen;
            }
            set
            {
                Set(() => this.PolestarWeatherPastPlotGreen, ref _polestarWeatherPastPlotGreen, value);
            }
        }

        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotRed
        {
            get
            {
                return _seaRoutesWeatherFuturePlotRed;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherFuturePlotRed, ref _seaRoutesWeatherFuturePlotRed, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotOrange
        {
            get
            {
                return _seaRoutesWeatherFuturePlotOrange;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherFuturePlotOrange, ref _seaRoutesWeatherFuturePlotOrange, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotYellow
        {
            get
            {
                return _seaRoutesWeatherFuturePlotYellow;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherFuturePlotYellow, ref _seaRoutesWeatherFuturePlotYellow, value);
            }
        }
        public ObservableCollection<MapLine> SeaRoutesWeatherFuturePlotGreen
        {
            get
            {
                return _seaRoutesWeatherFuturePlotGreen;
            }
            set
            {
                Set(() => this.SeaRoutesWeatherFuturePlotGreen, ref _seaRoutesWeatherFuturePlotGreen, value);
            }
        }

        public ObservableCollection<PlotPinPoint> BlueNoonReportMapPinPoints
        {
            get
            {
                return _blueNoonReportMapPinPoints;
            }
            set
            {
                Set(() => this.BlueNoonReportMapPinPoints, ref _blueNoonReportMapPinPoints, value);
            }
        }
        public ObservableCollection<PlotPinPoint> PurpleNoonReportMapPinPoints
        {
            get
            {
                return _purpleNoonReportMapPinPoints;
            }
            set
            {
                Set(() => this.PurpleNoonReportMapPinPoints, ref _purpleNoonReportMapPinPoints, value);
            }
        }
        public ObservableCollection<PlotPinPoint> GreenNoonReportMapPinPoints
        {
            get
            {
                return _greenNoonReportMapPinPoints;
            }
            set
            {
                Set(() => this.GreenNoonReportMapPinPoints, ref _greenNoonReportMapPinPoints, value);
            }
        }
        public ObservableCollection<PlotPinPoint> OrangeNoonReportMapPinPoints
        {
            get
            {
                return _orangeNoonReportMapPinPoints;
            }
            set
            {
                Set(() => this.OrangeNoonReportMapPinPoints, ref _orangeNoonReportMapPinPoints, value);
            }
        }
        public ObservableCollection<PlotPinPoint> RedNoonReportMapPinPoints
        {
            get
            {
                return _redNoonReportMapPinPoints;
            }
            set
            {
                Set(() => this.RedNoonReportMapPinPoints, ref _redNoonReportMapPinPoints, value);
            }
        }

        public ObservableCollection<MapPolyline> EcdisPlot
        {
            get
            {
                return _ecdisPlot;
            }
            set
            {
                Set(() => this.EcdisPlot, ref _ecdisPlot, value);
            }
        }
        public ObservableCollection<PlotPinPoint> EcdisWaypoints
        {
            get
            {
                return _ecdisWaypoints;
            }
            set
            {
                Set(() => this.EcdisWaypoints, ref _ecdisWaypoints, value);
            }
        }

        public int NoonReportSpeedTolerance
        {
            get { return _noonReportSpeedTolerance; }
            set
            {
                // Changing a tolerance reclassifies the noon reports at once. Speed tolerance also
                // redraws the charter-party positions when they are shown.
                if (value == _noonReportSpeedTolerance) return;
                
                Set(() => this.NoonReportSpeedTolerance, ref _noonReportSpeedTolerance, value);
                ClassifyNoonReports();

                if (_filter.Filter.ShowCharterParty)
                {
                    // Started without awaiting. Only speed matters for the four-hour positions, so
                    // the consumption tolerance setter does not redraw them.
                    PlotFourHourPerformance();
                }
            }
        }
        public int NoonReportConsumptionTolerance
        {
            get { return _noonReportConsumptionTolerance; }
            set
            {
                if (value == _noonReportConsumptionTolerance) return;

                Set(() => this.NoonReportConsumptionTolerance, ref _noonReportConsumptionTolerance, value);
                // Reclassification uses the reports already held in _allNoonReports. If none are
                // held, for example after CleanupNoonReports, nothing is drawn.
                ClassifyNoonReports();
            }
        }

        public double CharterPartySpeed
        {
            get { return _charterPartySpeed; }
            set
            {
                // Rounded to one decimal before storing, so repeated assignments of nearly equal
                // values raise no change.
                value = Math.Round(value, 1);

                Set(() => this.CharterPartySpeed, ref _charterPartySpeed, value);
            }
        }

        public double CharterSpeedMinTolerance
        {
            get { return _charterSpeedMinTolerance; }
            set
            {
                value = Math.Round(value, 1);

                Set(() => this.CharterSpeedMinTolerance, ref _charterSpeedMinTolerance, value);
            }
        }

        public double CharterSpeedMaxTolerance
        {
            get { return _charterSpeedMaxTolerance; }
            set
            {
                value = Math.Round(value, 1);

                Set(() => this.CharterSpeedMaxTolerance, ref _charterSpeedMaxTolerance, value);
            }
        }

        public double CharterPartyConsumption
        {
            get { return _charterPartyConsumption; }
            set
            {
                // Unlike the speed properties, consumption values are stored without rounding.
                Set(() => this.CharterPartyConsumption, ref _charterPartyConsumption, value);                
            }
        }

        public double CharterConsumptionMaxTolerance
        {
            get { return _charterConsumptionMaxTolerance; }
            set
            {
                Set(() => this.CharterConsumptionMaxTolerance, ref _charterConsumptionMaxTolerance, value);
            }
        }

        public ChartererDetail Charter
        {
            get { return _charter; }
            set
            {
                Set(() => this.Charter, ref _charter, value);                
            }
        }

        public bool IsPlaybackControlsVisible
        {
            get
            {
                return _isPlaybackControlsVisible;
            }
            set
            {
                Set(() => this.IsPlaybackControlsVisible, ref _isPlaybackControlsVisible, value);
            }
        }
        public List<string> WeatherTypes
        {
            get
            {
                return _weatherTypes;
            }
            set
            {
                Set(() => this.WeatherTypes, ref _weatherTypes, value);
            }
        }

        public string SelectedWeatherType
        {
            get
            {
                return _selectedWeatherType;
            }
            set
            {
                Set(() => this.SelectedWeatherType, ref _selectedWeatherType, value);
                // Runs on every assignment, including the first one made by PopulateLookups in the
                // constructor. It therefore needs _dynamicWeatherService to exist already.
                LoadWeatherLegend();
            }
        }
        public BitmapImage WeatherLegend
        {
            get
            {
                return _weatherLegend;
            }
            set
            {
                Set(() => this.WeatherLegend, ref _weatherLegend, value);
            }
        }
        public int BeaufortFilter
        {
            get
            {
                return _beaufortFilter;
            }
            set
            {
                Set(() => this.BeaufortFilter, ref _beaufortFilter, value);
                // Pushes the value to _windEmitter on every assignment, so the emitter must exist
                // already; the constructor creates it in CreateEmitters.
                BeaufortFilterChanged();
            }
        }
        public int MaxBeaufort
        {
            get
            {
                return _maxBeaufort;
            }
            set
            {
                // Raising the maximum never raises the filter. Lowering it, for example from 8 to
                // 5 with the filter at 7, sets the filter to 5 and updates the emitter as well.
                Set(() => this.MaxBeaufort, ref _maxBeaufort, value);
                // Lowering the maximum pulls the current filter down to it.
                BeaufortFilter = BeaufortFilter > MaxBeaufort ? MaxBeaufort : BeaufortFilter;
            }
        }

        public string RadMapGeoBounds
        {
            get { return _geoBounds; }
            set
            {
                Set(() => this.RadMapGeoBounds, ref _geoBounds, value);
                // The emitter also receives CanvasWidth, CanvasHeight and ZoomLevel here. Changes
                // to those alone reach it only on the next bounds change.
                UpdateVisibleMapArea();
            }
        }

        public string WindParticleLayerVisiblity
        {
            get
            {
                return _windParticleLayerVisiblity;
            }
            set
            {
                Set(() => this.WindParticleLayerVisiblity, ref _windParticleLayerVisiblity, value);
            }
        }

        public ObservableCollection<Particle> Particles
        {
            get
            {
                return _particles;
            }
            set
            {
                Set(() => this.Particles, ref _particles, value);
            }
        }

        public double CanvasHeight
        {
            get
            {
                return _canvasHeight;
            }
            set
            {
                // Stored only. The emitter sees the new height the next time RadMapGeoBounds is
                // set.
                Set(() => this.CanvasHeight, ref _canvasHeight, value);

            }
        }
        public double CanvasWidth
        {
            get
            {
                return _canvasWidth;
            }
            set
            {
                Set(() => this.CanvasWidth, ref _canvasWidth, value);

            }
        }

        public ObservableCollection<PlotPinPoint> VesselPlaybackLocation
        {
            get
            {
                return _vesselPlaybackLocation;
            }
            set
            {
                Set(() => this.VesselPlaybackLocation, ref _vesselPlaybackLocation, value);
            }
        }
        public string VesselPlaybackLocationTime
        {
            get
            {
                return _vesselPlaybackLocationTime;
            }
            set
            {
                Set(() => this.VesselPlaybackLocationTime, ref _vesselPlaybackLocationTime, value);
            }
        }
        public string VesselPlaybackLocationDistance
        {
            get
            {
                return _vesselPlaybackLocationDistance;
            }
            set
            {
                Set(() => this.VesselPlaybackLocationDistance, ref _vesselPlaybackLocationDistance, value);
            }
        }
        public int SliderMaximumValue
        {
            get
            {
                return _sliderMaximumValue;
            }
            set
            {
                Set(() => this.SliderMaximumValue, ref _sliderMaximumValue, value);
            }
        }
        public int SliderPlaybackValue
        {
            get
            {
                return _sliderPlaybackValue;
            }
            set
            {
                if (_sliderPlaybackValue == value) return;
                
                Set(() => this.SliderPlaybackValue, ref _sliderPlaybackValue, value);

                // Needs _pastSeaRoutesPointModel to exist, since the marker is placed on past
                // route points. The equality check above keeps repeated assignments from
                // rebuilding the marker.
                UpdateVesselWeatherSimulation();
            }
        }
        public bool IsPlaybackEnabled
        {
            get
            {
                return _isPlaybackEnabled;
            }
            set
            {
                Set(() => this.IsPlaybackEnabled, ref _isPlaybackEnabled, value);
            }
        }
        public bool IsPauseEnabled
        {
            get
            {
                return _isPauseEnabled;
            }
            set
            {
                Set(() => this.IsPauseEnabled, ref _isPauseEnabled, value);
            }
        }
        public bool IsResetEnabled
        {
            get
            {
                return _isResetEnabled;
            }
            set
            {
                Set(() => this.IsResetEnabled, ref _isResetEnabled, value);
            }
        }
        /// <summary>
        /// Each command is created on first access and reused after that, so bindings always see
        /// the same instance.
        /// </summary>
        public RelayCommand AnimationPlaybackCommand => _animationPlaybackCommand ?? (_animationPlaybackCommand = 
                                                        new RelayCommand(AnimationPlayback));
        public RelayCommand AnimationPauseCommand => _animationPauseCommand ?? (_animationPauseCommand =
                                                     new RelayCommand(AnimationPause));
        public RelayCommand AnimationResetCommand => _animationResetCommand ?? (_animationResetCommand =
                                                     new RelayCommand(AnimationReset));
        /// <summary>
        /// Registers for both the filter's own event and messenger filter messages, then builds the
        /// emitter, lookups and services used by the rest of the class.
        /// </summary>
        public PositionListTabViewModel(INavigationContext context, PositionListFilterViewModel filter)
            : base(context, "Position List",  true)
        {
            // Kept for the tab's whole life. Nearly every loader reads _filter.Filter for dates
            // and overlay flags.
            _filter = filter;
            // Every filter change re-runs Refresh with the current parameter. Cleanup detaches
            // this handler.
            filter.FilterChanged += FilterOnFilterChanged;
            
            // Setup weather types
            _dynamicWeatherService = new DynamicWeatherService { RequestedWeatherType = WeatherTypeOpenWeather.NotApplicable };
            // Set before CreateEmitters, so the emitter starts at zoom 3 rather than at the
            // getter's fallback of 6.
            ZoomLevel = 3;

            // The emitter reads _weatherParticleMagnitude, which field initialisers have already
            // set. BeaufortFilter is still 0 at this point.
            CreateEmitters();
            // Must follow the creation of _dynamicWeatherService, because it sets
            // SelectedWeatherType, whose setter writes to that service.
            PopulateLookups();

            // Sea route and route weather requests in the loaders below all go through this one
            // instance.
            _seaRoutesService = new SeaRoutesService();

            // TryParse leaves the default speed at 0 when the setting is missing or invalid. Speed
            // then falls back no further than the charter.
            double.TryParse(ConfigurationManager.AppSettings["GlobalDefaultVesselSpeed"], out _globalDefaultVesselSpeed);

            // The engine receives this view model, which it can use to reach the properties and
            // commands defined here.
            _vesselWeatherSimulationEngine = new VesselWeatherSimulationEngine(this);

            // Only the fleet query filter arrives this way. The overlay flags come through
            // _filter's FilterChanged event.
            Messenger.Default.Register<EntityChangedMessage<VesselPreviewFilter>>(this, OnFilterChanged);
        }

        /// <summary>
        /// Leaves _filter and every service field unset, so loaders, emitter settings and playback
        /// work only through the other constructor.
        /// </summary>
        public PositionListTabViewModel() 
        {
            if (IsInDesignMode)
            {
            }
        }


        private void FilterOnFilterChanged(object sender, EventArgs<EvraTo.Framework.Common.Module.ViewModel.Data.PositionListFilter> e)
        {
            // Parameter is the base tab's current parameter. A filter change therefore
            // re-evaluates the vessel already shown and does not select a new one.
            Refresh(Parameter);
        }

        private async Task UpdatePorts(VesselPreviewViewModel selectedPosition)
        {
            // The old ports are cleared even when the new selection has no id, so stale ports are
            // never shown for another vessel.
            CleanupPorts();

            // Ports are fetched only for a vessel with a non-blank id. Otherwise they stay
            // cleared.
            if (selectedPosition != null && selectedPosition.Entity != null && !string.IsNullOrWhiteSpace(selectedPosition.Entity.Id))
            {
                // Awaited before the next-port lookup. GetPastPorts clears SelectedPastPort and
                // may set UserDepartureDate, which can start playback or weather updates.
                await GetPastPorts(selectedPosition.Entity.Id);
                // Stores the next port in VesselNextPort, which the future route in
                // LoadSeaRoutesPlots uses.
                await LoadNextPort(selectedPosition.Entity.Id);

                // The port collection uses the filter's date range. A missing DateFrom or DateTo
                // becomes DateTime.MinValue through GetValueOrDefault.
                VesselPorts = new VesselPortCollection(NavigationContext, _filter.Filter.DateFrom.GetValueOrDefault(), _filter.Filter.DateTo.GetValueOrDefault(),selectedPosition.Entity.Id, CentreMap);
                VesselPorts.Refresh();
            }
        }

        private async Task GetPastPorts(string vesselId)
        {
            // A default CancellationToken cannot be cancelled, so the request runs to completion.
            var cancelToken = new CancellationToken();
            try
            {
                // Asks for one page of up to 1000 port calls from one year before today up to now.
                // Only the three most recent calls are kept below.
                var pagedRequest = new CorePagedRequest<GetVesPosListRangePagedRequest>(
                    new PagedRequest()
                    {
                        TotalRecords = 1000,
                        PageSize = 1000,
                        PageNumber = 1
                    },
                    new GetVesPosListRangePagedRequest()
                    {
                        VesselId = vesselId,
                        StartDate = DateTime.Today.AddYears(-1),
                        EndDate = DateTime.Now
                    });
                var pastPorts = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(pagedRequest, cancelToken);
                // When nothing is returned, PastPorts stays null from CleanupPorts and
                // UserDepartureDate keeps its earlier value.
                if (pastPorts != null && pastPorts.Result != null && pastPorts.Result.Any())
                {
                    // The three most recent arrivals are taken, then re-sorted oldest first, so
                    // that Last() is always the latest port.
                    PastPorts = pastPorts.Result
                        .OrderByDescending(o => o.DateOfArrival)
                        .Take(3)
                        .OrderBy(p => p.DateOfArrival)
                        .Select(x => new VesselPortViewModel(x, NavigationContext, CentreMap))
                        .ToList();

                    // Departure falls back to arrival, then to now.
                    UserDepartureDate = PastPorts.Last().Entity.DateOfDeparture.HasValue
                        ? PastPorts.Last().Entity.DateOfDeparture.Value
                        : PastPorts.Last().Entity.DateOfArrival.HasValue ? PastPorts.Last().Entity.DateOfArrival.Value : DateTime.Now;
                }

                // Clearing the selection does not reload plots, because the setter only acts on a
                // non-null value.
                SelectedPastPort = null;
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void SetNextLocationToPlot()
        {
            // Reset first, so an early return never leaves the flag true from an earlier port.
            _isVesselLocation = false;

            // Clearing the selection also leaves _nextPort and _nextLocationToPlot as they were.
            if (SelectedPastPort == null)
                return;

            // When the latest past port is chosen, or it is the only one, and the vessel has a
            // non-zero position, the route ends at the vessel's current position instead of at a
            // port.
            if ((SelectedPastPort == PastPorts.Last() || PastPorts.Count == 1) && Math.Abs(Vessel.Location.Latitude) > Tolerance && Math.Abs(Vessel.Location.Longitude) > Tolerance)
            {
                // Last port - with location of last report assign to next location
                _nextLocationToPlot = Vessel.Location;
                _isVesselLocation = true;
                _nextPort = null;
                return;
            }

            // PastPorts is in ascending arrival order, so this picks the next port called after
            // the selected one.
            _nextPort = PastPorts.FirstOrDefault(x => x.Entity.DateOfArrival > SelectedPastPort.Entity.DateOfArrival);
            // With ports A, B and C in arrival order, choosing A gives B and choosing B gives C.
            // Choosing C while the vessel has no position finds no later port, so both fields end
            // null and no past route can be drawn.
            _nextLocationToPlot = _nextPort != null ? _nextPort.Entity : null;
        }

        private async Task LoadNextPort(string vesselId)
        {
            // A default CancellationToken cannot be cancelled.
            var cancelToken = new CancellationToken();
            PagedResponse<List<VesselPosition>> result = null;
            try
            {
                // The window runs from now to the filter's DateTo. The paging values come from
                // PagedRequest's defaults.
                var pagedRequest = new CorePagedRequest<GetVesPosListRangePagedRequest>(
                    new PagedRequest(),
                    new GetVesPosListRangePagedRequest
                    {
                        VesselId = vesselId,
                        StartDate = DateTime.Now,
                        EndDate = _filter.Filter.DateTo
                    });
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(pagedRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            // If the call fails with cancellation or returns nothing, VesselNextPort keeps the
            // null set by CleanupPorts. An empty list also gives null through FirstOrDefault.
            if(result != null && result.Result != null)
            {
                // The earliest port arrival from now until the filter end date becomes the next
                // port.
                VesselNextPort = result.Result.OrderBy(x => x.DateOfArrival).Select(x => new VesselPortViewModel(x, NavigationContext, CentreMap)).FirstOrDefault();
            }
        }

        private async Task UpdateWarehouses(VesselPreviewViewModel selectedPosition, CancellationToken token)
        {
            // Cleared first, so a later early exit leaves no warehouses from the previous vessel.
            CleanupWarehouses();

            if (selectedPosition != null && selectedPosition.Entity != null && !string.IsNullOrWhiteSpace(selectedPosition.Entity.Id) && !token.IsCancellationRequested)
            {
                // Captured once so that every warehouse view model receives the same vessel id.
                string vesId = selectedPosition.Entity.Id;
                // Only orders in these two states count toward the warehouse list.
                PurchaseOrderStatus[] orderStatus = { PurchaseOrderStatus.PartiallyAccepted, PurchaseOrderStatus.Closed };
                // Only warehouses tied to partially accepted or closed purchase orders are listed,
                // across every accounting company.
                var availableWarehouseList = await VMService.DataService.PurchasingDataserviceAPI.GetWarehousesByVessel(new GetWarehousesByVesselRequest { VesselId = vesId, AccountingCompanyId = null, OrderStatus = orderStatus }, token).WithCatchCancellation();
                // A null result leaves Warehouses null after the cleanup above.
                if (availableWarehouseList != null )
                {
                    // Each warehouse gets the vessel name and CentreMap, so it can move the map to
                    // itself.
                    Warehouses = new SpecialisedObservableCollection<WarehouseDetailViewModel>(
                        availableWarehouseList.Select(x => new WarehouseDetailViewModel(NavigationContext, x, vesId, selectedPosition.Entity.Name, CentreMap))
                        );
                }
            }
        }

        /// <summary>
        /// Passed as a callback to ports, warehouses and position refreshes, so those objects move
        /// the map. The offsets are in pixels, and the shift uses the current ZoomLevel.
        /// </summary>
        private void CentreMap(Location location, int offsetY, int offsetX)
        {
            // Only when both offsets are positive is the centre moved by half of each offset, in
            // pixels at the current zoom. Otherwise the location itself becomes the centre.
            if (offsetY > 0 && offsetX > 0)
            {
                int newPixelX, newPixelY;
                MapLocationHelper.LatLongToPixelXY(location.Latitude, location.Longitude, ZoomLevel, out newPixelX, out newPixelY);

                // Integer division drops any half pixel. For example, offsetX 101 shifts by 50
                // pixels and offsetY 200 by 100.
                newPixelX = newPixelX + offsetX / 2;
                newPixelY = newPixelY + offsetY / 2;

                double newLat, newLon;
                MapLocationHelper.PixelXYToLatLong(newPixelX, newPixelY, ZoomLevel, out newLat, out newLon);

                MapCenter = new Location(newLat, newLon);
            }
            else
                MapCenter = location;
        }

        private void CleanupMap()
        {
            // Used by Cleanup. Weather and playback are handled separately by CleanupSeaRoutes and
            // its call to CleanupVesselSimulation.
            CleanupWarehouses();
            CleanupPorts();
            CleanupSeaRoutes();
            CleanupNoonReports();
        }

        private void CleanupPorts()
        {
            // SelectedPastPort is not cleared here. GetPastPorts clears it after the new ports are
            // loaded.
            VesselNextPort = null;

            // The collection is cleaned before the reference is dropped, so it can release what it
            // holds.
            if (VesselPorts != null)
            {
                VesselPorts.Cleanup();
                VesselPorts = null;
            }
            PastPorts = null;            
        }

        private void CleanupWarehouses()
        {
            if (Warehouses != null)
            {
                // Each item is cleaned first, then the collection itself, and only then is the
                // property set to null.
                Warehouses.CleanupItems();                
                Warehouses.Cleanup();
                Warehouses = null;
            }
        }

        private void CleanupSeaRoutes()
        {
            // Dropping the point models makes UpdatePlaybackTimePeriods see a total distance of
            // zero and leave the slider unchanged.
            _pastSeaRoutesPointModel = null;
            _futureSeaRoutesPointModel = null;
            _futureSeaRoutesRouteResponse = null;
            SeaRoutesPastPlot = null;
            SeaRoutesFuturePlot = null;

            EcdisPlot = null;
            EcdisWaypoints = null;

            SeaRoutesWeatherPastPlotRed = null;
            SeaRoutesWeatherPastPlotOrange = null;
            SeaRoutesWeatherPastPlotYellow = null;
            SeaRoutesWeatherPastPlotGreen = null;

            PolestarWeatherPastPlotRed = null;
            PolestarWeatherPastPlotOrange = null;
            PolestarWeatherPastPlotYellow = null;
            PolestarWeatherPastPlotGreen = null;

            SeaRoutesWeatherFuturePlotRed = null;
            SeaRoutesWeatherFuturePlotOrange = null;
            SeaRoutesWeatherFuturePlotYellow = null;
            SeaRoutesWeatherFuturePlotGreen = null;

            // Hides the playback controls and disables the buttons. A running playback thread is
            // stopped only by DisposeSimulationPlayback.
            CleanupVesselSimulation();
        }

        private void CleanupNoonReports()
        {
            BlueNoonReportMapPinPoints = null;
            PurpleNoonReportMapPinPoints = null;
            GreenNoonReportMapPinPoints = null;
            OrangeNoonReportMapPinPoints = null;
            RedNoonReportMapPinPoints = null;
            _allNoonReports = null;
            _blueNoonReports = null;
            _purpleNoonReports = null;
            _greenNoonReports = null;
            _orangeNoonReports = null;
            _redNoonReports = null;

            // Charter is cleared with the reports, so the charter figures shown belong to the
            // current report set.
            Charter = null;
        }

        private void CleanupSeaRoutesWeather()
        {
            // Only the weather colouring is removed. The plain route lines and ECDIS layers stay.
            SeaRoutesWeatherPastPlotRed = null;
            SeaRoutesWeatherPastPlotOrange = null;
            SeaRoutesWeatherPastPlotYellow = null;
            SeaRoutesWeatherPastPlotGreen = null;

            PolestarWeatherPastPlotRed = null;
            PolestarWeatherPastPlotOrange = null;
            PolestarWeatherPastPlotYellow = null;
            PolestarWeatherPastPlotGreen = null;

            SeaRoutesWeatherFuturePlotRed = null;
            SeaRoutesWeatherFuturePlotOrange = null;
            SeaRoutesWeatherFuturePlotYellow = null;
            SeaRoutesWeatherFuturePlotGreen = null;
        }

        private void CleanupVesselSimulation()
        {
            // The slider value is kept, so a later playback resumes from the same step.
            VesselPlaybackLocation = null;
            IsPlaybackControlsVisible = false;
            IsPlaybackEnabled = false;
            IsPauseEnabled = false;
            IsResetEnabled = false;   
        }

        /// <summary>
        /// Async void, so callers cannot await it, and the sea route requests inside run
        /// synchronously. The past route, future route and ECDIS waypoints are built in that order.
        /// The past and future parts have separate catch blocks, so a failure in one does not stop
        /// the others.
        /// </summary>
        private async void LoadSeaRoutesPlots()
        {
            // A zero latitude or longitude means no position yet. The route is not built from such
            // a point.
            if (Math.Abs(Vessel.Location.Latitude) < Tolerance || Math.Abs(Vessel.Location.Longitude) < Tolerance) return;  // Location may not be available immediately, prevent further calls
            // Setting SelectedPastPort runs SelectedPortChanged, which loads the routes again.
            // Returning here avoids a second, overlapping load.
            if (SelectedPastPort == null && PastPorts != null && PastPorts.Any())
            {
                SelectedPastPort = PastPorts.Last();
                return;
            }

            if (SelectedPastPort == null)
            {
                VMService.DialogService.Alert("No preceding ports. Cannot load recommended route");
                return;
            }

            try
            {
                // Filled only from the route points. If no branch below builds a route, the past
                // polyline is still assigned with no points.
                var seaRoutesPastPlotPoints = new LocationCollection();

                // _nextLocationToPlot comes from SetNextLocationToPlot. Without a later port or a
                // vessel position there is no destination and no past route.
                if (SelectedPastPort != null && _nextLocationToPlot != null)
                {
                    // Historic sea route - Actual from last port to current position
                    if (!string.IsNullOrWhiteSpace(SelectedPastPort.Entity.PortCode))
                    {
                        // First try recommended route between ports (more accurate scaling on graphics)
                        _pastSeaRoutesRouteResponse = _seaRoutesService.GetSeaRouteV2(SelectedPastPort.Entity, _nextLocationToPlot, Vessel.Entity.Imo);

                        var distanceNM = 0d;
                        // Replaced for every new request, so points from an earlier route never
                        // mix with the new ones.
                        _pastSeaRoutesPointModel = new SeaRoutesPointModel();

                        for (var i = 0; i < _pastSeaRoutesRouteResponse.features.First().geometry.coordinates.Count; i++)
                        {
                            // TrackDistance is the cumulative distance from the first point, which
                            // is always 0. The last point therefore holds the total route length
                            // used by UpdatePlaybackTimePeriods.
                            distanceNM += i == 0 ? 0 : CalculateDistance(_pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i - 1], _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i]);
                            
                            // Coordinates arrive as [longitude, latitude], hence index 1 for
                            // Latitude. With legs of 10 and 15 nm, three points get TrackDistance
                            // 0, 10 and 25.
                            var routePoint = new RoutePoint()
                            {
                                Latitude = _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i][1],
                                Longitude = _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i][0],
                                TrackDistance = distanceNM
                            };
                            _pastSeaRoutesPointModel.RoutePoints.Add(routePoint);
                        }
                    }

                    // This runs only when no port code is present, or when the port route produced
                    // nothing, and the port's own coordinates are non-zero.
                    if (_pastSeaRoutesPointModel == null && Math.Abs(SelectedPastPort.FromLocation.Latitude) > Tolerance && Math.Abs(SelectedPastPort.FromLocation.Longitude) > Tolerance)
                    {
                        // Historic actual from last port to current position
                        _pastSeaRoutesRouteResponse = _seaRoutesService.GetSeaRouteV2(SelectedPastPort.FromLocation, _nextLocationToPlot, Vessel.Entity.Imo);

                        // Same construction as the port-code branch, with the port's own
                        // coordinates as the start.
                        var distanceNM = 0d;
                        _pastSeaRoutesPointModel = new SeaRoutesPointModel();

                        for (var i = 0; i < _pastSeaRoutesRouteResponse.features.First().geometry.coordinates.Count; i++)
                        {
                            distanceNM += i == 0 ? 0 : CalculateDistance(_pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i - 1], _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i]);
                            
                            var routePoint = new RoutePoint()
                            {
                                Latitude = _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i][1],
                                Longitude = _pastSeaRoutesRouteResponse.features.First().geometry.coordinates[i][0],
                                TrackDistance = distanceNM
                            };
                            _pastSeaRoutesPointModel.RoutePoints.Add(routePoint);
                        }
                    }

                    // Null when neither branch ran, for example with no port code and zero port
                    // coordinates.
                    if (_pastSeaRoutesPointModel != null)
                    {
                        seaRoutesPastPlotPoints.AddRange(_pastSeaRoutesPointModel.RoutePoints.Select(x => new Location(x.Latitude, x.Longitude)));
                    }

                    // Replaces any earlier past polyline in one assignment, so the map layer sees
                    // one change.
                    SeaRoutesPastPlot = new ObservableCollection<MapPolyline>
                    {
                        new MapPolyline
                        {
                            Points = seaRoutesPastPlotPoints,
                            Stroke = (SolidColorBrush) new BrushConverter().ConvertFrom("#FF1983BF"),
                            StrokeThickness = 3                        
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // The error is shown, and the method still goes on to the future route and ECDIS
                // waypoints.
                VMService.DialogService.Alert(ex.Message);
            }

            try
            {
                // A future route is drawn only when the past route ends at the vessel's position
                // and a later port call exists.
                if (VesselNextPort != null && _isVesselLocation && Math.Abs(Vessel.Location.Latitude) > Tolerance && Math.Abs(Vessel.Location.Longitude) > Tolerance)
                {
                    // Only support 'dynamic' next port (vessel current position) when a next port is not available from Gcargo port call
                    // Projected forecasted route - From vessel current location to 'next port' fetched from port call service
                    var seaRoutesFuturePlotPoints = new LocationCollection();
                    // Runs from the vessel's current position to the next port's location.
                    // _isVesselLocation is true only when the past route already ends at the
                    // vessel.
                    _futureSeaRoutesRouteResponse = _seaRoutesService.GetSeaRouteV2(Vessel.Location, VesselNextPort.FromLocation, Vessel.Entity.Imo);

                    var distanceNM = 0d;
                    // A fresh model each time, built with the same cumulative TrackDistance rule
                    // as the past route.
                    _futureSeaRoutesPointModel = new SeaRoutesPointModel();

                    for (var i = 0; i < _futureSeaRoutesRouteResponse.features.First().geometry.coordinates.Count; i++)
                    {
                        distanceNM += i == 0 ? 0 : CalculateDistance(_futureSeaRoutesRouteResponse.features.First().geometry.coordinates[i - 1], _futureSeaRoutesRouteResponse.features.First().geometry.coordinates[i]);
                        
                        var routePoint = new RoutePoint()
                        {
                            Latitude = _futureSeaRoutesRouteResponse.features.First().geometry.coordinates[i][1],
                            Longitude = _futureSeaRoutesRouteResponse.features.First().geometry.coordinates[i][0],
                            TrackDistance = distanceNM
                        };
                        _futureSeaRoutesPointModel.RoutePoints.Add(routePoint);
                    }

                    // Its TrackDistance values start again at 0, so UpdatePlaybackTimePeriods adds
                    // the two routes' last values to get the total length.
                    if (_futureSeaRoutesPointModel != null)
                    {
                        seaRoutesFuturePlotPoints.AddRange(_futureSeaRoutesPointModel.RoutePoints.Select(x => new Location(x.Latitude, x.Longitude)));
                    }

                    SeaRoutesFuturePlot = new ObservableCollection<MapPolyline>
                    {
                        new MapPolyline
                        {
                            // The dash pattern tells the projected route apart from the solid past
                            // route.
                            Points = seaRoutesFuturePlotPoints,
                            Stroke = new SolidColorBrush(Colors.Gray),
                            StrokeThickness = 3,
                            StrokeDashArray = new DoubleCollection(){3}
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // The error is shown and the method carries on to the ECDIS waypoints.
                VMService.DialogService.Alert(ex.Message);
            }

            // Get recommended ECDIS waypoints for position
            var ecdisWaypointsPlotPoints = new LocationCollection();
            // ECDIS waypoints are looked up by the selected port's position id, not by the vessel.
            var ecdisWaypoints = await VMService.DataService.VesselGeolocationService.GetEcdisWaypoints(SelectedPastPort.Entity.PosId);
            // When the lookup returns null, the ECDIS layers stay as they were.
            if (ecdisWaypoints != null)
            {
                ecdisWaypointsPlotPoints.AddRange(ecdisWaypoints.Select(x => new Location(x.Latitude, x.Longitude)));
                // One polyline joins every waypoint in the order returned.
                EcdisPlot = new ObservableCollection<MapPolyline>
                {
                    new MapPolyline
                    {
                        Points = ecdisWaypointsPlotPoints,
                        Stroke = new SolidColorBrush(Colors.Brown),
                        StrokeThickness = 2
                    }
                };

                // Each waypoint also gets a pin whose tooltip shows distances and times rounded to
                // whole numbers, plus the position in degrees, minutes and seconds.
                EcdisWaypoints = new ObservableCollection<PlotPinPoint>();
                EcdisWaypoints.AddRange(ecdisWaypoints.Select(x => new PlotPinPoint
                {
                    Location = new Location(x.Latitude, x.Longitude),
                    ToolTip = "Waypoint/Cumulative Distance: " + Math.Round(x.WaypointDistance) + "/" + Math.Round(x.CumulativeDistance) + "nm\n" +
                              "Waypoint/Cumulative Time: " + Math.Round(x.WaypointTimeHours) + "/" + Math.Round(x.CumulativeTimeHours) + "h\n" +
                              "Latitude: " + ConvertCoordinateToDegreeMinuteSecond(x.Latitude, "Lat") + "\n" +
                              "Longitude: " + ConvertCoordinateToDegreeMinuteSecond(x.Longitude, "Long") + "\n" +
                              "Speed: " + x.Speed + "kn"
                }));
            }

            // Runs after the routes are built, because playback needs their track distances.
            InitialiseVesselSimulation();
        }

        /// <summary>
        /// Points must be [longitude, latitude] lists with at least two items. A latitude step of
        /// one degree comes to about 60 nm.
        /// </summary>
        private double CalculateDistance(List<double> fromPoint, List<double> toPoint)
        {
            var fromCoorinate = new GeoCoordinate(fromPoint[1], fromPoint[0]);
            var toCoordinate = new GeoCoordinate(toPoint[1], toPoint[0]);

            // GetDistanceTo returns metres; dividing by 1852 converts to nautical miles. Points
            // arrive as [longitude, latitude], so index 1 is the latitude.
            return fromCoorinate.GetDistanceTo(toCoordinate) / 1852;
        }

        private void CreateEmitters()
        {
            // The particle count comes from WEATHER_PARTICLE_MAGNITUDE, read when the field was
            // initialised.
            _windEmitter = new WindEmitter
            {
                MaxParticles = _weatherParticleMagnitude,
                ZoomLevel = ZoomLevel,
                BeaufortFilter = BeaufortFilter
            };

            // The particles are generated once and copied into Particles. Later emitter settings
            // do not replace this collection.
            var particles = _windEmitter.GenerateParticles();
            Particles = new ObservableCollection<Particle>();
            foreach (var particle in particles)
            {
                Particles.Add(particle);
            }
        }

        private void BeaufortFilterChanged()
        {
            // Only forwards the value. Particles already generated are not rebuilt here.
            _windEmitter.BeaufortFilter = BeaufortFilter;
        }

        private void UpdateVisibleMapArea()
        {
            // Null bounds, which is the case before the map reports any, leave the emitter
            // unchanged.
            if (RadMapGeoBounds == null)
                return;

            // Bounds are expected as "NW lat, NW long, SE lat, SE long". Any other field count is
            // ignored, and non-numeric parts make double.Parse throw.
            var geoBounds = RadMapGeoBounds.Split(',');
            // For example, "50,-10,40,5" gives NW (50, -10) and SE (40, 5), while a three-part
            // string returns here without changes.
            if (geoBounds.Length != 4) return;

            // Values are clamped to the valid range of ±90 latitude and ±180 longitude before they
            // reach the wind emitter.
            var topLeftLat = double.Parse(geoBounds[0]) > 90 ? 90 : double.Parse(geoBounds[0]);
            var botRightLat = double.Parse(geoBounds[2]) < -90 ? -90 : double.Parse(geoBounds[2]);
            var topLeftLong = double.Parse(geoBounds[1]) < -180 ? -180 : double.Parse(geoBounds[1]);
            var botRightLong = double.Parse(geoBounds[3]) > 180 ? 180 : double.Parse(geoBounds[3]);

            // Only the outward edge of each value is clamped. "95,-190,-95,190" becomes NW (90,
            // -180) and SE (-90, 180), but a NW latitude of -95 is left as it is.
            _geoBoundsLocationNW = new Location(topLeftLat, topLeftLong);
            _windEmitter.GeoBoundsNW = _geoBoundsLocationNW;
            _geoBoundsLocationSE = new Location(botRightLat, botRightLong);
            _windEmitter.GeoBoundsSE = _geoBoundsLocationSE;

            // The canvas size and zoom are sent with every bounds update, so the emitter always
            // gets them together.
            _windEmitter.VisibleMapX = CanvasWidth;
            _windEmitter.VisibleMapY = CanvasHeight;
            _windEmitter.ZoomLevel = ZoomLevel;
        }

        /// <summary>
        /// Async void, started as the last step of LoadSeaRoutesPlots. The controls become visible
        /// only after a speed is found.
        /// </summary>
        private async void InitialiseVesselSimulation()
        {
            // Hides the controls and disables every button before the new route is measured.
            CleanupVesselSimulation();
            // Playback is enabled before the speed is known. If the speed lookup fails, the
            // controls stay hidden.
            IsPlaybackEnabled = true;

            // CalculateAverageSpeed shows its own alert on failure, so this method simply stops.
            var averageSpeedObtained = await CalculateAverageSpeed();
            if (!averageSpeedObtained) return;

            // Needs _averageSpeed from the call above, since it divides by that speed.
            UpdatePlaybackTimePeriods();

            IsPlaybackControlsVisible = true;
        }

        /// <summary>
        /// Sets only SliderMaximumValue. The slider's current value is left unchanged.
        /// </summary>
        private void UpdatePlaybackTimePeriods()
        {
            // Add up sea route points and calculate total distance
            var totalDistance = ((_pastSeaRoutesPointModel == null || _pastSeaRoutesPointModel.RoutePoints == null || !_pastSeaRoutesPointModel.RoutePoints.Any())
                ? 0
                : _pastSeaRoutesPointModel.RoutePoints.Last().TrackDistance) + ((_futureSeaRoutesPointModel == null || _futureSeaRoutesPointModel.RoutePoints == null || !_futureSeaRoutesPointModel.RoutePoints.Any())
                    ? 0
                    : _futureSeaRoutesPointModel.RoutePoints.Last().TrackDistance);

            // No past or future route points means there is nothing to play back, so the slider
            // range is left unchanged.
            if (totalDistance < Tolerance)
                return;

            // Both ends are snapped down to a three-hour boundary so that the slider steps line up
            // with the weather time slots.
            var timePeriod = GetWeatherTime(UserDepartureDate);
            // _averageSpeed is in m/s, so multiplying by 1.944 turns it back into knots and
            // travelTime is in hours. For example, 600 nm at 6.17 m/s, about 12 kn, takes about 50
            // h.
            var travelTime = totalDistance / (_averageSpeed * 1.944);
            // The end is floored to its three-hour slot like the start.
            var periodEnd = GetWeatherTime(UserDepartureDate.AddHours(travelTime));
            // The integer cast applies to TotalHours before the division by three, so the result
            // counts whole three-hour steps. For example, departure at 07:40 snaps to 06:00; 50 h
            // of travel ends at 09:40 two days later, which snaps to 09:00. That is 51 h, giving
            // 17 steps.
            SliderMaximumValue = (int)(periodEnd - timePeriod).TotalHours / 3;

            var weatherPeriods = new List<DateTime>();
            while (timePeriod <= periodEnd)
            {
                weatherPeriods.Add(timePeriod);
                timePeriod = timePeriod.AddHours(3);
            }
        }

        private async Task<bool> CalculateAverageSpeed()
        {
            // The sea passage query starts at the selected port's departure, then its arrival,
            // then today.
            var cancelToken = new CancellationToken();
            var pastPortDeparture = SelectedPastPort.Entity.DateOfDeparture.HasValue
                ? SelectedPastPort.Entity.DateOfDeparture.Value
                : SelectedPastPort.Entity.DateOfArrival.HasValue 
                    ? SelectedPastPort.Entity.DateOfArrival.Value 
                    : DateTime.Today;

            // The vessel id is taken from the selected port's entity, not from Vessel.
            var request = new GetSeaPassageReportsRequest();
            request.VesselId = SelectedPastPort.Entity.VesId;
            request.DateFrom = pastPortDeparture;
            // Get sea passage reports since last port of call
            var seaPassages = await VMService.DataService.VesselServiceCoreAPI.GetSeaPassages(request, cancelToken);
            // The speed is reset first, so a failed lookup never reuses the previous vessel's
            // speed.
            _averageSpeed = 0;
            // Reports without a speed count in neither the sum nor the count. For example, 11 kn,
            // 13 kn and one empty report average to 12 kn.
            if (seaPassages != null && seaPassages.Any(x => x.AverageSpeed.HasValue))
            {
                // Calculate average speed
                _averageSpeed = seaPassages.Where(x => x.AverageSpeed.HasValue).Sum(x => x.AverageSpeed.Value) /
                                seaPassages.Count(x => x.AverageSpeed.HasValue);
            }

            // The fallback order is sea passages, then the charter loaded speed, then the
            // configured global default.
            if (_averageSpeed < Tolerance)
            {
                // If there aren't any previous sea passages used any charter speed
                try
                {
                    // Looked up by the selected port's charterer reference. The loaded charter
                    // speed is used whatever the cargo state.
                    var chartererDetails = await VMService.DataService.VesselServiceCoreAPI.GetChartererDetail(SelectedPastPort.Entity.ChartererReferenceNumber, cancelToken);
                    // A missing charter or a charter speed of 0 or less falls back to the
                    // configured default, which may itself be 0.
                    _averageSpeed = chartererDetails != null && chartererDetails.CharterSpeedLoaded > 0
                        ? chartererDetails.CharterSpeedLoaded
                        : _globalDefaultVesselSpeed;
                }
                catch (OperationCanceledException)
                {
                }
            }

            // Returning false stops playback and weather, which both divide by or multiply with
            // this speed.
            if (_averageSpeed < Tolerance)
            {
                // Both playback and route weather stop when this returns false.
                VMService.DialogService.Alert("Cannot locate a noon report (sea passage) to determine the average speed. Weather info cannot be displayed");
                return false;
            }

            // Sea passage speeds are in knots; dividing by 1.944 gives metres per second, rounded
            // to two places. For example, 12 kn becomes 6.17 m/s. Every later use of
            // _averageSpeed, including playback and the weather requests, sees this converted
            // value.
            _averageSpeed = Math.Round(_averageSpeed / 1.944, 2); // Convert to meters/second as weather API has a default based on metric

            // On success, _averageSpeed is positive and already in m/s.
            return true;
        }

        private DateTime GetWeatherTime(DateTime dateTime)
        {
            // Floors the time to the start of its three-hour slot, for example 14:25 becomes 12:00
            // and 02:59 becomes 00:00. Minutes and seconds are dropped, and the result always has
            // DateTimeKind.Unspecified.
            var remainder = dateTime.Hour % 3;
            // Subtracting the remainder from the hour gives 0, 3, 6 and so on up to 21, so the
            // hour is always valid.
            var weatherTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour - remainder, 0, 0);
            return weatherTime;
        }

        /// <summary>
        /// Every call first resets the weather lines, removes the plain route and ECDIS layers, and
        /// then redraws weather only, past before future.
        /// </summary>
        private async Task LoadWeatherPlots()
        {
            // Clear existing route weather
            PolestarWeatherPastPlotRed = new ObservableCollection<MapLine>();
            // The weather collections are set to new empty ones rather than null, because the plot
            // methods add to them directly.
            PolestarWeatherPastPlotOrange = new ObservableCollection<MapLine>();
            PolestarWeatherPastPlotYellow = new ObservableCollection<MapLine>();
            PolestarWeatherPastPlotGreen = new ObservableCollection<MapLine>();

            SeaRoutesWeatherPastPlotRed = new ObservableCollection<MapLine>();
            SeaRoutesWeatherPastPlotOrange = new ObservableCollection<MapLine>();
            SeaRoutesWeatherPastPlotYellow = new ObservableCollection<MapLine>();
            SeaRoutesWeatherPastPlotGreen = new ObservableCollection<MapLine>();

            SeaRoutesWeatherFuturePlotRed = new ObservableCollection<MapLine>();
            SeaRoutesWeatherFuturePlotOrange = new ObservableCollection<MapLine>();
            SeaRoutesWeatherFuturePlotYellow = new ObservableCollection<MapLine>();
            SeaRoutesWeatherFuturePlotGreen = new ObservableCollection<MapLine>();

            // The weather lines take the place of the plain route and ECDIS lines on the map.
            SeaRoutesPastPlot = null;
            SeaRoutesFuturePlot = null;
            EcdisPlot = null;
            EcdisWaypoints = null;

            // Without a selected port the map keeps only the empty weather collections.
            if (SelectedPastPort == null)
            {
                return;
            }

            // The speed is looked up again here, so weather uses the current port even when
            // playback set up an earlier speed.
            var averageSpeedObtained = await CalculateAverageSpeed();
            if (!averageSpeedObtained)
            {
                return;
            }

            // Past must run before future. PlotPolestarWeatherRoute, called only for past,
            // rewrites _pastSeaRoutesRouteResponse before it is plotted.
            await PlotWeatherRoute("past");
            await PlotWeatherRoute("future");
        }

        /// <summary>
        /// weatherType is "past" or "future". The past pass also draws the reported-position
        /// weather before the sea route weather.
        /// </summary>
        private async Task PlotWeatherRoute(string weatherType)
        {
            // The past route uses the chosen departure date. The future route starts now when the
            // selected port has a departure date, and from the chosen departure date otherwise.
            var weatherDate = weatherType == "past"
                                ? UserDepartureDate // Past route departs same day as last port departure of vessel
                                : SelectedPastPort.Entity.DateOfDeparture.HasValue
                                    ? DateTime.Now : UserDepartureDate;

            // Seconds since 1970-01-01. weatherDate is used as it is, with no time-zone
            // conversion.
            var departureTimeEpochSeconds = (weatherDate - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;

            // Only the past route has a reported-position version.
            if (weatherType == "past")
            {
                // Awaited first, because it rewrites _pastSeaRoutesRouteResponse, which the next
                // call then reads.
                await PlotPolestarWeatherRoute(departureTimeEpochSeconds);
            }

            await PlotSeaRoutesWeatherRoute(weatherType, departureTimeEpochSeconds);
        }

        /// <summary>
        /// Needs both reported positions and a past route response. If either is missing it
        /// returns, and the past sea route weather then uses the route geometry.
        /// </summary>
        private async Task PlotPolestarWeatherRoute(double departureTimeEpochSeconds)
        {
            // With no positions, _pastSeaRoutesRouteResponse keeps the calculated route geometry.
            if (Vessel.Positions == null)
            {
                return;
            }

            // The response's properties are reused below, so a route must already have been loaded
            // by LoadSeaRoutesPlots.
            if (_pastSeaRoutesRouteResponse == null)
            {
                return;
            }

            // Captured by the Select lambda below, so its value changes as the list is built.
            var distanceTravelled = 0d;
            // distanceTravelled is accumulated inside the Select. ToList enumerates once, in
            // Reported order, so each point holds the running total of DistanceTravelled up to and
            // including itself.
            var polestarPointModel = new SeaRoutesPointModel()
            {
                RoutePoints = Vessel.Positions.OrderBy(o => o.Reported)
                                                .Select(b => new RoutePoint
                                                {
                                                    Latitude = b.ToLocation.Latitude,
                                                    Longitude = b.ToLocation.Longitude,
                                                    TrackDistance = distanceTravelled += b.DistanceTravelled
                                                })
                                                .ToList()
            };
            // The past route's geometry is replaced by the vessel's reported positions.
            // PlotSeaRoutesWeatherRoute("past") runs afterwards on this same response object, so
            // it is also plotted along these positions.
            _pastSeaRoutesRouteResponse.features = new List<SeaRoutesRouteFeatures>
                    {
                        new SeaRoutesRouteFeatures()
                        {
                            // Only the geometry changes. The route's properties are copied from
                            // the response as it was.
                            properties = _pastSeaRoutesRouteResponse.properties,
                            geometry = new SeaRoutesGeometry
                            {
                                coordinates = polestarPointModel.RoutePoints
                                                .Select(s => new List<double>() 
                                                { 
                                                    s.Longitude, 
                                                    s.Latitude 
                                                })
                                                .ToList()
                            }
                        }
                    };            

            // The weather request uses the speed in m/s from CalculateAverageSpeed and the
            // departure time as epoch seconds.
            var seaRoutesWeatherFeatures = await _seaRoutesService.GetSeaRoutesWeatherV2(_pastSeaRoutesRouteResponse, _averageSpeed, departureTimeEpochSeconds);

            // An empty or null answer leaves the reported-position weather collections empty.
            if (seaRoutesWeatherFeatures == null || !seaRoutesWeatherFeatures.Any())
            {
                return;
            }

            // Each segment runs from feature i to feature i+1 and is coloured by feature i. The
            // last feature only ends a segment, so a single feature draws nothing.
            for (var i = 0; i < seaRoutesWeatherFeatures.Count - 1; i++)
            {
                // Weather feature fields use latitude and longitude names, so no index swap is
                // needed here.
                var routePlot = new MapLine()
                {
                    Point1 = new Location(seaRoutesWeatherFeatures[i].latitude, seaRoutesWeatherFeatures[i].longitude),
                    Point2 = new Location(seaRoutesWeatherFeatures[i + 1].latitude, seaRoutesWeatherFeatures[i + 1].longitude),
                    Stroke = new SolidColorBrush(GetBrushColour(seaRoutesWeatherFeatures[i].WeatherSeverityColour)),
                    StrokeThickness = 3,
                    ToolTip = GetToolTipInfo(seaRoutesWeatherFeatures[i])
                };
                // A click opens the forecast detail through SeaRoutesWeatherOnClick.
                routePlot.MouseLeftButtonUp += SeaRoutesWeatherOnClick;
                // SeaRoutesWeatherOnClick casts this Tag back to the forecast, so every line
                // handled by it must carry one.
                routePlot.Tag = seaRoutesWeatherFeatures[i];

                // Any severity other than red, orange or yellow, including null, is drawn as
                // green. This matches GetBrushColour.
                switch (seaRoutesWeatherFeatures[i].WeatherSeverityColour)
                {
                    case "red":
                        PolestarWeatherPastPlotRed.Add(routePlot);
                        break;
                    case "orange":
                        PolestarWeatherPastPlotOrange.Add(routePlot);
                        break;
                    case "yellow":
                        PolestarWeatherPastPlotYellow.Add(routePlot);
                        break;
                    default:
                        PolestarWeatherPastPlotGreen.Add(routePlot);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses whichever route response the type names. The past response may already hold
        /// reported positions by this point.
        /// </summary>
        private async Task PlotSeaRoutesWeatherRoute(string weatherType, double departureTimeEpochSeconds)
        {
            // Any weatherType other than "past" takes the future response.
            var seaRoutesRouteResponse = weatherType == "past" ? _pastSeaRoutesRouteResponse : _futureSeaRoutesRouteResponse;

            if (seaRoutesRouteResponse == null)
            {
                return;
            }

            // The same m/s speed and epoch departure time are sent for both routes.
            var seaRoutesWeatherFeatures = await _seaRoutesService.GetSeaRoutesWeatherV2(seaRoutesRouteResponse, _averageSpeed, departureTimeEpochSeconds);

            if (seaRoutesWeatherFeatures == null || !seaRoutesWeatherFeatures.Any())
            {
                return;
            }

            // For example, five weather features give four segments, each coloured by its starting
            // feature.
            for (var i = 0; i < seaRoutesWeatherFeatures.Count - 1; i++)
            {
                // Future segments get the same dash pattern as the future route line.
                var routePlot = new MapLine()
                {
                    Point1 = new Location(seaRoutesWeatherFeatures[i].latitude, seaRoutesWeatherFeatures[i].longitude),
                    Point2 = new Location(seaRoutesWeatherFeatures[i + 1].latitude, seaRoutesWeatherFeatures[i + 1].longitude),
                    Stroke = new SolidColorBrush(GetBrushColour(seaRoutesWeatherFeatures[i].WeatherSeverityColour)),
                    StrokeThickness = 3,
                    StrokeDashArray = weatherType == "future" ? new DoubleCollection { 3 } : null,
                    ToolTip = GetToolTipInfo(seaRoutesWeatherFeatures[i])
                };
                // Read back by SeaRoutesWeatherOnClick.
                routePlot.Tag = seaRoutesWeatherFeatures[i];
                routePlot.MouseLeftButtonUp += SeaRoutesWeatherOnClick;

                // Only "past" and "future" are handled. Any other type would build lines without
                // adding them anywhere.
                switch (weatherType)
                {
                    case "past":
                        {
                            switch (seaRoutesWeatherFeatures[i].WeatherSeverityColour)
                            {
                                case "red":
                                    SeaRoutesWeatherPastPlotRed.Add(routePlot);
                                    break;
                                case "orange":
                                    SeaRoutesWeatherPastPlotOrange.Add(routePlot);
                                    break;
                                case "yellow":
                                    SeaRoutesWeatherPastPlotYellow.Add(routePlot);
                                    break;
                                default:
                                    SeaRoutesWeatherPastPlotGreen.Add(routePlot);
                                    break;
                            }
                        }
                        break;
                    case "future":
                        {
                            switch (seaRoutesWeatherFeatures[i].WeatherSeverityColour)
                            {
                                case "red":
                                    SeaRoutesWeatherFuturePlotRed.Add(routePlot);
                                    break;
                                case "orange":
                                    SeaRoutesWeatherFuturePlotOrange.Add(routePlot);
                                    break;
                                case "yellow":
                                    SeaRoutesWeatherFuturePlotYellow.Add(routePlot);
                                    break;
                                default:
                                    SeaRoutesWeatherFuturePlotGreen.Add(routePlot);
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns plain text as an object for the ToolTip property. Each line takes the weather
        /// model's values as they are, without formatting.
        /// </summary>
        private object GetToolTipInfo(SeaRoutesWeatherFeatures model)
        {
            // The first line shows the position the weather was requested for.
            var toolTipView = model.weather.RequestedLatLong + "\n";
            toolTipView += "Vessel: " + model.VesselTrackDirection + "\n";
            toolTipView += "Current: " + model.weather.Current + "\n";
            toolTipView += "Wind: " + model.weather.Wind + "\n";
            toolTipView += "Wave: " + model.weather.Wave + "\n";
            toolTipView += "Air / Water: " + model.weather.Temperature + "\n";
            toolTipView += "Time: " + model.weather.TimeOfWeather + "\n";
            toolTipView += "Distance sailed: " + model.VesselTrackDistance;
            return toolTipView;
        }

        /// <summary>
        /// Fetches the sea passage reports since the selected port, keeps those with a position,
        /// loads the charter named by the first report, and then classifies them all.
        /// </summary>
        private async Task LoadNoonReports()
        {
            // Cleared first, so pins from the previous port vanish even if this load returns
            // early.
            CleanupNoonReports();

            // Assigning the latest port also starts SelectedPortChanged. This method does not
            // return here and goes on loading with that port.
            if (SelectedPastPort == null && PastPorts != null && PastPorts.Any())
            {
                SelectedPastPort = PastPorts.Last();
            }

            if (SelectedPastPort == null)
            {
                VMService.DialogService.Alert("No preceding ports. Cannot load noon reports");
                return;
            }

            // A default CancellationToken cannot be cancelled.
            var cancelToken = new CancellationToken();

            // Noon reports since last port of call [departure if available]
            var fromDate = SelectedPastPort.Entity.DateOfDeparture.HasValue
                ? SelectedPastPort.Entity.DateOfDeparture.Value
                : SelectedPastPort.Entity.DateOfArrival.HasValue
                    ? SelectedPastPort.Entity.DateOfArrival.Value
                    : DateTime.Today;
            // These are the same request values CalculateAverageSpeed and PlotFourHourPerformance
            // use, so all three read the same set of passages.
            var request = new GetSeaPassageReportsRequest();
            request.VesselId = SelectedPastPort.Entity.VesId;
            request.DateFrom = fromDate;
            var noonReports = await VMService.DataService.VesselServiceCoreAPI.GetSeaPassages(request, cancelToken);

            // No reports leaves Charter null and no pins on the map.
            if (noonReports == null || !noonReports.Any())
            {
                return;
            }

            // Reports without degrees cannot be placed on the map. GetLocation reads .Value on the
            // degrees without checking.
            noonReports.RemoveAll(x => !x.LatitudeDegrees.HasValue || !x.LongitudeDegrees.HasValue);
            // For example, if every report lacks degrees, the method ends here with nothing drawn.
            if (!noonReports.Any())
            {
                return;
            }
            // Kept as a field, so the tolerance setters can reclassify later without another
            // request.
            _allNoonReports = new List<NoonReportModel>();
            _allNoonReports.AddRange(noonReports.Select(x => new NoonReportModel(x)));

            // The charter for the whole set is taken from the first report. The list is not
            // empty here, because an empty list returned above.
            var charterId = _allNoonReports.First().Entity.CharterId;
            // A null charter leads ClassifyNoonReports to draw every report blue.
            Charter = await VMService.DataService.VesselServiceCoreAPI.GetChartererDetail(charterId, cancelToken);  // Get charter details for comparison

            // Charter is set before this call, because the classification branches on it.
            ClassifyNoonReports();
        }

        /// <summary>
        /// Called after a load and after each tolerance change. Each pass rebuilds every list and
        /// pin collection from _allNoonReports with the current Charter and tolerances.
        /// </summary>
        private void ClassifyNoonReports()
        {
            // A local copy, narrowed step by step with Except as reports are placed in each class.
            var noonReports = _allNoonReports;
            // The lists are reset before the empty check, so a later pass never reuses the
            // previous classification.
            _blueNoonReports = new List<NoonReportModel>();     // Noon report not included in any of the below classes
            _purpleNoonReports = new List<NoonReportModel>();   // High swell/wind
            _greenNoonReports = new List<NoonReportModel>();    // Within speed tolerance, lower consumption
            _orangeNoonReports = new List<NoonReportModel>();   // Not within speed tolerance, lower consumption
            _redNoonReports = new List<NoonReportModel>();      // Speed & consumption outside both tolerances

            // With no reports, the pin collections are not reassigned here. Loaders clear them
            // beforehand through CleanupNoonReports.
            if (noonReports == null || !noonReports.Any())
            {
                return;
            }

            // Without a charter nothing can be compared, so every report is shown blue.
            if (Charter == null)
            {
                // Only the blue collection is assigned in this branch, so the other colours keep
                // whatever they held before.
                BlueNoonReportMapPinPoints = new ObservableCollection<PlotPinPoint>();
                BlueNoonReportMapPinPoints.AddRange(noonReports.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = "No charter info to compare against",
                    FillColour = Colors.Blue.ToString(),
                    NoonReportConsumptionColour = Colors.Black.ToString(),
                    NoonReportSpeedColour = Colors.Black.ToString(),
                    NoonReportWeatherColour = Colors.Black.ToString(),
                    Tag = x
                }));
            }
            else
            {
                // Cargo type "L" selects the loaded figures; any other value selects ballast. With
                // 12 kn and a 10% tolerance the speed band is 10.8 to 13.2 kn. The setters round
                // these to one decimal.
                CharterPartySpeed = noonReports.First().Entity.CargoType == "L" ? Charter.CharterSpeedLoaded : Charter.CharterSpeedBallast;
                // CharterPartySpeed has already been rounded. 12.34 is stored as 12.3, which gives
                // 11.07 and 13.53, stored as 11.1 and 13.5.
                CharterSpeedMinTolerance = CharterPartySpeed - (CharterPartySpeed * NoonReportSpeedTolerance) / 100;
                CharterSpeedMaxTolerance = CharterPartySpeed + (CharterPartySpeed * NoonReportSpeedTolerance) / 100;

                // Follows the same cargo rule as the speed, so speed and consumption always
                // describe the same loading state.
                CharterPartyConsumption = noonReports.First().Entity.CargoType == "L" ? Charter.CharterConsumptionLoaded : Charter.CharterConsumptionBallast;
                // The consumption tolerance has only an upper bound. For example, 30 t at 10%
                // gives a maximum of 33 t.
                CharterConsumptionMaxTolerance = CharterPartyConsumption + (CharterPartyConsumption * NoonReportConsumptionTolerance) / 100;

                // A charter limit that fails to parse stays 0, and the checks below then ignore
                // that limit.
                int charterSwellLength;
                int charterWindForce;
                int.TryParse(Charter.SwellLength, out charterSwellLength);
                int.TryParse(Charter.WindForce, out charterWindForce);

                // A report is purple when its swell length or wind force exceeds the charter
                // limit. A limit applies only when it parsed to a value above zero. int.Parse
                // throws if a report holds a non-numeric value.
                _purpleNoonReports = noonReports
                    .Where(x => (charterSwellLength > 0 && !string.IsNullOrWhiteSpace(x.Entity.SwellLength) && int.Parse(x.Entity.SwellLength) > charterSwellLength) ||
                                (charterWindForce > 0 && !string.IsNullOrWhiteSpace(x.Entity.WindForce) && int.Parse(x.Entity.WindForce) > charterWindForce))
                    .ToList();

                // Purple pins mark weather, not performance, so their speed and consumption marks
                // stay black.
                PurpleNoonReportMapPinPoints = new ObservableCollection<PlotPinPoint>();
                PurpleNoonReportMapPinPoints.AddRange(_purpleNoonReports.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = GetNoonReportToolTip(x,
                                                    CharterSpeedMinTolerance,
                                                    CharterSpeedMaxTolerance,
                                                    CharterConsumptionMaxTolerance),
                    FillColour = Colors.Purple.ToString(),
                    NoonReportConsumptionColour = Colors.Black.ToString(),
                    NoonReportSpeedColour = Colors.Black.ToString(),
                    NoonReportWeatherColour = Colors.Purple.ToString(),
                    Tag = x
                }));

                // Purple reports are removed here so they are not classed green or orange as well.
                noonReports = noonReports.Except(_purpleNoonReports).ToList();

                // Green means the speed is missing or inside the band, and the consumption is near
                // zero or at most the maximum.
                _greenNoonReports = noonReports
                    .Where(x => (!x.Entity.AverageSpeed.HasValue ||
                                 (x.Entity.AverageSpeed.Value <= CharterSpeedMaxTolerance && x.Entity.AverageSpeed.Value >= CharterSpeedMinTolerance))
                                 &&
                              (Tolerance > x.Consumption || x.Consumption <= CharterConsumptionMaxTolerance))
                    .ToList();

                // With a band of 10.8 to 13.2 kn and a limit of 33 t, a report at 12.5 kn using 30
                // t is green. So is one at 14 kn? No: 14 kn fails the speed test and is not green.
                GreenNoonReportMapPinPoints = new ObservableCollection<PlotPinPoint>();
                GreenNoonReportMapPinPoints.AddRange(_greenNoonReports.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = GetNoonReportToolTip(x,
                                                    CharterSpeedMinTolerance,
                                                    CharterSpeedMaxTolerance,
                                                    CharterConsumptionMaxTolerance),
                    FillColour = Colors.DarkGreen.ToString(),
                    NoonReportConsumptionColour = Colors.Black.ToString(),
                    NoonReportSpeedColour = Colors.Black.ToString(),
                    NoonReportWeatherColour = Colors.Black.ToString(),
                    Tag = x
                }));

                // What remains is every non-purple report that failed speed or consumption.
                noonReports = noonReports.Except(_greenNoonReports).ToList();

                // Red is drawn from _allNoonReports, not from the remaining list. A report that is
                // already purple but outside both speed and consumption limits therefore also gets
                // a red pin.
                _redNoonReports = _allNoonReports
                    .Where(x => x.Entity.AverageSpeed.HasValue &&
                                (x.Entity.AverageSpeed.Value > CharterSpeedMaxTolerance || x.Entity.AverageSpeed.Value < CharterSpeedMinTolerance) &&
                                x.Consumption > Tolerance && x.Consumption > CharterConsumptionMaxTolerance
                    )
                    .ToList();

                // Red reports at 14 kn using 35 t get dark red speed and consumption marks. A
                // report at 14 kn using 0 t is not red, because red needs consumption above
                // Tolerance.
                RedNoonReportMapPinPoints = new ObservableCollection<PlotPinPoint>();
                RedNoonReportMapPinPoints.AddRange(_redNoonReports.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = GetNoonReportToolTip(x,
                                                    CharterSpeedMinTolerance,
                                                    CharterSpeedMaxTolerance,
                                                    CharterConsumptionMaxTolerance),
                    FillColour = Colors.DarkRed.ToString(),
                    NoonReportConsumptionColour = Colors.DarkRed.ToString(),
                    NoonReportSpeedColour = Colors.DarkRed.ToString(),
                    NoonReportWeatherColour = Colors.Black.ToString(),
                    Tag = x
                }));

                // Whatever is left after purple, green and red is orange. It fails either speed or
                // consumption, but not both.
                _orangeNoonReports = noonReports.Except(_redNoonReports).ToList();

                // For example, 14 kn using 0 t lands here as an orange pin with a dark red speed
                // mark.
                var orangeSpeedNotWithinLimits = _orangeNoonReports
                    .Where(x => x.Entity.AverageSpeed.HasValue &&
                                (x.Entity.AverageSpeed.Value > CharterSpeedMaxTolerance || x.Entity.AverageSpeed.Value < CharterSpeedMinTolerance))
                    .ToList();

                // Orange pins are built in two groups, speed failures first, and both go into this
                // one collection.
                OrangeNoonReportMapPinPoints = new ObservableCollection<PlotPinPoint>();
                OrangeNoonReportMapPinPoints.AddRange(orangeSpeedNotWithinLimits.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = GetNoonReportToolTip(x,
                                                    CharterSpeedMinTolerance,
                                                    CharterSpeedMaxTolerance,
                                                    CharterConsumptionMaxTolerance),
                    FillColour = Colors.DarkOrange.ToString(),
                    NoonReportConsumptionColour = Colors.Black.ToString(),
                    NoonReportSpeedColour = Colors.DarkRed.ToString(),
                    NoonReportWeatherColour = Colors.Black.ToString(),
                    Tag = x
                }));

                // Orange reports with the speed inside the band, or with no speed, failed on
                // consumption. These get a dark red consumption mark instead of a speed mark.
                var orangeConsumptionNotWithinLimits = _orangeNoonReports.Except(orangeSpeedNotWithinLimits);
                // For example, 12 kn using 35 t fails only consumption, so its pin gets a dark red
                // consumption mark.
                OrangeNoonReportMapPinPoints.AddRange(orangeConsumptionNotWithinLimits.Select(x => new PlotPinPoint
                {
                    Location = GetLocation(x),
                    ToolTip = GetNoonReportToolTip(x,
                                    CharterSpeedMinTolerance,
                                    CharterSpeedMaxTolerance,
                                    CharterConsumptionMaxTolerance),
                    FillColour = Colors.DarkOrange.ToString(),
                    NoonReportConsumptionColour = Colors.DarkRed.ToString(),
                    NoonReportSpeedColour = Colors.Black.ToString(),
                    NoonReportWeatherColour = Colors.Black.ToString(),
                    Tag = x
                }));
            }
        }

        /// <summary>
        /// Callers must pass reports with both degree values, which LoadNoonReports makes sure of
        /// before storing them.
        /// </summary>
        private Location GetLocation(NoonReportModel noonReport)
        {
            // Minutes, when present, are divided by 60 and added to the degrees.
            double latitude = noonReport.Entity.LatitudeDegrees.Value + (noonReport.Entity.LatitudeMinutes.HasValue ? noonReport.Entity.LatitudeMinutes.Value / 60 : 0);
            // Southern latitudes and western longitudes are stored unsigned with a hemisphere
            // flag, so they are negated here.
            if (noonReport.Entity.RelationToEquator == "S")
            {
                latitude = -1 * latitude;
            }

            // For example, LongitudeDegrees 10, no minutes and RelationToMeridian "W" give a
            // longitude of -10.
            double longitude = noonReport.Entity.LongitudeDegrees.Value + (noonReport.Entity.LongitudeMinutes.HasValue ? noonReport.Entity.LongitudeMinutes.Value / 60 : 0);
            if (noonReport.Entity.RelationToMeridian == "W")
            {
                longitude = -1 * longitude;
            }

            // Any other hemisphere value, including null, keeps the value positive.
            return new Location(latitude, longitude);
        }

        /// <summary>
        /// Builds the pin text from the report alone: an optional date line, then location,
        /// optional break time, distance over hours on passage, speed and consumption.
        /// </summary>
        private string GetNoonReportToolTip(NoonReportModel noonReport, double charterSpeedMaxTolerance, double charterConsumptionMinTolerance, double charterConsumptionMaxTolerance)
        {
            // The date line is left out when the report has no activity date.
            var toolTipView = (noonReport.Entity.SeaPassageActivityDate.HasValue ?
                "Date: [" + noonReport.Entity.SeaPassageActivityDate.Value.ToShortDateString() + " " + noonReport.Entity.SeaPassageActivityDate.Value.ToShortTimeString() + "]\n"
                : string.Empty) + "Location: [" + noonReport.Entity.SeaPassageActivityDescription + "]";

            // The break line appears only when the text holds something other than whitespace.
            toolTipView += (!string.IsNullOrWhiteSpace(noonReport.Entity.BreakInPassage)) ? "\nBreak Time: [" + noonReport.Entity.BreakInPassage + "]" : string.Empty;

            // The speed is rounded to one decimal place, and a missing speed shows as empty
            // brackets.
            toolTipView += "\nDistance in " + noonReport.Entity.TimeOnPassage + "hrs: [" + noonReport.Entity.DistanceOnPassage + "]" +
                    "\nAverage Speed: [" + (noonReport.Entity.AverageSpeed.HasValue ? Math.Round((double)noonReport.Entity.AverageSpeed.Value, 1).ToString() : string.Empty) + "]" +
                    "\nMain Engine Consumption: [" + noonReport.Consumption + "]";

            return toolTipView;
        }

        /// <summary>
        /// The match is case-sensitive. "Red", null or any unknown value gives green, the same as
        /// the list sorting in the plot methods.
        /// </summary>
        private Color GetBrushColour(string colour)
        {
            switch (colour)
            {
                case "red":
                    return Colors.Red;
                case "orange":
                    return Colors.Orange;
                case "yellow":
                    return Colors.Yellow;
                default:
                    return Colors.Green;
            }
        }

        /// <summary>
        /// Handles clicks on any weather segment from either plot method.
        /// </summary>
        private void SeaRoutesWeatherOnClick(object sender, MouseButtonEventArgs e)
        {
            // The cast relies on the Tag set when the line was built.
            var selectedForecast = (SeaRoutesWeatherFeatures) ((MapLine) sender).Tag;
            // The click position is passed Y first, then X, matching the parameter order of this
            // navigation call.
            VMService.ModuleNavigationService.Common.SeaRoutesWeatherDetailNavigation(NavigationContext, selectedForecast, e.GetPosition(null).Y, e.GetPosition(null).X);
        }

        /// <summary>
        /// Used when the charter-party flag is switched off. It leaves Vessel.Positions as it is
        /// when the list is empty.
        /// </summary>
        private void CleanupFourHourPerformance()
        {
            if (Vessel.Positions != null && Vessel.Positions.Any())
            {
                var positions = new List<PositionViewModel>();
                foreach (var pos in Vessel.Positions)
                {
                    // Every position is marked within tolerance, which removes the charter-party
                    // highlighting.
                    pos.IswithinCharterTolerance = true;
                    positions.Add(pos);
                }

                // The list is set to null and then reassigned so that bindings see a change, even
                // though the same position objects are reused.
                Vessel.Positions = null;
                Vessel.Positions = positions;
            }
        }

        /// <summary>
        /// Fetches the same sea passages as LoadNoonReports, but only to find the charter and cargo
        /// state from the first report. It then flags each of Vessel.Positions inside or outside
        /// the speed band.
        /// </summary>
        private async Task PlotFourHourPerformance()
        {
            // Assigning the latest port also starts SelectedPortChanged, and this method goes on
            // with that port.
            if (SelectedPastPort == null && PastPorts != null && PastPorts.Any())
            {
                SelectedPastPort = PastPorts.Last();
            }

            // Without a port there is no start date, so the positions keep their earlier flags.
            if (SelectedPastPort == null)
                return;

            var cancelToken = new CancellationToken();

            // Noon reports since last port of call [departure if available]
            var fromDate = SelectedPastPort.Entity.DateOfDeparture.HasValue
                ? SelectedPastPort.Entity.DateOfDeparture.Value
                : SelectedPastPort.Entity.DateOfArrival.HasValue
                    ? SelectedPastPort.Entity.DateOfArrival.Value
                    : DateTime.Today;
            var request = new GetSeaPassageReportsRequest();
            request.VesselId = SelectedPastPort.Entity.VesId;
            request.DateFrom = fromDate;
            var noonReports = await VMService.DataService.VesselServiceCoreAPI.GetSeaPassages(request, cancelToken);

            if (noonReports == null || !noonReports.Any())
            {
                return;
            }

            noonReports.RemoveAll(x => !x.LatitudeDegrees.HasValue || !x.LongitudeDegrees.HasValue);
            if (!noonReports.Any())
            {
                return;
            }
            // The models are local here. _allNoonReports and the pin collections are not touched.
            var allNoonReports = noonReports.Select(x => new NoonReportModel(x)).ToList();

            // Only the first report decides the cargo state and the charter for every position.
            var firstReport = allNoonReports.First().Entity;
            var charter = await VMService.DataService.VesselServiceCoreAPI.GetChartererDetail(firstReport.CharterId, cancelToken);  // Get charter details for comparison
            // Without a charter, positions keep whatever tolerance flags they had before.
            if (charter == null)
                return;

            // Sets the shared property, which the charter details panel also shows, rounded to one
            // decimal place.
            CharterPartySpeed = firstReport.CargoType == "L" ? charter.CharterSpeedLoaded : charter.CharterSpeedBallast;

            // Requires positions to be loaded, which is why the loaders refresh positions before
            // calling this.
            if (Vessel.Positions != null && Vessel.Positions.Any())
            {
                var positions = new List<PositionViewModel>();
                foreach (var pos in Vessel.Positions)
                {
                    // The ±tolerance band is recomputed for each position from the current charter
                    // speed.
                    var charterSpeedMaxTolerance = CharterPartySpeed + (CharterPartySpeed * NoonReportSpeedTolerance) / 100;
                    var charterSpeedMinTolerance = CharterPartySpeed - (CharterPartySpeed * NoonReportSpeedTolerance) / 100;

                    // Both bounds are inclusive. With 12 kn and 10%, a position at 13.2 kn is
                    // inside and one at 13.5 kn is outside.
                    if (pos.SpeedReported > charterSpeedMaxTolerance || pos.SpeedReported < charterSpeedMinTolerance)
                        pos.IswithinCharterTolerance = false;
                    else
                        pos.IswithinCharterTolerance = true;

                    positions.Add(pos);
                }

                // The list is set to null and then reassigned, for the same reason as in
                // CleanupFourHourPerformance.
                Vessel.Positions = null;
                Vessel.Positions = positions;
            }
        }

        /// <summary>
        /// Async void override, called with the tab parameter and also by the filter event.
        /// Cancellation is swallowed, and other exceptions are not caught here.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            try
            {
                // A parameter that is not a VesselPreviewViewModel does nothing.
                var vessel = parameter as VesselPreviewViewModel;
                // A null vessel skips loading and ToggleOverlays, so the overlay flags shown stay
                // as they were.
                if (vessel != null)
                {
                    // Without a filter, as with the parameterless constructor, no data loads but
                    // ToggleOverlays still runs.
                    if (_filter != null && _filter.Filter != null)
                    {
                        // A vessel with a different IMO counts as a new selection and clears
                        // everything. The same vessel only applies changed filter flags.
                        if (Vessel == null || (Vessel != null && Vessel.Entity.Imo != vessel.Entity.Imo))
                        {
                            
                            await LoadNewVesselSelection(vessel);
                        }
                        else
                        {
                            await UpdateVesselSelectionFilters();
                        }
                    }
                    // Runs after the awaited load, so it reads the _show flags that the load just
                    // recorded.
                    ToggleOverlays();
                }

            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Noon reports take precedence over charter party, which shows speed but not consumption.
        /// </summary>
        private void ToggleOverlays()
        {
            // _showNoonReports is recorded by the loaders, so this follows what was last loaded,
            // not the live filter.
            if (_showNoonReports == true)
            {
                ShowCharterDetails = true;
                ShowCharterSpeed = true;
                ShowCharterConsumption = true;
            }
            else if (_showCharterParty == true)
            {
                ShowCharterDetails = true;
                ShowCharterSpeed = true;
                ShowCharterConsumption = false;
            }
            else
            {
                ShowCharterDetails = false;
                ShowCharterSpeed = false;
                ShowCharterConsumption = false;
            }
        }

        /// <summary>
        /// Moves the single playback marker to the route point for the current slider step. For
        /// example, step 4 at 6.17 m/s gives 4 × 3 × 6.17 × 1.944 ≈ 143.9 nm, and with points at 0,
        /// 100 and 150 nm the marker sits on the 100 nm point.
        /// </summary>
        private void UpdateVesselWeatherSimulation()
        {
            // Each slider step stands for three hours at _averageSpeed. The marker is placed on
            // the last past-route point whose cumulative TrackDistance does not exceed this
            // product. If no point qualifies, the previous marker is left as it is.
            var distanceCovered = SliderPlaybackValue * 3 * _averageSpeed * 1.944;
            // Only past route points are searched, so the marker never moves onto the future
            // route.
            var pastRoutePointCurrent = _pastSeaRoutesPointModel.RoutePoints.LastOrDefault(x => x.TrackDistance <= distanceCovered);
            // Step 0 always finds the first point, whose TrackDistance is 0, when the route has
            // points.
            if (pastRoutePointCurrent == null)
            {
                return;
            }

            var vesselPositionLocation = new ObservableCollection<PlotPinPoint>();
            // A new collection holding one pin is built on every step, so the layer sees a
            // replacement rather than an edit.
            vesselPositionLocation.Add(new PlotPinPoint());
            vesselPositionLocation.First().Location = new Location(pastRoutePointCurrent.Latitude, pastRoutePointCurrent.Longitude);
            vesselPositionLocation.First().ToolTip = "Distance: " + Math.Round(pastRoutePointCurrent.TrackDistance) + "nm\n" +
                                                     "Latitude: " + ConvertCoordinateToDegreeMinuteSecond(pastRoutePointCurrent.Latitude, "Lat") + "\n" +
                                                     "Longitude: " + ConvertCoordinateToDegreeMinuteSecond(pastRoutePointCurrent.Longitude, "Long");

            // Only VesselPlaybackLocation and VesselPlaybackLocationDistance are updated on each
            // step.
            VesselPlaybackLocation = vesselPositionLocation;
            // The same distance as the tooltip, but rounded to one decimal place instead of a
            // whole number.
            VesselPlaybackLocationDistance = Math.Round(pastRoutePointCurrent.TrackDistance, 1).ToString();
        }

        /// <summary>
        /// latOrLong must be "Lat" or "Long". For example, -0.5 with "Long" gives 0° 30' 00" W.
        /// </summary>
        private string ConvertCoordinateToDegreeMinuteSecond(double coordinate, string latOrLong)
        {
            // The sign is dropped from every part. The hemisphere letter carries it instead.
            var degree = Math.Abs(Math.Truncate(coordinate));
            // Minutes come from the fractional part and are zero-padded to two digits; seconds
            // come from the remainder. For example, 51.5125 gives 51° 30' 45".
            var minute = Math.Abs(Math.Truncate((coordinate - Math.Truncate(coordinate)) * 60)).ToString().PadLeft(2, '0');
            var second = Math.Abs(Math.Truncate((((coordinate - Math.Truncate(coordinate)) * 60) - Math.Truncate((coordinate - Math.Truncate(coordinate)) * 60)) * 60)).ToString().PadLeft(2, '0');

            // Zero latitude is shown as N, and zero longitude as W.
            var degreeMinuteSecond = degree + "° " + minute + "' " + second + "\" " + ((coordinate >= 0 && latOrLong == "Lat") ? "N" : (coordinate < 0 && latOrLong == "Lat") ? "S" : ((coordinate > 0 && latOrLong == "Long") ? "E" : "W"));

            return degreeMinuteSecond;
        }

        /// <summary>
        /// Sets the buttons for a running state, then starts the engine's playback on a new thread.
        /// </summary>
        private void AnimationPlayback()
        {
            // Play is disabled while running, and pause and reset become available.
            IsPlaybackEnabled = false;
            IsPauseEnabled = true;
            IsResetEnabled = true;
            SliderPlaybackValue = SliderPlaybackValue; // Refresh this - May not be updated if user switched off then on any of the vessel weather route options

            // A background thread does not keep the process alive when the window closes.
            _vesselWeatherSimulationPlaybackThread = new Thread(_vesselWeatherSimulationEngine.StartPlayback) { IsBackground = true };
            // StartPlayback runs off the UI thread.
            _vesselWeatherSimulationPlaybackThread.Start();
        }

        /// <summary>
        /// Returns the buttons to a paused state, with reset still available.
        /// </summary>
        private void AnimationPause()
        {
            IsPlaybackEnabled = true;
            IsPauseEnabled = false;
            IsResetEnabled = true;

            // Pause keeps the slider position; Reset also returns it to zero.
            DisposeSimulationPlayback();
        }

        /// <summary>
        /// Public, unlike the other command handlers.
        /// </summary>
        public void AnimationReset()
        {
            IsPlaybackEnabled = true;
            IsPauseEnabled = false;
            IsResetEnabled = false;
            // The slider is set back to zero first, so the setter's equality check sees a change
            // from any other position.
            SliderPlaybackValue = 0; // Reset
            // The marker is removed, while the route and slider range stay.
            VesselPlaybackLocation = null;

            DisposeSimulationPlayback();
        }

        /// <summary>
        /// Used by pause, reset, a new vessel selection and every filter update.
        /// </summary>
        private void DisposeSimulationPlayback()
        {
            // The engine is asked to stop before the thread reference is dropped.
            _vesselWeatherSimulationEngine.AbortSimulation();
            _vesselWeatherSimulationPlaybackThread = null;
        }

        /// <summary>
        /// Called for a new vessel. The weather type returns to NotApplicable and the wind particle
        /// layer is hidden.
        /// </summary>
        private void CleanupWeather()
        {
            // The enum member name is used here, which LoadWeatherLegend parses directly.
            SelectedWeatherType = WeatherTypeOpenWeather.NotApplicable.ToString();
            // The visibility is passed as text, "Hidden", to match the string property.
            WindParticleLayerVisiblity = Visibility.Hidden.ToString();
        }

        /// <summary>
        /// Fills the weather type list and selects NotApplicable. Setting SelectedWeatherType also
        /// updates the weather service.
        /// </summary>
        private void PopulateLookups()
        {
            // Enum.GetValues orders members by their underlying values, so the list follows that
            // order.
            WeatherTypes = new List<string>();
            WeatherTypes.AddRange(Enum.GetValues(typeof(WeatherTypeOpenWeather))
                                                                  .Cast<WeatherTypeOpenWeather>()
                                                                  .Select(s => GetEnumDescription(s)));

            // The description text is stored here, which LoadWeatherLegend then parses as a member
            // name.
            SelectedWeatherType = GetEnumDescription(WeatherTypeOpenWeather.NotApplicable);
        }

        /// <summary>
        /// Despite its name, this method only sets the weather service's requested type.
        /// WeatherLegend is not assigned here.
        /// </summary>
        private void LoadWeatherLegend()
        {
            try
            {
                WeatherTypeOpenWeather selectedWeatherType;
                // TryParse is given the description text, so a description that differs from the
                // member name leaves the enum's default value.
                Enum.TryParse(SelectedWeatherType, out selectedWeatherType);
                // When parsing fails, the enum's default value is sent to the service.
                _dynamicWeatherService.RequestedWeatherType = selectedWeatherType;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the Description attribute through reflection.
        /// </summary>
        private static string GetEnumDescription(Enum value)
        {
            // ToString gives the member name, which is the field name on the enum type.
            var fieldInfo = value.GetType().GetField(value.ToString());
            var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Falls back to the member name when no Description attribute is present.
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Compares the text with member names, not descriptions. Any text that matches no name
        /// gives NotApplicable.
        /// </summary>
        private static WeatherTypeOpenWeather GetValueFromDescription(string description)
        {
            var type = typeof(WeatherTypeOpenWeather);
            foreach (var field in type.GetFields())
            {
                // The first name that matches wins.
                if (field.Name == description)
                    return (WeatherTypeOpenWeather)field.GetValue(null);                
            }
            return WeatherTypeOpenWeather.NotApplicable;
        }

        /// <summary>
        /// Async void, run whenever a non-null past port is selected. It clears routes, weather and
        /// noon reports, sets the departure date, refreshes positions and then reloads each enabled
        /// overlay.
        /// </summary>
        private async void SelectedPortChanged()
        {
            // CleanupSeaRoutes clears these as well; both calls leave the weather collections
            // null.
            CleanupSeaRoutesWeather();
            CleanupSeaRoutes();
            CleanupNoonReports();
            // Departure falls back to arrival, then to now. Setting it here may also reload route
            // weather through the setter.
            UserDepartureDate = SelectedPastPort.Entity.DateOfDeparture.HasValue
                ? SelectedPastPort.Entity.DateOfDeparture.Value
                : SelectedPastPort.Entity.DateOfArrival.HasValue ? SelectedPastPort.Entity.DateOfArrival.Value : DateTime.Now;

            // Awaited first, because the charter-party check and reported-position weather read
            // Vessel.Positions within the new port window.
            await RefreshVesselPositions();

            // Only enabled overlays are reloaded here. Disabled ones were already cleared above,
            // apart from the charter-party flags on positions.
            if (_filter.Filter.ShowCharterParty)
            {
                _showCharterParty = _filter.Filter.ShowCharterParty;
                await PlotFourHourPerformance();
            }
            if (_filter.Filter.ShowNoonReports)
            {
                _showNoonReports = _filter.Filter.ShowNoonReports;
                await LoadNoonReports();
            }

            if (_filter.Filter.ShowCalculatedRoute)
            {
                _showCalculatedRoute = _filter.Filter.ShowCalculatedRoute;
                // Not awaited, so the weather load below can start before the route responses
                // exist. In that case the weather methods return without drawing.
                LoadSeaRoutesPlots();
            }
            if (_filter.Filter.ShowCalculatedRouteWeather)
            {
                _showCalculatedRouteWeather = _filter.Filter.ShowCalculatedRouteWeather;
                // Recomputes the speed and redraws route weather for the new port.
                await LoadWeatherPlots();
            }
        }

        // Following methods essentially replace the base.Refresh for different scenarios
        private async Task LoadNewVesselSelection(VesselPreviewViewModel vessel)
        {
            // Each earlier overlay is cleared before loading, so nothing from the previous vessel
            // remains.
            CleanupPorts();
            CleanupWarehouses();
            CleanupSeaRoutes();
            DisposeSimulationPlayback();
            CleanupWeather();

            // Cancel previous calls and set token for new call
            ReleaseCurrentCancelationToken();
            // This token goes only to UpdateWarehouses here. Other loaders fetch the current one
            // through GetCurrentCancellationToken.
            var token = CreateCurrentCancelationToken();

            // Ports load before positions, because RefreshVesselPositions reads SelectedPastPort
            // and _nextPort.
            await UpdatePorts(vessel);

            // Flags are only raised here. A false filter flag leaves the stored value as it was.
            if (_filter.Filter.ShowJourney) _showJourney = _filter.Filter.ShowJourney;
            if (_filter.Filter.ShowFleet)
            {
                _showFleet = _filter.Filter.ShowFleet;
            }
            
            // Reset all vessels on new vessel selection
            if (Vessels == null || Vessels.All(x => x.Entity.Id != vessel.Entity.Id))
            {
                // A vessel that is not already listed replaces the whole list with itself.
                Vessel = vessel;
                
                // The selected vessel is always first in the list. LoadFleet appends the others
                // after it.
                var vesselsList = new SpecialisedObservableCollection<VesselPreviewViewModel>();
                vesselsList.Add(Vessel);
                Vessels = vesselsList;

                // Only when fleet display is on are other vessels added.
                if (_showFleet) await LoadFleet();
            }
            else
            {
                // The listed instance is reused, so its loaded positions are kept.
                Vessel = Vessels.First(x => x.Entity.Id == vessel.Entity.Id);
                // With the vessel already listed, only the map moves. Offsets of zero centre the
                // map exactly on the vessel.
                CentreMap(Vessel.Location, 0,0);
            }

            // Positions are refreshed before charter, noon report and route overlays, because
            // PlotFourHourPerformance and the weather routes read Vessel.Positions.
            await RefreshVesselPositions();

            // Each overlay below loads only when its filter flag is on, and its _show field
            // records that.
            if (_filter.Filter.ShowCharterParty)
            {
                _showCharterParty = _filter.Filter.ShowCharterParty;
                await PlotFourHourPerformance();
            }
            if (_filter.Filter.ShowNoonReports)
            {
                _showNoonReports = _filter.Filter.ShowNoonReports;
                await LoadNoonReports();
            }
            // Warehouses use the token created above, so a newer selection can cancel them.
            if (_filter.Filter.ShowWarehouses)
            {
                _showWarehouses = _filter.Filter.ShowWarehouses;
                await UpdateWarehouses(Vessel, token);
            }

            // Not awaited, like in SelectedPortChanged.
            if (_filter.Filter.ShowCalculatedRoute)
            {
                _showCalculatedRoute = _filter.Filter.ShowCalculatedRoute;
                LoadSeaRoutesPlots();
            }
            if (_filter.Filter.ShowCalculatedRouteWeather)
            {
                _showCalculatedRouteWeather = _filter.Filter.ShowCalculatedRouteWeather;
                await LoadWeatherPlots();
            }
        }

        /// <summary>
        /// Applies filter changes for the vessel already shown. Each overlay is compared with its
        /// recorded flag and either loaded or cleared, and any playback is then stopped.
        /// </summary>
        private async Task UpdateVesselSelectionFilters()
        {
            // Cancel previous calls and set token for new call
            ReleaseCurrentCancelationToken();
            // Used only by UpdateWarehouses here.
            var token = CreateCurrentCancelationToken();

            // Each overlay is reloaded or cleared only when its flag differs from the last value
            // applied, so unchanged overlays keep their data.
            if (_filter.Filter.ShowWarehouses != _showWarehouses)
            {
                // The flag is recorded before loading, so a failed load is not retried on the next
                // call unless the flag changes again.
                _showWarehouses = _filter.Filter.ShowWarehouses;
                if (_showWarehouses)
                {
                    await UpdateWarehouses(Vessel, token);
                }
                else
                {
                    CleanupWarehouses();
                }
            }

            // Switching noon reports off also clears Charter.
            if (_filter.Filter.ShowNoonReports != _showNoonReports)
            {
                _showNoonReports = _filter.Filter.ShowNoonReports;
                if (_showNoonReports)
                {
                    await LoadNoonReports();
                }
                else
                {
                    CleanupNoonReports();
                }
            }

            // Set when vessels were added or the journey setting changed, since both need fresh
            // positions.
            var reposition = false;
            // Turning the fleet off keeps only vessels with the selected IMO.
            if (_filter.Filter.ShowFleet != _showFleet)
            {
                _showFleet = _filter.Filter.ShowFleet;
                if (_showFleet)
                {
                    // Newly added vessels have no position yet, which RefreshVesselPositions then
                    // fills.
                    await LoadFleet();
                    reposition = true;
                }
                else
                {
                    // unload everything except for selected vessel
                    Vessels.RemoveAll(x => x.Entity.Imo != Vessel.Entity.Imo);
                }
            }
            // The journey flag changes what RefreshVesselPositions asks for, so it needs a refresh
            // only.
            if (_filter.Filter.ShowJourney != _showJourney)
            {
                _showJourney = _filter.Filter.ShowJourney;
                reposition = true;
            }

            if (reposition)
            {
                await RefreshVesselPositions();
            }

            // Turning this off resets every position to inside tolerance.
            if (_filter.Filter.ShowCharterParty != _showCharterParty)
            {
                _showCharterParty = _filter.Filter.ShowCharterParty;
                if (_showCharterParty)
                {
                    await PlotFourHourPerformance();
                }
                else
                {
                    // Resets the positions without a new request.
                    CleanupFourHourPerformance();
                }
            }

            // Turning the route off also removes route weather and playback through
            // CleanupSeaRoutes.
            if (_filter.Filter.ShowCalculatedRoute != _showCalculatedRoute)
            {
                _showCalculatedRoute = _filter.Filter.ShowCalculatedRoute;
                if (_showCalculatedRoute)
                {
                    LoadSeaRoutesPlots();
                }
                else
                {
                    CleanupSeaRoutes();
                }
            }

            // Turning weather off removes only the weather lines. Plain routes cleared by
            // LoadWeatherPlots are not redrawn here.
            if (_filter.Filter.ShowCalculatedRouteWeather != _showCalculatedRouteWeather)
            {
                _showCalculatedRouteWeather = _filter.Filter.ShowCalculatedRouteWeather;
                if (_showCalculatedRouteWeather)
                {
                    await LoadWeatherPlots();
                }
                else
                {
                    CleanupSeaRoutesWeather();
                }
            }

            // Any running playback is stopped after a filter change.
            DisposeSimulationPlayback();
        }

        /// <summary>
        /// Appends other vessels matching _vesselPreviewFilter to Vessels, which must already
        /// exist.
        /// </summary>
        private async Task LoadFleet()
        {
            // The base's current token, so a new selection can cancel the fleet pages.
            var token = GetCurrentCancellationToken();
            // Starts from PagedRequest's default values. Later requests copy their paging from
            // each response.
            var request = new PagedRequest();

            // Starts at 1 so the loop body always runs at least once.
            int totalPages = 1;
            // Pages are requested one at a time, each with the page number after the last one
            // returned, until that number reaches TotalPages. The selected vessel is skipped so it
            // is not listed twice.
            do
            {
                PagedResponse<List<VesselPreview>> data = null;
                try
                {
                    var corePageRequest = new CorePagedRequest<VesselPreviewFilter>(request, _vesselPreviewFilter);
                    data = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewsPaged(corePageRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                // A null response, including one after cancellation, ends the loop without raising
                // an error.
                if (data != null && data.Result != null)
                {
                    request.TotalRecords = data.TotalRecords;
                    request.PageSize = data.PageSize;
                    // The next request asks for the page after the one just returned.
                    request.PageNumber = data.PageNumber + 1;
                    totalPages = data.TotalPages;

                    // Vessels matching the selected IMO are left out, so the selected vessel
                    // appears once.
                    Vessels.AddRange(
                        data.Result.Where(x => x.Imo != Vessel.Entity.Imo)
                        .Select(x => new VesselPreviewViewModel(x))
                        .ToList()
                        );
                }
                else
                {
                    // Stops paging when a response is missing. Vessels added from earlier pages
                    // stay.
                    break;
                }

                data = null;
            } while (request.PageNumber < totalPages);
        }

        /// <summary>
        /// Iterates Vessels, so a vessel must have been selected first. Only the selected vessel
        /// gets the port-based window, the journey flag and map centring.
        /// </summary>
        private async Task RefreshVesselPositions()
        {
            // Shared by every vessel refresh in this pass.
            var token = GetCurrentCancellationToken();

            // The selected vessel is matched by IMO, the same key Refresh uses.
            foreach (var vessel in Vessels)
            {
                // Every list entry with the selected IMO gets the same window.
                if (vessel.Entity.Imo == Vessel.Entity.Imo)
                {
                    // Without a departure date the window starts today. A selected port replaces
                    // this with its departure, then its arrival, then today.
                    var fromDate = UserDepartureDate > DateTime.MinValue ? UserDepartureDate : DateTime.Today;  // Location may not be available immediately, set to date and time departed from last port selected or current time
                    // A null end leaves the window open after fromDate.
                    DateTime? toDate = null;
                    // Without a selected port, the window starts at the departure date or today
                    // and has no end.
                    if(SelectedPastPort != null)
                    {
                        fromDate = SelectedPastPort.Entity.DateOfDeparture ?? SelectedPastPort.Entity.DateOfArrival ?? DateTime.Today;
                        if (_nextPort != null)
                        {
                            // The window closes at the next port's arrival, then its departure,
                            // then seven days ahead.
                            toDate = _nextPort.Entity.DateOfArrival ?? _nextPort.Entity.DateOfDeparture ?? DateTime.Today.AddDays(7);
                        }
                    }
                    // Passing CentreMap lets this refresh move the map to the selected vessel.
                    await vessel.RefreshPositionFromCache(token, CentreMap, _filter.Filter.ShowJourney, fromDate, toDate);
                }
                else
                {
                    // Other vessels are refreshed only while they have no position, using the last
                    // seven days and without moving the map.
                    if (vessel.Location == new Location (0,0))
                        await vessel.RefreshPositionFromCache(token, null, false, DateTime.Today.AddDays(-7), null);
                }
            }
        }

        /// <summary>
        /// Stores the filter used by the next LoadFleet call. It loads nothing itself.
        /// </summary>
        private void OnFilterChanged(EntityChangedMessage<VesselPreviewFilter> message)
        {
            // A null message leaves the previous filter in place.
            if (message != null)
                _vesselPreviewFilter = message.Entity;
        }

        /// <summary>
        /// The filter event is detached so that the filter no longer holds this tab.
        /// </summary>
        public override void Cleanup()
        {
            // After this, _filter is null, so Refresh no longer loads data.
            if (_filter != null)
            {
                _filter.FilterChanged -= FilterOnFilterChanged;
                _filter = null;
            }

            // Clears warehouses, ports, routes with their weather and playback state, and noon
            // reports.
            CleanupMap();

            // The base cleanup runs last, after this tab's own state is released.
            base.Cleanup();
        }
    }
}
