/*
 * Drives a map screen where a vessel's position is set and the sea waste discharge rules for that
 * spot are shown. RefreshAsync reads the vessel id and an optional position from a parameter
 * dictionary, then loads header details, ocean and other region polygons, voyage details and map
 * labels in parallel. A position comes from typed degrees and minutes, a map click while plotting
 * is on, the noon report or the arrival port; each of these sets VesselPosition, redraws the radar
 * ring, recentres the map and starts the nearest coastline lookup. That lookup passes the
 * coastline's country into the discharge query, whose rows become filter buttons and grouped
 * lists, and the distance buttons are drawn as lines off the coast. Cleanup clears the collections
 * and child view models and drops the commands.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Map;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselENVMAN;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    public partial class VesselLocationMapViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region ViewModel Properties

        /// <summary>
        /// Holds every discharge row from the latest discharge query, and FilterDischargeList
        /// rebuilds the grouped list from it. It must therefore be filled before the ALL button's
        /// action is invoked.
        /// </summary>
        private List<SeaWasteDischargeTypeResponse> _dischargeDataList;
        /// <summary>
        /// Map labels whose Type matches the ocean lookup name; all other labels go to _labelList.
        /// </summary>
        private ObservableCollection<MapLabelViewModel> _oceanList;
        private ObservableCollection<MapLabelViewModel> _distanceList;
        private ObservableCollection<MapLabelViewModel> _labelList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel> _polygonList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel> _riverList;
        /// <summary>
        /// Ring of eight points drawn 1 nm around the vessel; once created, the same instance is
        /// cleared and refilled on each update.
        /// </summary>
        private LocationCollection _vesselLocationRadar;
        /// <summary>
        /// Point 1 nm from the vessel in the direction of its rotation angle.
        /// </summary>
        private Location _vesselDirectionLocation;
        private Location _mapCenter;
        private CoordinateDetailResponseViewModel _vesselPosition;
        private EvraTo.Framework.Common.Module.ViewModelBase.CoordinateDetailResponseViewModel _nearestPolygon;
        /// <summary>
        /// Lines drawn across the coast direction at each distance-from-shore filter value, rebuilt
        /// by each coastline lookup; _nmDistanceLabelList holds the matching "nm" labels.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel> _nmDistanceLineList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<MapLabelViewModel> _nmDistanceLabelList;
        private int _zoomLevel;
        /// <summary>
        /// Current way of choosing the position; a map click that places the vessel sets it back to
        /// null.
        /// </summary>
        private LocationActionEnum? _selectedLocationAction;
        /// <summary>
        /// True while the coastline and discharge lookup runs, separate from the AddIsBusy counter
        /// used by the loads.
        /// </summary>
        private bool _isDetailBusy;
        /// <summary>
        /// Set only from the RefreshAsync parameter; the voyage, polygon, river and key loads skip
        /// their service call when it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// When true, mouse moves drag the vessel and the next click places it; any click turns it
        /// off again.
        /// </summary>
        private bool _isPlottingEnabled;
        private EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VoyageReportingViewModel _voyageReportingDetail;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ExpanderHeaderViewModel _keysExpanderHeader;
        /// <summary>
        /// Nearest coastline point from the latest lookup; its CountryId scopes the discharge query
        /// and its AngleOfVessel orients the distance lines.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.CoordinateDetailResponseViewModel _nearestCoordinate;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DischargeTypeGroupViewModel> _dischargeGroupList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<FilterButtonViewModel> _dischargeFilterList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.SeaWasteCategoryResponseViewModel> _keyList;
        /// <summary>
        /// Hidden whenever a location action resets the fields and shown again once a position is
        /// applied.
        /// </summary>
        private bool _isVesselVisible;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;

        #endregion ViewModel Properties

        #region Public Properties

        public ObservableCollection<MapLabelViewModel> OceanList
        {
            get { return _oceanList; }
            set { Set(() => OceanList, ref _oceanList, value); }
        }

        public ObservableCollection<MapLabelViewModel> DistanceList
        {
            get { return _distanceList; }
            set { Set(() => DistanceList, ref _distanceList, value); }
        }

        public ObservableCollection<MapLabelViewModel> LabelList
        {
            get { return _labelList; }
            set { Set(() => LabelList, ref _labelList, value); }
        }

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel> PolygonList
        {
            get { return _polygonList; }
            set { Set(() => PolygonList, ref _polygonList, value); }
        }

        public SpecialisedObservableCollection<SeaRuleRegionResponseViewModel> RiverList
        {
            get { return _riverList; }
            set { Set(() => RiverList, ref _riverList, value); }
        }

        public LocationCollection VesselLocationRadar
        {
            get { return _vesselLocationRadar; }
            set { Set(() => VesselLocationRadar, ref _vesselLocationRadar, value); }
        }

        public Location VesselDirectionLocation
        {
            get { return _vesselDirectionLocation; }
            set { Set(() => VesselDirectionLocation, ref _vesselDirectionLocation, value); }
        }

        public Location MapCenter
        {
            get { return _mapCenter; }
            set { Set(() => MapCenter, ref _mapCenter, value); }
        }

        /// <summary>
        /// Shared by every placement path: the individual fields are written by typing, a click or
        /// voyage data, then Latitude and Longitude are recomputed from them; the radar, the map
        /// centre and the lookups all read it.
        /// </summary>
        public CoordinateDetailResponseViewModel VesselPosition
        {
            get { return _vesselPosition; }
            set { Set(() => VesselPosition, ref _vesselPosition, value); }
        }

        public SpecialisedObservableCollection<SeaRuleRegionResponseViewModel> NmDistanceLineList
        {
            get { return _nmDistanceLineList; }
            set { Set(() => NmDistanceLineList, ref _nmDistanceLineList, value); }
        }

        public SpecialisedObservableCollection<MapLabelViewModel> NmDistanceLabelList
        {
            get { return _nmDistanceLabelList; }
            set { Set(() => NmDistanceLabelList, ref _nmDistanceLabelList, value); }
        }

        /// <summary>
        /// UpdateMapCenter raises this to at least 5; nothing here lowers it.
        /// </summary>
        public int ZoomLevel
        {
            get { return _zoomLevel; }
            set { Set(() => ZoomLevel, ref _zoomLevel, value); }
        }

        public LocationActionEnum? SelectedLocationAction
        {
            get { return _selectedLocationAction; }
            set { Set(() => SelectedLocationAction, ref _selectedLocationAction, value); }
        }

        public CoordinateDetailResponseViewModel NearestPolygon
        {
            get { return _nearestPolygon; }
            set { Set(() => NearestPolygon, ref _nearestPolygon, value); }
        }

        public bool IsDetailBusy
        {
            get { return _isDetailBusy; }
            set { Set(() => IsDetailBusy, ref _isDetailBusy, value); }
        }

        public bool IsPlottingEnabled
        {
            get { return _isPlottingEnabled; }
            set { Set(() => IsPlottingEnabled, ref _isPlottingEnabled, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VoyageReportingViewModel VoyageReportingDetail
        {
            get { return _voyageReportingDetail; }
            set { Set(() => VoyageReportingDetail, ref _voyageReportingDetail, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public ExpanderHeaderViewModel KeysExpanderHeader
        {
            get { return _keysExpanderHeader; }
            set { Set(() => KeysExpanderHeader, ref _keysExpanderHeader, value); }
        }

        public CoordinateDetailResponseViewModel NearestCoordinate
        {
            get { return _nearestCoordinate; }
            set { Set(() => NearestCoordinate, ref _nearestCoordinate, value); }
        }

        /// <summary>
        /// Rebuilt from _dischargeDataList on each filter button press.
        /// </summary>
        public SpecialisedObservableCollection<DischargeTypeGroupViewModel> DischargeGroupList
        {
            get { return _dischargeGroupList; }
            set { Set(() => DischargeGroupList, ref _dischargeGroupList, value); }
        }

        /// <summary>
        /// ALL, distance and region buttons, each with FilterAction pointing back at
        /// FilterDischargeList.
        /// </summary>
        public SpecialisedObservableCollection<FilterButtonViewModel> DischargeFilterList
        {
            get { return _dischargeFilterList; }
            set { Set(() => DischargeFilterList, ref _dischargeFilterList, value); }
        }

        public SpecialisedObservableCollection<SeaWasteCategoryResponseViewModel> KeyList
        {
            get { return _keyList; }
            set { Set(() => KeyList, ref _keyList, value); }
        }

        public bool IsVesselVisible
        {
            get { return _isVesselVisible; }
            set { Set(() => IsVesselVisible, ref _isVesselVisible, value); }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        #endregion Public Properties

        #region Commands

        /// <summary>
        /// Commands are created on first access and created again after Cleanup nulls their fields.
        /// </summary>
        private RelayCommand<LocationActionEnum?> _locationActionCommand;

        public RelayCommand<LocationActionEnum?> LocationActionCommand
        {
            get { return _locationActionCommand ?? (_locationActionCommand = new RelayCommand<LocationActionEnum?>(ExecuteLocationAction)); }
        }

        private RelayCommand _checkVesselLocationCommand;

        public RelayCommand CheckVesselLocationCommand
        {
            // Can run only when both degree fields hold values, as CanCheckVesselLocation
            // requires.
            get { return _checkVesselLocationCommand ?? (_checkVesselLocationCommand = new RelayCommand(CheckVesselLocation, CanCheckVesselLocation)); }
        }

        private RelayCommand _updateMapCenterCommand;

        public RelayCommand UpdateMapCenterCommand
        {
            get { return _updateMapCenterCommand ?? (_updateMapCenterCommand = new RelayCommand(UpdateMapCenter)); }
        }

        private RelayCommand<Object> _mapMouseClickEventHandlerCommand;

        public RelayCommand<Object> MapMouseClickEventHandlerCommand
        {
            // Map mouse events arrive as plain objects and are type-checked in the handlers.
            get { return _mapMouseClickEventHandlerCommand ?? (_mapMouseClickEventHandlerCommand = new RelayCommand<Object>(MapMouseClickEventHandler)); }
        }

        private RelayCommand<Object> _mapMouseMoveEventHandlerCommand;

        public RelayCommand<Object> MapMouseMoveEventHandlerCommand
        {
            get { return _mapMouseMoveEventHandlerCommand ?? (_mapMouseMoveEventHandlerCommand = new RelayCommand<Object>(MapMouseMoveEventHandler)); }
        }

        #endregion Commands

        #region Public Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with optional string entries VesselId,
        /// Latitude and Longitude. Any other parameter skips straight to the defaults and the
        /// loads.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> _param = (parameter as Dictionary<string, object>);

                // A missing key leaves the value null.
                _vesselId = _param.ContainsKey("VesselId") ? (string)_param["VesselId"] : null;
                string latitude = _param.ContainsKey("Latitude") ? (string)_param["Latitude"] : null;
                string longitude = _param.ContainsKey("Longitude") ? (string)_param["Longitude"] : null;

                if (!string.IsNullOrWhiteSpace(latitude) && !string.IsNullOrWhiteSpace(longitude))
                {
                    String[] latArray = latitude.Split(',');
                    String[] longArray = longitude.Split(',');

                    if (!string.IsNullOrWhiteSpace(latArray[0]) && !string.IsNullOrWhiteSpace(latArray[1]) && !string.IsNullOrWhiteSpace(latArray[2]) &&
                        !string.IsNullOrWhiteSpace(longArray[0]) && !string.IsNullOrWhiteSpace(longArray[1]) && !string.IsNullOrWhiteSpace(longArray[2]))
                    {
                        var _lat = ConvertPortPositionToCoordinate(Convert.ToDouble(latArray[0]), Convert.ToDouble(latArray[1]), null, latArray[2]);
                        var _long = ConvertPortPositionToCoordinate(Convert.ToDouble(longArray[0]), Convert.ToDouble(longArray[1]), null, longArray[2]);

                        VesselPosition = new EvraTo.Framework.Common.Module.ViewModelBase.CoordinateDetailResponseViewModel(
                           new CoordinateDetailResponse()
                           {
                               Latitude = _lat,
                               Longitude = _long
                           }, NavigationContext, false);

                        // Applies the passed position at once, showing the vessel, radar and
                        // centre, and starts the coastline lookup without waiting for it.
                        CheckVesselLocation();
                    }
                }
            }

            // Direction choices for the typed fields are rebuilt on every refresh.
            InitialiseLatitudeLongitudeDirection();

            // Without a passed position the vessel starts as an empty coordinate, so the later
            // handlers have an object to write into.
            if (VesselPosition == null)
                VesselPosition = new CoordinateDetailResponseViewModel(NavigationContext, false);

            // Set directly, so ExecuteManualLocation does not run here and IsPlottingEnabled keeps
            // its value.
            SelectedLocationAction = LocationActionEnum.ManualLocation;

            ReleaseCurrentCancelationToken();
            // One token is shared by the four loads below that take a token; SetHeaderDetailsAsync
            // takes none.
            var token = GetCurrentCancellationToken();

            KeysExpanderHeader = new ExpanderHeaderViewModel(NavigationContext, "Keys")
            {
                IsExpanded = false
            };

            // The five loads run concurrently; each writes a different property, so their
            // completion order does not matter.
            await Task.WhenAll(
                SetHeaderDetailsAsync(),
                GetPolygonListAsync(token),
                GetRiverListAsync(token),
                GetVesselPortDetailsAsync(token),
                GetLabelsAsync(token)
               );
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Fixed choices for the direction pickers, matching the "S" and "W" checks in
        /// ConvertPortPositionToCoordinate.
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        private void MapMouseClickEventHandler(Object obj)
        {
            if (IsPlottingEnabled && obj != null && obj is MapMouseRoutedEventArgs)
            {
                var objNew = obj as MapMouseRoutedEventArgs;
                // Writes the click into the individual fields, then recomputes Latitude and
                // Longitude from them, the same route that typed entry uses.
                VesselPosition.SetUpIndividualLatLongProperties(new CoordinateDetailResponse()
                {
                    Latitude = objNew.Location.Latitude,
                    Longitude = objNew.Location.Longitude
                });
                VesselPosition.SetLatLongFromIndividualProperties();

                // Plotting is one-shot: after a click both the mode and the selected action are
                // cleared, so later clicks do nothing until LocateOnMap is chosen again.
                IsPlottingEnabled = false;
                SelectedLocationAction = null;
                IsVesselVisible = true;

                // The radar and the lookup both read the Latitude and Longitude set just above.
                UpdateVesselRadar();

                // The lookup task is not awaited; it handles its own cancellation and busy flag
                // while the handler returns.
                var res = GetNearestCoastlineDetails();
                UpdateMapCenter();
            }
            else
            {
                // A click with plotting off, or with an argument that is not a map mouse event,
                // just keeps plotting off.
                IsPlottingEnabled = false;
            }
        }

        /// <summary>
        /// Converts degrees, minutes and seconds to signed decimal degrees. Only an exact,
        /// case-sensitive "S" or "W" negates the result; anything else, null included, counts as
        /// positive, and a missing part counts as zero. Examples: 12° 30' "S" gives -(12 + 30/60) =
        /// -12.5, and 45° 15' 36" "E" gives 45 + 0.25 + 0.01 = 45.26.
        /// </summary>
        public double ConvertPortPositionToCoordinate(double? degrees, double? minutes, double? seconds, string direction)
        {
            const double positive = 1.0, negative = -1.0;
            double multiplyFactor = (Equals(direction, "S") || Equals(direction, "W")) ? negative : positive;
            double sum2;
            sum2 = (degrees ?? 0) + (minutes.HasValue ? minutes.Value / 60 : 0) + (seconds.HasValue ? seconds.Value / 3600 : 0);
            return multiplyFactor * (double)(sum2);
        }

        /// <summary>
        /// Minutes part of a decimal coordinate, unsigned and rounded to one decimal. The absolute
        /// value is taken first so that negative coordinates give positive minutes: -12.5 becomes
        /// 12.5, less 12 whole degrees, times 60 gives 30.0.
        /// </summary>
        private double ExtractMinutes(double value)
        {
            value = Math.Abs(value);
            return Math.Round((value - ExtractDegrees(value)) * 60, 1);
        }

        /// <summary>
        /// Whole degrees of a decimal coordinate, truncated toward zero.
        /// </summary>
        private int ExtractDegrees(double value)
        {
            // The sign is kept: -12.7 gives -12.
            return (int)Math.Truncate(value);
        }

        /// <summary>
        /// A typed position can be checked once degrees are entered for both latitude and
        /// longitude.
        /// </summary>
        private bool CanCheckVesselLocation()
        {
            return VesselPosition != null && VesselPosition.LatitudeDeg.HasValue && VesselPosition.LongitudeDeg.HasValue;
        }

        /// <summary>
        /// While plotting, the vessel follows the mouse so the user sees where a click will place
        /// it; the radar and the coastline lookup wait for the click.
        /// </summary>
        private void MapMouseMoveEventHandler(Object obj)
        {
            var args = obj as MapMouseRoutedEventArgs;
            // Unlike the click handler, this leaves plotting and SelectedLocationAction unchanged,
            // so moves can repeat any number of times before the click.
            if (IsPlottingEnabled && args != null && VesselPosition != null)
            {
                VesselPosition.SetUpIndividualLatLongProperties(new CoordinateDetailResponse()
                {
                    Latitude = args.Location.Latitude,
                    Longitude = args.Location.Longitude
                });
                VesselPosition.SetLatLongFromIndividualProperties();
                IsVesselVisible = true;
            }
        }

        /// <summary>
        /// Switches plotting on; the next click on the map places the vessel.
        /// </summary>
        private void ExecuteLocateOnMap()
        {
            IsPlottingEnabled = true;
        }

        /// <summary>
        /// The position is typed into the fields and checked with the check command, so plotting
        /// is off.
        /// </summary>
        private void ExecuteManualLocation()
        {
            IsPlottingEnabled = false;
        }

        /// <summary>
        /// Clears the current fields and hides the vessel first, so each mode starts from an empty
        /// position; a null action does nothing. Values outside the five cases only record the
        /// selection.
        /// </summary>
        private void ExecuteLocationAction(LocationActionEnum? enumValue)
        {
            if (enumValue.HasValue)
            {
                if (VesselPosition != null)
                {
                    VesselPosition.ResetFields();
                }

                IsVesselVisible = false;
                // Recorded before dispatch, so it is already set while the noon and arrival
                // handlers await their load.
                SelectedLocationAction = enumValue.Value;

                switch (enumValue.Value)
                {
                    case LocationActionEnum.ArrivalPort:
                        ExecuteArrivalPort();
                        break;
                    case LocationActionEnum.GPS:
                        ExecuteGPS();
                        break;
                    case LocationActionEnum.LocateOnMap:
                        ExecuteLocateOnMap();
                        break;
                    case LocationActionEnum.ManualLocation:
                        ExecuteManualLocation();
                        break;
                    case LocationActionEnum.NoonLocation:
                        ExecuteNoonLocation();
                        break;
                }
            }
        }

        /// <summary>
        /// Reloads the voyage for the current date, then copies the noon-report degrees, minutes
        /// and directions into the fields and applies them the way a typed check does. As an async
        /// void method it is not awaited by its caller.
        /// </summary>
        private async void ExecuteNoonLocation()
        {
            ReleaseCurrentCancelationToken();
            // Uses a newly created token for this reload.
            await GetVesselPortDetailsAsync(CreateCurrentCancelationToken());

            if (VoyageReportingDetail != null && VesselPosition != null)
            {
                // A missing noon value passes through as null and leaves that field empty.
                VesselPosition.LatitudeDeg = VoyageReportingDetail.LantitudeDegree.HasValue ? VoyageReportingDetail.LantitudeDegree.Value : null;
                VesselPosition.LatitudeMin = VoyageReportingDetail.LantitudeMinute.HasValue ? VoyageReportingDetail.LantitudeMinute.Value : null;
                VesselPosition.LatitudeDirection = VoyageReportingDetail.LantitudeDirection;
                VesselPosition.LongitudeDeg = VoyageReportingDetail.LongitudeDegree.HasValue ? VoyageReportingDetail.LongitudeDegree.Value : null;
                VesselPosition.LongitudeMin = VoyageReportingDetail.LongitudeMinute.HasValue ? VoyageReportingDetail.LongitudeMinute.Value : null;
                VesselPosition.LongitudeDirection = VoyageReportingDetail.LongitudeDirection;
                // Latitude and Longitude are recomputed from the copied fields before the radar,
                // the centre and the lookup read them.
                VesselPosition.SetLatLongFromIndividualProperties();

                UpdateVesselRadar();
                IsVesselVisible = true;

                UpdateMapCenter();

                var res = GetNearestCoastlineDetails();
            }
        }

        /// <summary>
        /// Same flow as the noon location, but takes the destination port position from the ToPort
        /// fields.
        /// </summary>
        private async void ExecuteArrivalPort()
        {
            ReleaseCurrentCancelationToken();
            await GetVesselPortDetailsAsync(CreateCurrentCancelationToken());

            if (VoyageReportingDetail != null && VesselPosition != null)
            {
                VesselPosition.LatitudeDeg = VoyageReportingDetail.ToPortLatDegree;
                VesselPosition.LatitudeMin = VoyageReportingDetail.ToPortLatMinute;
                VesselPosition.LatitudeDirection = VoyageReportingDetail.ToPortLatIndicator;
                VesselPosition.LongitudeDeg = VoyageReportingDetail.ToPortLongDegree;
                VesselPosition.LongitudeMin = VoyageReportingDetail.ToPortLongMinute;
                VesselPosition.LongitudeDirection = VoyageReportingDetail.ToPortLongIndicator;
                VesselPosition.SetLatLongFromIndividualProperties();

                UpdateVesselRadar();
                IsVesselVisible = true;

                UpdateMapCenter();

                var res = GetNearestCoastlineDetails();
            }
        }

        /// <summary>
        /// Only shows an information alert; the position stays reset and the vessel stays hidden.
        /// </summary>
        private void ExecuteGPS()
        {
            base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "GPS feature will be available in future release.");
        }

        /// <summary>
        /// Applies the typed fields: shows the vessel, recomputes Latitude and Longitude, redraws
        /// the radar, recentres the map and starts the coastline lookup without waiting for it. A
        /// null position does nothing.
        /// </summary>
        private void CheckVesselLocation()
        {
            if (VesselPosition != null)
            {
                IsVesselVisible = true;

                VesselPosition.SetLatLongFromIndividualProperties();

                UpdateVesselRadar();
                UpdateMapCenter();

                var res = GetNearestCoastlineDetails();
            }
        }

        /// <summary>
        /// Rebuilds the radar ring and the heading point from the current position; once the
        /// collection exists it is cleared and reused rather than replaced.
        /// </summary>
        private void UpdateVesselRadar()
        {
            if (VesselLocationRadar == null)
            {
                VesselLocationRadar = new Telerik.Windows.Controls.Map.LocationCollection();
            }
            else
            {
                VesselLocationRadar.Clear();
            }

            if (VesselPosition != null)
            {
                // Stores the negated rotation angle beside the original, so 30 becomes -30.
                VesselPosition.VesselRotationAngleNegation = VesselPosition.VesselRotationAngle * -1;

                // Eight points spaced 45 degrees apart on a circle of 1 nm.
                var tupleList = GetCircumferenceCoordinates(VesselPosition.Latitude, VesselPosition.Longitude, 1, 8, null);

                VesselLocationRadar.AddRange(tupleList.Select(x => new Telerik.Windows.Controls.Map.Location(x.Item1, x.Item2)));

                // One point at the rotation angle; with a single point requested, FirstOrDefault
                // always has a value.
                var tuple = GetCircumferenceCoordinates(VesselPosition.Latitude, VesselPosition.Longitude, 1, 1, VesselPosition.VesselRotationAngle).FirstOrDefault();

                VesselDirectionLocation = new Telerik.Windows.Controls.Map.Location(tuple.Item1, tuple.Item2);
            }
        }

        /// <summary>
        /// Returns points on a circle of the given radius in nautical miles around a centre, as
        /// (latitude, longitude) pairs rounded to eight decimals. The factor 0.017453292519943295
        /// is π/180 and converts degrees to radians. The longitude offset divides by cos(latitude),
        /// so it widens away from the equator: at latitude 60 it is twice the offset at 0. Sine
        /// moves latitude and cosine moves longitude, so angle 0 points east and positive angles
        /// turn toward north.
        /// </summary>
        public List<Tuple<double, double>> GetCircumferenceCoordinates(double centerLatitude, double centerLongitude, double radiusInNauticleMiles,
                                                                                int numberOfPoints, double? angle)
        {
            var circumferenceCoordinates = new List<Tuple<double, double>>();

            double distanceX = ((1 / (60.108 * Math.Cos(centerLatitude * 0.017453292519943295))) * radiusInNauticleMiles);
            double distancey = (0.016749015995310278 * radiusInNauticleMiles);

            double angleFromInput;
            double angleToBeConsidered;

            // With an angle, the first point sits at that angle and each further point steps by
            // the same angle. Without one, points start at east and step 360/numberOfPoints
            // degrees, so 8 points step 45 degrees. Angle 90 with one point gives centreLatitude +
            // distancey and an unchanged longitude, because the tiny cosine remainder is lost in
            // the rounding to eight places. A count of zero returns an empty list.
            if (angle.HasValue)
            {
                angleFromInput = ((0.017453292519943295) * angle.Value);
                angleToBeConsidered = angleFromInput;
            }
            else
            {
                angleFromInput = 2 * Math.PI / numberOfPoints;
                angleToBeConsidered = 0;
            }

            for (int counter = 0; counter < numberOfPoints; counter++)
            {
                Tuple<double, double> circularAngle = new Tuple<double, double>(Math.Round((centerLatitude + (distancey * Math.Sin(angleToBeConsidered))), 8),
                                                                                 Math.Round((centerLongitude + (distanceX * Math.Cos(angleToBeConsidered))), 8));
                circumferenceCoordinates.Add(circularAngle);
                angleToBeConsidered += angleFromInput;
            }

            return circumferenceCoordinates;
        }

        /// <summary>
        /// Wraps the coastline lookup with IsDetailBusy and a newly created token. Cancellation is
        /// swallowed, and the finally block clears the flag however the lookup ends.
        /// </summary>
        private async Task GetNearestCoastlineDetails()
        {
            try
            {
                IsDetailBusy = true;

                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                await Task.WhenAll(
                    GetNearestCoastlineDetailAsync(token)
                   );

            }
            catch (OperationCanceledException) { }
            finally
            {
                IsDetailBusy = false;
            }
        }

        /// <summary>
        /// Centres on the vessel, or on a default Location when there is none. It then raises the
        /// zoom to at least 5: zoom 3 becomes 5, while zoom 8 is kept.
        /// </summary>
        private void UpdateMapCenter()
        {
            //Setting up map center, this would automatically update the Telerik map control

            if (VesselPosition != null)
                MapCenter = new Telerik.Windows.Controls.Map.Location(VesselPosition.Latitude, VesselPosition.Longitude);
            else
                MapCenter = new Telerik.Windows.Controls.Map.Location();

            if (ZoomLevel < 5)
                ZoomLevel = 5;
        }

        /// <summary>
        /// Loads the voyage details for the vessel at the current local time. A blank vessel id, a
        /// cancelled call or a null reply falls back to an empty voyage view model, so
        /// VoyageReportingDetail is set whenever this completes normally.
        /// </summary>
        private async Task GetVesselPortDetailsAsync(System.Threading.CancellationToken cancelToken)
        {
            var response = default(Contracts.Custom.VesselDashboard.VoyageReporting);
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The finally block keeps AddIsBusy and RemoveIsBusy paired when the call is
                // cancelled or fails.
                this.AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselVoyageDetailByDate(new GetVesselVoyageDetailByDateRequest
                    {
                        VesselId = _vesselId,
                        CurrentDate = DateTime.Now
                    }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            if (response != null)
            {
                VoyageReportingDetail = new EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VoyageReportingViewModel(response, NavigationContext, _vesselId);
            }
            else
            {
                VoyageReportingDetail = new EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VoyageReportingViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Loads active regions of the Ocean map type, fetched set-wise, into PolygonList. A blank
        /// vessel id, a cancellation or an empty reply gives an empty collection.
        /// </summary>
        private async Task GetPolygonListAsync(System.Threading.CancellationToken cancelToken)
        {

            var response = default(List<SeaRuleRegionResponse>);
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();
                try
                {
                    var request = new GetSeaRuleRegionwithCoordinatesRequest()
                    {
                        IsActive = true,
                        IsFetchSetWise = true,
                        MapRegionType = MapRegionTypeEnum.Ocean.GetKeyValue()

                    };

                    response = await VMService.DataService.VesselEnvManService.GetSeaRuleRegionwithCoordinates(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            if (response != null && response.Any())
            {
                PolygonList = new SpecialisedObservableCollection<SeaRuleRegionResponseViewModel>(response.Select(x =>
                  new EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel(x, NavigationContext)));
            }
            else
            {
                PolygonList = new SpecialisedObservableCollection<SeaRuleRegionResponseViewModel>(NavigationContext);
            }

        }

        /// <summary>
        /// Same as the polygon load but for the Sms region type, filling RiverList.
        /// </summary>
        private async Task GetRiverListAsync(System.Threading.CancellationToken cancelToken)
        {
            var response = default(List<SeaRuleRegionResponse>);
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();
                try
                {
                    var request = new GetSeaRuleRegionwithCoordinatesRequest()
                    {
                        IsActive = true,
                        IsFetchSetWise = true,
                        MapRegionType = MapRegionTypeEnum.Sms.GetKeyValue()
                    };

                    response = await VMService.DataService.VesselEnvManService.GetSeaRuleRegionwithCoordinates(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            if (response != null && response.Any())
            {
                RiverList = new SpecialisedObservableCollection<SeaRuleRegionResponseViewModel>(response.Select(x =>
                  new EvraTo.Framework.Common.Module.ViewModelBase.SeaRuleRegionResponseViewModel(x, NavigationContext)));
            }
            else
            {
                RiverList = new SpecialisedObservableCollection<SeaRuleRegionResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Clears or creates both label collections first, so a refresh never appends to old
        /// labels. Unlike the other loads, it runs without a vessel id and swallows every
        /// exception, leaving the lists empty on failure.
        /// </summary>
        private async Task GetLabelsAsync(System.Threading.CancellationToken token)
        {
            if (LabelList == null)
            {
                LabelList = new ObservableCollection<MapLabelViewModel>();
            }
            else
            {
                LabelList.Clear();
            }

            if (OceanList == null)
            {
                OceanList = new ObservableCollection<MapLabelViewModel>();
            }
            else
            {
                OceanList.Clear();
            }

            var response = default(List<MapLabelResponse>);

            this.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAttributeLookupLabels(token);
            }
            catch (Exception) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Rows are split on Type against the ocean lookup name: matching rows go to
                // OceanList and every other row goes to LabelList.
                LabelList.AddRange(response.Where(x => x.Type != EnvironmentAttributeLookup.Ocean.ToString())
                             .Select(row => new
                             MapLabelViewModel(row)));

                OceanList.AddRange(response.Where(x => x.Type == EnvironmentAttributeLookup.Ocean.ToString())
                             .Select(row => new
                             MapLabelViewModel(row)));
            }
        }

        /// <summary>
        /// Loads the sea waste categories, passing a null filter, into KeyList, and falls back to
        /// an empty collection in the same way as the region loads.
        /// </summary>
        private async Task GetKeyListAsync(System.Threading.CancellationToken cancelToken)
        {
            var response = default(List<SeaWasteCategoryResponse>);

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetSeaWasteCategories(null, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            if (response != null && response.Any())
            {
                KeyList = new SpecialisedObservableCollection<SeaWasteCategoryResponseViewModel>(response.Select(x =>
                  new EvraTo.Framework.Common.Module.ViewModelBase.SeaWasteCategoryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                KeyList = new SpecialisedObservableCollection<SeaWasteCategoryResponseViewModel>(NavigationContext);
            }

        }

        /// <summary>
        /// Creates the header view model once and reuses it, assigning the current vessel id before
        /// each refresh of its details.
        /// </summary>
        private async Task SetHeaderDetailsAsync()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            this.AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Queries the discharge rules for the vessel position and the given country, then rebuilds
        /// the filter buttons. ALL comes first, then one button per distinct distance-from-shore
        /// limit in ascending order, then one per distinct region sorted by short code.
        /// </summary>
        private async Task GetDischargeListAsync(string countryId, System.Threading.CancellationToken cancelToken)
        {
            var dischargeList = default(List<SeaWasteDischargeTypeResponse>);
            // Clears the previous rows, groups and filters first, so an empty or cancelled reply
            // leaves no buttons and no groups.
            SetupOrCleanupDischargeData();

            if (VesselPosition != null)
            {
                try
                {
                    dischargeList = await VMService.DataService.VesselEnvManService.GetSeaWasteDischargeType(new SeaWasteDischargeTypeRequest
                    {
                        Latitude = VesselPosition.Latitude,
                        Longitude = VesselPosition.Longitude,
                        CountryId = countryId
                    }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                }
            }

            if (dischargeList != null && dischargeList.Any())
            {
                _dischargeDataList.AddRange(dischargeList);

                // Tuples compare by value, so Distinct drops repeats of the same region code and
                // id.
                var polygonItems = dischargeList
                                   .Where(x => !x.IsDistanceFromShoreItem)
                                   .Select(x => new Tuple<string, string>(x.SeaRuleRegionShortCode, x.SeaRuleRegionId))
                                   .Distinct()
                                   .OrderBy(x => x.Item1)
                                   .ToList();

                // Distance rows without a limit get no button; FilterDischargeList adds them back.
                // Tuple ordering compares the distance first, so limits 12, 3 and 12 give two
                // buttons, 3 then 12.
                var distanceFromShoreItems = dischargeList
                                            .Where(x => x.IsDistanceFromShoreItem && x.DischargeDistanceTo.HasValue)
                                            .Select(x => new Tuple<decimal?, string>(x.DischargeDistanceTo, x.DischargeDistanceToFormatted))
                                            .Distinct()
                                            .OrderBy(x => x)
                                            .ToList();

                FilterButtonViewModel allFilterItem = new FilterButtonViewModel()
                {
                    Color = "#FF2499CE",
                    FilterAction = FilterDischargeList,
                    Label = "ALL",
                    FilterValue = "ALL",
                    Opacity = 1
                };

                DischargeFilterList.Add(allFilterItem);

                if (distanceFromShoreItems != null)
                {
                    distanceFromShoreItems.ForEach(item =>
                    {
                        // The button colour comes from the first row with that limit and a
                        // non-blank colour, or is null when no such row exists.
                        var matchedItem = dischargeList.Where(x => x.DischargeDistanceTo == item.Item1 && !string.IsNullOrWhiteSpace(x.SeaRuleRegionColor))
                                                        .FirstOrDefault();

                        DischargeFilterList.Add(new FilterButtonViewModel()
                        {
                            Color = matchedItem?.SeaRuleRegionColor,
                            FilterAction = FilterDischargeList,
                            Label = item.Item2,
                            FilterValue = item.Item1 != null ? item.Item1.Value.ToString() : null,
                            IsForDistanceFromShoreItem = true,
                            DistanceTo = item.Item1
                        });
                    });
                }

                if (polygonItems != null)
                {
                    polygonItems.ForEach(item =>
                    {
                        DischargeFilterList.Add(new FilterButtonViewModel()
                        {
                            Color = dischargeList.Where(x => x.SeaRuleRegionId == item.Item2).FirstOrDefault().SeaRuleRegionColor,
                            FilterAction = FilterDischargeList,
                            Label = item.Item1,
                            FilterValue = item.Item2
                        });
                    });
                }

                // Invoking the ALL action toggles ALL on and fills DischargeGroupList with every
                // group, so the list starts unfiltered.
                allFilterItem.FilterAction(allFilterItem);
            }
        }

        /// <summary>
        /// Empties or creates the discharge rows, groups and filter buttons; existing collections
        /// are cleaned up rather than replaced.
        /// </summary>
        private void SetupOrCleanupDischargeData()
        {
            if (_dischargeDataList != null)
            {
                _dischargeDataList.Clear();
            }
            else
            {
                _dischargeDataList = new List<SeaWasteDischargeTypeResponse>();
            }

            if (DischargeGroupList != null)
            {
                DischargeGroupList.Cleanup();
            }
            else
            {
                DischargeGroupList = new SpecialisedObservableCollection<DischargeTypeGroupViewModel>(NavigationContext);
            }

            if (DischargeFilterList != null)
            {
                DischargeFilterList.Cleanup();
            }
            else
            {
                DischargeFilterList = new SpecialisedObservableCollection<FilterButtonViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Handles a filter button press. ALL and the other buttons exclude each other: pressing
        /// ALL deselects the rest, and pressing another button deselects ALL. The pressed button,
        /// matched by ID, then toggles and the groups are rebuilt from scratch. If nothing is left
        /// selected, as after pressing ALL a second time, the group list stays empty. For example,
        /// with ALL on, pressing the 12 nm button turns ALL off and shows the rows limited to 12 nm
        /// or less, plus the rows with no limit.
        /// </summary>
        private void FilterDischargeList(FilterButtonViewModel filterItem)
        {
            if (filterItem != null)
            {
                if (DischargeGroupList != null)
                {
                    DischargeGroupList.Cleanup();
                }
                else
                {
                    DischargeGroupList = new SpecialisedObservableCollection<DischargeTypeGroupViewModel>(NavigationContext);
                }

                if (DischargeFilterList != null)
                {
                    if (filterItem.FilterValue != "ALL")
                    {
                        DischargeFilterList.Where(x => x.FilterValue == "ALL").FirstOrDefault().IsSelected = false;
                    }
                    else
                    {
                        DischargeFilterList.Where(x => x.FilterValue != "ALL").ToList().ForEach(x => x.IsSelected = false);
                    }

                    DischargeFilterList.ToList().ForEach(x =>
                        {
                            if (x.ID == filterItem.ID)
                            {
                                x.IsSelected = !x.IsSelected;
                            }
                        });

                    if (DischargeFilterList.Any(x => x.IsSelected))
                    {
                        if (filterItem.FilterValue == "ALL" && filterItem.IsSelected)
                        {
                            // With ALL selected there is one group per distinct group id across
                            // all rows, each built from its first row and all rows sharing that
                            // id.
                            var groupNameList = _dischargeDataList.OrderBy(x => x.GroupName)
                                                                  .Select(x => x.DischargeTypeGroupId)
                                                                  .Distinct()
                                                                  .ToList();

                            groupNameList.ForEach(groupId =>
                            {
                                DischargeGroupList.Add(new DischargeTypeGroupViewModel(NavigationContext,
                                                   _dischargeDataList.Where(x => x.DischargeTypeGroupId == groupId).FirstOrDefault(),
                                                   _dischargeDataList.Where(x => x.DischargeTypeGroupId == groupId)
                                                   ));
                            });
                        }
                        else
                        {
                            var finalFilterList = new List<SeaWasteDischargeTypeResponse>();

                            // Distance rows with no limit, added after the loop.
                            var distanceWithNullvalues = _dischargeDataList.Where(x => x.IsDistanceFromShoreItem && !x.DischargeDistanceTo.HasValue);
                            DischargeFilterList.Where(x => x.IsSelected).ToList().ForEach(eachItem =>
                            {
                                //whenever filter is selected for distance type, then all the list which is th shorter than selected nm values need to be added
                                //Not further as that would mean that selected items have not selected by the domain user filters
                                if (eachItem.IsForDistanceFromShoreItem)
                                {
                                    // A distance button includes every distance row at or below
                                    // its limit: with rows at 3, 12 and 25 nm, the 12 nm button
                                    // adds the 3 and 12 nm rows. Selecting two distance buttons
                                    // adds the overlapping rows once per button.
                                    finalFilterList.AddRange(_dischargeDataList.Where(x => x.IsDistanceFromShoreItem
                                                                                           && x.DischargeDistanceTo.HasValue
                                                                                           && x.DischargeDistanceTo <= eachItem.DistanceTo
                                                                                      ));
                                }
                                else
                                {
                                    // A region button adds the non-distance rows whose region id
                                    // equals its FilterValue.
                                    finalFilterList.AddRange(_dischargeDataList.Where(x => !x.IsDistanceFromShoreItem && x.SeaRuleRegionId == eachItem.FilterValue));
                                }
                            });

                            // Unlimited distance rows are added whenever the filter list contains
                            // any distance button, selected or not.
                            if ((distanceWithNullvalues != null
                                && distanceWithNullvalues.Any()
                                && DischargeFilterList.Any(x => x.IsForDistanceFromShoreItem)
                                ))
                                finalFilterList.AddRange(distanceWithNullvalues);

                            // Group ids are taken from the chosen rows sorted by group name, and
                            // each group gets its first row and all rows with that id.
                            var groupNameList = finalFilterList.OrderBy(x => x.GroupName)
                                                                  .Select(x => x.DischargeTypeGroupId)
                                                                  .Distinct()
                                                                  .ToList();

                            groupNameList.ForEach(groupId =>
                            {
                                DischargeGroupList.Add(new DischargeTypeGroupViewModel(NavigationContext,
                                                   finalFilterList.Where(x => x.DischargeTypeGroupId == groupId).FirstOrDefault(),
                                                   finalFilterList.Where(x => x.DischargeTypeGroupId == groupId)
                                                   ));
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the nearest coastline point to the vessel, then loads the discharge rules and
        /// draws the distance lines from it. The old lines and labels are cleared and
        /// NearestCoordinate is reset first, so a failed or cancelled lookup leaves no old lines
        /// and an empty nearest point.
        /// </summary>
        private async Task GetNearestCoastlineDetailAsync(System.Threading.CancellationToken cancelToken)
        {
            ClearNmDistanceList();

            var nearestCoordinateResponse = default(List<CoordinateDetailResponse>);
            NearestCoordinate = new CoordinateDetailResponseViewModel(NavigationContext, false);

            if (VesselPosition != null)
            {
                try
                {
                    // Asks for two coastline coordinates near the vessel.
                    nearestCoordinateResponse = await VMService.DataService.VesselEnvManService.GetNearestCoordinateDetails(
                                                new NearestCoordinateDetailRequest
                                                {
                                                    CoordinatetoBeFetchedCount = 2,
                                                    IsFetchForCoastline = true,
                                                    Latitude = VesselPosition.Latitude,
                                                    Longitude = VesselPosition.Longitude
                                                }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                }
            }

            if (nearestCoordinateResponse != null && nearestCoordinateResponse.Any())
            {
                // Picks the first returned point with the smallest distance: distances 7.2 and 4.8
                // pick the 4.8 point.
                var minDistance = nearestCoordinateResponse.Min(x => x.Distance);
                var firstItemWithNearestDistance = nearestCoordinateResponse.Where(x => x.Distance == minDistance).FirstOrDefault();

                NearestCoordinate = new CoordinateDetailResponseViewModel(firstItemWithNearestDistance, NavigationContext, false);

                // Must finish before GetDistanceList, which reads the filter buttons that this
                // call rebuilds.
                await GetDischargeListAsync(NearestCoordinate.CountryId, cancelToken);

                GetDistanceList();
            }
        }

        /// <summary>
        /// Cleans up the existing line and label collections, or creates them when they are
        /// missing.
        /// </summary>
        private void ClearNmDistanceList()
        {
            if (NmDistanceLineList != null)
            {
                NmDistanceLineList.Cleanup();
            }
            else
            {
                NmDistanceLineList = new SpecialisedObservableCollection<SeaRuleRegionResponseViewModel>();
            }

            if (NmDistanceLabelList != null)
            {
                NmDistanceLabelList.Cleanup();
            }
            else
            {
                NmDistanceLabelList = new SpecialisedObservableCollection<MapLabelViewModel>();
            }
        }

        /// <summary>
        /// For each distance button, finds the point that many nautical miles from the nearest
        /// coastline point along AngleOfVessel. It then draws a 40 nm line across that direction,
        /// 20 nm each side at plus and minus 90 degrees, in the button's colour, and places a label
        /// at the point.
        /// </summary>
        private void GetDistanceList()
        {
            if (NearestCoordinate != null && DischargeFilterList != null)
            {
                var angleOfVessel = NearestCoordinate.AngleOfVessel;

                DischargeFilterList.Where(x => x.IsForDistanceFromShoreItem).ToList().ForEach(filterItem =>
                  {
                      var coor = GetCircumferenceCoordinates(NearestCoordinate.Latitude, NearestCoordinate.Longitude, Convert.ToDouble(filterItem.DistanceTo), 1, angleOfVessel).FirstOrDefault();

                      if (coor != null)
                      {
                          var coor1 = GetCircumferenceCoordinates(coor.Item1, coor.Item2, 20, 1, angleOfVessel + 90).FirstOrDefault();
                          var coor2 = GetCircumferenceCoordinates(coor.Item1, coor.Item2, 20, 1, angleOfVessel - 90).FirstOrDefault();

                          LocationCollection lineCoordinates = new LocationCollection();
                          lineCoordinates.Add(new Telerik.Windows.Controls.Map.Location(coor1.Item1, coor1.Item2));
                          lineCoordinates.Add(new Telerik.Windows.Controls.Map.Location(coor2.Item1, coor2.Item2));

                          if (NmDistanceLineList != null)
                          {
                              NmDistanceLineList.Add(new SeaRuleRegionResponseViewModel(NavigationContext, false)
                              {
                                  Points = lineCoordinates,
                                  Color = filterItem.Color,
                                  Description = filterItem.Label
                              });
                          }

                          if (NmDistanceLabelList != null)
                          {
                              // Decimal Math.Round rounds halves to even, so 12.4 and 12.5 give
                              // "12 nm" while 13.5 gives "14 nm".
                              NmDistanceLabelList.Add(new MapLabelViewModel()
                              {
                                  Location = new Telerik.Windows.Controls.Map.Location(coor.Item1, coor.Item2),
                                  Name = Math.Round(filterItem.DistanceTo.Value, 0).ToString() + " nm",
                                  Color = filterItem.Color,
                              });
                          }
                      }
                  });
            }
        }

        /// <summary>
        /// Finds the nearest region polygon to the vessel. No position or a null reply gives an
        /// empty view model. An empty list gives distance 0 and no matching item, so the view model
        /// is built from null.
        /// </summary>
        private async Task GetNearestPolygonListAsync(System.Threading.CancellationToken token)
        {
            var response = default(List<CoordinateDetailResponse>);

            if (VesselPosition != null)
            {
                var request = new NearestCoordinateDetailRequest
                {
                    Latitude = VesselPosition.Latitude,
                    Longitude = VesselPosition.Longitude
                };

                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetNearestPolygonDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                }
            }

            if (response != null)
            {
                var distance = response.Any() ? response.Min(x => x.Distance) : 0;
                var firstItemWithNearestDistance = response.Where(x => x.Distance == distance).FirstOrDefault();

                NearestPolygon = new EvraTo.Framework.Common.Module.ViewModelBase.CoordinateDetailResponseViewModel(firstItemWithNearestDistance, NavigationContext, false);
            }
            else
            {
                NearestPolygon = new EvraTo.Framework.Common.Module.ViewModelBase.CoordinateDetailResponseViewModel(NavigationContext);
            }
        }

        #endregion Private Methods

        #region ViewModelCleanup

        /// <summary>
        /// Clears and drops the collections and cleans up the child view models, including the
        /// position. It also resets the selected action and nulls the command fields so they are
        /// rebuilt on next access. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_dischargeDataList != null)
            {
                _dischargeDataList.Clear();
                _dischargeDataList = null;
            }

            if (OceanList != null)
            {
                OceanList.Clear();
                OceanList = null;
            }

            if (DistanceList != null)
            {
                DistanceList.Clear();
                DistanceList = null;
            }

            if (RiverList != null)
            {
                RiverList.Cleanup();
                RiverList = null;
            }

            if (VesselLocationRadar != null)
            {
                VesselLocationRadar.Clear();
                VesselLocationRadar = null;
            }

            if (VesselPosition != null)
            {
                VesselPosition.Cleanup();
                VesselPosition = null;
            }

            if (NmDistanceLineList != null)
            {
                NmDistanceLineList.Clear();
                NmDistanceLineList = null;
            }

            if (NmDistanceLabelList != null)
            {
                NmDistanceLabelList.Clear();
                NmDistanceLabelList = null;
            }

            if (LabelList != null)
            {
                LabelList.Clear();
                LabelList = null;
            }

            if (PolygonList != null)
            {
                PolygonList.Cleanup();
                PolygonList = null;
            }

            if (VesselLocationRadar != null)
            {
                VesselLocationRadar.Clear();
                VesselLocationRadar = null;
            }

            SelectedLocationAction = null;

            if (NearestPolygon != null)
            {
                NearestPolygon.Cleanup();
                NearestPolygon = null;
            }

            if (VoyageReportingDetail != null)
            {
                VoyageReportingDetail.Cleanup();
                VoyageReportingDetail = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (KeysExpanderHeader != null)
            {
                KeysExpanderHeader.Cleanup();
                KeysExpanderHeader = null;
            }

            if (NearestCoordinate != null)
            {
                NearestCoordinate.Cleanup();
                NearestCoordinate = null;
            }

            if (DischargeGroupList != null)
            {
                DischargeGroupList.Cleanup();
                DischargeGroupList = null;
            }

            if (DischargeFilterList != null)
            {
                DischargeFilterList.Cleanup();
                DischargeFilterList = null;
            }

            if (KeyList != null)
            {
                KeyList.Cleanup();
                KeyList = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            _locationActionCommand = null;
            _updateMapCenterCommand = null;
            _checkVesselLocationCommand = null;
            _mapMouseMoveEventHandlerCommand = null;
            _mapMouseClickEventHandlerCommand = null;


            base.Cleanup();
        }
        #endregion
    }

}
