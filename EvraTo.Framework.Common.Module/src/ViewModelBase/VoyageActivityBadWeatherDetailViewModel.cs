/*
 * Wraps one voyage-activity row and exposes its distances, date and alert flags for binding, along
 * with detail panels that are loaded on demand. Whether the row is a sea passage or a port call
 * depends on PlaId, and the alert flags split into six display cases. Commands start asynchronous
 * service calls keyed by SpaId (sea passage) or PosId (port call), and the results are stored in
 * child view models. Fetches that follow the shared pattern replace the current cancellation token
 * before they start. Cleanup disposes those children again.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using GalaSoft.MvvmLight.Command;
using VoyageActivityBadWeatherDetail = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VoyageActivityBadWeatherDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageActivityBadWeatherDetailViewModel : BaseEntityWrapper<VoyageActivityBadWeatherDetail>
    {
        /// <summary>
        /// The PlaId value that marks a sea passage; an empty PlaId is treated the same way.
        /// </summary>
        private const string ActivtyTypeSeaPassage = "SP";

        #region Private Fileds...
        private BreaksAndBadWeatherDetailViewModel _breaksAndBadWeatherDetail;
        private BreaksAndBadWeatherDetailViewModel _breakDetail;
        private BreaksAndBadWeatherDetailViewModel _badWeatherDetail;
        private string _posid;
        private string _vesId;
        private string _plaId;
        private List<VoyageActivityDelayViewModel> _delays;
        private VoyageEventBadWeatherDetailsWrapperViewModel _portBadWeatherDetails;
        private decimal? _distance;
        private JourneyRoutesWeather _routeForecastAlert;
        private bool _isOpenBreakInCallout = false;
        private RelayCommand _getBreaksAndBadWeatherDetailCommand;
        private RelayCommand _getBreakDetailsCommand;
        private RelayCommand _getBadWeatherDetailsCommand;
        private RelayCommand _getPortCallDelayCommand;
        private RelayCommand _getPortCallBadWeatherDetailsCommand;
        #endregion

        #region Public Properties...
        /// <summary>
        /// Entity-backed properties follow one pattern: with no Entity the setter does nothing and
        /// raises no notification, and an unchanged value still raises PropertyChanged but does not
        /// mark the row dirty.
        /// </summary>
        public decimal? DistanceLog
        {
            get { return Entity?.DistanceLog; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceLog, value))
                    {
                        Entity.DistanceLog = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceLog);
                }
            }
        }

        public decimal? DistanceOnPassage
        {
            get { return Entity?.DistanceOnPassage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceOnPassage, value))
                    {
                        Entity.DistanceOnPassage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceOnPassage);
                }
            }
        }
        public DateTime? SpaDate
        {
            get { return Entity?.SpaDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDate, value))
                    {
                        Entity.SpaDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaDate);
                }
            }
        }
     
        /// <summary>
        /// For a sea passage (PlaId blank or "SP"), IsBreakInPassage and BadWeatherAlert choose
        /// among this flag, IsOnlyBreakAlert and IsOnlyBadWeatherAlert. When both alert flags are
        /// false, all six alert properties are false.
        /// </summary>
        public bool IsBreakAndBadWeatherAlert
        {
            get { return (string.IsNullOrWhiteSpace(PlaId) || Equals(PlaId, ActivtyTypeSeaPassage)) && IsBreakInPassage && BadWeatherAlert; }
        }

        public bool IsOnlyBreakAlert
        {
            get { return (string.IsNullOrWhiteSpace(PlaId) || Equals(PlaId, ActivtyTypeSeaPassage)) && IsBreakInPassage && !BadWeatherAlert; }
        }

        public bool IsOnlyBadWeatherAlert
        {
            get { return (string.IsNullOrWhiteSpace(PlaId) || Equals(PlaId, ActivtyTypeSeaPassage)) && !IsBreakInPassage && BadWeatherAlert; }
        }

        /// <summary>
        /// For a port call (PlaId set and not "SP"), the same two flags choose among the three port
        /// properties. In this case IsBreakInPassage is read as a delay.
        /// </summary>
        public bool IsOnlyPortBadWeatherAlert
        {
            get { return !string.IsNullOrWhiteSpace(PlaId) && !Equals(PlaId, ActivtyTypeSeaPassage) && !IsBreakInPassage && BadWeatherAlert; }
        }

        public bool IsOnlyDelayAlert
        {
            get { return !string.IsNullOrWhiteSpace(PlaId) && !Equals(PlaId, ActivtyTypeSeaPassage) && IsBreakInPassage && !BadWeatherAlert; }
        }

        public bool IsDelayAndBadWeatherAlert
        {
            get { return !string.IsNullOrWhiteSpace(PlaId) && !Equals(PlaId, ActivtyTypeSeaPassage) && IsBreakInPassage && BadWeatherAlert; }
        }
        /// <summary>
        /// With no forecast, or a SpeedBeaufort outside 0 to 12, the fallback string is returned.
        /// Each value from 0 to 12 maps to its own colour string.
        /// </summary>
        public string BeaufortColour
        {
            get
            {
                if (RouteForecastAlert == null)
                {
                    return "#FFFFFFFF";
                }
                switch (RouteForecastAlert.SpeedBeaufort)
                {
                    case 0: return "#FF73CBFD";
                    case 1: return "#FFAEF1F9";
                    case 2: return "#FF96F7DC";
                    case 3: return "#FF96F7B4";
                    case 4: return "#FF6FF46F";
                    case 5: return "#FF73ED12";
                    case 6: return "#FFA4ED12";
                    case 7: return "#FFDAED12";
                    case 8: return "#FFEDC212";
                    case 9: return "#FFED8F12";
                    case 10: return "#FFED6312";
                    case 11: return "#FFED2912";
                    case 12: return "#FFD5102D";
                }
                return "#FFFFFFFF";
            }
        }
        /// <summary>
        /// Each break becomes a block, and blocks are separated by a blank line. For example, a
        /// blank OffHireType, the description "Drift" and a 2.5-hour DelayDuration give "Break:
        /// Drift", then a line with both dates in dd/MMM HH:mm form followed by " (2.5Hrs)". A
        /// missing date leaves its side of " - " empty. A comment line is added only when Comment
        /// is non-empty.
        /// </summary>
        public string BreakDetailsString
        {
            get
            {
                if (BreakDetail == null || BreakDetail.ListOfBreaks == null || !BreakDetail.ListOfBreaks.Any())
                    return string.Empty;

                return string.Join("\n\n", BreakDetail.ListOfBreaks.Select(s =>
                    $"Break: {s.OffHireType + ((!string.IsNullOrWhiteSpace(s.OffHireType)) ? " / " : string.Empty) + s.ActivityDescription + "\n"}" +
                    $"{((s.DateFrom.HasValue ? s.DateFrom.Value.ToString("dd/MMM HH:mm") : string.Empty) + " - " + (s.DateTo.HasValue ? s.DateTo.Value.ToString("dd/MMM HH:mm") : string.Empty)) + ((s.DelayDuration.HasValue) ? (" (" + s.DelayDuration.Value.TotalHours.ToString() + "Hrs)") : string.Empty)}" +
                    $"{(!string.IsNullOrEmpty(s.Comment) ? "\nComment: " + s.Comment : string.Empty)}"
                ));
            }
        }
        /// <summary>
        /// Each command is created on first access and then cached, so bindings always receive the
        /// same instance until Cleanup clears the field.
        /// </summary>
        public RelayCommand GetBreaksAndBadWeatherDetailCommand
        {
            get
            {
                return _getBreaksAndBadWeatherDetailCommand ??
                    (_getBreaksAndBadWeatherDetailCommand = new RelayCommand(GetBreaksAndBadWeatherDetail));
            }
        }
        public RelayCommand GetBreakDetailsCommand
        {
            get
            {
                return _getBreakDetailsCommand ??
                    (_getBreakDetailsCommand = new RelayCommand(GetBreakDetails));
            }
        }
        public RelayCommand GetBadWeatherDetailsCommand
        {
            get
            {
                return _getBadWeatherDetailsCommand ??
                    (_getBadWeatherDetailsCommand = new RelayCommand(GetBadWeatherDetails));
            }
        }
        public RelayCommand GetPortCallDelayCommand
        {
            get
            {
                return _getPortCallDelayCommand ??
                    (_getPortCallDelayCommand = new RelayCommand(GetPortCallDelay));
            }
        }
        public RelayCommand GetPortCallBadWeatherDetailsCommand
        {
            get
            {
                return _getPortCallBadWeatherDetailsCommand ??
                    (_getPortCallBadWeatherDetailsCommand = new RelayCommand(GetPortCallBadWeatherDetails));
            }
        }
        #endregion

        #region Private Method...

        private void OnInitialised()
        {
            // Lifted decimal arithmetic gives null if either distance is null. For example,
            // DistanceLog 120 and DistanceOnPassage 40 give Distance 100.
            Distance = DistanceLog - (DistanceOnPassage / 2);
            if (!string.IsNullOrWhiteSpace(Entity.SpaId))
            {
                if (IsOnlyBreakAlert || IsBreakAndBadWeatherAlert)
                {
                }
            }
        }

        private void GetBreaksAndBadWeatherDetail()
        {
            // Fetches only once per row: when the detail is already loaded, or SpaId is blank,
            // nothing is requested.
            if (BreaksAndBadWeatherDetail == null && !string.IsNullOrWhiteSpace(SpaId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The task is discarded, so the command returns at once. The result arrives later
                // through the BreaksAndBadWeatherDetail setter.
                _ = GetBreaksAndBadWeatherDetailAsync(SpaId, IsBreakInPassage, BadWeatherAlert, token);
            }
        }

        /// <summary>
        /// IsBusy is raised for the duration of the call and is always lowered in finally. A
        /// cancellation leaves the response null, so nothing is assigned. Any other exception
        /// passes out of this method.
        /// </summary>
        private async Task GetBreaksAndBadWeatherDetailAsync(string spaId, bool isBreakAlert, bool isBadWeatherAlert, System.Threading.CancellationToken token)
        {
            BreaksAndBadWeatherDetail response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBreaksAndBadWeatherDetail(new GetBreaksAndBadWeatherDetailRequest
                {
                    IsBreakAlert = isBreakAlert,
                    SpaId = spaId,
                    IsWeatherAlert = isBadWeatherAlert
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                BreaksAndBadWeatherDetail = new BreaksAndBadWeatherDetailViewModel(response, NavigationContext);
            }
        }

        private void GetPortCallDelay()
        {
            // Keyed by PosId rather than SpaId because port-call delays belong to the port stop.
            if (Delays == null && !string.IsNullOrWhiteSpace(PosId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                _ = GetPortCallDelayAsync(PosId, token);
            }
        }

        private async Task GetPortCallDelayAsync(string posId, System.Threading.CancellationToken token)
        {
            List<VoyageActivityDelay> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetPortCallDelay(posId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each delay's DelayDuration is filled from DateTo minus DateFrom before wrapping,
                // so the wrappers see the computed span. An empty or cancelled result leaves
                // Delays null, so the next command call fetches again.
                response.ForEach(obj => obj.DelayDuration = obj.DateTo - obj.DateFrom);
                Delays = response.Select(obj => new VoyageActivityDelayViewModel(obj, NavigationContext)).ToList();
            }
        }

        private void GetPortCallBadWeatherDetails()
        {
            if (PortBadWeatherDetails == null && !string.IsNullOrWhiteSpace(PosId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                _ = GetBadWeatherDetailByPosIdAsync(PosId, token);
            }
        }

        /// <summary>
        /// Same busy and cancellation handling as the other fetches. The wrapper is built only when
        /// the service returned something.
        /// </summary>
        private async Task GetBadWeatherDetailByPosIdAsync(string posId, System.Threading.CancellationToken token)
        {
            VoyageEventBadWeatherDetailsWrapper response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBadWeatherDetailByPosId(posId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                PortBadWeatherDetails = new VoyageEventBadWeatherDetailsWrapperViewModel(response, NavigationContext);
            }
        }
        /// <summary>
        /// Unlike the other fetches, this runs every time it is invoked. It also reuses the current
        /// token instead of replacing it. Any exception ends it silently before VesId is applied.
        /// </summary>
        private async void GetBreakDetails()
        {

            try
            {
                await GetBreakDetailsAsync(Entity.SpaId, true, GetCurrentCancellationToken());
            }
            catch (Exception)
            {
                return;
            }
            // After loading, VesId is copied onto the detail and onto every break and bad-weather
            // item, so those children carry the vessel id. This is skipped when VesId is blank.
            if (BreakDetail != null && !string.IsNullOrWhiteSpace(VesId))
            {
                BreakDetail.VesId = VesId;
                if (BreakDetail.ListOfBreaks != null)
                    BreakDetail.ListOfBreaks.ToList().ForEach(x => x.VesselId = VesId);
                if (BreakDetail.BadWeatherDetails != null)
                    BreakDetail.BadWeatherDetails.ForEach(x => x.VesselId = VesId);
            }
        }

        /// <summary>
        /// Returns a wrapper even when the call was cancelled, in which case the wrapper holds a
        /// null response.
        /// </summary>
        private async Task<VesselPreviewViewModel> GetVesselDetailAsync(string vesselId)
        {
            VesselPreview response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, GetCurrentCancellationToken());


            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return new VesselPreviewViewModel(response, NavigationContext);
        }

        /// <summary>
        /// Returns null when the call is cancelled.
        /// </summary>
        private async Task<VoyageActivityReport> GetVoyageActivityDetailsAsync(string posId)
        {
            VoyageActivityReport voyageActivity = null;

            AddIsBusy();
            try
            {
                voyageActivity = await VMService.DataService.VesselServiceCoreAPI.GetVoyageActivityDetails(posId, GetCurrentCancellationToken());


            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return voyageActivity;
        }

        /// <summary>
        /// Requests breaks only, with IsWeatherAlert forced to false.
        /// </summary>
        private async Task GetBreakDetailsAsync(string spaId, bool isBreakAlert, System.Threading.CancellationToken token)
        {
            BreaksAndBadWeatherDetail response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBreaksAndBadWeatherDetail(new GetBreaksAndBadWeatherDetailRequest
                {
                    IsBreakAlert = isBreakAlert,
                    SpaId = spaId,
                    IsWeatherAlert = false
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // The detail receives CloseBreakInCallout, so it can close this row's callout by
                // setting IsOpenBreakInCallout to false.
                BreakDetail = new BreaksAndBadWeatherDetailViewModel(response, NavigationContext) { CloseCalloutAction = new Action(CloseBreakInCallout) };
                BreakDetail.SetCalloutClose();
            }
        }
        private void GetBadWeatherDetails()
        {
            if (BadWeatherDetail == null && !string.IsNullOrWhiteSpace(SpaId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                _ = GetBadWeatherDetailsAsync(SpaId, BadWeatherAlert, token);
            }
        }

        /// <summary>
        /// Requests weather only, with IsBreakAlert forced to false. The result is stamped with
        /// VesId when it is built.
        /// </summary>
        private async Task GetBadWeatherDetailsAsync(string spaId, bool isBadWeatherAlert, System.Threading.CancellationToken token)
        {
            BreaksAndBadWeatherDetail response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBreaksAndBadWeatherDetail(new GetBreaksAndBadWeatherDetailRequest
                {
                    SpaId = spaId,
                    IsBreakAlert = false,
                    IsWeatherAlert = isBadWeatherAlert
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                BadWeatherDetail = new BreaksAndBadWeatherDetailViewModel(response, NavigationContext) { VesId = VesId };
            }
        }

        /// <summary>
        /// Drops the cached commands and cleans up every loaded child before nulling it, then hands
        /// over to the base cleanup. After this, the next command access builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            _getBreaksAndBadWeatherDetailCommand = null;
            _getPortCallDelayCommand = null;
            _getBadWeatherDetailsCommand = null;
            _getBreakDetailsCommand = null;
            if(BreaksAndBadWeatherDetail != null)
            {
                BreaksAndBadWeatherDetail.Cleanup();
                BreaksAndBadWeatherDetail = null;
            }
            if(BadWeatherDetail != null)
            {
                BadWeatherDetail.Cleanup();
                BadWeatherDetail = null;
            }
            if(BreakDetail != null)
            {
                BreakDetail.Cleanup();
                BreakDetail = null;
            }
            if(Delays!=null)
            {
                // Each delay wrapper is cleaned before the list is cleared and released.
                Delays.ForEach(obj => obj.Cleanup());
                Delays.Clear();
                Delays = null;
            }
            if(PortBadWeatherDetails != null)
            {
                PortBadWeatherDetails.Cleanup();
                PortBadWeatherDetails = null;
            }
            base.Cleanup();
        }
        #endregion

        public BreaksAndBadWeatherDetailViewModel BreaksAndBadWeatherDetail
        {
            get { return _breaksAndBadWeatherDetail; }
            set
            {
                _breaksAndBadWeatherDetail = value;
                RaisePropertyChanged(() => BreaksAndBadWeatherDetail);
            }
        }

        public BreaksAndBadWeatherDetailViewModel BreakDetail
        {
            get { return _breakDetail; }
            set
            {
                _breakDetail = value;
                RaisePropertyChanged(() => BreakDetail);
            }
        }

        public BreaksAndBadWeatherDetailViewModel BadWeatherDetail
        {
            get { return _badWeatherDetail; }
            set
            {
                _badWeatherDetail = value;
                RaisePropertyChanged(() => BadWeatherDetail);
            }
        }

        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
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

        public List<VoyageActivityDelayViewModel> Delays
        {
            get { return _delays; }
            set
            {
                _delays = value;
                RaisePropertyChanged(() => Delays);
            }
        }

        public VoyageEventBadWeatherDetailsWrapperViewModel PortBadWeatherDetails
        {
            get { return _portBadWeatherDetails; }
            set
            {
                _portBadWeatherDetails = value;
                RaisePropertyChanged(() => PortBadWeatherDetails);
            }
        }

        public decimal? Distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                RaisePropertyChanged(() => Distance);
            }
        }

        /// <summary>
        /// Gets or sets whether the break-in callout of the row is open.
        /// </summary>
        public bool IsOpenBreakInCallout
        {
            get { return _isOpenBreakInCallout; }
            set { Set(() => IsOpenBreakInCallout, ref _isOpenBreakInCallout, value); }
        }

        private void CloseBreakInCallout()
        {
            IsOpenBreakInCallout = false;
        }

        public JourneyRoutesWeather RouteForecastAlert
        {
            get { return _routeForecastAlert; }
            set
            {
                _routeForecastAlert = value;
                RaisePropertyChanged(() => RouteForecastAlert);
            }
        }

        /// <summary>
        /// Reads false when there is no Entity. This value, together with IsBreakInPassage and
        /// PlaId, drives the six alert properties.
        /// </summary>
        public bool BadWeatherAlert
        {
            get { return Entity != null ? Entity.BadWeatherAlert : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BadWeatherAlert, value))
                    {
                        Entity.BadWeatherAlert = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BadWeatherAlert);
                }
            }
        }

        public bool IsBreakInPassage
        {
            get { return Entity != null ? Entity.IsBreakInPassage : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBreakInPassage, value))
                    {
                        Entity.IsBreakInPassage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBreakInPassage);
                }
            }
        }

        /// <summary>
        /// The sea-passage key for every SpaId-based fetch. A blank SpaId makes
        /// GetBreaksAndBadWeatherDetail and GetBadWeatherDetails do nothing.
        /// </summary>
        public string SpaId
        {
            get { return Entity != null ? Entity.SpaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaId);
                }
            }
        }

        public VoyageActivityBadWeatherDetailViewModel(VoyageActivityBadWeatherDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Port-call key for the delay and port bad-weather fetches. It is held on the view model
        /// and not on Entity, so changing it does not mark the row dirty.
        /// </summary>
        public string PosId
        {
            get { return _posid; }
            set { Set(() => PosId, ref _posid, value); }
        }

        public VoyageActivityBadWeatherDetailViewModel(VoyageActivityBadWeatherDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// A row of a weather alert forecast on the route ahead of the vessel.
        /// </summary>
        public VoyageActivityBadWeatherDetailViewModel(VoyageActivityBadWeatherDetail entity, JourneyRoutesWeather routeForecastAlert, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The field is assigned directly, without notification, so the forecast is in place
            // before OnInitialised and before any binding reads BeaufortColour.
            _routeForecastAlert = routeForecastAlert;
            OnInitialised();
        }

        public VoyageActivityBadWeatherDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh empty entity, so DistanceLog and DistanceOnPassage start as whatever that
        /// entity holds, and Distance is computed from them.
        /// </summary>
        public VoyageActivityBadWeatherDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageActivityBadWeatherDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
