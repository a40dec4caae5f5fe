/*
 * Wraps a FutureEventDetailsResponse for binding. Each entity-backed property reads through to the
 * wrapped entity, and each write marks the view model dirty and raises change notification.
 * SetColumns copies in a set of read-only fuel columns, which SetValuesForColumns then fills from
 * the entity's fuel consumption list. The event-detail command first loads the port-call header,
 * the vessel preview and the port-call details in parallel into private fields, then opens either
 * a sea-passage noon report or a named port event view in view mode. A second command opens the
 * voyage reporting list with a filter window around the activity dates and auto-open set. Cleanup
 * releases the columns, cached commands and loaded details before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;

using System.Threading.Tasks;

using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.VoyageReporting.EBoreport;
using System.Threading;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class FutureEventDetailsResponseViewModel : BaseEntityWrapper<FutureEventDetailsResponse>
    {
        #region Private Fields
        /// <summary>
        /// Port-call details loaded by SetPortDetailsAsync for events that are not sea passages.
        /// The field keeps its previous value, or stays null, when the load is skipped, cancelled
        /// or returns nothing. In that case the navigation parameter gets the previous Entity or
        /// null.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;
        /// <summary>
        /// Vessel preview loaded by SetVesselHeaderDetailsAsync and passed as VesselDetail on both
        /// navigation paths. It is replaced only when the service returns a response.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail = null;
        /// <summary>
        /// Port-call header dates fetched by SetHeaderDetailsAsync and passed as HeaderDates only
        /// on the port-event path.
        /// </summary>
        private PortCallHeaderDetail _portCallHeaderDetail = null;
        #endregion

        #region Public Properties
        /// <summary>
        /// Every entity-backed property below follows this same pattern, so it is described once
        /// here.
        /// </summary>
        public string PosId
        {
            get
            {
                // Reading before an entity exists gives null for reference and nullable types and
                // false for the bool, instead of throwing.
                return Entity == null ? default : Entity.PosId;
            }
            set
            {
                // Writes are dropped silently when there is no entity, so no hook, dirty mark or
                // notification happens.
                if (Entity == null)
                    return;

                // The Changing hook receives the value by reference and may replace it before it
                // is compared and stored.
                OnPosIdChanging(ref value);

                // object.Equals compares by value, so assigning an equal string, date or number
                // leaves the entity untouched and skips the dirty mark. For decimals, 1.0 and 1.00
                // count as equal.
                if (!object.Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    // This runs only on a real change, before the Changed hook, so the hook sees
                    // the new value already stored in the entity.
                    AddConditionalIsDirty();
                    OnPosIdChanged();
                }
                // Notification is raised on every write once an entity exists, even when the value
                // was equal and nothing was stored.
                RaisePropertyChanged(() => PosId);
            }
        }

        /// <summary>
        /// When VesId is blank, NavigateToEventDetailAsync does nothing. It is also the id used to
        /// load the vessel preview.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity == null ? default : Entity.VesId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVesIdChanging(ref value);

                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// SpaId and PlaId are passed only on the sea-passage navigation path.
        /// </summary>
        public string SpaId
        {
            get
            {
                return Entity == null ? default : Entity.SpaId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string PlaId
        {
            get
            {
                return Entity == null ? default : Entity.PlaId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string Position
        {
            get
            {
                return Entity == null ? default : Entity.Position;
            }
            set
            {
                if (Entity == null)
                    return;

                OnPositionChanging(ref value);

                if (!object.Equals(Entity.Position, value))
                {
                    Entity.Position = value;
                    AddConditionalIsDirty();
                    OnPositionChanged();
                }
                RaisePropertyChanged(() => Position);
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return Entity == null ? default : Entity.FromDate;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string TimeSailed
        {
            get
            {
                return Entity == null ? default : Entity.TimeSailed;
            }
            set
            {
                if (Entity == null)
                    return;

                OnTimeSailedChanging(ref value);

                if (!object.Equals(Entity.TimeSailed, value))
                {
                    Entity.TimeSailed = value;
                    AddConditionalIsDirty();
                    OnTimeSailedChanged();
                }
                RaisePropertyChanged(() => TimeSailed);
            }
        }

        public decimal? TotalDistance
        {
            get
            {
                return Entity == null ? default : Entity.TotalDistance;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public decimal? Speed
        {
            get
            {
                return Entity == null ? default : Entity.Speed;
            }
            set
            {
                if (Entity == null)
                    return;

                OnSpeedChanging(ref value);

                if (!object.Equals(Entity.Speed, value))
                {
                    Entity.Speed = value;
                    AddConditionalIsDirty();
                    OnSpeedChanged();
                }
                RaisePropertyChanged(() => Speed);
            }
        }

        /// <summary>
        /// PsfId and PpfId are passed only on the port-event path. The header request in
        /// SetHeaderDetailsAsync sends a null PsfId, not this value.
        /// </summary>
        public string PsfId
        {
            get
            {
                return Entity == null ? default : Entity.PsfId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string PpfId
        {
            get
            {
                return Entity == null ? default : Entity.PpfId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default : Entity.ToDate;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string EventName
        {
            get
            {
                return Entity == null ? default : Entity.EventName;
            }
            set
            {
                if (Entity == null)
                    return;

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

        /// <summary>
        /// IsSeaPassage is read once as the three loads start, to decide whether the header and
        /// port-call loads run. It is read again after they finish, to choose the navigation
        /// target. Changing it in between makes the two readings disagree.
        /// </summary>
        public bool IsSeaPassage
        {
            get
            {
                return Entity == null ? default : Entity.IsSeaPassage;
            }
            set
            {
                if (Entity == null)
                    return;

                OnIsSeaPassageChanging(ref value);

                if (!object.Equals(Entity.IsSeaPassage, value))
                {
                    Entity.IsSeaPassage = value;
                    AddConditionalIsDirty();
                    OnIsSeaPassageChanged();
                }
                RaisePropertyChanged(() => IsSeaPassage);
            }
        }

        public string ActivityName
        {
            get
            {
                return Entity == null ? default : Entity.ActivityName;
            }
            set
            {
                if (Entity == null)
                    return;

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

        /// <summary>
        /// ActivityStartDate and ActivityEndDate set the voyage list filter window in
        /// NavigateVoyageReportWithAutoOpen.
        /// </summary>
        public DateTime? ActivityStartDate
        {
            get
            {
                return Entity == null ? default : Entity.ActivityStartDate;
            }
            set
            {
                if (Entity == null)
                    return;

                OnActivityStartDateChanging(ref value);

                if (!object.Equals(Entity.ActivityStartDate, value))
                {
                    Entity.ActivityStartDate = value;
                    AddConditionalIsDirty();
                    OnActivityStartDateChanged();
                }
                RaisePropertyChanged(() => ActivityStartDate);
            }
        }

        public DateTime? ActivityEndDate
        {
            get
            {
                return Entity == null ? default : Entity.ActivityEndDate;
            }
            set
            {
                if (Entity == null)
                    return;

                OnActivityEndDateChanging(ref value);

                if (!object.Equals(Entity.ActivityEndDate, value))
                {
                    Entity.ActivityEndDate = value;
                    AddConditionalIsDirty();
                    OnActivityEndDateChanged();
                }
                RaisePropertyChanged(() => ActivityEndDate);
            }
        }

        /// <summary>
        /// VoyId and ChtId go into the VoyageActivityReport built by FillVoyageActivity.
        /// </summary>
        public string VoyId
        {
            get
            {
                return Entity == null ? default : Entity.VoyId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        public string VoyNumber
        {
            get
            {
                return Entity == null ? default : Entity.VoyNumber;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVoyNumberChanging(ref value);

                if (!object.Equals(Entity.VoyNumber, value))
                {
                    Entity.VoyNumber = value;
                    AddConditionalIsDirty();
                    OnVoyNumberChanged();
                }
                RaisePropertyChanged(() => VoyNumber);
            }
        }

        public string PlkIdEventVerificationStatus
        {
            get
            {
                return Entity == null ? default : Entity.PlkIdEventVerificationStatus;
            }
            set
            {
                if (Entity == null)
                    return;

                OnPlkIdEventVerificationStatusChanging(ref value);

                if (!object.Equals(Entity.PlkIdEventVerificationStatus, value))
                {
                    Entity.PlkIdEventVerificationStatus = value;
                    AddConditionalIsDirty();
                    OnPlkIdEventVerificationStatusChanged();
                }
                RaisePropertyChanged(() => PlkIdEventVerificationStatus);
            }
        }

        public string ChtId
        {
            get
            {
                return Entity == null ? default : Entity.ChtId;
            }
            set
            {
                if (Entity == null)
                    return;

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

        /// <summary>
        /// The auto-open navigation sends ActivityTypeId as its PlaId, while the sea-passage path
        /// sends the PlaId property.
        /// </summary>
        public string ActivityTypeId
        {
            get
            {
                return Entity == null ? default : Entity.ActivityTypeId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnActivityTypeIdChanging(ref value);

                if (!object.Equals(Entity.ActivityTypeId, value))
                {
                    Entity.ActivityTypeId = value;
                    AddConditionalIsDirty();
                    OnActivityTypeIdChanged();
                }
                RaisePropertyChanged(() => ActivityTypeId);
            }
        }

        /// <summary>
        /// Names the view that NavigateToPortEventView opens for events that are not sea passages.
        /// </summary>
        public string EventViewName
        {
            get
            {
                return Entity == null ? default : Entity.EventViewName;
            }
            set
            {
                if (Entity == null)
                    return;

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

        /// <summary>
        /// Holds copies made by SetColumns. Cleanup calls Cleanup on each column and then sets this
        /// to null.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _columns;
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        private RelayCommand _navigateToEventDetailCommand;
        /// <summary>
        /// Created lazily on first read and cached. After Cleanup nulls the field, a later read
        /// builds a new command.
        /// </summary>
        public RelayCommand NavigateToEventDetailCommand
        {
            get
            {
                return _navigateToEventDetailCommand
                    ?? (_navigateToEventDetailCommand = new RelayCommand(NavigateToEventDetail));
            }
        }

        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        /// <summary>
        /// Uses the same lazy caching as the event-detail command, but its action runs
        /// synchronously and loads nothing.
        /// </summary>
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return _navigateVoyageReportingWithAutoOpenCommand
                    ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes a new, empty FutureEventDetailsResponse to the base as the wrapped entity.
        /// OnCreated runs before OnInitialised.
        /// </summary>
        public FutureEventDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new FutureEventDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies each source column into a new read-only column for this context, carrying over
        /// identity, header, Plk and template settings but not CellValue. SetValuesForColumns must
        /// run afterwards to fill the values. A null argument makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public void SetColumns(SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> columns)
        {
            Columns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(NavigationContext, columns.Select(x => new BunkeringFuelAdditionalColumn(NavigationContext)
            {
                Identifier = x.Identifier,
                Header = x.Header,
                HeaderGroupNameWrapping = x.HeaderGroupNameWrapping,
                HeaderGroupText = x.HeaderGroupText,
                HeaderGroupName = x.HeaderGroupName,
                VesselId = x.VesselId,
                PlkId = x.PlkId,
                PlkName = x.PlkName,
                PlkDescription = x.PlkDescription,
                IsReadOnlyBinding = x.IsReadOnlyBinding,
                ContentEditTemplate = x.ContentEditTemplate,
                ContentTemplate = x.ContentTemplate,
                IsReadOnly = true
            }));
        }

        /// <summary>
        /// Needs Columns to be set first; while Columns is null it returns at once.
        /// </summary>
        public void SetValuesForColumns()
        {
            if (Columns == null)
                return;

            // Values come from the entity's fuel consumption list when it has at least one entry.
            // Otherwise each column with a non-blank PlkId is filled through GetFuelValue.
            if (Entity != null && Entity.FuelConsumptionList != null && Entity.FuelConsumptionList.Any())
            {
                foreach (BunkeringFuelAdditionalColumn column in Columns)
                {
                    // A column is matched by its PlkId against each entry's RobTypeId. Columns
                    // with a blank PlkId or no match keep whatever CellValue they already had.
                    if (!string.IsNullOrWhiteSpace(column.PlkId) && Entity.FuelConsumptionList.Any(x => x.RobTypeId == column.PlkId))
                    {
                        // With duplicate RobTypeIds the first entry wins. Example: entries (X,
                        // 12.5) and (X, 3) give the column with PlkId X the value 12.5. A matching
                        // entry whose ActualValue is null sets the cell to null.
                        decimal? value = Entity.FuelConsumptionList.Where(x => x.RobTypeId == column.PlkId).Select(x => x.ActualValue).FirstOrDefault();
                        column.CellValue = value;
                    }
                }
            }
            else
            {
                // In this branch every column with a non-blank PlkId is overwritten, so earlier
                // values are not kept.
                foreach (BunkeringFuelAdditionalColumn column in Columns)
                {
                    if (!string.IsNullOrWhiteSpace(column.PlkId))
                    {
                        column.CellValue = GetFuelValue(column.PlkId);
                    }
                }
            }
        }

        private decimal? GetFuelValue(string plkId)
        {
            return null;
        }

        /// <summary>
        /// First waits for FillParameter so the cached vessel, port and header details are
        /// refreshed, then builds a view-mode parameter from them. Any detail that was not loaded
        /// is passed as null, or as the value left by an earlier run.
        /// </summary>
        private async Task NavigateToEventDetailAsync()
        {
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                await FillParameter();

                // Sea passages open the noon report with the sea-passage ids. Other events open
                // the view named by EventViewName, with port details, PsfId, PpfId and header
                // dates.
                if (IsSeaPassage)
                {
                    var param = new VoyageListParameter()
                    {
                        VesselId = VesId,
                        PosId = PosId,
                        SpaId = SpaId,
                        VesselDetail = _vesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        PlaId = PlaId,
                        IsViewMode = true
                    };

                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {
                    var param = new VoyageListParameter()
                    {
                        PosId = PosId,
                        VesselId = VesId,
                        PsfId = PsfId,
                        PpfId = PpfId,
                        EventName = EventName,
                        PortDetails = _portDetails?.Entity,
                        VesselDetail = _vesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        HeaderDates = _portCallHeaderDetail,
                        IsViewMode = true
                    };

                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, param);
                }
            }
        }

        /// <summary>
        /// Builds a new report on each call, using PosId as the activity id together with ChtId and
        /// VoyId.
        /// </summary>
        private VoyageActivityReport FillVoyageActivity()
        {
            return new VoyageActivityReport()
            {
                ChtId = ChtId,
                VoyId = VoyId,
                ActivityId = PosId
            };
        }

        /// <summary>
        /// Marks the view model busy around the loads and always clears the mark in finally, even
        /// when a load throws. The three loads run in parallel and each writes a different field.
        /// Cancellation is swallowed here and in each load, while any other exception propagates
        /// from WhenAll to the caller after the busy mark is removed.
        /// </summary>
        private async Task FillParameter()
        {
            AddIsBusy();
            try
            {
                // All three loads below share the token taken after this release.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                await Task.WhenAll(
                    SetHeaderDetailsAsync(PosId, token),
                    SetVesselHeaderDetailsAsync(VesId, token),
                    SetPortDetailsAsync(PosId, token)
                );
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs only for port events with a non-blank posId; when skipped, the field keeps its
        /// previous value. It writes the field directly, so no notification for
        /// PortCallHeaderDetail is raised. The request always sends PsfId as null.
        /// </summary>
        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            if (!IsSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                try
                {
                    _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest()
                    {
                        PosId = posId,
                        PsfId = null
                    }, token);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Has no blank check of its own; the caller reaches it only with a non-blank VesId. A
        /// cancelled or null result leaves the earlier preview in place. A new response is wrapped
        /// in a view model for this navigation context.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            VesselPreview response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);

            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Loads only for port events and passes posId as given. Like the header load, it writes
        /// the field directly, bypassing the PortDetails setter and its notification.
        /// </summary>
        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            if (!IsSeaPassage)
            {
                PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException) { }
                if (response != null)
                {
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Opens the voyage reporting list with auto-open, filtered around the activity. The vessel
        /// detail is a stub that carries only the id.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            var service = VMService.ModuleNavigationService.VoyageReporting;
            var startFilterDate = ActivityStartDate;
            var endFilterDate = ActivityEndDate;

            // The window starts at midnight one month before the activity start and ends at
            // midnight one month after the end, or after the start when there is no end. Example:
            // a start on the 15th at 14:30 with no end gives midnight on the 15th of the previous
            // month to midnight on the 15th of the next. With no start date, the window start is
            // null. AddMonths clamps to the month's last day, so the 31st can become the 30th or
            // earlier.
            var startDate = startFilterDate?.Date.AddMonths(-1);
            var endDate = endFilterDate?.Date.AddMonths(1) ?? startFilterDate?.Date.AddMonths(1);

            // Nothing is loaded first; the parameter is built only from this view model's own
            // values.
            service.NavigateStart(new VoyageListParameter
            {
                FilterStartDate = startDate,
                FilterEndDate = endDate,
                VesselDetail = new VesselPreview { Id = VesId },
                VesselId = VesId,
                PosId = PosId,
                PlaId = ActivityTypeId,
                IsAutoViewOpen = true
            });
            
        }
        /// <summary>
        /// Releases owned children before the base cleanup. The columns and the port and vessel
        /// view models are cleaned and then dropped, while the cached commands and the header are
        /// only dropped. Columns is cleared through its setter, so bindings are notified.
        /// </summary>
        public override void Cleanup()
        {
            if (Columns != null)
            {
                foreach (var column in Columns)
                {
                    column.Cleanup();
                }
                Columns = null;
            }

            if (_navigateToEventDetailCommand != null)
            {
                _navigateToEventDetailCommand = null;
            }

            if (_navigateVoyageReportingWithAutoOpenCommand != null)
            {
                _navigateVoyageReportingWithAutoOpenCommand = null;
            }

            if (_portDetails != null)
            {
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
                _portCallHeaderDetail = null;
            }

            // Base cleanup runs last, after the children are released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each Changing hook can replace the incoming value by reference, and each Changed hook
        /// runs only after a real change is stored. Without an implementation, a call to either
        /// does nothing.
        /// </summary>
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnTimeSailedChanging(ref string value);
        partial void OnTimeSailedChanged();
        partial void OnTotalDistanceChanging(ref decimal? value);
        partial void OnTotalDistanceChanged();
        partial void OnSpeedChanging(ref decimal? value);
        partial void OnSpeedChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnPpfIdChanging(ref string value);
        partial void OnPpfIdChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged();
        partial void OnIsSeaPassageChanging(ref bool value);
        partial void OnIsSeaPassageChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnActivityStartDateChanging(ref DateTime? value);
        partial void OnActivityStartDateChanged();
        partial void OnActivityEndDateChanging(ref DateTime? value);
        partial void OnActivityEndDateChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnVoyNumberChanging(ref string value);
        partial void OnVoyNumberChanged();
        partial void OnPlkIdEventVerificationStatusChanging(ref string value);
        partial void OnPlkIdEventVerificationStatusChanged();
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnActivityTypeIdChanging(ref string value);
        partial void OnActivityTypeIdChanged();
        partial void OnEventViewNameChanging(ref string value);
        partial void OnEventViewNameChanged();

        /// <summary>
        /// Unlike the entity properties, this setter and the one for PortCallHeaderDetail store any
        /// value, always raise notification and do no dirty marking. The loads write the backing
        /// fields directly and bypass them.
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

        public PortCallHeaderDetail PortCallHeaderDetail
        {
            get { return _portCallHeaderDetail; }
            set
            {
                _portCallHeaderDetail = value;
                RaisePropertyChanged(() => PortCallHeaderDetail);
            }
        }

        /// <summary>
        /// Adapts the async navigation to RelayCommand, which takes a parameterless action. The
        /// command returns as soon as the first await yields, and the navigation finishes later.
        /// </summary>
        private async void NavigateToEventDetail()
        {
            await NavigateToEventDetailAsync();
        }
    }
}
