/*
 * Wraps a LinkedBreakInPassageWithComponentResponse entity as a bindable view model and lets the
 * user jump from that record to the voyage activity or event it belongs to. Each entity-backed
 * property reads through to Entity. Its setter passes the value through a Changing hook, writes
 * and marks dirty only on a real change, and then raises PropertyChanged. When the record is not a
 * sea passage, construction starts three concurrent lookups (port call detail, port call header,
 * vessel preview) whose results are cached in private fields. The two commands combine those
 * cached results with the entity's ids into a VoyageListParameter for the voyage reporting
 * navigation service, so navigating before the lookups finish sends null details. Cleanup drops
 * the cached results and the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class LinkedBreakInPassageWithComponentResponseViewModel : BaseEntityWrapper<LinkedBreakInPassageWithComponentResponse>
    {

        /// <summary>
        /// Every entity-backed property below uses this pattern. The getter returns the type's
        /// default (false, null or 0) when Entity is null, and the setter is ignored in that case.
        /// Dirty marking and the Changed hook run only when the stored value really differs, while
        /// PropertyChanged is raised on every set. This flag also picks the branch in OnInitialised
        /// and in both navigation methods.
        /// </summary>
        public bool IsSeapassage
        {
            get { return Entity != null ? Entity.IsSeaPassage : false; }
            set
            {
                // With no Entity there is nowhere to store the value, so the setter drops it and
                // raises no notification at all.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so a value rewritten here is the one that
                    // gets compared and stored.
                    OnIsSeapassageChanging(ref value);
                    // object.Equals compares the boxed values, so setting true over true skips the
                    // write, the dirty mark and the Changed hook.
                    if (!object.Equals(Entity.IsSeaPassage, value))
                    {
                        Entity.IsSeaPassage = value;
                        // Called only for a real change, so repeated sets of the same value never
                        // mark the wrapper dirty.
                        AddConditionalIsDirty();
                        OnIsSeapassageChanged();
                    }
                    // Raised outside the change check, so bindings are notified even when the
                    // value was the same.
                    RaisePropertyChanged(() => IsSeapassage);
                }
            }
        }
        /// <summary>
        /// Same read-through pattern as IsSeapassage; a null Entity reads as false.
        /// </summary>
        public bool IsDelayEvent
        {
            get { return Entity != null ? Entity.IsDelayEvent : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsDelayEventChanging(ref value);
                    if (!object.Equals(Entity.IsDelayEvent, value))
                    {
                        Entity.IsDelayEvent = value;
                        AddConditionalIsDirty();
                        OnIsDelayEventChanged();
                    }
                    RaisePropertyChanged(() => IsDelayEvent);
                }
            }
        }
        /// <summary>
        /// Sent as PosId in every VoyageListParameter built here and used as the key for both port
        /// call lookups; a null or blank value makes those lookups skip their service calls.
        /// </summary>
        public string ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : null; }
            set
            {
                if (Entity != null)
                {
                    OnActivityIdChanging(ref value);
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        OnActivityIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        public string ActivityName
        {
            get { return Entity != null ? Entity.ActivityName : null; }
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        /// <summary>
        /// FromPort, FromCnt, ToPort, ToCnt, FromStatus and ToStatus are plain read-through
        /// strings; no command or lookup in this class reads them.
        /// </summary>
        public string FromPort
        {
            get { return Entity != null ? Entity.FromPort : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortChanging(ref value);
                    if (!object.Equals(Entity.FromPort, value))
                    {
                        Entity.FromPort = value;
                        AddConditionalIsDirty();
                        OnFromPortChanged();
                    }
                    RaisePropertyChanged(() => FromPort);
                }
            }
        }
        public string FromCnt
        {
            get { return Entity != null ? Entity.FromCnt : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromCntChanging(ref value);
                    if (!object.Equals(Entity.FromCnt, value))
                    {
                        Entity.FromCnt = value;
                        AddConditionalIsDirty();
                        OnFromCntChanged();
                    }
                    RaisePropertyChanged(() => FromCnt);
                }
            }
        }
        public string ToPort
        {
            get { return Entity != null ? Entity.ToPort : null; }
            set
            {
                if (Entity != null)
                {
                    OnToPortChanging(ref value);
                    if (!object.Equals(Entity.ToPort, value))
                    {
                        Entity.ToPort = value;
                        AddConditionalIsDirty();
                        OnToPortChanged();
                    }
                    RaisePropertyChanged(() => ToPort);
                }
            }
        }
        public string ToCnt
        {
            get { return Entity != null ? Entity.ToCnt : null; }
            set
            {
                if (Entity != null)
                {
                    OnToCntChanging(ref value);
                    if (!object.Equals(Entity.ToCnt, value))
                    {
                        Entity.ToCnt = value;
                        AddConditionalIsDirty();
                        OnToCntChanged();
                    }
                    RaisePropertyChanged(() => ToCnt);
                }
            }
        }
        public string FromStatus
        {
            get { return Entity != null ? Entity.FromStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromStatusChanging(ref value);
                    if (!object.Equals(Entity.FromStatus, value))
                    {
                        Entity.FromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }
                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }
        public string ToStatus
        {
            get { return Entity != null ? Entity.ToStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnToStatusChanging(ref value);
                    if (!object.Equals(Entity.ToStatus, value))
                    {
                        Entity.ToStatus = value;
                        AddConditionalIsDirty();
                        OnToStatusChanged();
                    }
                    RaisePropertyChanged(() => ToStatus);
                }
            }
        }
        /// <summary>
        /// Nullable date: the getter uses Entity?. so a missing Entity yields null, and
        /// object.Equals treats two nulls as equal, so setting null over null changes nothing.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        /// <summary>
        /// Passed as EventId to both destinations of NavigateVoyageReporting.
        /// </summary>
        public string EventId
        {
            get { return Entity != null ? Entity.EventId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEventIdChanging(ref value);
                    if (!object.Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                        OnEventIdChanged();
                    }
                    RaisePropertyChanged(() => EventId);
                }
            }
        }
        /// <summary>
        /// Copied into the port-event navigation parameter as EventName.
        /// </summary>
        public string EventName
        {
            get { return Entity != null ? Entity.EventName : null; }
            set
            {
                if (Entity != null)
                {
                    OnEventNameChanging(ref value);
                    if (!object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        /// <summary>
        /// Same nullable-date rule as FromDate; a missing Entity reads as null.
        /// </summary>
        public DateTime? EventDate
        {
            get { return Entity?.EventDate; }
            set
            {
                if (Entity != null)
                {
                    OnEventDateChanging(ref value);
                    if (!object.Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                        OnEventDateChanged();
                    }
                    RaisePropertyChanged(() => EventDate);
                }
            }
        }
        /// <summary>
        /// Reason and EventOffHireType are display values only; nothing else in this class reads
        /// them.
        /// </summary>
        public string Reason
        {
            get { return Entity != null ? Entity.Reason : null; }
            set
            {
                if (Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public string EventOffHireType
        {
            get { return Entity != null ? Entity.EventOffHireType : null; }
            set
            {
                if (Entity != null)
                {
                    OnEventOffHireTypeChanging(ref value);
                    if (!object.Equals(Entity.EventOffHireType, value))
                    {
                        Entity.EventOffHireType = value;
                        AddConditionalIsDirty();
                        OnEventOffHireTypeChanged();
                    }
                    RaisePropertyChanged(() => EventOffHireType);
                }
            }
        }
        /// <summary>
        /// Same nullable-date pattern as FromDate.
        /// </summary>
        public DateTime? BipFromDate
        {
            get { return Entity?.BipFromDate; }
            set
            {
                if (Entity != null)
                {
                    OnBipFromDateChanging(ref value);
                    if (!object.Equals(Entity.BipFromDate, value))
                    {
                        Entity.BipFromDate = value;
                        AddConditionalIsDirty();
                        OnBipFromDateChanged();
                    }
                    RaisePropertyChanged(() => BipFromDate);
                }
            }
        }
        public DateTime? BipToDate
        {
            get { return Entity?.BipToDate; }
            set
            {
                if (Entity != null)
                {
                    OnBipToDateChanging(ref value);
                    if (!object.Equals(Entity.BipToDate, value))
                    {
                        Entity.BipToDate = value;
                        AddConditionalIsDirty();
                        OnBipToDateChanged();
                    }
                    RaisePropertyChanged(() => BipToDate);
                }
            }
        }
        /// <summary>
        /// Non-nullable decimal, so a missing Entity reads as 0 rather than null. Decimal equality
        /// ignores scale, so setting 1.00 over a stored 1.0 counts as no change and keeps the old
        /// representation.
        /// </summary>
        public decimal EventDistance
        {
            get { return Entity != null ? Entity.EventDistance : 0; }
            set
            {
                if (Entity != null)
                {
                    OnEventDistanceChanging(ref value);
                    if (!object.Equals(Entity.EventDistance, value))
                    {
                        Entity.EventDistance = value;
                        AddConditionalIsDirty();
                        OnEventDistanceChanged();
                    }
                    RaisePropertyChanged(() => EventDistance);
                }
            }
        }
        /// <summary>
        /// Nullable decimal: a missing Entity and a null entity value read the same, and null over
        /// null is no change.
        /// </summary>
        public decimal? TotalConsumption
        {
            get { return Entity?.TotalConsumption; }
            set
            {
                if (Entity != null)
                {
                    OnTotalConsumptionChanging(ref value);
                    if (!object.Equals(Entity.TotalConsumption, value))
                    {
                        Entity.TotalConsumption = value;
                        AddConditionalIsDirty();
                        OnTotalConsumptionChanged();
                    }
                    RaisePropertyChanged(() => TotalConsumption);
                }
            }
        }
        /// <summary>
        /// The boxed float comparison treats NaN as equal to NaN, so setting NaN over a stored NaN
        /// is not a change.
        /// </summary>
        public float? TotalDistance
        {
            get { return Entity?.TotalDistance; }
            set
            {
                if (Entity != null)
                {
                    OnTotalDistanceChanging(ref value);
                    if (!object.Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
        /// <summary>
        /// PgrId, PtrId, ComponentName and ActivityEventId are only surfaced for binding; neither
        /// command nor lookup uses them.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string ActivityEventId
        {
            get { return Entity != null ? Entity.ActivityEventId : null; }
            set
            {
                if (Entity != null)
                {
                    OnActivityEventIdChanging(ref value);
                    if (!object.Equals(Entity.ActivityEventId, value))
                    {
                        Entity.ActivityEventId = value;
                        AddConditionalIsDirty();
                        OnActivityEventIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityEventId);
                }
            }
        }
        /// <summary>
        /// PlaId and SpaId are used only by the sea-passage branch of NavigateToEvent.
        /// </summary>
        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }
        public string SpaId
        {
            get { return Entity != null ? Entity.SpaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }
        /// <summary>
        /// ChtId and VoyId feed FillVoyageActivity for the port-event branch.
        /// </summary>
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : null; }
            set
            {
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }
        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        /// <summary>
        /// PsfId and PpfId go into the port-event parameter; the header request does not send this
        /// PsfId, it passes null.
        /// </summary>
        public string PsfId
        {
            get { return Entity != null ? Entity.PsfId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        public string PpfId
        {
            get { return Entity != null ? Entity.PpfId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPpfIdChanging(ref value);
                    if (!object.Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                        OnPpfIdChanged();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }
        /// <summary>
        /// Used as the target view name in NavigateToPortEventView; a null here passes null to the
        /// navigation service.
        /// </summary>
        public string EventViewName
        {
            get { return Entity != null ? Entity.EventViewName : null; }
            set
            {
                if (Entity != null)
                {
                    OnEventViewNameChanging(ref value);
                    if (!object.Equals(Entity.EventViewName, value))
                    {
                        Entity.EventViewName = value;
                        AddConditionalIsDirty();
                        OnEventViewNameChanged();
                    }
                    RaisePropertyChanged(() => EventViewName);
                }
            }
        }

        /// <summary>
        /// Filled by SetPortDetailsAsync. Its Entity is sent as PortDetails when navigating to a
        /// port event, and Cleanup calls its Cleanup.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;
        /// <summary>
        /// Filled by SetVesselHeaderDetailsAsync and sent as VesselDetail; stays null for sea
        /// passages and until the lookup returns.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Header data from SetHeaderDetailsAsync, sent as HeaderDates in the port-event parameter.
        /// </summary>
        private PortCallHeaderDetail _portCallHeaderDetail;
        private string _vesselId;
        private List<POSSeaBreakAttributeData> _breakInPassageAttributes;
        /// <summary>
        /// Commands are created lazily on first access and reset to null in Cleanup, so a later
        /// access builds a fresh instance.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        private RelayCommand _navigateToEventCommand;

        /// <summary>
        /// Held in a local field rather than on the entity, so it takes no part in the entity's
        /// dirty marking.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            // Set stores and notifies only when the new value differs from the old one.
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        /// <summary>
        /// OnInitialised assigns the entity's own list here, and only when that list has at least
        /// one item; an empty or null list leaves this null.
        /// </summary>
        public List<POSSeaBreakAttributeData> BreakInPassageAttributes
        {
            get { return _breakInPassageAttributes; }
            set { Set(() => BreakInPassageAttributes, ref _breakInPassageAttributes, value); }
        }
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // The ?? assignment builds the command once and reuses it; it is created without a
                // CanExecute delegate, so it is always enabled.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReporting));
            }
        }
        /// <summary>
        /// Same lazy pattern as NavigateVoyageReportingCommand.
        /// </summary>
        public RelayCommand NavigateToEventCommand
        {
            get
            {
                return _navigateToEventCommand ?? (_navigateToEventCommand = new RelayCommand(NavigateToEvent));
            }
        }

        /// <summary>
        /// Creates a fresh, empty entity to wrap. OnCreated runs only on this path, before
        /// OnInitialised reads the new entity's flags.
        /// </summary>
        public LinkedBreakInPassageWithComponentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedBreakInPassageWithComponentResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity; OnCreated is not called on this path.
        /// </summary>
        public LinkedBreakInPassageWithComponentResponseViewModel(LinkedBreakInPassageWithComponentResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs at the end of both constructors, after the base class holds the entity.
        /// </summary>
        private void OnInitialised()
        {
            // Copies the list reference only when it has items, so the property stays null rather
            // than pointing at an empty list.
            if (Entity != null && Entity.BreakInPassageAttributes != null && Entity.BreakInPassageAttributes.Any())
            {
                BreakInPassageAttributes = Entity.BreakInPassageAttributes;
            }
            // Only non-sea-passage records need port details, so a sea passage starts no lookups
            // at all, including the vessel preview.
            if (!this.IsSeapassage)
            {
                // The task is kept in a local and not awaited, so the constructor returns at the
                // first await and the results reach the cached fields later.
                var detailsTask = GetOtherAdditionalDetails();
            }
        }

        /// <summary>
        /// Brackets the three lookups with the busy counter and hands all of them one token, taken
        /// right after the previous token is released through the base class.
        /// </summary>
        private async Task GetOtherAdditionalDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                // Task.WhenAll runs the three lookups concurrently and completes when all finish.
                // Each lookup catches its own OperationCanceledException, so a cancellation leaves
                // the affected field as it was instead of failing the others.
                await Task.WhenAll(SetPortDetailsAsync(ActivityId, token),
                                    SetHeaderDetailsAsync(ActivityId, token),
                                    SetVesselHeaderDetailsAsync(VesselId, token));
            }
            finally
            {
                // This runs whether or not a lookup throws, so the busy count added above is
                // always lowered again.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Both branches send the same PosId, VesselId and EventId; only the destination differs:
        /// the activity details dialogue for a sea passage, the port call events screen otherwise.
        /// </summary>
        private void NavigateVoyageReporting()
        {
            if (this.IsSeapassage)
            {
                // Sea passages open a dialogue instead of navigating to the port call events
                // screen.
                VMService.ModuleNavigationService.VoyageReporting.OpenVoyageActivityDetailsDialogue(NavigationContext, new VoyageListParameter { PosId = ActivityId, VesselId = VesselId, EventId = EventId });
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new VoyageListParameter { PosId = ActivityId, VesselId = VesselId, EventId = EventId });
            }
        }

        /// <summary>
        /// Repeats the sea-passage and blank-id checks, so it does nothing if called for a sea
        /// passage. On success the response is wrapped in a new PortActivityDetailsViewModel. On
        /// cancellation or a null response, _portDetails keeps its previous value. Exceptions other
        /// than OperationCanceledException propagate to GetOtherAdditionalDetails.
        /// </summary>
        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            if (!this.IsSeapassage && !string.IsNullOrWhiteSpace(posId))
            {
                // Starts null so that a cancelled call falls through to the null check below.
                PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (response != null)
                {
                    // Assigned to the field rather than the PortDetails property, so no
                    // PropertyChanged for PortDetails is raised here.
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }
        /// <summary>
        /// Requests the header by PosId alone, with PsfId left null in the request.
        /// </summary>
        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            if (!this.IsSeapassage && !string.IsNullOrWhiteSpace(posId))
            {
                try
                {
                    // The awaited result is assigned directly, so a null from the service replaces
                    // any earlier value, while a cancellation keeps it.
                    _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest() { PosId = posId, PsfId = null }, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Unlike the other two lookups it does not check IsSeapassage; it only needs a non-blank
        /// vessel id, read when GetOtherAdditionalDetails starts.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesselPreview response = null;
                try
                {
                    // Cancellation leaves response null, so the existing _vesselHeaderDetail is
                    // kept.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (response != null)
                {
                    _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Builds a minimal VoyageActivityReport carrying ChtId, VoyId and ActivityId; its other
        /// fields keep their defaults.
        /// </summary>
        private VoyageActivityReport FillVoyageActivity()
        {
            return new VoyageActivityReport()
            {
                ChtId = ChtId,
                VoyId = VoyId,
                ActivityId = ActivityId
            };
        }

        /// <summary>
        /// Both branches open the event in view mode.
        /// </summary>
        private void NavigateToEvent()
        {
            if (this.IsSeapassage)
            {
                // The sea-passage parameter needs no lookup results; its VoyageActivity holds only
                // the ActivityId.
                var seaPassageParameter = new VoyageListParameter
                {
                    VesselId = VesselId,
                    PosId = ActivityId,
                    SpaId = SpaId,
                    VoyageActivity = new VoyageActivityReport { ActivityId = ActivityId },
                    PlaId = PlaId,
                    IsViewMode = true
                };
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, seaPassageParameter);
            }
            else
            {
                // The port parameter reads whatever the lookups have cached so far. For example,
                // if this runs before GetVesselPreviewById returns, _vesselHeaderDetail is still
                // null and VesselDetail is sent as null; the same holds for PortDetails and
                // HeaderDates.
                var portEventParameter = new VoyageListParameter
                {
                    PosId = ActivityId,
                    VesselId = VesselId,
                    PsfId = PsfId,
                    PpfId = PpfId,
                    EventName = EventName,
                    PortDetails = _portDetails != null ? _portDetails.Entity : null,
                    VesselDetail = _vesselHeaderDetail != null ? _vesselHeaderDetail.Entity : null,
                    VoyageActivity = FillVoyageActivity(),
                    HeaderDates = _portCallHeaderDetail,
                    IsViewMode = true
                };
                // EventViewName selects which view the navigation service opens.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, portEventParameter);
            }
        }
        #region Events

        /// <summary>
        /// If no other part of this partial class implements one of these hooks, calls to it do
        /// nothing. Changing hooks get the value by ref and may change it before it is compared and
        /// stored; Changed hooks run only after a real change.
        /// </summary>
        partial void OnCreated();

        partial void OnIsSeapassageChanging(ref bool value);

        partial void OnIsSeapassageChanged();

        partial void OnIsDelayEventChanging(ref bool value);

        partial void OnIsDelayEventChanged();

        partial void OnActivityIdChanging(ref string value);

        partial void OnActivityIdChanged();

        partial void OnActivityNameChanging(ref string value);

        partial void OnActivityNameChanged();

        partial void OnFromPortChanging(ref string value);

        partial void OnFromPortChanged();

        partial void OnFromCntChanging(ref string value);

        partial void OnFromCntChanged();

        partial void OnToPortChanging(ref string value);

        partial void OnToPortChanged();

        partial void OnToCntChanging(ref string value);

        partial void OnToCntChanged();

        partial void OnFromStatusChanging(ref string value);

        partial void OnFromStatusChanged();

        partial void OnToStatusChanging(ref string value);

        partial void OnToStatusChanged();

        partial void OnFromDateChanging(ref DateTime? value);

        partial void OnFromDateChanged();

        partial void OnToDateChanging(ref DateTime? value);

        partial void OnToDateChanged();

        partial void OnEventIdChanging(ref string value);

        partial void OnEventIdChanged();

        partial void OnEventNameChanging(ref string value);

        partial void OnEventNameChanged();

        partial void OnEventDateChanging(ref DateTime? value);

        partial void OnEventDateChanged();

        partial void OnReasonChanging(ref string value);

        partial void OnReasonChanged();

        partial void OnEventOffHireTypeChanging(ref string value);

        partial void OnEventOffHireTypeChanged();

        partial void OnBipFromDateChanging(ref DateTime? value);

        partial void OnBipFromDateChanged();

        partial void OnBipToDateChanging(ref DateTime? value);

        partial void OnBipToDateChanged();

        partial void OnEventDistanceChanging(ref decimal value);

        partial void OnEventDistanceChanged();

        partial void OnTotalConsumptionChanging(ref decimal? value);

        partial void OnTotalConsumptionChanged();

        partial void OnTotalDistanceChanging(ref float? value);

        partial void OnTotalDistanceChanged();

        partial void OnPgrIdChanging(ref string value);

        partial void OnPgrIdChanged();

        partial void OnPtrIdChanging(ref string value);

        partial void OnPtrIdChanged();

        partial void OnComponentNameChanging(ref string value);

        partial void OnComponentNameChanged();

        partial void OnActivityEventIdChanging(ref string value);

        partial void OnActivityEventIdChanged();

        partial void OnPlaIdChanging(ref string value);

        partial void OnPlaIdChanged();
        partial void OnSpaIdChanging(ref string value);

        partial void OnSpaIdChanged();
        partial void OnChtIdChanging(ref string value);

        partial void OnChtIdChanged();
        partial void OnVoyIdChanging(ref string value);

        partial void OnVoyIdChanged();
        partial void OnPsfIdChanging(ref string value);

        partial void OnPsfIdChanged();
        partial void OnPpfIdChanging(ref string value);

        partial void OnPpfIdChanged();
        partial void OnEventViewNameChanging(ref string value);

        partial void OnEventViewNameChanged();

        #endregion
        #region Cleanup
        /// <summary>
        /// Releases the cached lookup results and both commands, then calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_breakInPassageAttributes != null)
            {
                // This is the same list object as Entity.BreakInPassageAttributes, so clearing it
                // also empties the entity's list.
                _breakInPassageAttributes.Clear();
                _breakInPassageAttributes = null;
            }
            if (_navigateVoyageReportingCommand != null)
            {
                _navigateVoyageReportingCommand = null;
            }
            if (_breakInPassageAttributes != null)
            {
                _breakInPassageAttributes.Clear();
                _breakInPassageAttributes = null;
            }
            if (_portDetails != null)
            {
                // Child view models get their own Cleanup before the reference is dropped.
                _portDetails.Cleanup();
                _portDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_portCallHeaderDetail != null)
            {
                // The header detail is plain data with no Cleanup of its own, so the reference is
                // simply dropped.
                _portCallHeaderDetail = null;
            }
            // Nulled unconditionally; the lazy getter recreates the command if it is accessed
            // again.
            _navigateToEventCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Public access to the cached port details; unlike the lookup, this setter raises
        /// PropertyChanged.
        /// </summary>
        public PortActivityDetailsViewModel PortDetails
        {
            get { return _portDetails; }
            set
            {
                _portDetails = value;
                RaisePropertyChanged(() => PortDetails);
            }
        }

        /// <summary>
        /// Setting this raises PropertyChanged and also changes the HeaderDates that
        /// NavigateToEvent sends for a port event.
        /// </summary>
        public PortCallHeaderDetail PortCallHeaderDetail
        {
            get { return _portCallHeaderDetail; }
            set
            {
                _portCallHeaderDetail = value;
                RaisePropertyChanged(() => PortCallHeaderDetail);
            }
        }
    }
}
