/*
 * Wraps a PortCallHeaderDetails entity for binding. The entity-backed properties read through to
 * it and write back, marking the wrapper dirty only on a real change, while FromDate, FromStatus
 * and the two date labels are derived from the entity's Events list. Each navigation command
 * builds a parameter set from these properties, hands it to a VMService.ModuleNavigationService
 * target and then invokes OnButtonClicked so the host can react. Charter details are fetched
 * asynchronously by PosId under a busy count and a cancellation token, and stored in a child view
 * model that Cleanup releases together with the commands and the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This object contains a collection of port call and related port call information details
    /// </summary>
    public partial class PortCallHeaderDetailsViewModel : BaseEntityWrapper<PortCallHeaderDetails>
    {
        /// <summary>
        /// These flags are read by the lazily built commands below and all start false. Each is
        /// read only once, when its command is first created, so setting one afterwards changes
        /// nothing for a command that already exists.
        /// </summary>
        private bool _canOpenPortServices;
        private bool _canGetCharterDetails;
        private bool _canOpenPortCall;
        private bool _canOpenVoyageReporting;
        private bool _canOpenPortPlanning;
        /// <summary>
        /// Poscid
        /// </summary>
        public string PosId
        {
            // Returns null when no entity is wrapped. Every entity-backed property below follows
            // this read-through pattern, with default(T), false or 0 as the empty value.
            get { return Entity != null ? Entity.PosId : null; }
            set
            {
                // Without an entity the assignment is dropped silently, with neither dirty marking
                // nor change notification.
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so assigning null over null, or
                    // the same string again, does not mark the wrapper dirty.
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings refresh on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// Country Code (ex. PH)
        /// </summary>
        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        /// <summary>
        /// Port Identifier (ex. 00146)
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        /// <summary>
        /// Port Name (ex. Manila)
        /// </summary>
        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// Eosp Date (May 25, 2023 12:00nn)
        /// </summary>
        public DateTime? EospDate
        {
            // A nullable date comes back as null both when the entity has none and when no entity
            // is wrapped; callers cannot tell the two cases apart.
            get { return Entity != null ? Entity.EospDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // For a nullable struct, object.Equals compares the boxed values, so two equal
                    // dates count as unchanged and null versus a date counts as a change.
                    if (!object.Equals(Entity.EospDate, value))
                    {
                        Entity.EospDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EospDate);
                }
            }
        }

        /// <summary>
        /// Etd Date (May 25, 2023 12:00nn)
        /// </summary>
        public DateTime? EtdDate
        {
            get { return Entity != null ? Entity.EtdDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EtdDate, value))
                    {
                        Entity.EtdDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtdDate);
                }
            }
        }

        /// <summary>
        /// Activity Identifier (ex. 1422-2306)
        /// </summary>
        public string ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }

        /// <summary>
        /// Activity Name
        /// </summary>
        public string ActivityName
        {
            get { return Entity != null ? Entity.ActivityName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }

        /// <summary>
        /// Charter Identifier (ex. 0090a7e5-4612-48c3-ad60-0bd3a80346ea)
        /// </summary>
        public string CharterId
        {
            get { return Entity != null ? Entity.CharterId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterId);
                }
            }
        }

        /// <summary>
        /// Vessel Identifier (ex. a9174168-5d7c-49a7-b4a6-33e2d097c542)
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        /// <summary>
        /// Has Port Agent (ex. True)
        /// </summary>
        public bool HasPortAgent
        {
            // Without an entity this reads false, the same as an entity whose flag is false.
            get { return Entity != null ? Entity.HasPortAgent : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPortAgent, value))
                    {
                        Entity.HasPortAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasPortAgent);
                }
            }
        }

        /// <summary>
        /// Is Editable (ex. False)
        /// </summary>
        public bool IsEditable
        {
            // IsEditable also feeds both edit flags of the parameter built in OpenPortCall.
            get { return Entity != null ? Entity.IsEditable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEditable, value))
                    {
                        Entity.IsEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEditable);
                }
            }
        }

        /// <summary>
        /// Charter Company Code
        /// </summary>
        public string CharterCompanyCode
        {
            get { return Entity != null ? Entity.CharterCompanyCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterCompanyCode, value))
                    {
                        Entity.CharterCompanyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterCompanyCode);
                }
            }
        }

        /// <summary>
        /// Charter Vessel
        /// </summary>
        public string CharterVessel
        {
            get { return Entity != null ? Entity.CharterVessel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVessel);
                }
            }
        }


        /// <summary>
        /// Charter Type (ex. TC)
        /// </summary>
        public string CharterType
        {
            get { return Entity != null ? Entity.CharterType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterType);
                }
            }
        }

        /// <summary>
        /// Charter Number (ex. 2207-5282)
        /// </summary>
        public string CharterNumber
        {
            get { return Entity != null ? Entity.CharterNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterNumber);
                }
            }
        }

        /// <summary>
        /// Charter Voyage (ex. 1)
        /// </summary>
        public int? CharterVoyage
        {
            // GetOfficeName appends the voyage only when it has a value, so a null voyage just
            // shortens the office name.
            get { return Entity != null ? Entity.CharterVoyage : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVoyage, value))
                    {
                        Entity.CharterVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVoyage);
                }
            }
        }

        /// <summary>
        /// Is Port Has Alert (ex. True)
        /// </summary>
        public bool? HasPortAlert
        {
            // Unlike HasPortAgent this flag is tri-state. Null means either the entity holds no
            // value or no entity is wrapped.
            get { return Entity != null ? Entity.HasPortAlert : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPortAlert, value))
                    {
                        Entity.HasPortAlert = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasPortAlert);
                }
            }
        }

        /// <summary>
        /// Number of Agents in PosId (ex. 1)
        /// </summary>
        public int NumberOfAgents
        {
            // Zero is returned both for an entity with no agents and for no entity at all.
            get { return Entity != null ? Entity.NumberOfAgents : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfAgents, value))
                    {
                        Entity.NumberOfAgents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfAgents);
                }
            }
        }

        /// <summary>
        /// Is port is key hub port
        /// </summary>
        public bool IsKeyHubPort
        {
            get { return Entity != null ? Entity.IsKeyHubPort : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsKeyHubPort, value))
                    {
                        Entity.IsKeyHubPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsKeyHubPort);
                }
            }
        }

        /// <summary>
        /// Last acknowledge date on vessel for all reported events
        /// </summary>
        public DateTime? LastAcknowledgeDateOnVessel
        {
            get { return Entity != null ? Entity.LastAcknowledgeDateOnVessel : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAcknowledgeDateOnVessel, value))
                    {
                        Entity.LastAcknowledgeDateOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastAcknowledgeDateOnVessel);
                }
            }
        }

        /// <summary>
        /// Last acknowledge date on office for all reported events
        /// </summary>
        public DateTime? LastAcknowledgeDateOnOffice
        {
            get { return Entity != null ? Entity.LastAcknowledgeDateOnOffice : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAcknowledgeDateOnOffice, value))
                    {
                        Entity.LastAcknowledgeDateOnOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastAcknowledgeDateOnOffice);
                }
            }
        }


        /// <summary>
        /// This is from Activity Table StartDate
        /// </summary>
        public DateTime? StartDate
        {
            // StartDate and EndDate drive the window sent to port planning. Missing values are
            // filled with defaults in OpenPortPlanning, not here.
            get { return Entity != null ? Entity.StartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// This is from Activity Table EndDate
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// SetDates assigns this the date of the chosen report event, or failing that the later of
        /// EospDate and EtdDate. The setter is private, so only this class changes it.
        /// </summary>
        private DateTime? _fromDate;
        public DateTime? FromDate { get { return _fromDate; } private set { Set(() => FromDate, ref _fromDate, value); } }

        private string _fromStatus;
        /// <summary>
        /// SetDateLabels runs on every assignment, even when Set finds the value unchanged, so
        /// assigning FromStatus is what refreshes the start and end labels.
        /// </summary>
        public string FromStatus { get { return _fromStatus; } private set { Set(() => FromStatus, ref _fromStatus, value); SetDateLabels(); } }

        /// <summary>
        /// These defaults stand until SetDateLabels finds at least one event. They equal what
        /// GetStatus yields for an actual COSP event and an estimated FAOP event.
        /// </summary>
        private string _startDateLabel = "E.O.S.P.";
        public string StartDateLabel { get { return _startDateLabel; } set { Set(() => StartDateLabel, ref _startDateLabel, value); } }

        private string _endDateLabel = "ETS";
        public string EndDateLabel { get { return _endDateLabel; } set { Set(() => EndDateLabel, ref _endDateLabel, value); } }

        /// <summary>
        /// This instance owns the child: Cleanup calls its Cleanup and clears the field.
        /// </summary>
        private PortCharterDetailViewModel _charterDetails;

        /// <summary>
        /// Commands are created on first access, and the second argument is the matching flag's
        /// value at that moment only. Cleanup clears the backing fields, so a later access builds a
        /// fresh command with the flag's value at that time.
        /// </summary>
        public RelayCommand OpenPortServicesCommand { get { return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices, CanOpenPortServices)); } }
        /// <summary>
        /// Built with the execute action alone, unlike the other commands.
        /// </summary>
        public RelayCommand ShowAgentInformationCommand { get { return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation)); } }
        public RelayCommand GetCharterDetailsCommand { get { return _getCharterDetailsCommand ?? (_getCharterDetailsCommand = new RelayCommand(GetCharterDetails, CanGetCharterDetails)); } }
        public RelayCommand OpenPortCallCommand { get { return _openPortCallCommand ?? (_openPortCallCommand = new RelayCommand(OpenPortCall, CanOpenPortCall)); } }
        public RelayCommand OpenVoyageReportingCommand { get { return _openVoyageReportingCommand ?? (_openVoyageReportingCommand = new RelayCommand(OpenVoyageReporting, CanOpenVoyageReporting)); } }
        public RelayCommand OpenPortPlanningCommand { get { return _openPortPlanningCommand ?? (_openPortPlanningCommand = new RelayCommand(OpenPortPlanning, CanOpenPortPlanning)); } }
        private RelayCommand _openPortServicesCommand;
        private RelayCommand _showAgentInformationCommand;
        private RelayCommand _getCharterDetailsCommand;
        private RelayCommand _openPortCallCommand;
        private RelayCommand _openVoyageReportingCommand;
        private RelayCommand _openPortPlanningCommand;



        /// <summary>
        /// This is an event fired when the navigation button on the expander is clicked
        /// </summary>
        public Action OnButtonClicked;

        /// <summary>
        /// Constructor with entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public PortCallHeaderDetailsViewModel(PortCallHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both constructors end with OnInitialised. This one wraps the given entity and passes
            // false as the third base argument.
            OnInitialised();

        }

        /// <summary>
        /// Constructor without entity
        /// </summary>
        /// <param name="context"></param>
        public PortCallHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortCallHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
            // Starts from a new empty PortCallHeaderDetails, so the getters return that entity's
            // defaults rather than the no-entity fallbacks. This constructor passes true as the
            // third base argument.
            OnInitialised();
        }

        /// <summary>
        /// Derives FromDate and FromStatus from the entity's events, and fills EospDate and EtdDate
        /// from the first and last events when they are still null. Nothing happens when the list
        /// is null or empty.
        /// </summary>
        private void SetDates()
        {

            if (Entity != null && Entity.Events != null && Entity.Events.Any())
            {
                // Actual events take priority. When any event is not estimated, the latest actual
                // one by EventDate is chosen, because an ascending OrderBy puts it last. Otherwise
                // the earliest estimated event that has a date is chosen. Example: actual events
                // at 08:00 and 14:00 plus an estimate at 20:00 pick the 14:00 event; with only
                // estimates at 20:00 and 22:00, the 20:00 one is picked. A null EventDate sorts
                // first, so an undated actual event is chosen only when every actual event is
                // undated.
                var fromReportEvent = Entity.Events.Any(obj => !obj.IsEstimatedEventDate) ? Entity.Events.Where(obj => !obj.IsEstimatedEventDate).OrderBy(obj => obj.EventDate).LastOrDefault() : Entity.Events.Where(obj => obj.EventDate.HasValue).OrderBy(obj => obj.EventDate).FirstOrDefault();


                // The ?? keeps dates already on the entity; only missing ones are taken from the
                // first and last events in list order, not in date order. These assignments go
                // through the property setters, so they can mark the wrapper dirty.
                EospDate = EospDate ?? Entity.Events.FirstOrDefault().EventDate;
                EtdDate = EtdDate ?? Entity.Events.LastOrDefault().EventDate;
                // With no chosen event, the later of the two dates is used. A lifted > is false
                // when either side is null, so a null EospDate yields EtdDate, which may itself be
                // null. Example: EOSP 10:00 and ETD 18:00 give 18:00.
                FromDate = fromReportEvent != null ? fromReportEvent.EventDate : (EospDate > EtdDate ? EospDate : EtdDate);

                // Assigning FromStatus also triggers SetDateLabels through its setter, so the
                // labels are refreshed here too.
                FromStatus = GetStatus(fromReportEvent);
            }
        }

        private void OpenPortCall()
        {
            // IsEditable governs both whether the view can be edited and whether the activity type
            // may be changed.
            var parameter = new VoyageListParameter()
            {
                VesselId = VesselId,
                PosId = PosId,
                CanEditView = IsEditable,
                CanModifyActivityType = IsEditable,
            };
            VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, parameter);
            // The callback fires only after navigation returns, so a throwing navigation call
            // skips it.
            RaiseOnButtonClicked();
        }

        private void OpenPortPlanning()
        {
            // Defaults keep the window filled when activity dates are missing. With no StartDate
            // the start is one month before now, keeping the current time of day; with no EndDate
            // the end is one day after the start. Example: both dates null give a one-day window
            // starting a month ago.
            var startDate = StartDate.HasValue ? StartDate.Value : DateTime.Now.AddMonths(-1);
            var endDate = EndDate.HasValue ? EndDate.Value : startDate.AddDays(1);

            // The values travel by string key, with CharterVessel sent under the VesselName key.
            var parameter = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "VesselName", CharterVessel },
                { "PosId", PosId },
                { "StartDate", startDate },
                { "EndDate", endDate }
            };
            VMService.ModuleNavigationService.PortPlanning.NavigatePortPlanning(parameter);
            RaiseOnButtonClicked();
        }

        private void OpenVoyageReporting()
        {
            // The filter window starts at midnight on the ETD day and ends one month after the
            // EOSP day, or one month after the ETD day when EOSP is missing; with no ETD the start
            // is null. Example: ETD on day 3 and EOSP on day 5 give day 3 to day 5 of the next
            // month. VesselDetail carries only the vessel Id.
            var parameter = new VoyageListParameter()
            {
                FilterStartDate = EtdDate == null ? null : EtdDate.Value.Date,
                FilterEndDate = EospDate == null ?
                (EtdDate == null ? null : EtdDate.Value.Date.AddMonths(1))
                : EospDate.Value.Date.AddMonths(1),
                VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = VesselId },
                VesselId = VesselId,
                PosId = PosId,
                PlaId = ActivityId,
                IsAutoViewOpen = false
            };

            var voyageReporting = VMService.ModuleNavigationService.VoyageReporting;
            voyageReporting.NavigateStart(parameter);
            RaiseOnButtonClicked();
        }

        /// <summary>
        /// Labels come from the first and last events in list order, the same events SetDates uses
        /// for its fallback EOSP and ETD dates. With no events, the previous labels remain.
        /// </summary>
        private void SetDateLabels()
        {
            if (Entity != null && Entity.Events != null && Entity.Events.Any())
            {
                // GetStatus returns null for a status it does not map, so a label can become null
                // here.
                StartDateLabel = GetStatus(Entity.Events.FirstOrDefault());
                EndDateLabel = GetStatus(Entity.Events.LastOrDefault());
            }
        }

        /// <summary>
        /// Maps an event's status and estimated flag to a short label: the estimate abbreviation
        /// when the date is estimated, the actual one otherwise. Example: a BERTHED event gives ETB
        /// if estimated and BTHD if actual.
        /// </summary>
        private string GetStatus(PositionListPreviewEvent reportEvent)
        {
            if (reportEvent != null)
            {

                switch (reportEvent.Status)
                {
                    case PositionListEventStatus.COSP:
                        return reportEvent.IsEstimatedEventDate ? "ETA" : "E.O.S.P.";
                    case PositionListEventStatus.FAOP:
                        return reportEvent.IsEstimatedEventDate ? "ETS" : "F.A.O.P.";
                    case PositionListEventStatus.BERTHED:
                        return reportEvent.IsEstimatedEventDate ? "ETB" : "BTHD";
                    case PositionListEventStatus.UNBERTHED:
                        return reportEvent.IsEstimatedEventDate ? "ETD BRTH" : "UNBTHD";
                }
            }

            // A missing event reads as ETA, while an event whose status is none of the four mapped
            // ones yields null.
            return (reportEvent == null) ? "ETA" : null;
        }

        /// <summary>
        /// Get Office name fromt he charter Id.
        /// If null, NO CHARTER is return
        /// Else, Format: COMPANY CODE/VESSELNAME/CHARTERTYPE/CHARTERNUMBER/CHARTERVOYAGE
        /// </summary>
        /// <returns></returns>
        private string GetOfficeName()
        {
            // A blank or whitespace-only CharterId returns the literal No Charter, whatever the
            // other charter fields hold.
            if (String.IsNullOrWhiteSpace(CharterId))
            {
                return "No Charter";
            }
            else
            {
                var name = String.Empty;
                // Starts with the company code as it is. If that code is null, the result begins
                // with a slash; for example, vessel V and type TC give /V/TC.
                name = CharterCompanyCode;

                // Each part is appended only when present, so missing parts shorten the name
                // instead of leaving empty segments. Example: company ABC, vessel V, type TC,
                // number 2207-5282 and voyage 1 give ABC/V/TC/2207-5282/1.
                if (!String.IsNullOrWhiteSpace(CharterVessel))
                {
                    name = name + "/" + CharterVessel;
                }

                if (!String.IsNullOrWhiteSpace(CharterType))
                {
                    name = name + "/" + CharterType;
                }

                if (!String.IsNullOrWhiteSpace(CharterNumber))
                {
                    name = name + "/" + CharterNumber;
                }

                if (CharterVoyage.HasValue)
                {
                    name = name + "/" + Convert.ToString(CharterVoyage.Value);
                }
                return name;
            }
        }

        /// <summary>
        /// Get full port name in <para> (COUNTRY CODE) - (PORT NAME)</para>
        /// </summary>
        /// <returns></returns>
        private string GetFullPortName()
        {
            // The separator is added only when both parts are present. PH and Manila give PH -
            // Manila, Manila alone gives Manila, and neither gives an empty string.
            var name = string.Empty;
            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                name += CountryCode;
            }

            if (!string.IsNullOrWhiteSpace(CountryCode) && !string.IsNullOrWhiteSpace(PortName))
            {
                name += " - ";
            }

            if (!String.IsNullOrWhiteSpace(PortName))
            {
                name += PortName;

            }

            return name;
        }

        /// <summary>
        /// Runs the charter lookup for the current PosId and stores the result in CharterDetails.
        /// The busy count is raised first and lowered in finally, so it stays balanced whether the
        /// call succeeds, is cancelled or throws.
        /// </summary>
        private async Task GetCharterDetailsAsync()
        {
            AddIsBusy();

            // The previous token is released before a new one is created, so each call works with
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PortCharterDetail charterDetails = null;
            try
            {

                // With a blank PosId no request is made; charterDetails stays null and only the
                // busy count and the callback are touched.
                if (!string.IsNullOrWhiteSpace(PosId))
                {
                    charterDetails = await VMService.DataService.PortPlanningService.GetCharterDetailsByPosId(PosId, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty lookup leaves the existing CharterDetails in place rather than
            // clearing it.
            if (charterDetails != null)
            {
                // The new child view model shares this instance's NavigationContext.
                CharterDetails = new PortCharterDetailViewModel(charterDetails, NavigationContext);
            }

            // Runs on every path that does not throw, including a blank PosId or a cancelled
            // request; any other exception leaves the method before this point.
            RaiseOnButtonClicked();
        }

        private void OpenPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
            RaiseOnButtonClicked();
        }

        /// <summary>
        /// All four tab flags are fixed to true, and ParentId is this wrapper's ID. PosIdList holds
        /// only this port call's PosId, and that entry is null when PosId is.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", VesselId },
                { "PortId", PortId },
                { "HasAlertTab", true },
                { "HasCompaniesTab", true },
                { "HasAgentTab", true },
                { "HasServiceTab", true },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string>() { PosId } }
            };
        }

        private void ShowAgentInformation()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, GetAgentPortCallParameter());
            RaiseOnButtonClicked();
        }

        /// <summary>
        /// Only PosId and VesselId are set; the other parameter fields keep their defaults.
        /// </summary>
        private VoyageListParameter GetAgentPortCallParameter()
        {
            return new VoyageListParameter()
            {
                PosId = PosId,
                VesselId = VesselId
            };
        }

        /// <summary>
        /// Raise on clicked of button properties
        /// </summary>
        private void RaiseOnButtonClicked()
        {
            // OnButtonClicked is a plain public delegate field, so an assignment replaces earlier
            // handlers instead of adding one. The null-conditional call makes the callback
            // optional, and after Cleanup clears it the call does nothing.
            OnButtonClicked?.Invoke();
        }

        /// <summary>
        /// Release properties
        /// </summary>
        public override void Cleanup()
        {
            //Release command
            _getCharterDetailsCommand = null;
            // Clearing the lazy fields drops this view model's references to the commands, and any
            // later access to a command property builds a new one.
            _showAgentInformationCommand = null;
            _openPortCallCommand = null;
            _openVoyageReportingCommand = null;
            _openPortServicesCommand = null;
            _openPortPlanningCommand = null;

            //Release all action
            OnButtonClicked = null;

            // The child is cleaned up before base.Cleanup runs, and the field is nulled so a
            // second Cleanup does not repeat the call.
            if (_charterDetails != null)
            {
                _charterDetails.Cleanup();
                _charterDetails = null;
            }

            // Base cleanup comes last, after this class has released its own references.
            base.Cleanup();
        }

        public PortCharterDetailViewModel CharterDetails
        {
            get { return _charterDetails; }
            set
            {
                // There is no equality check, so every assignment raises PropertyChanged.
                _charterDetails = value;
                RaisePropertyChanged(() => CharterDetails);
            }
        }

        public bool CanOpenPortServices
        {
            get { return _canOpenPortServices; }
            set
            {
                // Only PropertyChanged is raised; a command that already exists keeps the value it
                // read when it was created.
                _canOpenPortServices = value;
                RaisePropertyChanged(() => CanOpenPortServices);
            }
        }

        public bool CanGetCharterDetails
        {
            get { return _canGetCharterDetails; }
            set
            {
                _canGetCharterDetails = value;
                RaisePropertyChanged(() => CanGetCharterDetails);
            }
        }

        public bool CanOpenPortCall
        {
            get { return _canOpenPortCall; }
            set
            {
                _canOpenPortCall = value;
                RaisePropertyChanged(() => CanOpenPortCall);
            }
        }

        public bool CanOpenVoyageReporting
        {
            get { return _canOpenVoyageReporting; }
            set
            {
                _canOpenVoyageReporting = value;
                RaisePropertyChanged(() => CanOpenVoyageReporting);
            }
        }

        public bool CanOpenPortPlanning
        {
            get { return _canOpenPortPlanning; }
            set
            {
                _canOpenPortPlanning = value;
                RaisePropertyChanged(() => CanOpenPortPlanning);
            }
        }

        /// <summary>
        /// Starts the fetch without awaiting it, so the command returns at once, and the busy state
        /// and callback follow when the task completes.
        /// </summary>
        private void GetCharterDetails()
        {
            var task = GetCharterDetailsAsync();
        }
    }
}
