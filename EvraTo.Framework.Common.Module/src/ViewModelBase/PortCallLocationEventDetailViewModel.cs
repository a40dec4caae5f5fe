/*
 * Wraps a port-call event entity as a bindable view model: each property reads from and writes to
 * the entity, marks it dirty only on a real change and raises change notification. Display values
 * derived from the entity are worked out by private helpers and held in their own fields. These
 * cover elapsed hours, minutes and text, a colour name, an incomplete flag, a delay tooltip and
 * read-only fuel columns. Lazily created commands open the attachments popup, the verification
 * details, the verification wizard and the data correction history through the navigation service.
 * Both verification fetches use the base class's shared cancellation token, and Cleanup releases
 * the cached child view model and commands.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Interfaces.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine.SignalR;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCallLocationEventDetailViewModel : BaseEntityWrapper<PortCallLocationEventDetail>
    {
        /// <summary>
        /// Holds the verification response loaded for the wizard. It is kept apart from
        /// _verificationDetails, replaced on each successful fetch in GetViewNameAsync and cleared
        /// only by Cleanup.
        /// </summary>
        private EventVerificationDetailsResponseViewModel? _wizardData = null;
        /// <summary>
        /// Whole hours of TimeElapsed, kept in step by OnInitialised and OnTimeElapsedChanged; it
        /// can exceed 23 because it comes from TotalHours.
        /// </summary>
        private int _totalElapsedHours;
        /// <summary>
        /// Minute part of TimeElapsed (0 to 59), set alongside _totalElapsedHours.
        /// </summary>
        private int _totalElapsedMinutes;
        private bool _isInComplete;
        private string? _fieldColor;
        private string? _ellapsedTime;
        /// <summary>
        /// Backing field for Columns; SetColumnList replaces the whole collection rather than
        /// editing it in place.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>? _columns;
        private EventVerificationDetailsResponseViewModel? _verificationDetails;
        /// <summary>
        /// Tooltip text built by SetDelayTooltipDescription: either a detailed delay description or
        /// the plain word "Delay".
        /// </summary>
        private string? _tooltipDelay;

        #region Properties

        /// <summary>
        /// Pass-through to the entity's start date; ViewDocument also copies it into the attachment
        /// parameter.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this.Entity?.FromDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        // Dirty marking happens only on a real change, while the notification
                        // below is always raised when an entity exists; with no entity the set is
                        // silently ignored.
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as FromDate, and also copied into the attachment parameter.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return this.Entity?.ToDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Unlike the plain pass-through properties, a real change here also recomputes the hour
        /// and minute fields and raises their dependent notifications.
        /// </summary>
        public TimeSpan? TimeElapsed
        {
            get
            {
                return this.Entity?.TimeElapsed;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TimeElapsed, value))
                    {
                        this.Entity.TimeElapsed = value;
                        this.AddConditionalIsDirty();
                        // Elapsed-time parts are recomputed only on a real change, after the
                        // entity has been updated, because the helper reads TimeElapsed back.
                        OnTimeElapsedChanged();
                    }

                    // Raised after OnTimeElapsedChanged, so a listener reacting to TimeElapsed
                    // already sees the updated hour and minute fields.
                    RaisePropertyChanged(() => this.TimeElapsed);
                }
            }
        }
        /// <summary>
        /// Nullable flag stored on the entity; assigning null to a set value counts as a change and
        /// marks the entity dirty.
        /// </summary>
        public bool? Lop
        {
            get
            {
                return this.Entity?.Lop;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Lop, value))
                    {
                        this.Entity.Lop = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Lop);
                }
            }
        }

        public bool? OffHire
        {
            get
            {
                return this.Entity?.OffHire;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OffHire, value))
                    {
                        this.Entity.OffHire = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OffHire);
                }
            }
        }

        /// <summary>
        /// The boxed decimals are compared by numeric value, so setting 1.00 when the entity holds
        /// 1.0 is not a change. Nothing is marked dirty and the entity keeps 1.0.
        /// </summary>
        public decimal? Distance
        {
            get
            {
                return this.Entity?.Distance;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Distance, value))
                    {
                        this.Entity.Distance = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Distance);
                }
            }
        }

        /// <summary>
        /// First of several nullable totals with identical setter logic; null clears the stored
        /// value and counts as a change if a value was set.
        /// </summary>
        public decimal? TotalFo
        {
            get
            {
                return this.Entity?.TotalFo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalFo, value))
                    {
                        this.Entity.TotalFo = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalFo);
                }
            }
        }

        public decimal? TotalLsfo
        {
            get
            {
                return this.Entity?.TotalLsfo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalLsfo, value))
                    {
                        this.Entity.TotalLsfo = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalLsfo);
                }
            }
        }

        public decimal? TotalDo
        {
            get
            {
                return this.Entity?.TotalDo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalDo, value))
                    {
                        this.Entity.TotalDo = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalDo);
                }
            }
        }
        public decimal? TotalGo
        {
            get
            {
                return this.Entity?.TotalGo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalGo, value))
                    {
                        this.Entity.TotalGo = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalGo);
                }
            }
        }

        public decimal? TotalLng
        {
            get
            {
                return this.Entity?.TotalLng;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalLng, value))
                    {
                        this.Entity.TotalLng = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalLng);
                }
            }
        }

        public decimal? TotalLngCargo
        {
            get
            {
                return this.Entity?.TotalLngCargo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalLngCargo, value))
                    {
                        this.Entity.TotalLngCargo = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalLngCargo);
                }
            }
        }

        /// <summary>
        /// Setting a value with no entity does nothing, and reading then returns zero, so a missing
        /// entity and a zero total read the same.
        /// </summary>
        public decimal FwDomestic
        {
            get
            {
                // These totals are not nullable, so zero is returned when there is no entity.
                return this.Entity != null ? this.Entity.FwDomestic : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FwDomestic, value))
                    {
                        this.Entity.FwDomestic = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FwDomestic);
                }
            }
        }

        /// <summary>
        /// Same zero-when-no-entity rule as FwDomestic.
        /// </summary>
        public decimal FwTechnical
        {
            get
            {
                return this.Entity != null ? this.Entity.FwTechnical : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FwTechnical, value))
                    {
                        this.Entity.FwTechnical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FwTechnical);
                }
            }
        }

        /// <summary>
        /// IsInComplete is derived from this value in OnInitialised; this setter does not itself
        /// update IsInComplete.
        /// </summary>
        public bool? PsfIsIncompleteEvent
        {
            get
            {
                return this.Entity?.PsfIsIncompleteEvent;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PsfIsIncompleteEvent, value))
                    {
                        this.Entity.PsfIsIncompleteEvent = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PsfIsIncompleteEvent);
                }
            }
        }

        /// <summary>
        /// Nullable total following the same write-through pattern as the fuel totals above.
        /// </summary>
        public decimal? TotalPropane
        {
            get
            {
                return this.Entity?.TotalPropane;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalPropane, value))
                    {
                        this.Entity.TotalPropane = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalPropane);
                }
            }
        }

        public decimal? TotalButane
        {
            get
            {
                return this.Entity?.TotalButane;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TotalButane, value))
                    {
                        this.Entity.TotalButane = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TotalButane);
                }
            }
        }

        /// <summary>
        /// Nullable flag stored on the entity with the same dirty-on-change rule.
        /// </summary>
        public bool? ApplicableForRob
        {
            get
            {
                return this.Entity?.ApplicableForRob;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApplicableForRob, value))
                    {
                        this.Entity.ApplicableForRob = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ApplicableForRob);
                }
            }
        }
        /// <summary>
        /// DelayDuration is the value SetDelayTooltipDescription reads as minutes. If neither
        /// partial hook has an implementing declaration, both calls do nothing and the value is
        /// stored as given.
        /// </summary>
        public decimal? DelayDuration
        {
            get
            {
                return this.Entity?.DelayDuration;
            }
            set
            {
                // The pattern match captures the entity once, so the hook, the comparison and the
                // assignment all work on the same instance.
                if (this.Entity is { } entity)
                {
                    // The partial hook runs before the equality check and can change the incoming
                    // value by reference, so the comparison and the stored value use the adjusted
                    // value.
                    OnDelayDurationChanging(ref value);

                    if (!Equals(entity.DelayDuration, value))
                    {
                        entity.DelayDuration = value;
                        this.AddConditionalIsDirty();

                        // This runs only when the stored value really changed, after the entity is
                        // updated and marked dirty.
                        OnDelayDurationChanged();
                    }

                    // Change notification is raised even when the value is unchanged, so a binding
                    // that was adjusted by the hook re-reads the stored value.
                    RaisePropertyChanged(() => this.DelayDuration);
                }
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Derives the colour name, the elapsed-time parts and text, and the incomplete flag from
        /// the current entity values. It does not build the columns or the delay tooltip.
        /// </summary>
        private void OnInitialised()
        {
            // Port stay events are shown in red; every other event type uses black.
            if (this.PpfId == EnumsHelper.GetKeyValue(PortEventType.PortStay))
            {
                this.FieldColor = "BrushRed";
            }
            else
            {
                this.FieldColor = "BrushBlack";
            }

            // When TimeElapsed is null the hour and minute fields are left as they were, which is
            // zero on a new instance; OnTimeElapsedChanged resets them instead.
            if (TimeElapsed.HasValue)
            {
                // TotalHours is truncated, not rounded, and can exceed 23, so 1 day 2 h 5 min
                // gives 26 hours; only the minute part comes from Minutes, so seconds are dropped.
                this.TotalElapsedHours = (int)TimeElapsed.Value.TotalHours;
                // Minutes is the component, not the total, so 26 hours 5 minutes gives 5 here,
                // matching the 26 taken from TotalHours.
                this.TotalElapsedMinutes = TimeElapsed.Value.Minutes;
            }

            // A null incomplete flag counts as complete.
            this.IsInComplete = this.PsfIsIncompleteEvent == true;
            // The "0#:" format pads to at least two digits and adds the colon, so 26 h 5 min shows
            // as "26:05" and 3 h 7 min as "03:07". When elapsed time is not visible the text is
            // null, not "00:00".
            this.EllapsedTime = this.IsTimeElapsedVisible ? this.TotalElapsedHours.ToString("0#:") + TotalElapsedMinutes.ToString("0#") : null;
        }

        /// <summary>
        /// Runs only from the TimeElapsed setter after a real change. Setting the hour and minute
        /// fields raises their own notifications as well as the two raised at the end.
        /// </summary>
        private void OnTimeElapsedChanged()
        {
            if (TimeElapsed.HasValue)
            {
                // This repeats the split done at initialisation, so the hour and minute fields
                // stay in step with TimeElapsed after every edit.
                this.TotalElapsedHours = (int)TimeElapsed.Value.TotalHours;
                this.TotalElapsedMinutes = TimeElapsed.Value.Minutes;
            }
            else
            {
                // A cleared elapsed time resets both parts to zero so stale values from an earlier
                // edit are not shown.
                this.TotalElapsedHours = 0;
                this.TotalElapsedMinutes = 0;
            }

            // The hour and minute fields feed both of these properties, so they are raised after
            // the split is done.
            RaisePropertyChanged(() => this.IsTimeElapsedVisible);
            RaisePropertyChanged(() => this.EllapsedTime);
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Each command is created on first read with ??= and the same instance is returned until
        /// Cleanup nulls the field.
        /// </summary>
        private RelayCommand? _viewDocumentCommand;
        public RelayCommand ViewDocumentCommand
        {
            get
            {
                // Built without a can-execute predicate, so the command can run whenever it is
                // bound.
                return _viewDocumentCommand ??= new RelayCommand(ViewDocument);
            }
        }

        private RelayCommand? _openVerificationDetailsCommand;
        public RelayCommand OpenVerificationDetailsCommand
        {
            get
            {
                // Runs GetVerificationDetails, which starts the asynchronous load and returns at
                // once.
                return _openVerificationDetailsCommand ??= new RelayCommand(GetVerificationDetails);
            }
        }

        private RelayCommand? _openEventVerificationWizardCommand;
        public RelayCommand OpenEventVerificationWizardCommand
        {
            get
            {
                // Runs OpenEventVerificationWizardDetails, which starts the wizard fetch and
                // navigation without waiting for them.
                return _openEventVerificationWizardCommand ??= new RelayCommand(OpenEventVerificationWizardDetails);
            }
        }

        private RelayCommand? _showDataCorrectionHistoryCommand;

        public RelayCommand ShowDataCorrectionHistoryCommand
        {
            get
            {
                // Runs synchronously; it only builds a request and navigates.
                return _showDataCorrectionHistoryCommand ??= new RelayCommand(ShowDataCorrectionHistory);
            }
        }

        /// <summary>
        /// Describes this event to the attachments popup; ParentId is this wrapper's ID, and the
        /// shore-power flag comes from comparing PpfId with that enum's key value.
        /// </summary>
        private void ViewDocument()
        {
            var parameter = new VoyageAttachmentParameter
            {
                EventId = this.EventId,
                EventName = this.EventName,
                FromDate = this.FromDate,
                ToDate = this.ToDate,
                ParentId = this.ID,
                VesselId = vesselId,
                IsFromCharterCruise = false,
                IsShorePowerEvent = this.PpfId == EnumsHelper.GetKeyValue(PortEventType.ShorePower) // PlkId: 25 - Shore Power (If Using)
            };

            // Navigation uses this view model's NavigationContext, so the popup opens in the same
            // navigation scope.
            VMService.ModuleNavigationService.VoyageReporting.NavigateAttachmentsPopupView(this.NavigationContext, parameter);
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Copies the given column definitions into new read-only columns for this vessel, then
        /// fills each column's cell from the entity's fuel consumption rows. Entity must be set
        /// whenever non-empty columns are passed, because the entity's rows are read without a null
        /// check.
        /// </summary>
        private void SetColumnList(SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>? genericColumns)
        {
            if (genericColumns != null && genericColumns.Any())
            {
                // The old collection is cleared before it is replaced, and nothing is changed when
                // the incoming list is null or empty, so the previous columns then stay in place.
                this.Columns?.Clear();
                // Each column is a new object, so later changes to the incoming list do not reach
                // these columns. IsReadOnly is forced to true whatever the source column says.
                this.Columns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(this.NavigationContext,
                  genericColumns.Select(x => new BunkeringFuelAdditionalColumn(this.NavigationContext)
                  {
                      VesselId = vesselId,
                      Identifier = x.Identifier,
                      PlkId = x.PlkId,
                      PlkDescription = x.PlkDescription,
                      PlkName = x.PlkName,
                      Header = x.Header,
                      HeaderGroupNameWrapping = x.HeaderGroupNameWrapping,
                      HeaderGroupName = x.HeaderGroupName,
                      HeaderGroupText = x.HeaderGroupText,
                      ContentTemplate = x.ContentTemplate,
                      IsReadOnly = true
                  }));

                // Cell values are filled only when both columns and consumption rows exist;
                // otherwise the new columns keep their default cell values.
                if (this.Columns != null && this.Columns.Any() && this.Entity.FuelConsumptions != null && this.Entity.FuelConsumptions.Any())
                {
                    // Columns whose HeaderGroupName is neither "ConsumptionGroup" nor "ROBGroup"
                    // keep their default CellValue. For example, with rows Fuel A = 5 and ROB A =
                    // 9, a consumption column "A" gets 5 and a ROB column "A" gets 9.
                    foreach (var column in this.Columns)
                    {
                        // Consumption columns take values from fuel rows and remaining-on-board
                        // columns from ROB rows, matched by RobType against the column identifier.
                        // If several rows match, the last one wins; a null value is shown as zero.
                        if (column != null && !string.IsNullOrWhiteSpace(column.HeaderGroupName) && column.HeaderGroupName == "ConsumptionGroup")
                        {
                            // The fuel rows are filtered again for every consumption column,
                            // selected by comparing AttributeType with the Fuel attribute's key
                            // value.
                            var fuelGroup = this.Entity.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.Fuel)).ToList();
                            foreach (var fuel in fuelGroup)
                            {
                                if (fuel.RobType == column.Identifier)
                                {
                                    column.CellValue = fuel.Value ?? 0;
                                }
                            }
                        }
                        if (column != null && !string.IsNullOrWhiteSpace(column.HeaderGroupName) && column.HeaderGroupName == "ROBGroup")
                        {
                            // Same filtering as the consumption branch, but on the ROB attribute's
                            // key value.
                            var robGroup = this.Entity.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.ROB)).ToList();
                            foreach (var rob in robGroup)
                            {
                                if (rob.RobType == column.Identifier)
                                {
                                    column.CellValue = rob.Value ?? 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads verification details into VerificationDetails. A cancelled request leaves the
        /// response null, so nothing is cached and the next call tries again.
        /// </summary>
        private async Task GetVerificationDetailsAsync()
        {
            // Details are fetched once and cached; later calls reuse the loaded view model until
            // Cleanup clears it.
            if (this.VerificationDetails == null)
            {
                EventVerificationDetailsResponse? response = null;

                // Any earlier request sharing this token is cancelled first, so only the latest
                // request can complete.
                this.ReleaseCurrentCancelationToken();

                // The token obtained after the release is the one passed to the query below.
                var token = this.GetCurrentCancellationToken();

                // Raised before the try, so the finally block always pairs with it.
                this.AddIsBusy();

                try
                {
                    EventVerificationDetailsRequest request = new()
                    {
                        vesId = vesselId,
                        psfId = EventId,
                        posId = positionListId,
                        plaId = PpfId
                    };

                    // Cancellation surfaces as OperationCanceledException, which is swallowed
                    // below; the response then stays null.
                    response = await this.VMService.DataService.ClassSocietyIntegration.GetEventVerificationDetailsQuery(request, token);
                }

                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy counter is released whether the call succeeds, is cancelled or
                    // fails, so each AddIsBusy is balanced.
                    this.RemoveIsBusy();
                }

                if (response != null)
                {
                    // Setting the property raises VerificationDetails change notification, which
                    // is the only signal that the load has finished.
                    this.VerificationDetails = new EventVerificationDetailsResponseViewModel(response, this.NavigationContext);
                }
            }
        }

        private async Task OpenEventVerificationWizardDetailsAsync()
        {
            // Unlike the verification details, the wizard data is fetched again each time the
            // wizard is opened. It shares the same cancellation token, so starting one request
            // cancels the other.
            await GetViewNameAsync();

            // If the fetch was cancelled or returned nothing, the wizard data from an earlier
            // successful fetch is still used.
            if (_wizardData != null)
            {
                // Opens the dialog in view mode, as if from verification history, carrying the
                // event's verification status as StatusId.
                VoyageListParameter parameter = new()
                {
                    VesselId = vesselId,
                    PsfId = EventId,
                    DvrId = this.DvrId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = PlkIdEventVerificationStatus
                };

                // The view to open comes from the server response, so the dialog shown depends on
                // the event's verification data.
                this.VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, _wizardData.ViewName, parameter);
            }
        }
        /// <summary>
        /// Sends the same request as GetVerificationDetailsAsync but stores the result in
        /// _wizardData, so the two caches never overwrite each other.
        /// </summary>
        private async Task GetViewNameAsync()
        {
            EventVerificationDetailsResponse? response = null;

            // This fetch does not set the busy indicator.
            this.ReleaseCurrentCancelationToken();

            var token = this.GetCurrentCancellationToken();

            try
            {
                // Maps vesselId, EventId, positionListId and PpfId into the request in the same
                // way as GetVerificationDetailsAsync.
                EventVerificationDetailsRequest request = new()
                {
                    vesId = vesselId,
                    psfId = EventId,
                    posId = positionListId,
                    plaId = PpfId
                };

                response = await this.VMService.DataService.ClassSocietyIntegration.GetEventVerificationDetailsQuery(request, token);
            }

            catch (OperationCanceledException)
            {
            }

            if (response != null)
            {
                // Replaced only on a non-null response; a cancelled fetch keeps the previous
                // wizard data.
                _wizardData = new EventVerificationDetailsResponseViewModel(response, this.NavigationContext);
            }
        }

        /// <summary>
        /// Requests comment-change history for this event and vessel. The source is always the
        /// PortStayLog description, whatever the event type.
        /// </summary>
        private void ShowDataCorrectionHistory()
        {
            var dataCorrectionRequest = new GetDataCorrectionHistoryRequest
            {
                RecId = this.EventId,
                VesId = this.vesselId,
                PDASource = EnumsHelper.GetDescription(PosLogTableName.PortStayLog),
                ActionType = EnumsHelper.GetKeyValue(DataCorrectionLogActionType.CommentChanges)
            };

            this.VMService.ModuleNavigationService.VoyageReporting.NavigateToDataCorrectionReasonHistoryDialog(NavigationContext, dataCorrectionRequest);

        }
        /// <summary>
        /// Reads the entity passed in rather than this.Entity, so a caller can build the tooltip
        /// for an entity before or after it is assigned.
        /// </summary>
        private void SetDelayTooltipDescription(PortCallLocationEventDetail? entity)
        {
            // A tooltip with details is built only for a delayed event that has both a duration
            // and a non-blank reason; in any other case it just reads "Delay".
            if (entity != null && entity.IsDelay && entity.DelayDuration.HasValue && !string.IsNullOrWhiteSpace(entity.DelayReason))
            {
                // DelayDuration is treated as minutes. For example, 125 gives "Delayed: 2 Hrs 5
                // mins - " followed by the reason.
                TimeSpan diff = TimeSpan.FromMinutes((double)(decimal)entity.DelayDuration!);
                // Fractional minutes survive the conversion and are dropped only in
                // GetDelayDescription, so 90.5 gives "1 Hr 30 mins".
                string delayDescription = GetDelayDescription(diff);
                TooltipDelay = "Delayed: " + delayDescription + " - " + entity.DelayReason;
            }
            else
            {
                TooltipDelay = "Delay";
            }
        }

        private string GetDelayDescription(TimeSpan diff)
        {
            // The absolute value is taken so a negative duration reads the same as a positive one.
            // A zero duration gives an empty description.
            double totalMinutes = Math.Abs(diff.TotalMinutes);
            // A duration under one minute, such as 0.5, passes this check, but both parts then
            // come to zero and an empty string is returned. The tooltip then reads "Delayed:  - "
            // plus the reason.
            if (totalMinutes <= 0) return string.Empty;

            // Fractions of a minute are dropped. For example, 61.9 minutes gives "1 Hr 1 min", and
            // exactly 60 gives "1 Hr" because the trailing space is trimmed.
            int hours = (int)(totalMinutes / 60);
            int minutes = (int)(totalMinutes % 60);
            string retVal = "";

            // The trailing space joins the minutes part, so 125 gives "2 Hrs 5 mins" and 60 gives
            // "1 Hr " before trimming.
            if (hours > 0) retVal = retVal + hours.ToString() + (hours == 1 ? " Hr " : " Hrs ");
            if (minutes > 0) retVal = retVal + minutes.ToString() + (minutes == 1 ? " min" : " mins");

            return retVal.Trim();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Child view models and cached commands are released before base cleanup, so their getters
        /// would create new commands if used again.
        /// </summary>
        public override void Cleanup()
        {
            // The child view model is cleaned up before its reference is dropped, so it can
            // release its own resources.
            if (_verificationDetails != null)
            {
                _verificationDetails.Cleanup();
                _verificationDetails = null;
            }

            _openVerificationDetailsCommand = null;
            _openEventVerificationWizardCommand = null;
            // The wizard data is dropped by reference only; VerificationDetails is the child
            // cleaned up here.
            _wizardData = null;
            _viewDocumentCommand = null;
            if (_showDataCorrectionHistoryCommand != null)
            {
                _showDataCorrectionHistoryCommand = null;
            }
            // Base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hooks for the DelayDuration setter. The implementing declarations may sit in another
        /// part of this partial class; without them the calls do nothing.
        /// </summary>
        partial void OnDelayDurationChanging(ref decimal? value);
        partial void OnDelayDurationChanged();

        /// <summary>
        /// Plain settable field that raises change notification on every set, even for an unchanged
        /// value. Writing it does not change TimeElapsed.
        /// </summary>
        public int TotalElapsedHours
        {
            get { return _totalElapsedHours; }
            set
            {
                _totalElapsedHours = value;
                RaisePropertyChanged(() => TotalElapsedHours);
            }
        }

        public int TotalElapsedMinutes
        {
            get { return _totalElapsedMinutes; }
            set
            {
                _totalElapsedMinutes = value;
                RaisePropertyChanged(() => TotalElapsedMinutes);
            }
        }

        /// <summary>
        /// True only when PsfIsIncompleteEvent was true at initialisation; both false and null give
        /// false.
        /// </summary>
        public bool IsInComplete
        {
            get { return _isInComplete; }
            set
            {
                _isInComplete = value;
                RaisePropertyChanged(() => IsInComplete);
            }
        }

        /// <summary>
        /// Holds the name "BrushRed" or "BrushBlack" as set in OnInitialised, not a brush object.
        /// </summary>
        public string? FieldColor
        {
            get { return _fieldColor; }
            set
            {
                _fieldColor = value;
                RaisePropertyChanged(() => FieldColor);
            }
        }

        /// <summary>
        /// Formatted hours and minutes such as "26:05", or null when elapsed time is not visible.
        /// </summary>
        public string? EllapsedTime
        {
            get { return _ellapsedTime; }
            set
            {
                _ellapsedTime = value;
                RaisePropertyChanged(() => EllapsedTime);
            }
        }

        /// <summary>
        /// Replaced as a whole by SetColumnList, which raises Columns change so bindings pick up
        /// the new collection.
        /// </summary>
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>? Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// A non-null value makes GetVerificationDetailsAsync skip the fetch; Cleanup cleans it up
        /// and sets it back to null.
        /// </summary>
        public EventVerificationDetailsResponseViewModel? VerificationDetails
        {
            get { return _verificationDetails; }
            set
            {
                _verificationDetails = value;
                RaisePropertyChanged(() => VerificationDetails);
            }
        }

        /// <summary>
        /// Tooltip text set by SetDelayTooltipDescription; it stays null until that method runs.
        /// </summary>
        public string? TooltipDelay
        {
            get { return _tooltipDelay; }
            set
            {
                _tooltipDelay = value;
                RaisePropertyChanged(() => TooltipDelay);
            }
        }

        /// <summary>
        /// Compared with enum key values to choose the colour and the shore-power flag, and sent as
        /// plaId in verification requests; it reads null when there is no entity.
        /// </summary>
        public string PpfId
        {
            get { return Entity != null ? Entity.PpfId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PpfId);
                }
            }
        }

        /// <summary>
        /// Decides at initialisation whether the elapsed-time text is built; OnTimeElapsedChanged
        /// raises it again after each edit.
        /// </summary>
        public bool IsTimeElapsedVisible
        {
            get { return Entity != null ? Entity.IsTimeElapsedVisible : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTimeElapsedVisible, value))
                    {
                        Entity.IsTimeElapsedVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTimeElapsedVisible);
                }
            }
        }

        /// <summary>
        /// Sent as psfId in verification requests, as PsfId in the wizard parameter, as RecId in
        /// the correction history request, and passed to the attachments popup.
        /// </summary>
        public string EventId
        {
            get { return Entity != null ? Entity.EventId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventId);
                }
            }
        }

        public string EventName
        {
            get { return Entity != null ? Entity.EventName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventName);
                }
            }
        }

        /// <summary>
        /// Used by almost every outgoing request and copied onto each built column; it reads null
        /// when there is no entity.
        /// </summary>
        public string vesselId
        {
            get { return Entity != null ? Entity.vesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.vesselId, value))
                    {
                        Entity.vesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.vesselId);
                }
            }
        }

        /// <summary>
        /// Used only as posId in the two verification requests.
        /// </summary>
        public string positionListId
        {
            get { return Entity != null ? Entity.positionListId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.positionListId, value))
                    {
                        Entity.positionListId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.positionListId);
                }
            }
        }

        /// <summary>
        /// Used only in the wizard parameter.
        /// </summary>
        public string DvrId
        {
            get { return Entity != null ? Entity.DvrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DvrId, value))
                    {
                        Entity.DvrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DvrId);
                }
            }
        }

        /// <summary>
        /// Passed to the wizard as StatusId.
        /// </summary>
        public string PlkIdEventVerificationStatus
        {
            get { return Entity != null ? Entity.PlkIdEventVerificationStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdEventVerificationStatus, value))
                    {
                        Entity.PlkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdEventVerificationStatus);
                }
            }
        }

        /// <summary>
        /// Starts the asynchronous load and returns at once; the task is kept in a local and not
        /// awaited, so the command finishes before the data arrives.
        /// </summary>
        private void GetVerificationDetails()
        {
            var task = GetVerificationDetailsAsync();
        }

        /// <summary>
        /// Starts the wizard fetch and navigation without awaiting them, so the dialog opens only
        /// after the fetch completes.
        /// </summary>
        private void OpenEventVerificationWizardDetails()
        {
            var task = OpenEventVerificationWizardDetailsAsync();
        }
    }
}
