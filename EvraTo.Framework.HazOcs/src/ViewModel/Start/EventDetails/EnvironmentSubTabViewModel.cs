/*
 * Backs an environment tab of an incident report: it loads dropdown lookups and the incident's
 * stored environment record, pre-selects the stored choices, and maps the chosen wind and swell
 * directions onto angles and flags for display. Refresh resets everything, then starts one
 * asynchronous load that fetches all lookups in parallel before the environment record, so
 * selections can only be restored once both have arrived. Each selection setter writes the chosen
 * item's id back into EnvironmentDetail, which is the object actually saved. Edit mode, saving and
 * cancelling cycle back through Refresh, and permission and read-only state gate the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using SwellDirection = EvraTo.Framework.HazOcs.ViewModel.Data.SwellDirection;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class EnvironmentSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {

        #region Private member

        /// <summary>
        /// Vessel and incident ids are copied from the Refresh parameter and sent with every
        /// environment fetch; a null parameter keeps the ids from the previous refresh.
        /// </summary>
        private string _vesselId;
        private string _incidentId;
        private bool _isVesselInManagement;
        private HazoccEnvironmentDetailViewModel _environmentDetail;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;
        /// <summary>
        /// Angles produced by PlotSwellDetails and PlotWindDetails; null means no angle, which is
        /// the NoInfo case.
        /// </summary>
        private double? _swellAngle;
        private double? _windAngle;
        private bool _isNoInfoVisible;
        /// <summary>
        /// Unlike the swell and wind angles this one is not nullable, so the NoInfo branch leaves
        /// it at its last value.
        /// </summary>
        private double _waveAngle;
        /// <summary>
        /// These two flags are set only by PlotSwellDetails: the four quarter and bow directions
        /// set the diagonal flag true and the east-west flag null, while the four axis directions
        /// set the diagonal flag false and the east-west flag true or false.
        /// </summary>
        private bool? _isDiagonalWave;
        private bool? _isEastWestWave;

        #region Lists

        /// <summary>
        /// Fixed question texts set in Initialise; nothing else in this class reads or changes
        /// them.
        /// </summary>
        private List<string> _factors;

        /// <summary>
        /// Lookup lists stay null until their fetch returns at least one item, and CleanupLookups
        /// sets them back to null on every refresh.
        /// </summary>
        private List<VesselDirection> _windDirectionList;
        private List<WindForce> _windForceList;
        private List<Lookup> _wavesList;
        private List<VesselDirection> _swellDirectionList;
        private List<SwellLength> _swellLengthList;
        private List<SwellHeight> _swellHeightList;
        /// <summary>
        /// These eight lists are all cut from the single response of GetHazoccLookupDetail, one
        /// list per lookup code.
        /// </summary>
        private List<HazOccLookupDetail> _weatherList;
        private List<HazOccLookupDetail> _motionList;
        private List<HazOccLookupDetail> _lightingList;
        private List<HazOccLookupDetail> _deckSurfaceList;
        private List<HazOccLookupDetail> _accessList;
        private List<HazOccLookupDetail> _ventilationList;
        private List<HazOccLookupDetail> _houseKeepingList;
        private List<HazOccLookupDetail> _pitchAndRollList;

        #endregion

        #region Selected Items

        /// <summary>
        /// Current dropdown choices. Setting them through the properties writes the id back into
        /// EnvironmentDetail, while Cleanup clears the fields directly so that no write-back
        /// happens.
        /// </summary>
        private VesselDirection _selectedWindDirection;
        private WindForce _selectedWindForce;
        private Lookup _selectedWaves;
        private VesselDirection _selectedSwellDir;
        private SwellLength _selectedSwellLen;
        private SwellHeight _selectedSwellHeight;
        private HazOccLookupDetail _selectedWeather;
        private HazOccLookupDetail _selectedMotion;
        private HazOccLookupDetail _selectedLightingNoise;
        private HazOccLookupDetail _selectedDeckSurface;
        private HazOccLookupDetail _selectedAccess;
        private HazOccLookupDetail _selectedVentilation;
        private HazOccLookupDetail _selectedHouseKeeping;
        private HazOccLookupDetail _selectedPitchRoll;

        #endregion

        #endregion
        #region Public Properties

        public HazoccEnvironmentDetailViewModel EnvironmentDetail
        {
            get { return _environmentDetail; }
            set { Set(() => EnvironmentDetail, ref _environmentDetail, value); }
        }

        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        /// <summary>
        /// Bound output of PlotSwellDetails, taken from the matching SwellDirection key value
        /// converted to an integer.
        /// </summary>
        public double? SwellAngle
        {
            get { return _swellAngle; }
            set { Set(() => SwellAngle, ref _swellAngle, value); }
        }

        public double? WindAngle
        {
            get { return _windAngle; }
            set { Set(() => WindAngle, ref _windAngle, value); }
        }

        public bool IsNoInfoVisible
        {
            get { return _isNoInfoVisible; }
            set { Set(() => IsNoInfoVisible, ref _isNoInfoVisible, value); }
        }

        /// <summary>
        /// Fixed per direction in PlotSwellDetails; every value is a multiple of -45 between -315
        /// and 0.
        /// </summary>
        public double WaveAngle
        {
            get { return _waveAngle; }
            set { Set(() => WaveAngle, ref _waveAngle, value); }
        }

        public bool? IsDiagonalWave
        {
            get { return _isDiagonalWave; }
            set { Set(() => IsDiagonalWave, ref _isDiagonalWave, value); }
        }

        public bool? IsEastWestWave
        {
            get { return _isEastWestWave; }
            set { Set(() => IsEastWestWave, ref _isEastWestWave, value); }
        }

        /// <summary>
        /// Filled in Initialise before base.Initialise runs.
        /// </summary>
        public List<string> Factors
        {
            get { return _factors; }
            set { Set(() => Factors, ref _factors, value); }
        }

        public List<VesselDirection> WindDirectionList
        {
            get { return _windDirectionList; }
            set { Set(() => WindDirectionList, ref _windDirectionList, value); }
        }

        public List<WindForce> WindForceList
        {
            get { return _windForceList; }
            set { Set(() => WindForceList, ref _windForceList, value); }
        }

        public List<Lookup> WavesList
        {
            get { return _wavesList; }
            set { Set(() => WavesList, ref _wavesList, value); }
        }

        public List<VesselDirection> SwellDirectionList
        {
            get { return _swellDirectionList; }
            set { Set(() => SwellDirectionList, ref _swellDirectionList, value); }
        }

        public List<SwellLength> SwellLengthList
        {
            get { return _swellLengthList; }
            set { Set(() => SwellLengthList, ref _swellLengthList, value); }
        }

        public List<SwellHeight> SwellHeightList
        {
            get { return _swellHeightList; }
            set { Set(() => SwellHeightList, ref _swellHeightList, value); }
        }

        public List<HazOccLookupDetail> WeatherList
        {
            get { return _weatherList; }
            set { Set(() => WeatherList, ref _weatherList, value); }
        }

        public List<HazOccLookupDetail> MotionList
        {
            get { return _motionList; }
            set { Set(() => MotionList, ref _motionList, value); }
        }

        public List<HazOccLookupDetail> LightingList
        {
            get { return _lightingList; }
            set { Set(() => LightingList, ref _lightingList, value); }
        }

        public List<HazOccLookupDetail> DeckSurfaceList
        {
            get { return _deckSurfaceList; }
            set { Set(() => DeckSurfaceList, ref _deckSurfaceList, value); }
        }

        public List<HazOccLookupDetail> AccessList
        {
            get { return _accessList; }
            set { Set(() => AccessList, ref _accessList, value); }
        }

        public List<HazOccLookupDetail> VentilationList
        {
            get { return _ventilationList; }
            set { Set(() => VentilationList, ref _ventilationList, value); }
        }

        public List<HazOccLookupDetail> HouseKeepingList
        {
            get { return _houseKeepingList; }
            set { Set(() => HouseKeepingList, ref _houseKeepingList, value); }
        }

        public List<HazOccLookupDetail> PitchAndRollList
        {
            get { return _pitchAndRollList; }
            set { Set(() => PitchAndRollList, ref _pitchAndRollList, value); }
        }

        /// <summary>
        /// Selection setters share one pattern: Set returns true only when the value actually
        /// changes, so write-back and plotting run only on a real change.
        /// </summary>
        public VesselDirection SelectedWindDirection
        {
            get { return _selectedWindDirection; }
            set
            {
                if (Set(() => SelectedWindDirection, ref _selectedWindDirection, value))
                {
                    // A null selection, or a selection made before EnvironmentDetail exists,
                    // leaves the stored id unchanged, so clearing the dropdown does not clear the
                    // saved value.
                    if (_environmentDetail != null && _selectedWindDirection != null)
                    {
                        _environmentDetail.WindDirectionId = _selectedWindDirection.Id;
                    }
                    // Runs even when the new value is null; PlotWindDetails then changes nothing.
                    PlotWindDetails();
                }
            }
        }

        /// <summary>
        /// Wind force, swell length and swell height items expose Id, while Lookup and
        /// HazOccLookupDetail items expose Identifier; the matching Find calls in
        /// GetDropdownAndEnvironmentValues use the same property for each list.
        /// </summary>
        public WindForce SelectedWindForce
        {
            get { return _selectedWindForce; }
            set
            {
                if (Set(() => SelectedWindForce, ref _selectedWindForce, value))
                {
                    if (_environmentDetail != null && _selectedWindForce != null)
                    {
                        _environmentDetail.WindForceId = _selectedWindForce.Id;
                    }
                }
            }
        }

        public Lookup SelectedWaves
        {
            get { return _selectedWaves; }
            set
            {
                if (Set(() => SelectedWaves, ref _selectedWaves, value))
                {
                    if (_environmentDetail != null && _selectedWaves != null)
                    {
                        _environmentDetail.WavesId = _selectedWaves.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SelectedWindDirection, but it drives the swell angle, wave angle and wave flags
        /// instead of the wind angle.
        /// </summary>
        public VesselDirection SelectedSwellDir
        {
            get { return _selectedSwellDir; }
            set
            {
                if (Set(() => SelectedSwellDir, ref _selectedSwellDir, value))
                {
                    if (_environmentDetail != null && _selectedSwellDir != null)
                    {
                        _environmentDetail.SwellDirectionId = _selectedSwellDir.Id ;
                    }
                    // PlotSwellDetails re-reads SelectedSwellDir, so it has to run after Set has
                    // stored the new value.
                    PlotSwellDetails();
                }
            }
        }

        public SwellLength SelectedSwellLen
        {
            get { return _selectedSwellLen; }
            set
            {
                if (Set(() => SelectedSwellLen, ref _selectedSwellLen, value))
                {
                    if (_environmentDetail != null && _selectedSwellLen != null)
                    {
                        _environmentDetail.SwellLengthId = _selectedSwellLen.Id;
                    }
                }
            }
        }

        public SwellHeight SelectedSwellHeight
        {
            get { return _selectedSwellHeight; }
            set
            {
                if (Set(() => SelectedSwellHeight, ref _selectedSwellHeight, value))
                {
                    if (_environmentDetail != null && _selectedSwellHeight != null)
                    {
                        _environmentDetail.SwellHeightId = _selectedSwellHeight.Id;
                    }
                }
            }
        }

        /// <summary>
        /// The HazOccLookupDetail selections all copy Identifier into the matching id field of
        /// EnvironmentDetail; none of them triggers plotting.
        /// </summary>
        public HazOccLookupDetail SelectedWeather
        {
            get { return _selectedWeather; }
            set
            {
                if (Set(() => SelectedWeather, ref _selectedWeather, value))
                {
                    if (_environmentDetail != null && _selectedWeather != null)
                    {
                        _environmentDetail.WeatherId = _selectedWeather.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedMotion
        {
            get { return _selectedMotion; }
            set
            {
                if (Set(() => SelectedMotion, ref _selectedMotion, value))
                {
                    if (_environmentDetail != null && _selectedMotion != null)
                    {
                        _environmentDetail.ShipsMotionId = _selectedMotion.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedLightingNoise
        {
            get { return _selectedLightingNoise; }
            set
            {
                if (Set(() => SelectedLightingNoise, ref _selectedLightingNoise, value))
                {
                    if (_environmentDetail != null && _selectedLightingNoise != null)
                    {
                        _environmentDetail.LightingAndNoiseId = _selectedLightingNoise.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedDeckSurface
        {
            get { return _selectedDeckSurface; }
            set
            {
                if (Set(() => SelectedDeckSurface, ref _selectedDeckSurface, value))
                {
                    if (_environmentDetail != null && _selectedDeckSurface != null)
                    {
                        _environmentDetail.DeckSurfaceId = _selectedDeckSurface.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedAccess
        {
            get { return _selectedAccess; }
            set
            {
                if (Set(() => SelectedAccess, ref _selectedAccess, value))
                {
                    if (_environmentDetail != null && _selectedAccess != null)
                    {
                        _environmentDetail.AccessId = _selectedAccess.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedVentilation
        {
            get { return _selectedVentilation; }
            set
            {
                if (Set(() => SelectedVentilation, ref _selectedVentilation, value))
                {
                    if (_environmentDetail != null && _selectedVentilation != null)
                    {
                        _environmentDetail.VentilationtId = _selectedVentilation.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedHouseKeeping
        {
            get { return _selectedHouseKeeping; }
            set
            {
                if (Set(() => SelectedHouseKeeping, ref _selectedHouseKeeping, value))
                {
                    if (_environmentDetail != null && _selectedHouseKeeping != null)
                    {
                        _environmentDetail.HouseKeepingId = _selectedHouseKeeping.Identifier;
                    }
                }
            }
        }

        public HazOccLookupDetail SelectedPitchRoll
        {
            get { return _selectedPitchRoll; }
            set
            {
                if (Set(() => SelectedPitchRoll, ref _selectedPitchRoll, value))
                {
                    if (_environmentDetail != null && _selectedPitchRoll != null)
                    {
                        _environmentDetail.PitchAndRollId = _selectedPitchRoll.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// Filled from the same lookup response as the other HazOccLookupDetail lists, but it has
        /// no selected item and no id is written back for it.
        /// </summary>
        private List<HazOccLookupDetail> _vesselStabilizers;
        public List<HazOccLookupDetail> VesselStabilizers
        {
            get { return _vesselStabilizers; }
            set { Set(() => VesselStabilizers, ref _vesselStabilizers, value); }
        }

        #endregion

        #region RelayCommand

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        /// <summary>
        /// Commands are created on first read, so RaiseCommandChanges creates them if the view has
        /// not bound them yet.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

        public RelayCommand CancelCommand { get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); } }

        public RelayCommand EditReportCommand { get { return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport)); } }

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the permission once, here, from the module service's security key. SetPermissions
        /// can only lower it later, so after it becomes false it stays false for the life of this
        /// instance.
        /// </summary>
        public EnvironmentSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "ENVIRONMENT", false)
        {
            _hasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Parameterless constructor for the designer: it uses a design navigation context and does
        /// no loading.
        /// </summary>
        public EnvironmentSubTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "ENVIRONMENT", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Factors must be assigned before base.Initialise runs.
        /// </summary>
        public override void Initialise()
        {
            Factors = new List<string>
            {
                "Was the location well lit",
                "Was the deck in good condition",
                "Was the Ship's structure or equipment involved",
                "Were the appropriate safety procedures known",
                "Was the correct personal protective equipment used"

            };

            base.Initialise();
        }

        /// <summary>
        /// Order matters here. The old EnvironmentDetail is unsubscribed and dropped and the
        /// lookups are nulled before the load starts, so nothing from the previous incident
        /// survives. Read-only mode and command state are reset before any awaited work.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            CleanupEnvironment();
            CleanupLookups();

            // Every refresh, including the one after a save or cancel, returns the tab to
            // read-only mode; only EditReport leaves it.
            IsReadOnlyMode = true;

            RaiseCommandChanges();
            // Uses Parameter, the value the base class holds, not the argument passed in here.
            SetPermissions();

            // When the parameter is null the previous ids are kept, and GetEnvironmentDetails then
            // reloads the old incident, or makes an empty record if no incident id was ever set.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _incidentId = parameter.Identifier;
            }

            // The load is started without being awaited; selections and angles fill in when it
            // completes.
            var task = GetDropdownAndEnvironmentValues();

        }
        /// <summary>
        /// Turns HasPermissions off while the incident is closed. It never turns it back on,
        /// because it ANDs with the current value.
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
        }

        /// <summary>
        /// Handlers are removed before Cleanup so the discarded detail object can no longer trigger
        /// command refreshes or a reload through SaveExecuted. The field is set to null directly,
        /// so the binding is not notified until GetEnvironmentDetails assigns the new detail.
        /// </summary>
        private void CleanupEnvironment()
        {
            if (_environmentDetail != null)
            {
                _environmentDetail.PropertyChanged -= EnvironmentDetail_PropertyChanged;
                _environmentDetail.SaveExecuted -= EnvironmentDetail_SaveExecuted;

                _environmentDetail.Cleanup();
                _environmentDetail = null;
            }
        }

        /// <summary>
        /// Loads lookups first and the environment record second, then restores each dropdown
        /// selection from the ids stored in the record. The busy counter is released in finally, so
        /// a failed fetch still clears the busy state, but the selection step is then skipped
        /// because the exception leaves the method.
        /// </summary>
        private async Task GetDropdownAndEnvironmentValues()
        {
            AddIsBusy();

            // Drops the token held from an earlier load before making the one that every fetch in
            // this load receives.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Lookups must be in place before the selection step below; the record fetch
                // itself does not depend on them.
                await GetDropdownValues(cancelToken);

                await GetEnvironmentDetails(cancelToken);
            }
            finally
            {
                // Removed before selections are restored, so the UI is no longer busy while the
                // setters below run.
                RemoveIsBusy();
            }

            // A list that is still null because its fetch returned nothing or was cancelled is
            // skipped, and its selection keeps whatever it held before.
            if (EnvironmentDetail != null)
            {
                if (WindDirectionList != null && WindDirectionList.Any())
                {
                    // Find returns null when no item carries the stored id, and the setter then
                    // leaves the stored id untouched. Setting SelectedWindDirection and
                    // SelectedSwellDir here also runs the plotting, so the angles reflect the
                    // stored record.
                    SelectedWindDirection = WindDirectionList.Find(x => x.Id == EnvironmentDetail.WindDirectionId);
                }

                if (SwellDirectionList != null && SwellDirectionList.Any())
                {
                    SelectedSwellDir = SwellDirectionList.Find(x => x.Id == EnvironmentDetail.SwellDirectionId);
                }
                
                if (WindForceList != null && WindForceList.Any())
                {
                    SelectedWindForce = WindForceList.Find(x => x.Id == EnvironmentDetail.WindForceId);
                }

                if (WavesList != null && WavesList.Any())
                {
                    SelectedWaves = WavesList.Find(x => x.Identifier == EnvironmentDetail.WavesId);
                }

                if (SwellLengthList != null && SwellLengthList.Any())
                {
                    SelectedSwellLen = SwellLengthList.Find(x => x.Id == EnvironmentDetail.SwellLengthId);
                }

                if (SwellHeightList != null && SwellHeightList.Any())
                {
                    SelectedSwellHeight = SwellHeightList.Find(x => x.Id == EnvironmentDetail.SwellHeightId);
                }

                if (WeatherList != null && WeatherList.Any())
                {
                    SelectedWeather = WeatherList.Find(x => x.Identifier == EnvironmentDetail.WeatherId);
                }

                if (AccessList != null && AccessList.Any())
                {
                    SelectedAccess = AccessList.Find(x => x.Identifier == EnvironmentDetail.AccessId);
                }

                if (MotionList != null && MotionList.Any())
                {
                    SelectedMotion = MotionList.Find(x => x.Identifier == EnvironmentDetail.ShipsMotionId);
                }

                if (VentilationList != null && VentilationList.Any())
                {
                    SelectedVentilation = VentilationList.Find(x => x.Identifier == EnvironmentDetail.VentilationtId);
                }

                if (LightingList != null && LightingList.Any())
                {
                    SelectedLightingNoise = LightingList.Find(x => x.Identifier == EnvironmentDetail.LightingAndNoiseId);
                }

                if (HouseKeepingList != null && HouseKeepingList.Any())
                {
                    SelectedHouseKeeping = HouseKeepingList.Find(x => x.Identifier == EnvironmentDetail.HouseKeepingId);
                }

                if (DeckSurfaceList != null && DeckSurfaceList.Any())
                {
                    SelectedDeckSurface = DeckSurfaceList.Find(x => x.Identifier == EnvironmentDetail.DeckSurfaceId);
                }

                if (PitchAndRollList != null && PitchAndRollList.Any())
                {
                    SelectedPitchRoll = PitchAndRollList.Find(x => x.Identifier == EnvironmentDetail.PitchAndRollId);
                }
            }
        }

        /// <summary>
        /// Always leaves EnvironmentDetail set and subscribed. With a blank incident id, a
        /// cancelled fetch or a null result it wraps a new empty HazoccEnvironmentDetail, so Save
        /// and the selection setters always have a target once a load has finished.
        /// </summary>
        private async Task GetEnvironmentDetails(CancellationToken token)
        {
            HazoccEnvironmentDetail hazoccEnvironmentDetail = null;

            try
            {
                // A blank incident id skips the service call completely and falls through to the
                // empty record.
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    hazoccEnvironmentDetail = await VMService.DataService.VesselHazoccService.GetHazOccEnvironmentDetails(_vesselId, _incidentId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            if (hazoccEnvironmentDetail != null)
            {
                EnvironmentDetail = new HazoccEnvironmentDetailViewModel(hazoccEnvironmentDetail, NavigationContext, _vesselId);
            }
            else
            {
                // An empty record is created so that a new entry can still be edited and saved.
                EnvironmentDetail = new HazoccEnvironmentDetailViewModel(new HazoccEnvironmentDetail(), NavigationContext, _vesselId);
            }

            // PropertyChanged keeps the Save command in step with IsDirty; SaveExecuted triggers
            // the reload after a successful save. CleanupEnvironment removes both handlers.
            EnvironmentDetail.PropertyChanged += EnvironmentDetail_PropertyChanged;
            EnvironmentDetail.SaveExecuted += EnvironmentDetail_SaveExecuted;
        }

        /// <summary>
        /// Runs the six lookup fetches together. Each fetch catches its own cancellation, so the
        /// catch here only sees a cancellation that escapes them, and any other failure propagates
        /// to the caller.
        /// </summary>
        private async Task GetDropdownValues(CancellationToken token)
        {
            try
            {
                await Task.WhenAll(
                    GetDirectionLookup(token),
                    GetWindForceLookup(token),
                    GetWavePositionLookup(token),
                    GetSwellLengthLookup(token),
                    GetSwellHeightLookup(token),
                    GetHazoccLookupDetail(token));
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }
        }

        /// <summary>
        /// One direction lookup feeds both the wind and swell dropdowns.
        /// </summary>
        private async Task GetDirectionLookup(CancellationToken token)
        {
            List<VesselDirection> directionList = null;

            try
            {
                directionList = await VMService.DataService.VesselServiceCoreAPI.GetDirectionLookup(token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            // An empty result is treated like no result: both lists stay null.
            if (directionList != null && directionList.Any())
            {
                // Each dropdown gets its own list instance, so clearing one in CleanupLookups does
                // not empty the other.
                WindDirectionList = new List<VesselDirection>(directionList);
                SwellDirectionList = new List<VesselDirection>(directionList);
            }
        }

        /// <summary>
        /// Wind force, wave, swell length and swell height lookups follow the same pattern:
        /// cancellation leaves the list null, and only a non-empty result is copied into a new
        /// list.
        /// </summary>
        private async Task GetWindForceLookup(CancellationToken token)
        {
            List<WindForce> windForce = null;

            try
            {
                windForce = await VMService.DataService.VesselServiceCoreAPI.GetWindForceLookup(token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            if (windForce != null && windForce.Any())
            {
                WindForceList = new List<WindForce>(windForce);
            }
        }

        private async Task GetWavePositionLookup(CancellationToken token)
        {
            List<Lookup> wavelist = null;

            try
            {
                wavelist = await VMService.DataService.VesselServiceCoreAPI.GetWavePositionLookup(token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            if (wavelist != null && wavelist.Any())
            {
                WavesList = new List<Lookup>(wavelist);
            }
        }

        private async Task GetSwellLengthLookup(CancellationToken token)
        {
            List<SwellLength> swellLengthList = null;

            try
            {
                swellLengthList = await VMService.DataService.VesselServiceCoreAPI.GetSwellLengthLookup(token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            if (swellLengthList != null && swellLengthList.Any())
            {
                SwellLengthList = new List<SwellLength>(swellLengthList);
            }
        }

        private async Task GetSwellHeightLookup(CancellationToken token)
        {
            List<SwellHeight> swellHeightList = null;

            try
            {
                swellHeightList = await VMService.DataService.VesselServiceCoreAPI.GetSwellHeightLookup(token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            if (swellHeightList != null && swellHeightList.Any())
            {
                SwellHeightList = new List<SwellHeight>(swellHeightList);
            }
        }

        /// <summary>
        /// Asks for nine lookup codes in one request and splits the combined result by LookupCode
        /// into separate lists.
        /// </summary>
        private async Task GetHazoccLookupDetail(CancellationToken token)
        {
            List<HazOccLookupDetail> hazOccLookupValues = null;

            // Only the codes listed here can appear in the response handled below; adding a
            // dropdown means adding its code here and adding a split branch below.
            var request = new HazOccStatLookupRequest
            {
                HazoccLookupCodeValues = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.VesselStabilizersByHour),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.Weather),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.MeansOfAccess),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.MotionOfTheShip),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.Ventilation),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.LightingAndNoiseLevels),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.HouseKeeping),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.DeckSurffaceCondition),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.PitchAndRoll)
                }
            };

            try
            {
                hazOccLookupValues = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Task cancelation
            }

            // A code with no rows in the response leaves its list null. For example, a response
            // holding three Weather rows and two PitchAndRoll rows fills WeatherList with three
            // items and PitchAndRollList with two, and every other list stays null.
            if (hazOccLookupValues != null && hazOccLookupValues.Any())
            {
                // Each branch checks for matching rows before filtering, so a list is only
                // assigned when it will be non-empty.
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.VesselStabilizersByHour)))
                {
                    VesselStabilizers = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.VesselStabilizersByHour)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Weather)))
                {
                    WeatherList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Weather)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.MeansOfAccess)))
                {
                    AccessList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.MeansOfAccess)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.MotionOfTheShip)))
                {
                    MotionList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.MotionOfTheShip)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Ventilation)))
                {
                    VentilationList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Ventilation)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.LightingAndNoiseLevels)))
                {
                    LightingList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.LightingAndNoiseLevels)));
                }

                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HouseKeeping)))
                {
                    HouseKeepingList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HouseKeeping)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.DeckSurffaceCondition)))
                {
                    DeckSurfaceList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.DeckSurffaceCondition)));
                }
                if (hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.PitchAndRoll)))
                {
                    PitchAndRollList = new List<HazOccLookupDetail>(hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.PitchAndRoll)));
                }

            }

        }

        /// <summary>
        /// Entered only while the tab is read-only, because CanEditReport requires that, so in
        /// practice it switches to edit mode. Leaving edit mode happens through Refresh, on cancel
        /// or after a successful save.
        /// </summary>
        private void EditReport()
        {
            // Without permission the mode is left unchanged, but the dirty flag is still cleared
            // and the commands are re-evaluated.
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }
            // Clears the dirty state tracked by the base view model; this does not touch
            // EnvironmentDetail.IsDirty, which is what CanSave checks.
            ClearIsDirty();
            RaiseCommandChanges();

        }

        /// <summary>
        /// Editing requires that the vessel is in management, that the user has permission (which
        /// SetPermissions turns off for closed incidents) and that the tab is currently read-only.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && _hasPermissions &&
                   IsReadOnlyMode;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Any change on the detail object, including ids written by the selection setters,
        /// re-evaluates the commands so that Save follows IsDirty.
        /// </summary>
        private void EnvironmentDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A true result reloads everything through Refresh, which also returns the tab to
        /// read-only mode; a false or null argument leaves the current edits on screen.
        /// </summary>
        private void EnvironmentDetail_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Maps the selected swell direction to SwellAngle, WaveAngle and the two wave flags by
        /// comparing its Id with each SwellDirection description in turn. An Id that matches none
        /// of them changes nothing. For example, Port sets WaveAngle to -90, IsDiagonalWave to
        /// false and IsEastWestWave to true.
        /// </summary>
        public void PlotSwellDetails()
        {
            if (SelectedSwellDir != null)
            {
                //Getting each location and setting its angle
                if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Starquarter)))
                {
                    // The SwellDirection key value must parse as an integer, or Convert.ToInt32
                    // throws.
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Starquarter));
                    // The diagonal cases set IsEastWestWave to null rather than false.
                    WaveAngle = -225;
                    IsDiagonalWave = true;
                    IsEastWestWave = null;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.PortQuarter)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.PortQuarter));
                    WaveAngle = -135;
                    IsDiagonalWave = true;
                    IsEastWestWave = null;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Starbow)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Starbow));
                    WaveAngle = -315;
                    IsDiagonalWave = true;
                    IsEastWestWave = null;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.PortBow)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.PortBow));
                    WaveAngle = -45;
                    IsDiagonalWave = true;
                    IsEastWestWave = null;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Ahead)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Ahead));
                    WaveAngle = 0;
                    IsDiagonalWave = false;
                    IsEastWestWave = false;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Stern)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Stern));
                    WaveAngle = -180;
                    IsDiagonalWave = false;
                    IsEastWestWave = false;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Starboard)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Starboard));
                    WaveAngle = -270;
                    IsDiagonalWave = false;
                    IsEastWestWave = true;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.Port)))
                {
                    SwellAngle = Convert.ToInt32(EnumsHelper.GetKeyValue(SwellDirection.Port));
                    WaveAngle = -90;
                    IsDiagonalWave = false;
                    IsEastWestWave = true;
                }
                else if (SelectedSwellDir.Id.Equals(EnumsHelper.GetDescription(SwellDirection.NoInfo)))
                {
                    // NoInfo clears only SwellAngle; WaveAngle and both flags keep the values from
                    // the previous direction.
                    SwellAngle = null;
                }
            }
        }
        /// <summary>
        /// Uses the same SwellDirection descriptions and the same angle table as the WaveAngle
        /// values in PlotSwellDetails, so a given direction gives the same WindAngle as WaveAngle.
        /// For example, PortBow gives -45 and Stern gives -180.
        /// </summary>
        public void PlotWindDetails()
        {
            if (SelectedWindDirection != null)
            {
                // A wind Id that matches no description leaves WindAngle at its previous value,
                // but IsNoInfoVisible below is still set to false.
                if (SelectedWindDirection.Id
                        .Equals(EnumsHelper.GetDescription(SwellDirection.Starquarter)))
                {
                    WindAngle = -225;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.PortQuarter)))
                {
                    WindAngle = -135;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.Starbow)))
                {
                    WindAngle = -315;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.PortBow)))
                {
                    WindAngle = -45;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.Ahead)))
                {
                    WindAngle = 0;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.Stern)))
                {
                    WindAngle = -180;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.Starboard)))
                {
                    WindAngle = -270;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.Port)))
                {
                    WindAngle = -90;
                }
                else if (SelectedWindDirection.Id
                             .Equals(EnumsHelper.GetDescription(SwellDirection.NoInfo)))
                {
                    // NoInfo is the only case that sets WindAngle to null.
                    WindAngle = null;
                }

                // Set for every non-null selection, and true only for NoInfo, unlike the angle,
                // which changes only when a branch matches.
                IsNoInfoVisible = SelectedWindDirection.Id.Equals(EnumsHelper.GetDescription(SwellDirection.NoInfo));
            }
        }

        #endregion
        #region RelayCommand

        /// <summary>
        /// Cancel is always enabled, even in read-only mode, where it simply reloads.
        /// </summary>
        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Discards edits by reloading from the service, which also recreates EnvironmentDetail and
        /// returns the tab to read-only mode.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Relies on RaiseCommandChanges running from EnvironmentDetail_PropertyChanged so the
        /// button updates as IsDirty changes.
        /// </summary>
        private bool CanSave()
        {
            return EnvironmentDetail != null && EnvironmentDetail.IsDirty;
        }

        /// <summary>
        /// The save runs without being awaited; a reload follows only if EnvironmentDetail raises
        /// SaveExecuted with true.
        /// </summary>
        private void Save()
        {
            if (EnvironmentDetail != null)
            {
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// The busy counter is always released, even when Save throws, but the exception then ends
        /// the task that Save started without awaiting it.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await EnvironmentDetail.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reading each command property creates the command if needed, so all three are
        /// re-evaluated on every call.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (CancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();

            if (EditReportCommand != null)
                EditReportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Clears and nulls each lookup list so the dropdowns are empty until the next load assigns
        /// fresh lists. Selected items are left as they are.
        /// </summary>
        private void CleanupLookups()
        {
            if (WindDirectionList != null)
            {
                WindDirectionList.Clear();
                WindDirectionList = null;
            }
            if (SwellDirectionList != null)
            {
                SwellDirectionList.Clear();
                SwellDirectionList = null;
            }
            if (WindForceList != null)
            {
                WindForceList.Clear();
                WindForceList = null;
            }
            if (WavesList != null)
            {
                WavesList.Clear();
                WavesList = null;
            }
            if (SwellLengthList != null)
            {
                SwellLengthList.Clear();
                SwellLengthList = null;
            }
            if (SwellHeightList != null)
            {
                SwellHeightList.Clear();
                SwellHeightList = null;
            }

            if (PitchAndRollList != null)
            {
                PitchAndRollList.Clear();
                PitchAndRollList = null;
            }

            if (WeatherList != null)
            {
                WeatherList.Clear();
                WeatherList = null;
            }
            if (MotionList != null)
            {
                MotionList.Clear();
                MotionList = null;
            }
            if (LightingList != null)
            {
                LightingList.Clear();
                LightingList = null;
            }
            if (DeckSurfaceList != null)
            {
                DeckSurfaceList.Clear();
                DeckSurfaceList = null;
            }
            if (AccessList != null)
            {
                AccessList.Clear();
                AccessList = null;
            }
            if (VentilationList != null)
            {
                VentilationList.Clear();
                VentilationList = null;
            }
            if (HouseKeepingList != null)
            {
                HouseKeepingList.Clear();
                HouseKeepingList = null;
            }
            // Goes through the field rather than the VesselStabilizers property, so no change
            // notification is raised for this list.
            if (_vesselStabilizers != null)
            {
                _vesselStabilizers.Clear();
                _vesselStabilizers = null;
            }

        }
        #endregion

        /// <summary>
        /// Releases everything this tab holds: the detail subscriptions, the commands, the
        /// selections and the lookups, then the base state.
        /// </summary>
        public override void Cleanup()
        {
            // Unsubscribes first so a pending SaveExecuted cannot call Refresh on a view model
            // that is being torn down.
            CleanupEnvironment();

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (_editReportCommand != null)
            {
                _editReportCommand = null;
            }

            // Selections are cleared through their fields, bypassing the setters, so no id is
            // written to a detail object and no plotting runs.
            if (_selectedWindDirection != null)
            {
                _selectedWindDirection = null;
            }
            if (_selectedWindForce != null)
            {
                _selectedWindForce = null;
            }
            if (_selectedWaves != null)
            {
                _selectedWaves = null;
            }
            if (_selectedSwellDir != null)
            {
                _selectedSwellDir = null;
            }
            if (_selectedSwellHeight != null)
            {
                _selectedSwellHeight = null;
            }
            if (_selectedSwellLen != null)
            {
                _selectedSwellLen = null;
            }

            if (_selectedPitchRoll != null)
            {
                _selectedPitchRoll = null;
            }
            if (_selectedWeather != null)
            {
                _selectedWeather = null;
            }
            if (_selectedMotion != null)
            {
                _selectedMotion = null;
            }
            if (_selectedLightingNoise != null)
            {
                _selectedLightingNoise = null;
            }
            if (_selectedDeckSurface != null)
            {
                _selectedDeckSurface = null;
            }
            if (_selectedAccess != null)
            {
                _selectedAccess = null;
            }
            if (_selectedVentilation != null)
            {
                _selectedVentilation = null;
            }
            if (_selectedHouseKeeping != null)
            {
                _selectedHouseKeeping = null;
            }

            // Runs after the selections are cleared and before base.Cleanup, so the base class
            // tears down last.
            CleanupLookups();

            base.Cleanup();
        }
    }
}
