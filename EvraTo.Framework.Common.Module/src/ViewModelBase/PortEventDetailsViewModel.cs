/*
 * Backs the port event detail screen by wrapping a PortEventDetails entity, with dirty tracking on
 * each stored field. It derives values as inputs change: duration and delay hours from the start
 * and end, swell graph angles from swell direction, wind degrees from wind direction, and true
 * wind speed and direction from wind speed. The host plugs in behaviour through public delegates
 * and fills context properties such as LastUpdatedEventDate, FaopOrMaxDate and MaxVesselDraft,
 * which the rules read. The host registers rules by calling the Add...Validations methods that fit
 * the event type, and some of these reset earlier rules first. Validate combines those rules with
 * the host checks and a noon report check before the base save calls SavePortEventAndRobDetails.
 * Off hire incident links are created, chosen or removed through HazOcc navigation, and Cleanup
 * releases delegates, handlers and the view models held here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using SwellHeight = EvraTo.Contracts.DtoClasses.SwellHeight;
using SwellLength = EvraTo.Contracts.DtoClasses.SwellLength;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Common.Constants;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the PortEventDetailsViewModel.
    /// </summary>
    public partial class PortEventDetailsViewModel : BaseEntityWrapper<PortEventDetails>
    {
        /// <summary>
        /// Holds the "HH:MM" text that CalculateDuration builds. It is exposed through Duration and
        /// is never stored on the entity.
        /// </summary>
        private string _duration;
        /// <summary>
        /// When true, each IsInBound rule rejects a null manoeuvring type. When false, IsInBound
        /// may stay empty.
        /// </summary>
        private bool _isInBoundMandatory;
        /// <summary>
        /// Backing field for EOSPDate, the lower bound that AddSTSValidations uses for STS start
        /// dates.
        /// </summary>
        private DateTime? _eospDate;
        /// <summary>
        /// Host lookup from wind speed to a wind force id. OnSpeedChanged calls it after every real
        /// Speed change and writes the result to WindForce. If it is left null, WindForce is not
        /// touched.
        /// </summary>
        public Func<float?, string> GetWindForceIdForCurrentWindSpeed;
        /// <summary>
        /// Deck check used only for FAOP events in Validate. It receives the validity worked out so
        /// far, and its answer is combined with that result.
        /// </summary>
        public Func<bool, bool> ValidateDeckDetails;
        /// <summary>
        /// Engine check that Validate runs first. If it is null, the check counts as passed.
        /// </summary>
        public Func<bool> ValidateEngineDetails;
        /// <summary>
        /// Supplies the event name for the create and update success messages. If it is null, the
        /// generic "Record" wording is used.
        /// </summary>
        public Func<string> GetEventName;
        /// <summary>
        /// Invoked after each real FromDate change so the host can move its running hours note date
        /// with the event start.
        /// </summary>
        public Action SetRunningHoursNoteDate;
        #region Local variables

        #region Commands

        /// <summary>
        /// Both commands are created the first time their properties are read and reused after
        /// that. Cleanup drops them.
        /// </summary>
        private RelayCommand _navigateToHazoccCommand;
        private RelayCommand _editOffhireIncidentCommand;

        #endregion

        /// <summary>
        /// Report types loaded by GetIncidentTypes. CreateOffhireIncident reads the Category1 entry
        /// to set CanLinkChildHazoccReports.
        /// </summary>
        List<HazOccReportViewModel> _incidentTypes;
        /// <summary>
        /// Sent as VesselName to the add incident dialog.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// When it is not blank, it replaces this event's ID as the parent of a new incident
        /// report.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// For NOON events in the FAOP rule set, FromDateTime must be strictly later than this
        /// date.
        /// </summary>
        DateTime? _eospValidationDate;
        DateTime? _lastPortcallNoonDate;
        /// <summary>
        /// Validate blocks an event whose start or end falls after this date while a noon report is
        /// mandatory.
        /// </summary>
        DateTime? _nextPortNoonDate;
        string _lastNoonReportId;
        /// <summary>
        /// Set in OnInitialised. It is true only for open anchorage, river passage and canal
        /// passage events.
        /// </summary>
        bool _canModifyCompleted;
        /// <summary>
        /// Gates every Comment rule. While it is false, a blank comment passes.
        /// </summary>
        private bool _isCommentsRequired;
        double? _windDirInDegs;
        /// <summary>
        /// Gates the ReasonForRobMismatch rule in AddFaopValidations.
        /// </summary>
        private bool _isReasonToValidate;
        /// <summary>
        /// Angle, WaveAngle and the two wave flags are written together by PlotGraph from the swell
        /// direction's graph metadata.
        /// </summary>
        double? _angle;
        double _waveAngle;
        bool? _isDiagonalWave;
        bool? _isEastWestWave;
        /// <summary>
        /// The lower bound most FromDateTime and ToDate rules compare against. The start may equal
        /// it, but the end must be strictly later.
        /// </summary>
        DateTime? _lastUpdatedEventDate;
        /// <summary>
        /// The upper bound for start and end dates in most rule sets. FaopValidationMessage names
        /// the event it comes from in the messages.
        /// </summary>
        DateTime? _faopOrMaxDate;
        private DateTime? _faopValidationDate;
        /// <summary>
        /// The start date shown on screen. Unlike FromDate it can be null, so the rules use it to
        /// report a blank start.
        /// </summary>
        private DateTime? _fromDateTime;
        /// <summary>
        /// Drives the ToDate rules, which apply only while this is true. Setting it raises
        /// IsCompletedChanged.
        /// </summary>
        private bool _isCompleted;
        private bool _isInitialise;
        /// <summary>
        /// Read by OnIsOffHireChanged. In view mode the off hire type stays disabled.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// When true, the rules require PlkIdOffHireType. OnIsOffHireChanged and OnHazoccDeleted
        /// set it.
        /// </summary>
        private bool _isOffHireTypeEnabled;
        /// <summary>
        /// Upper bound for the mean draft rule. If it is null, the mean draft is not range checked
        /// at all.
        /// </summary>
        private float? _maxVesselDraft;
        /// <summary>
        /// Inserted into the FAOP bound messages as the name of the event that sets the limit.
        /// </summary>
        private string _faopValidationMessage;
        private string _faopValidationMaxMessage;
        /// <summary>
        /// When true, the EOSP and noon rule sets skip their draft, speed over ground, distance and
        /// manoeuvring checks.
        /// </summary>
        private bool _isFromDailyEventLog;
        /// <summary>
        /// Lower bound for the port terminal activity end date in AddSTSValidations.
        /// </summary>
        private DateTime _eventStartDate;
        private DateTime _eventEndDate;
        private bool _isNoonReportMandatory;
        /// <summary>
        /// Non-nullable lower bound for the STS and terminal activity dates. If it is never set it
        /// stays DateTime.MinValue, and that check then passes for any date.
        /// </summary>
        private DateTime _previousEventDate;
        /// <summary>
        /// The two drift radio flags, filled from IsDrifted in OnInitialised.
        /// </summary>
        private bool _isDriftedYes;
        private bool _isDriftedNo;
        /// <summary>
        /// When true, the berth and unberth rule returns no error for FromDateTime.
        /// </summary>
        private bool _isDataCorrectionView;
        /// <summary>
        /// Capacity limits for the reefer count rules. A null capacity turns its check off.
        /// </summary>
        private int? _reeferCountCapacity;
        private int? _nonReeferCapacity;
        private string _delayDescription;
        /// <summary>
        /// When true, both the delay reason and the delay comment are required.
        /// </summary>
        private bool _isMandatoryDelayReason;
        private DateTime? _estimateDate;
        /// <summary>
        /// The incident currently linked as off hire. Its OnDeleted callback is set in
        /// AddLinkedOffhireIncident.
        /// </summary>
        private HazoccLinkResponseViewModel _linkedOffhireIncident;
        /// <summary>
        /// Keeps a saved link that the user removed, flagged IsDeleted, after LinkedOffhireIncident
        /// has been cleared.
        /// </summary>
        private HazoccLinkResponseViewModel _alreadyLinkedIncident;
        private bool _isCreateIncidentReport;
        private bool _isLinkIncidentReport;
        /// <summary>
        /// Set from ID when an incident is linked, so ID must parse as a GUID at that point.
        /// </summary>
        private Guid _linkedItemGuid;
        /// <summary>
        /// Link view models held here and released in Cleanup.
        /// </summary>
        private BreakInPassageLinksViewModel _activeLink;
        private bool _isLinkOptionSelected;
        private bool _isEquipmentRequired;
        private List<BreakInPassageLinksViewModel> _previousLinks;

        #endregion



        #region Events
        /// <summary>
        /// Raised after each real FromDate change, before duration and the running hours callback
        /// are updated.
        /// </summary>
        public event EventHandler FromDateChanged;

        /// <summary>
        /// Raised only when Comment really changes, after the entity holds the new text.
        /// </summary>
        public event EventHandler CommentChanged;

        /// <summary>
        /// Raised on every IsCompleted assignment, even when the value is unchanged.
        /// </summary>
        public event EventHandler IsCompletedChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the FromDate for the given instance.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                // Returns default(DateTime), which is DateTime.MinValue, when no entity is
                // attached. FromDate can never be null, unlike FromDateTime.
                return Entity == null ? default(DateTime) : Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Normalisation runs before the equality check. A Local value that differs
                    // from the stored minute only in its seconds is therefore no change and does
                    // not mark the record dirty. For example, stored 10:37:00 and new Local
                    // 10:37:45 compare equal, since DateTime equality ignores Kind.
                    OnFromDateChanging(ref value);

                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();

                        // Runs after the entity holds the new value, so FromDateChanged handlers,
                        // the duration and the running hours callback all see it.
                        OnFromDateChanged();
                    }

                    // Raised even when nothing changed, so bound controls refresh and their
                    // validation runs again.
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default(Nullable<DateTime>) : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Seconds are dropped before the comparison, so entering the same minute again
                    // is not a change.
                    OnToDateChanging(ref value);

                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        // Refreshes the FromDateTime validation and recalculates duration, numeric
                        // duration and delay hours from the new end.
                        OnToDateChanged();
                    }

                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// A byte flag stored exactly as given. The wrapper places no limit on its value.
        /// </summary>
        public byte? IsLopIssued
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.IsLopIssued;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLopIssued, value))
                    {
                        Entity.IsLopIssued = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLopIssued);
                }
            }
        }

        /// <summary>
        /// Stored as given. Nothing in this class derives it or checks it.
        /// </summary>
        public int? ShipTime
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.ShipTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipTime, value))
                    {
                        Entity.ShipTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShipTime);
                }
            }
        }

        /// <summary>
        /// CalculateDuration writes total hours here, so 1 h 30 min gives 1.5. A value set directly
        /// is overwritten on the next FromDate or ToDate change.
        /// </summary>
        public float? DurationInNumeric
        {
            get
            {
                return Entity == null ? default(Nullable<float>) : Entity.DurationInNumeric;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DurationInNumeric, value))
                    {
                        Entity.DurationInNumeric = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DurationInNumeric);
                }
            }
        }

        /// <summary>
        /// Unlike the mid, aft and mean drafts, the forward draft is stored without rounding to
        /// three places.
        /// </summary>
        public decimal? ForwardDraft
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.ForwardDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        AddConditionalIsDirty();

                        // Called only on a real change, after the new draft is stored.
                        OnForwardDraftChanged();
                    }

                    RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }

        public decimal? MidDraft
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.MidDraft;
            }
            set
            {
                if (Entity != null)
                {
                    // Rounding to three places happens before the comparison. Entering 8.1234 over
                    // a stored 8.123 is therefore no change and does not mark the record dirty.
                    OnMidDraftChanging(ref value);

                    if (!Equals(Entity.MidDraft, value))
                    {
                        Entity.MidDraft = value;
                        AddConditionalIsDirty();

                        OnMidDraftChanged();
                    }

                    RaisePropertyChanged(() => MidDraft);
                }
            }
        }

        public decimal? AftDraft
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.AftDraft;
            }
            set
            {
                if (Entity != null)
                {
                    // Math.Round rounds halves to even by default, so 8.1245 is stored as 8.124
                    // and 8.1235 is also stored as 8.124.
                    OnAftDraftChanging(ref value);

                    if (!Equals(Entity.AftDraft, value))
                    {
                        Entity.AftDraft = value;
                        AddConditionalIsDirty();

                        OnAftDraftChanged();
                    }

                    RaisePropertyChanged(() => AftDraft);
                }
            }
        }

        public decimal? MeanDraft
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.MeanDraft;
            }
            set
            {
                if (Entity != null)
                {
                    // The mean draft is rounded too, so any value written here, including one from
                    // CalculateDraftMean, ends up with at most three decimals.
                    OnMeanDraftChanging(ref value);

                    if (!Equals(Entity.MeanDraft, value))
                    {
                        Entity.MeanDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeanDraft);
                }
            }
        }

        /// <summary>
        /// Wind speed, kept as a float unlike the decimal weather fields. The EOSP rules cap it at
        /// 99.99, and the noon and weather rules cap it at 120.
        /// </summary>
        public float? Speed
        {
            get
            {
                return Entity == null ? default(Nullable<float>) : Entity.Speed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Speed, value))
                    {
                        Entity.Speed = value;
                        AddConditionalIsDirty();

                        // Recomputes true wind speed, which in turn may recompute true wind
                        // direction, and then refreshes WindForce through the host lookup.
                        OnSpeedChanged();
                    }

                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        /// <summary>
        /// Required in the EOSP rules. The noon and sea condition rules only limit its range, from
        /// -2 to 60.
        /// </summary>
        public decimal? SeaTemp
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.SeaTemp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeaTemp, value))
                    {
                        Entity.SeaTemp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeaTemp);
                }
            }
        }

        /// <summary>
        /// Required in the EOSP rules. The noon and weather rules allow -30 to 90 inclusive, and
        /// null also passes there.
        /// </summary>
        public decimal? AirTemp
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.AirTemp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirTemp, value))
                    {
                        Entity.AirTemp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AirTemp);
                }
            }
        }

        /// <summary>
        /// Normally written by CalculateTrueWindSpeed. A real change then recalculates
        /// TrueWindDirection through OnTrueWindSpeedChanged.
        /// </summary>
        public decimal? TrueWindSpeed
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TrueWindSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrueWindSpeed, value))
                    {
                        Entity.TrueWindSpeed = value;
                        AddConditionalIsDirty();

                        OnTrueWindSpeedChanged();
                    }

                    RaisePropertyChanged(() => TrueWindSpeed);
                }
            }
        }

        /// <summary>
        /// Bad weather hours and distance are stored without any check or calculation in this
        /// class.
        /// </summary>
        public decimal? BadWeatherHours
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.BadWeatherHours;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BadWeatherHours, value))
                    {
                        Entity.BadWeatherHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BadWeatherHours);
                }
            }
        }

        public decimal? BadWeatherDistance
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.BadWeatherDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BadWeatherDistance, value))
                    {
                        Entity.BadWeatherDistance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BadWeatherDistance);
                }
            }
        }

        /// <summary>
        /// The end of the true wind chain. Nothing in this class reacts when it changes.
        /// </summary>
        public decimal? TrueWindDirection
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TrueWindDirection;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrueWindDirection, value))
                    {
                        Entity.TrueWindDirection = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrueWindDirection);
                }
            }
        }

        /// <summary>
        /// Required in the EOSP rules. The noon and weather rules accept 800.999 to 1080.999 and
        /// let null through.
        /// </summary>
        public decimal? AtmosphericPressure
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.AtmosphericPressure;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AtmosphericPressure, value))
                    {
                        Entity.AtmosphericPressure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtmosphericPressure);
                }
            }
        }

        /// <summary>
        /// The shaft, turbo and diesel generator powers are stored as given, with no rule or
        /// derivation here.
        /// </summary>
        public decimal? ShaftGeneratorPower
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.ShaftGeneratorPower;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShaftGeneratorPower, value))
                    {
                        Entity.ShaftGeneratorPower = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShaftGeneratorPower);
                }
            }
        }

        public decimal? TurbogeneratorPower
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TurbogeneratorPower;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TurbogeneratorPower, value))
                    {
                        Entity.TurbogeneratorPower = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TurbogeneratorPower);
                }
            }
        }

        public decimal? DieselGeneratorPower
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.DieselGeneratorPower;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DieselGeneratorPower, value))
                    {
                        Entity.DieselGeneratorPower = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DieselGeneratorPower);
                }
            }
        }

        /// <summary>
        /// Feeds both true wind formulas. The Speed and WindDirection setters call
        /// CalculateTrueWindSpeed directly, while this setter calls OnSpeedOverGroundChanged.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.SpeedOverGround;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpeedOverGround, value))
                    {
                        Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();

                        OnSpeedOverGroundChanged();
                    }

                    RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }

        /// <summary>
        /// Most rule sets only cap it at 600. The manoeuvring and additional attribute rules also
        /// require a value.
        /// </summary>
        public decimal? TotalDistance
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TotalDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no range rule in this class.
        /// </summary>
        public decimal? WaterDensity
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.WaterDensity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WaterDensity, value))
                    {
                        Entity.WaterDensity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WaterDensity);
                }
            }
        }

        /// <summary>
        /// Null means no manoeuvring type is chosen. The IsInBound rules reject null only while
        /// IsInBoundMandatory is true.
        /// </summary>
        public bool? IsInBound
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.IsInBound;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInBound, value))
                    {
                        Entity.IsInBound = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInBound);
                }
            }
        }

        /// <summary>
        /// A nullable flag passed through to the entity. This class neither reads it nor checks it.
        /// </summary>
        public bool? PsfIsInCompleteEvent
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.PsfIsInCompleteEvent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsfIsInCompleteEvent, value))
                    {
                        Entity.PsfIsInCompleteEvent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsfIsInCompleteEvent);
                }
            }
        }

        /// <summary>
        /// Crew and passenger counts are stored as given, with no capacity rule here, unlike the
        /// reefer counts.
        /// </summary>
        public int? TotalCrewCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.TotalCrewCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCrewCount, value))
                    {
                        Entity.TotalCrewCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalCrewCount);
                }
            }
        }

        public int? TotalPassengerCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.TotalPassengerCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPassengerCount, value))
                    {
                        Entity.TotalPassengerCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalPassengerCount);
                }
            }
        }

        /// <summary>
        /// OnIsDriftedChanged resets it when IsDrifted becomes false. When drifting is answered
        /// yes, the additional attribute rules require it.
        /// </summary>
        public decimal? DistanceDrifted
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.DistanceDrifted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceDrifted, value))
                    {
                        Entity.DistanceDrifted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DistanceDrifted);
                }
            }
        }

        public decimal? TimeDrifted
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TimeDrifted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimeDrifted, value))
                    {
                        Entity.TimeDrifted = value;
                        AddConditionalIsDirty();
                    }

                    // Updated here even when the value is unchanged.
                    RaisePropertyChanged(() => TimeDrifted);
                    // TimeAnchored is raised as well, because its rule adds both times and
                    // compares the sum with the gap since the last ROB event. Raising it reruns
                    // that rule with the new drift time.
                    RaisePropertyChanged(() => TimeAnchored);
                }
            }
        }

        public decimal? TimeAnchored
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.TimeAnchored;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimeAnchored, value))
                    {
                        Entity.TimeAnchored = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeAnchored);
                    // The mirror of the TimeDrifted setter, so the combined limit is checked again
                    // on whichever field was not edited.
                    RaisePropertyChanged(() => TimeDrifted);
                }
            }
        }

        /// <summary>
        /// A nullable flag stored as given. Nothing in this class reads it.
        /// </summary>
        public bool? IsDataCorrected
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.IsDataCorrected;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDataCorrected, value))
                    {
                        Entity.IsDataCorrected = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDataCorrected);
                }
            }
        }

        public bool? IsDrifted
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.IsDrifted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDrifted, value))
                    {
                        Entity.IsDrifted = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new answer. IsDriftedYes and IsDriftedNo
                        // are not updated here; only OnInitialised sets them.
                        OnIsDriftedChanged();
                    }

                    RaisePropertyChanged(() => IsDrifted);
                }
            }
        }

        public DateTime? LastRobEventDate
        {
            get
            {
                return Entity == null ? default(Nullable<DateTime>) : Entity.LastRobEventDate;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook may change the value before the comparison, like the draft rounding
                    // hooks do.
                    OnLastRobEventDateChanging(ref value);

                    if (!Equals(Entity.LastRobEventDate, value))
                    {
                        // This setter does not call AddConditionalIsDirty, so changing only the
                        // last ROB event date leaves the record's dirty state as it was.
                        Entity.LastRobEventDate = value;

                        OnLastRobEventDateChanged();
                    }

                    RaisePropertyChanged(() => LastRobEventDate);
                }
            }
        }

        public int? ReeferCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.ReeferCount;
            }
            set
            {
                if (Entity != null)
                {
                    // The count passes through its hook before the comparison. The capacity rule
                    // then compares it with ReeferCountCapacity.
                    OnReeferCountChanging(ref value);

                    if (!Equals(Entity.ReeferCount, value))
                    {
                        Entity.ReeferCount = value;
                        AddConditionalIsDirty();

                        OnReeferCountChanged();
                    }

                    RaisePropertyChanged(() => ReeferCount);
                }
            }
        }

        public int? NonReeferCount
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.NonReeferCount;
            }
            set
            {
                if (Entity != null)
                {
                    // Same flow as ReeferCount. The limit comes from NonReeferCapacity.
                    OnNonReeferCountChanging(ref value);

                    if (!Equals(Entity.NonReeferCount, value))
                    {
                        Entity.NonReeferCount = value;
                        AddConditionalIsDirty();

                        OnNonReeferCountChanged();
                    }

                    RaisePropertyChanged(() => NonReeferCount);
                }
            }
        }

        public int? NoOfSupernumeraries
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.NoOfSupernumeraries;
            }
            set
            {
                if (Entity != null)
                {
                    // Passes through its partial hook before the comparison. No capacity rule
                    // covers this count here.
                    OnNoOfSupernumerariesChanging(ref value);

                    if (!Equals(Entity.NoOfSupernumeraries, value))
                    {
                        Entity.NoOfSupernumeraries = value;
                        AddConditionalIsDirty();

                        OnNoOfSupernumerariesChanged();
                    }

                    RaisePropertyChanged(() => NoOfSupernumeraries);
                }
            }
        }

        public decimal? DelayDuration
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.DelayDuration;
            }
            set
            {
                if (Entity != null)
                {
                    // CalculateDuration writes hours plus minutes/100 here, so 3 h 45 min becomes
                    // 3.45. A manual value is replaced on the next date change.
                    OnDelayDurationChanging(ref value);

                    if (!Equals(Entity.DelayDuration, value))
                    {
                        Entity.DelayDuration = value;
                        AddConditionalIsDirty();

                        OnDelayDurationChanged();
                    }

                    RaisePropertyChanged(() => DelayDuration);
                }
            }
        }

        /// <summary>
        /// CalculateDuration always gives it the same figure as DelayDuration, so on each date
        /// change it is reset to the computed delay.
        /// </summary>
        public decimal? PsfApprovedHrs
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.PsfApprovedHrs;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsfApprovedHrs, value))
                    {
                        Entity.PsfApprovedHrs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsfApprovedHrs);
                }
            }
        }

        #region Commands

        /// <summary>
        /// Opens the HazOcc module filtered to the linked off hire incident. It does nothing when
        /// no incident is linked.
        /// </summary>
        public RelayCommand NavigateToHazoccCommand
        {
            get
            {
                return _navigateToHazoccCommand ?? (_navigateToHazoccCommand = new RelayCommand(NavigateToHazocc));
            }
        }

        /// <summary>
        /// Opens the link dialog in single select mode to choose or replace the off hire incident.
        /// </summary>
        public RelayCommand EditOffhireIncidentCommand
        {
            get
            {
                return _editOffhireIncidentCommand ?? (_editOffhireIncidentCommand = new RelayCommand(LinkHazOcc));
            }
        }
        #endregion



        #endregion

        #region Base Methods
        /// <summary>
        /// The whole save goes to the vessel service core API with the cancellation token. The
        /// response is returned unchanged for the base class to handle.
        /// </summary>
        protected override async Task<UpdateResponse<PortEventDetails>> ExecuteSave(PortEventDetails entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.SavePortEventAndRobDetails(entity, true, token);
        }

        /// <summary>
        /// GetEventName is called at save time, so the message uses the name current at that
        /// moment.
        /// </summary>
        protected override string GetSuccessCreateMessage(PortEventDetails entity)
        {
            return GetEventName != null ? string.Format("{0} created successfully.", GetEventName()) : "Record created successfully.";
        }

        protected override string GetSuccessSaveMessage(PortEventDetails entity)
        {
            return GetEventName != null ? string.Format("{0} updated successfully.", GetEventName()) : "Record updated successfully.";
        }

        /// <summary>
        /// Each check adds to one result with AND, so a failure can never be turned back into
        /// success later in the method.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = ValidateEngineDetails != null ? ValidateEngineDetails() : true;

            // The compound &= always evaluates its right side, so base.Validate runs and shows
            // field errors even when the engine check failed.
            isValid &= base.Validate();

            // FAOP and the two standby event types skip the noon report check.
            if (PpfId != EnumsHelper.GetKeyValue(PortEventType.FAOP)
                && PpfId != EnumsHelper.GetKeyValue(PortEventType.StandbyEventSafety)
                && PpfId != EnumsHelper.GetKeyValue(PortEventType.StandbyEventlWatch))
            {
                // Fails when the start or the end falls after the next port noon date while a noon
                // report is mandatory. For example, with the next noon date at 12:00, a
                // FromDateTime of 13:00 shows the warning and returns false. An equal time passes.
                if (NextPortNoonDate != null && ((FromDateTime != null && FromDateTime > NextPortNoonDate)
                    || (ToDate != null && ToDate > NextPortNoonDate)) && IsNoonReportMandatory)
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning,
                          string.Format("Please, add port noon report event of date {0} first.", NextPortNoonDate.Value.ToLongDateString()));
                }
            }

            if (PpfId == EnumsHelper.GetKeyValue(PortEventType.FAOP))
            {
                // The deck check is on the left of &&, so for FAOP it always runs, even when
                // earlier checks failed, and it receives the current result as its argument.
                isValid = (ValidateDeckDetails != null ? ValidateDeckDetails(isValid) : true) && isValid;
            }

            return isValid;
        }
        #endregion
        #region Local Methods

        /// <summary>
        /// Turns the stored swell direction key into a PositionDirectionTypes member and copies its
        /// graph metadata into Angle, WaveAngle and the two wave flags.
        /// </summary>
        void PlotGraph()
        {
            if (!string.IsNullOrWhiteSpace(SwellDirection))
            {
                PositionDirectionTypes direction = (PositionDirectionTypes)Enum.Parse(typeof(PositionDirectionTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionDirectionTypes), SwellDirection));
                var item = EnumsHelper.GetEnumMetadata<PositionDirectionTypes, WindDirectionGraphParametersAttribute>(direction);

                // If the direction has no graph metadata, the previous graph values stay as they
                // were.
                if (item != null)
                {
                    Angle = item.WindAngleValue;
                    WaveAngle = item.WaveAngle;
                    IsDiagonalWave = item.IsDiagonalWaveValue;
                    IsEastWestWave = item.IsEastWestWaveValue;
                }
            }
            else
            {
                // With no swell direction the graph is reset: no angle, wave angle 0 and both wave
                // flags empty.
                Angle = null;
                WaveAngle = 0;
                IsDiagonalWave = null;
                IsEastWestWave = null;
            }
        }

        /// <summary>
        /// Turns the wind direction key into degrees from WindDirectionAttribute metadata.
        /// CalculateTrueWindSpeed and OnTrueWindSpeedChanged read the result.
        /// </summary>
        void CalculateWindDirectionInDegs()
        {
            if (!string.IsNullOrWhiteSpace(WindDirection))
            {
                PositionDirectionTypes direction = (PositionDirectionTypes)Enum.Parse(typeof(PositionDirectionTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionDirectionTypes), WindDirection));
                var item = EnumsHelper.GetEnumMetadata<PositionDirectionTypes, WindDirectionAttribute>(direction);

                // If the direction has no degree metadata, WindDirInDegs keeps its old value
                // instead of being cleared.
                if (item != null)
                {
                    WindDirInDegs = item.WindDirectionDeg;
                }
            }
            else
            {
                WindDirInDegs = null;
            }
        }

        void CalculateDuration()
        {
            // The subtraction is lifted, so a null FromDateTime or ToDate gives a null span. The
            // duration is then blank even when FromDate holds a value.
            var time = ToDate - FromDateTime;
            // Duration is built as "HH:MM" from total hours, so spans past a day show hours above
            // 24, e.g. 1 day 2h 30m gives "26:30". With no ToDate the text is "00:00" and
            // DurationInNumeric is null.
            Duration = time == null ? "00:00" : ((int)time.Value.TotalHours).ToString("0#") + ":" + ((time.Value.TotalHours - (int)time.Value.TotalHours) * 60).ToString("0#");
            // Total hours as a float, so a span of 26 h 30 min gives 26.5.
            DurationInNumeric = time == null ? default(float?) : (float)time.Value.TotalHours;
            // DelayDuration and PsfApprovedHrs store hours plus minutes divided by 100, not a true
            // fraction of an hour. For 2 days 3h 45m this gives 51 + 0.45 = 51.45, while
            // DurationInNumeric holds 51.75.
            if (time.HasValue)
            {
                // Hours, Minutes and Days are the TimeSpan parts. Days holds whole days only, so
                // the day-to-hours step below adds back what Hours leaves out.
                double DelayDurationValue = time.Value.Hours;
                double DelayDurationValueMinutes = time.Value.Minutes;
                double DelayDurationValueDays = time.Value.Days;
                // TimeSpan.Hours covers only 0 to 23, so whole days are added back as 24 hours
                // each. Without this step a 30-hour span would record as 6.
                if(DelayDurationValueDays != 0)
                {
                    DelayDurationValue = DelayDurationValue + (DelayDurationValueDays * 24);
                }

                // Minutes over 100 keeps the minutes readable after the decimal point, so 45
                // minutes becomes .45. Any code that reads these values must treat the fraction as
                // minutes, not as a share of an hour.
                DelayDuration = Convert.ToDecimal(DelayDurationValue + (DelayDurationValueMinutes / 100));
                // Each setter runs even if the figure is unchanged, and DelayDuration also passes
                // through its Changing and Changed hooks.
                PsfApprovedHrs = Convert.ToDecimal(DelayDurationValue + (DelayDurationValueMinutes / 100));
            }

        }

        #region Notify changes

        /// <summary>
        /// Fills derived screen state from the stored values once the entity is attached.
        /// </summary>
        private void OnInitialised()
        {
            // New events skip this block, so FromDateTime stays null and IsCompleted stays false
            // until the user sets them.
            if (!IsNew)
            {
                // The backing field is set directly so the FromDateTime setter's side effects do
                // not run while the entity is being loaded.
                _fromDateTime = new DateTime?(FromDate);
                // Raised by hand because the backing field was written directly.
                RaisePropertyChanged(() => FromDateTime);
                // A saved event counts as completed exactly when it has a ToDate.
                IsCompleted = ToDate != null;
                // Only open anchorage, river passage and canal passage events may later change
                // their completed state. Every other type, and anything already completed, stays
                // fixed.
                CanModifyCompleted = IsCompleted == false && (PpfId == EnumsHelper.GetKeyValue(PortEventType.AARC)
                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.RiverPassage)
                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.CanalPassage));
            }

            // Only one of the two drift radio flags is set, matching the stored value. When
            // IsDrifted is null, neither is ticked.
            if (IsDrifted != null)
            {
                if (IsDrifted.Value)
                {
                    IsDriftedYes = IsDrifted.Value;
                }
                else
                {
                    IsDriftedNo = !IsDrifted.Value;
                }
            }

            // The swell graph, wind degrees and duration are derived from loaded values. Wind
            // degrees must come before any true wind calculation that reads WindDirInDegs.
            PlotGraph();

            CalculateWindDirectionInDegs();

            // Uses the FromDateTime set above. For a new event it gives "00:00", with no numeric
            // duration and no delay hours.
            CalculateDuration();

            // This is set last so that change handlers triggered during initialisation can tell
            // loading apart from user edits.
            _isInitialise = true;
        }

        /// <summary>
        /// Raised only from the Comment setter after a real change.
        /// </summary>
        private void OnCommentChanged()
        {
            if (CommentChanged != null)
            {
                CommentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called by the FromDate setter before its comparison, so the value it trims is the value
        /// that gets compared and stored.
        /// </summary>
        private void OnFromDateChanging(ref DateTime value)
        {
            // Local times from the picker are cut to whole minutes and marked Unspecified, so the
            // stored value carries no time zone. Other kinds pass through unchanged.
            if (value.Kind == DateTimeKind.Local)
            {
                // For example, a Local 10:37:45.500 becomes an Unspecified 10:37:00.
                value = DateTime.SpecifyKind(value.Date.AddHours(value.Hour).AddMinutes(value.Minute), DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Runs only after a real FromDate change, in this order: the event, the ToDate refresh,
        /// the duration, then the host callback.
        /// </summary>
        private void OnFromDateChanged()
        {
            if (FromDateChanged != null)
            {
                FromDateChanged(this, EventArgs.Empty);
            }

            // ToDate is raised again because its validation rules compare it with FromDate.
            RaisePropertyChanged(() => ToDate);

            // Reads FromDateTime. The FromDateTime setter updates its backing field before it
            // assigns FromDate, so an edit made there is already reflected here.
            CalculateDuration();

            if (SetRunningHoursNoteDate != null)
            {
                SetRunningHoursNoteDate();
            }
        }

        /// <summary>
        /// A Local ToDate loses its seconds, and the constructor gives it Unspecified kind, to
        /// match how FromDate is normalised.
        /// </summary>
        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Kind == DateTimeKind.Local)
            {
                // Building the value with the DateTime constructor yields Unspecified kind, so a
                // Local 18:05:59 becomes an Unspecified 18:05:00.
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
            }
        }

        private void OnToDateChanged()
        {
            // FromDateTime is raised again because its rules check FromDate against ToDate.
            RaisePropertyChanged(() => FromDateTime);
            // Recomputes the duration and delay figures from the new end and the current
            // FromDateTime.
            CalculateDuration();
        }

        /// <summary>
        /// Drafts are kept to three decimal places, in line with the 0.001 lower bound used in
        /// validation.
        /// </summary>
        private void OnMidDraftChanging(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round(value.Value, 3);
            }
        }

        /// <summary>
        /// Same three-decimal rounding as the mid draft, done before the aft draft setter compares.
        /// </summary>
        private void OnAftDraftChanging(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round(value.Value, 3);
            }
        }

        /// <summary>
        /// Same rounding for the mean draft, so values written by code are trimmed as well as user
        /// input.
        /// </summary>
        private void OnMeanDraftChanging(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round(value.Value, 3);
            }
        }

        /// <summary>
        /// Runs only after a real Speed change.
        /// </summary>
        private void OnSpeedChanged()
        {
            // True wind speed depends on wind speed, so it is recomputed first. Setting
            // TrueWindSpeed then also recomputes the true wind direction.
            CalculateTrueWindSpeed();
            if (GetWindForceIdForCurrentWindSpeed != null)
            {
                // Wind force is looked up by the host from the wind speed. If no lookup is
                // attached, the force is left as it is.
                WindForce = GetWindForceIdForCurrentWindSpeed(Speed);
            }
        }

        /// <summary>
        /// Runs only when the new true wind speed differs from the stored one. If a recalculation
        /// gives the same speed, the direction is not recalculated, even after WindDirInDegs has
        /// changed.
        /// </summary>
        private void OnTrueWindSpeedChanged()
        {
            // Missing inputs count as zero, so true wind direction is always computed, even from
            // partial data.
            double value = StaticMethods.Calculate_TrueWindDirection((double)SpeedOverGround.GetValueOrDefault(), Speed.GetValueOrDefault(), WindDirInDegs.GetValueOrDefault(), (double)TrueWindSpeed.GetValueOrDefault());
            // A calculation that comes out undefined or infinite, such as with zero speeds, is
            // stored as empty instead of throwing on the decimal cast.
            TrueWindDirection = (double.IsInfinity(value) || double.IsNaN(value)) ? default(decimal?) : (decimal)value;
        }

        /// <summary>
        /// Runs after every real IsOffHire change, including a change from null to false.
        /// </summary>
        private void OnIsOffHireChanged()
        {
            // For anchorage, river and canal passage, ticking off hire counts the whole event as
            // off hire, so the user is warned to use separate delay events for part of the time.
            if (IsOffHire ==  true && (PpfId == EnumsHelper.GetKeyValue(PortEventType.AARC)
                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.RiverPassage)
                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.CanalPassage)))
            {
                // The event type name in the text is picked from PpfId using the same three keys
                // as the condition.
                VMService.DialogService.Alert(string.Format("Please Note, If you tick off hire then entire time will be consider in {0}. Otherwise If want to record off hire for different set " +
                    "time period then use separate delay events.", PpfId == EnumsHelper.GetKeyValue(PortEventType.AARC) ? "anchorage" : PpfId == EnumsHelper.GetKeyValue(PortEventType.RiverPassage) ? "river passage"
                    : PpfId == EnumsHelper.GetKeyValue(PortEventType.CanalPassage) ? "canal passage" : null));
            }

            // The off hire type can be picked only when off hire is ticked and the screen is not
            // view only.
            IsOffHireTypeEnabled = !IsViewMode && IsOffHire == true;
            // Any change to off hire clears the chosen type, so a stale type is never kept after
            // unticking.
            PlkIdOffHireType = null;
        }

        /// <summary>
        /// Runs only after a real IsDrifted change.
        /// </summary>
        private void OnIsDriftedChanged()
        {
            // When the answer is "not drifted", a positive drift distance or time is set to zero.
            // A zero, negative or empty value becomes null.
            if (IsDrifted != null && IsDrifted.Value == false)
            {
                // These assignments go through the setters, so each change marks the record dirty,
                // and the TimeDrifted setter also refreshes the TimeAnchored rule.
                DistanceDrifted = (DistanceDrifted ?? 0) > 0 ? 0m : default(decimal?);
                TimeDrifted = (TimeDrifted ?? 0) > 0 ? 0m : default(decimal?);
            }
        }

        #endregion

        /// <summary>
        /// Both drafts are decimal, so their lifted sum is null when either one is null.
        /// </summary>
        private void CalculateDraftMean()
        {
            var totalDraft = ForwardDraft + AftDraft;
            // The mean draft is forward plus aft divided by two, and mid draft is not used. For
            // example, 8.2 and 9.0 give 8.6. If either value is missing, the mean becomes 0, not
            // null.
            MeanDraft = totalDraft == null ? 0 : totalDraft / 2;
        }



        /// <summary>
        /// Called from OnSpeedChanged and the WindDirection setter. The assignment triggers the
        /// true wind direction step only when the result differs from the stored speed.
        /// </summary>
        private void CalculateTrueWindSpeed()
        {
            // If no wind direction is known, it counts as 0 degrees.
            TrueWindSpeed = (decimal)StaticMethods.Calculate_TrueWindSpeed(Speed.GetValueOrDefault(), WindDirInDegs.HasValue ? WindDirInDegs.Value : 0, (double)SpeedOverGround.GetValueOrDefault());

        }

        /// <summary>
        /// The checks stop at the first failure: blank, then earlier than LastUpdatedEventDate,
        /// then later than FaopOrMaxDate. A start exactly on either bound passes.
        /// </summary>
        public void ValidateFromDate()
        {
            // Each Add...Validations method registers its own rule for FromDateTime. The caller
            // picks the set that fits the event type.
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });

        }

        /// <summary>
        /// Uses the same order as ValidateFromDate. Only the lower bound differs, and a start equal
        /// to LastRobEventDate passes.
        /// </summary>
        public void ValidateDatesForBerthUnberth()
        {
            // Berth and unberth compare against the last ROB event date instead of the last
            // updated event date.
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastRobEventDate != null && FromDateTime != null && (FromDateTime < LastRobEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastRobEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// Sends the request that updates later events of the port call, and shows a success alert
        /// only when the service returns true.
        /// </summary>
        public async Task UpdateFutureEventsForPortNoonAsync(UpdateFutureEventsForPortCallRequest request)
        {
            // The current token is reused rather than replaced, so this call is cancelled together
            // with other work on the same token.
            var token = GetCurrentCancellationToken();
            bool result = false;

            // A null request does nothing: no busy state, no call and no message.
            if (request != null)
            {
                // The busy state covers only the service call and is always cleared in finally.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.UpdateFutureEventsForPortCall(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result false, so no alert is shown. Any other exception
                // reaches the caller after the busy state is cleared.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Events updated successfully");
                }
            }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Registers the EOSP rule set. It does not call ResetValidation first, unlike the draft,
        /// comment, weather and sea sets.
        /// </summary>
        public void AddEospValidations()
        {
            // The same three-step start date rule as ValidateFromDate, with both bounds inclusive.
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });

            // Every weather and sea field is required here, while the noon rules only limit ranges
            // and let empty values through.
            AddPropertyValidation(() => SwellDirection, () => string.IsNullOrWhiteSpace(SwellDirection) ? "Swell direction cannot be blank." : null);
            AddPropertyValidation(() => SwellHeight, () => string.IsNullOrWhiteSpace(SwellHeight) ? "Swell height cannot be blank." : null);
            AddPropertyValidation(() => SwellLength, () => string.IsNullOrWhiteSpace(SwellLength) ? "Swell length cannot be blank." : null);
            AddPropertyValidation(() => SeaTemp, () => SeaTemp == null ? "Sea temperature cannot be blank" : null);
            AddPropertyValidation(() => WindDirection, () => string.IsNullOrWhiteSpace(WindDirection) ? "Wind direction cannot be blank." : null);
            // For EOSP, wind speed must be present and at most 99.99, which is stricter than the
            // 120 limit used for noon and weather.
            AddPropertyValidation(() => Speed, () => Speed == null ? "Wind speed cannot be blank." : Speed.Value > 99.99f ? string.Format("Wind speed cannot be greater than {0}", 99.99f) : null);
            // Waves and current wave direction are checked only for being blank. Whitespace counts
            // as blank.
            AddPropertyValidation(() => Waves, () => string.IsNullOrWhiteSpace(Waves) ? "Waves cannot be blank" : null);
            AddPropertyValidation(() => CurrentWaveDirection, () => string.IsNullOrWhiteSpace(CurrentWaveDirection) ? "Current waves cannot be blank" : null);
            AddPropertyValidation(() => AirTemp, () => AirTemp == null ? "Air temperature cannot be blank" : null);
            AddPropertyValidation(() => AtmosphericPressure, () => AtmosphericPressure == null ? "Atmospheric pressure cannot be blank" : null);
            // Applies only while IsCommentsRequired is true.
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);

            // Entries from the daily event log skip the speed over ground, distance and draft
            // checks.
            if (!IsFromDailyEventLog)
            {
                // Speed over ground must be present and above zero here. Negative values are not
                // rejected by this rule.
                AddPropertyValidation(() => SpeedOverGround, () => SpeedOverGround == null ? "Speed over ground cannot be blank." : SpeedOverGround == 0 ? "Speed over ground should be greater than zero." : null);
                // Required only while IsInBoundMandatory is true.
                AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
                // The lifted comparison is false for null, so distance is optional here and capped
                // at 600 inclusive.
                AddPropertyValidation(() => TotalDistance, () => TotalDistance > 600 ? string.Format("Distance cannot be greater than {0}", 600) : null);
                // Forward and aft drafts are required and must lie between 0.001 and 99.
                AddPropertyValidation(() => ForwardDraft, () =>
                {
                    // Both ends are inclusive: 0.001 and 99 pass, while 0 and 99.001 fail.
                    if (ForwardDraft == null)
                    {
                        return string.Format("{0} draft value cannot be blank", "Forward");
                    }
                    else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                    {
                        return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                    }
                    return null;
                });
                // The aft draft rule uses the same bounds. Its messages call it the "After" draft.
                AddPropertyValidation(() => AftDraft, () =>
                {
                    if (AftDraft == null)
                    {
                        return string.Format("{0} draft value cannot be blank", "After");
                    }
                    else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                    {
                        return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                    }
                    return null;
                }
                    );
                // The mean draft is checked against the vessel's maximum draft only when both are
                // known. Mid draft is optional but must be in range when given.
                AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
                // Mid draft is optional, and a value of 99 passes.
                AddPropertyValidation(() => MidDraft, () =>
               (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            }

        }

        /// <summary>
        /// The FAOP rule set adds event-type branches to the start date rule, plus the ROB mismatch
        /// reason and the draft rules. Daily event log entries are not exempt from these draft
        /// checks.
        /// </summary>
        public void AddFaopValidations()
        {
            // The checks run in order. For FAOP itself the upper bound is strict, so a start equal
            // to FaopOrMaxDate fails. For other types an equal start passes. NOON events are also
            // bounded below by FaopValidationDate, inclusive, and strictly by EospValidationDate.
            // For example, with EOSP at 08:00, a noon start of 08:00 fails and 08:01 passes.
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((PpfId != EnumsHelper.GetKeyValue(PortEventType.FAOP) && FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((PpfId == EnumsHelper.GetKeyValue(PortEventType.FAOP) && FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value >= FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than or equal to {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((PpfId == EnumsHelper.GetKeyValue(PortEventType.NOON) && FaopValidationDate != null && FromDateTime != null && (FromDateTime.Value < FaopValidationDate)))
                {
                    return string.Format("From date and time cannot be less than {0} date & time {1}.", FaopValidationMaxMessage, FaopValidationDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((PpfId == EnumsHelper.GetKeyValue(PortEventType.NOON) && EospValidationDate != null && FromDateTime != null && (FromDateTime.Value <= EospValidationDate)))
                {
                    return string.Format("From date and time cannot be less than or equal to EOSP date & time {0}.", EospValidationDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });
            // Applies only while IsCommentsRequired is true. The same rule appears in several
            // sets.
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);
            // A reason for the ROB mismatch is required only when the mismatch flag asks for one.
            AddPropertyValidation(() => ReasonForRobMismatch, () => IsReasonToValidate && string.IsNullOrWhiteSpace(ReasonForRobMismatch) ? "Reason cannot be blank." : null);

            // These draft rules are registered for every FAOP caller, with no IsFromDailyEventLog
            // exemption.
            AddPropertyValidation(() => ForwardDraft, () =>
            {
                if (ForwardDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }
                else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });
            AddPropertyValidation(() => AftDraft, () =>
            {
                if (AftDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            }
                    );
            AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
            AddPropertyValidation(() => MidDraft, () =>
            (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            // Registered last in this set. It is required only while IsInBoundMandatory is true.
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
        }

        /// <summary>
        /// Adds only the shared start date rule, checking blank, LastUpdatedEventDate and
        /// FaopOrMaxDate, and leaves earlier rules in place.
        /// </summary>
        public void AdtalteFenAdjustmentValidations()
        {
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });
        }
        /// <summary>
        /// The noon set has the start date, comment and manoeuvring rules, weather range checks,
        /// and draft rules unless the entry comes from the daily event log.
        /// </summary>
        public void AddNoonValidations()
        {
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });

            // Applies only while IsCommentsRequired is true.
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            // These range checks pass when the value is null, because a lifted comparison with
            // null is false. They limit range only and do not make the fields required.
            AddPropertyValidation(() => SeaTemp, () => (SeaTemp < -2 || SeaTemp > 60) ? "Sea temperature should be between -2 to 60." : null);
            // The 120 limit is inclusive, so 120.0 passes and 120.1 fails.
            AddPropertyValidation(() => Speed, () => ((Speed != null) && (Speed.Value > 120)) ? string.Format("Wind speed cannot be greater than {0}", "120.") : null);
            // Air temperature from -30 to 90 inclusive; null passes.
            AddPropertyValidation(() => AirTemp, () => (AirTemp < -30 || AirTemp > 90) ? "Air temperature should be between -30 to 90." : null);
            // Pressure must be between 800.999 and 1080.999, with both ends inclusive.
            AddPropertyValidation(() => AtmosphericPressure, () => (AtmosphericPressure < 800.999m || AtmosphericPressure > 1080.999m) ? "Atmospheric pressure should be between 800.999 to 1080.999." : null);
            // Daily event log entries skip the draft checks in this set.
            if (!IsFromDailyEventLog)
            {
                AddPropertyValidation(() => ForwardDraft, () =>
                {
                    if (ForwardDraft == null)
                    {
                        return string.Format("{0} draft value cannot be blank", "Forward");
                    }
                    else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                    {
                        return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                    }
                    return null;
                });
                AddPropertyValidation(() => AftDraft, () =>
                {
                    if (AftDraft == null)
                    {
                        return string.Format("{0} draft value cannot be blank", "After");
                    }
                    else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                    {
                        return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                    }
                    return null;
                }
                    );
                // Checked only when both the mean draft and MaxVesselDraft are known. For example,
                // with a maximum of 12.5, a mean of 12.6 fails.
                AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
                AddPropertyValidation(() => MidDraft, () =>
              (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            }
        }

        /// <summary>
        /// Leaves only the four draft rules registered.
        /// </summary>
        public void AddVesselDraftValidations()
        {
            // ResetValidation clears earlier rules, so this method replaces the whole rule set
            // rather than adding to it.
            ResetValidation();
            // Forward and aft drafts are required here, even for daily event log entries.
            AddPropertyValidation(() => ForwardDraft, () =>
            {
                if (ForwardDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }
                else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });
            AddPropertyValidation(() => AftDraft, () =>
            {
                if (AftDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            }
               );
            AddPropertyValidation(() => MeanDraft, () =>
                (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
            // An empty mid draft passes.
            AddPropertyValidation(() => MidDraft, () =>
            (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
        }

        public void AddCommentValidations()
        {
            // As above, calling this alone leaves only the comment rule in place.
            ResetValidation();
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);
        }
        /// <summary>
        /// Leaves only the three weather range checks. None of them makes a field required.
        /// </summary>
        public void AddWeatherConditionValidations()
        {
            ResetValidation();
            // The 120 limit is inclusive.
            AddPropertyValidation(() => Speed, () => ((Speed != null) && (Speed.Value > 120)) ? string.Format("Wind speed cannot be greater than {0}", "120.") : null);
            AddPropertyValidation(() => AirTemp, () => (AirTemp < -30 || AirTemp > 90) ? "Air temperature should be between -30 to 90." : null);
            AddPropertyValidation(() => AtmosphericPressure, () => (AtmosphericPressure < 800.999m || AtmosphericPressure > 1080.999m) ? "Atmospheric pressure should be between 800.999 to 1080.999." : null);
        }
        /// <summary>
        /// Leaves only the sea temperature range check, from -2 to 60 inclusive, with null allowed.
        /// </summary>
        public void AddSeaConditionValidations()
        {
            ResetValidation();
            AddPropertyValidation(() => SeaTemp, () => (SeaTemp < -2 || SeaTemp > 60) ? "Sea temperature should be between -2 to 60." : null);
        }

        /// <summary>
        /// The manoeuvring set covers start and end dates, comment, drafts, manoeuvring type,
        /// required distance and off hire type. For example, a start at 18:00 on some day lets the
        /// end run up to midnight at the start of the same calendar day a year later, just under a
        /// full year of elapsed time.
        /// </summary>
        public void AddManeuveringValidations()
        {
            // FromDate after ToDate fails only when ToDate is set, since comparing with null is
            // false.
            AddPropertyValidation(() => FromDateTime, () => FromDateTime == null ? "From date cannot be blank." : FromDateTime != null && LastUpdatedEventDate != null && (FromDateTime < LastUpdatedEventDate) ? string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : FromDate > ToDate ? "From date and time cannot be greater than to date and time." : null);

            // ToDate is checked only once the event is completed. It must be strictly after the
            // last updated event, not before FromDate, within a year of the FromDate calendar day,
            // and not after the FAOP or maximum date.
            AddPropertyValidation(() => ToDate, () => IsCompleted && ToDate == null ? "To date cannot be blank." : (IsCompleted && LastUpdatedEventDate != null && ToDate != null && ToDate <= LastUpdatedEventDate) ? string.Format("To date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) :
                   (IsCompleted && ToDate < FromDate) ? "To date and time cannot be lesser than from date and time." : (IsCompleted && FromDateTime != null && (ToDate > FromDateTime.Value.Date.AddYears(1))) ? "From and to date time difference cannot be greater than a year." : ((IsCompleted && FromDateTime != null && ToDate > FaopOrMaxDate)) ? string.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : null);

            // Applies only while IsCommentsRequired is true.
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);
            // The draft rules here are registered regardless of IsFromDailyEventLog.
            AddPropertyValidation(() => ForwardDraft, () =>
            {
                if (ForwardDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }
                else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });
            AddPropertyValidation(() => AftDraft, () =>
            {
                if (AftDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            }
                    );
            AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
            AddPropertyValidation(() => MidDraft, () =>
           (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            // Required only while IsInBoundMandatory is true.
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            // For manoeuvring, distance is required and must be between 0 and 600. Other event
            // types only enforce the 600 upper limit.
            AddPropertyValidation(() => TotalDistance, () => TotalDistance == null ? string.Format("{0} cannot be blank", "Distance") : TotalDistance < 0 ? string.Format("{0} must be greater than {1}", "Distance", "0") : TotalDistance > 600 ? string.Format("Distance cannot be greater than {0}", 600) : null);
            // Required only while IsOffHireTypeEnabled is true, which happens when off hire is
            // ticked outside view mode or after an unsaved incident link is removed.
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);
        }

        /// <summary>
        /// The same date, comment, draft and manoeuvring rules as the manoeuvring set, but distance
        /// is only capped at 600 and not required.
        /// </summary>
        public void AddPOrtEventBallastValidations()
        {
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);
            // The blank and lower-bound checks use FromDateTime, while the order check compares
            // the stored FromDate with ToDate and passes when ToDate is null.
            AddPropertyValidation(() => FromDateTime, () => FromDateTime == null ? "From date cannot be blank." : FromDateTime != null && LastUpdatedEventDate != null && (FromDateTime < LastUpdatedEventDate) ? string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : FromDate > ToDate ? "From date and time cannot be greater than to date and time." : null);
            // The end date is checked only while IsCompleted is true, in the same order as the
            // manoeuvring rule.
            AddPropertyValidation(() => ToDate, () => IsCompleted && ToDate == null ? "To date cannot be blank." : (IsCompleted && LastUpdatedEventDate != null && ToDate != null && ToDate <= LastUpdatedEventDate) ? string.Format("To date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) :
                 (IsCompleted && ToDate < FromDate) ? "To date and time cannot be lesser than from date and time." : (IsCompleted && FromDateTime != null && (ToDate > FromDateTime.Value.Date.AddYears(1))) ? "From and to date time difference cannot be greater than a year." : ((IsCompleted && FromDateTime != null && ToDate > FaopOrMaxDate)) ? string.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : null);
            AddPropertyValidation(() => Comment, () => IsCommentsRequired && string.IsNullOrWhiteSpace(Comment) ? "Please enter comments." : null);

            AddPropertyValidation(() => ForwardDraft, () =>
            {
                if (ForwardDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }
                else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });
            AddPropertyValidation(() => AftDraft, () =>
            {
                if (AftDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            }
                    );
            AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
            AddPropertyValidation(() => MidDraft, () =>
           (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            // Distance is optional here, with 600 inclusive as the cap.
            AddPropertyValidation(() => TotalDistance, () => TotalDistance > 600 ? string.Format("Distance cannot be greater than {0}", 600) : null);
        }
        /// <summary>
        /// Unlike the ballast set, this set has no comment or off hire type rule.
        /// </summary>
        public void AddBallastingValidations()
        {

            // The start date rule shared by the ballast, port consumption and ROB survey sets.
            AddPropertyValidation(() => FromDateTime, () => FromDateTime == null ? "From date cannot be blank." : FromDateTime != null && LastUpdatedEventDate != null && (FromDateTime < LastUpdatedEventDate) ? string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : FromDate > ToDate ? "From date and time cannot be greater than to date and time." : null);

            AddPropertyValidation(() => ToDate, () => IsCompleted && ToDate == null ? "To date cannot be blank." : (IsCompleted && LastUpdatedEventDate != null && ToDate != null && ToDate <= LastUpdatedEventDate) ? string.Format("To date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) :
                 (IsCompleted && ToDate < FromDate) ? "To date and time cannot be lesser than from date and time." : (IsCompleted && FromDateTime != null && (ToDate > FromDateTime.Value.Date.AddYears(1))) ? "From and to date time difference cannot be greater than a year." : ((IsCompleted && FromDateTime != null && ToDate > FaopOrMaxDate)) ? string.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : null);

            AddPropertyValidation(() => ForwardDraft, () =>
            {
                if (ForwardDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }
                else if (ForwardDraft != null && (ForwardDraft < 0.001m || ForwardDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });
            AddPropertyValidation(() => AftDraft, () =>
            {
                if (AftDraft == null)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                else if (AftDraft != null && (AftDraft < 0.001m || AftDraft > 99))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            }
                    );
            AddPropertyValidation(() => MeanDraft, () =>
              (MeanDraft != null && MaxVesselDraft != null && (MeanDraft < 0.001m || MeanDraft > (decimal)MaxVesselDraft.Value)) ? string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value) : null);
            AddPropertyValidation(() => MidDraft, () =>
           (MidDraft != null && (MidDraft < 0.001m || MidDraft > 99)) ? string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f) : null);
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            AddPropertyValidation(() => TotalDistance, () => TotalDistance > 600 ? string.Format("Distance cannot be greater than {0}", 600) : null);
        }
        /// <summary>
        /// Dates, the distance cap, manoeuvring type and off hire type only. Drafts and comment are
        /// not checked in this set.
        /// </summary>
        public void AddPortConsumptionValidations()
        {
            AddPropertyValidation(() => FromDateTime, () => FromDateTime == null ? "From date cannot be blank." : FromDateTime != null && LastUpdatedEventDate != null && (FromDateTime < LastUpdatedEventDate) ? string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : FromDate > ToDate ? "From date and time cannot be greater than to date and time." : null);
            AddPropertyValidation(() => ToDate, () => IsCompleted && ToDate == null ? "To date cannot be blank." : (IsCompleted && LastUpdatedEventDate != null && ToDate != null && ToDate <= LastUpdatedEventDate) ? string.Format("To date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) :
                 (IsCompleted && ToDate < FromDate) ? "To date and time cannot be lesser than from date and time." : (IsCompleted && FromDateTime != null && (ToDate > FromDateTime.Value.Date.AddYears(1)))? 
                 "From and to date time difference cannot be greater than a year." : ((IsCompleted && FromDateTime != null && ToDate > FaopOrMaxDate)) ? string.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : null);
            // Distance may be empty.
            AddPropertyValidation(() => TotalDistance, () => TotalDistance > 600 ? string.Format("Distance cannot be greater than {0}", 600) : null);
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);
        }

        /// <summary>
        /// Only the start date rule. Its FromDate to ToDate order check passes whenever ToDate is
        /// null.
        /// </summary>
        public void AddRobSurveyValidations()
        {
            AddPropertyValidation(() => FromDateTime, () => FromDateTime == null ? "From date cannot be blank." : FromDateTime != null && LastUpdatedEventDate != null && (FromDateTime < LastUpdatedEventDate) ? string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)) : FromDate > ToDate ? "From date and time cannot be greater than to date and time." : null);

        }

        /// <summary>
        /// The start date is bounded by LastUpdatedEventDate and FaopOrMaxDate, both inclusive.
        /// Drafts are not checked in this set.
        /// </summary>
        public void AddPortBerthValidations()
        {
            AddPropertyValidation(() => FromDateTime, () =>
            {
                if (FromDateTime == null)
                {
                    return "From date cannot be blank.";
                }
                else if ((LastUpdatedEventDate != null && FromDateTime != null && (FromDateTime < LastUpdatedEventDate)))
                {
                    return string.Format("From date cannot be less than {0}", LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });

            // Required only while IsInBoundMandatory is true.
            AddPropertyValidation(() => IsInBound, () => IsInBoundMandatory && IsInBound == null ? "Manoeuvring type cannot be blank" : null);
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);

        }

        /// <summary>
        /// Bounds the start by LastRobEventDate instead of LastUpdatedEventDate. The message calls
        /// that date the previous event date.
        /// </summary>
        public void AddPortBerthUnberthValidations()
        {
            AddPropertyValidation(() => FromDateTime, () =>
            {
                // The data correction view skips every date rule for berth and unberth.
                if (FromDateTime == null && !_isDataCorrectionView)
                {
                    return "From date cannot be blank.";
                }
                else if ((!_isDataCorrectionView && LastRobEventDate != null && FromDateTime != null && (FromDateTime < LastRobEventDate)))
                {
                    return string.Format("Current event date cannot be less than previous event date {0}", LastRobEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if ((!_isDataCorrectionView && FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate)))
                {
                    return string.Format("From date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else
                {
                    return null;
                }
            });

            // Off hire type is still required in the data correction view when
            // IsOffHireTypeEnabled is true.
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);

        }

        /// <summary>
        /// Both rules apply only while IsMandatoryDelayReason is true. Whitespace counts as blank.
        /// </summary>
        public void AddDelayValidations()
        {
            AddPropertyValidation(() => PlkIdDelayReason, () => IsMandatoryDelayReason
               && string.IsNullOrWhiteSpace(PlkIdDelayReason) ? "Delay reason is mandatory." : null);
            AddPropertyValidation(() => DelayComment, () => IsMandatoryDelayReason && string.IsNullOrWhiteSpace(DelayComment) ? "Delay comment is mandatory." : null);

        }

        public void AddSTSValidations()
        {
            // STS start dates are limited below by EOSP and by the previous event. Port terminal
            // activity uses FromDateTime as its end date, bounded by the event start date, FAOP
            // and the previous event.
            if (PpfId == EnumsHelper.GetKeyValue(PortEventType.STSActivites))
            {
                // The start may equal EOSPDate or PreviousEventDate; only an earlier start fails.
                AddPropertyValidation(() => FromDateTime, () =>
                {
                    if (FromDateTime == null)
                    {
                        return "Start date cannot be blank.";
                    }
                    else if ((EOSPDate != null && FromDateTime != null && (FromDateTime.Value < EOSPDate.Value)))
                    {
                        return string.Format("Start Date Cannot Be Less Than Eosp Date {0}.", EOSPDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if ((FromDateTime != null && (FromDateTime.Value < PreviousEventDate)))
                    {
                        return string.Format("Date cannot be less than {0}", PreviousEventDate.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else
                    {
                        return null;
                    }
                });

            }
            else if (PpfId == EnumsHelper.GetKeyValue(PortEventType.OPS_PORT_TERMINAL_ACTIVITIES))
            {
                // Here FromDateTime is treated as the end. It is checked in this order: blank,
                // before EventStartDate, after FaopOrMaxDate, before PreviousEventDate.
                AddPropertyValidation(() => FromDateTime, () =>
                {
                    if (FromDateTime == null)
                    {
                        return "End date cannot be blank.";
                    }
                    else if ((FromDateTime != null && (FromDateTime.Value < EventStartDate)))
                    {
                        // The format has no placeholder, so the start date is not shown in the
                        // message.
                        return string.Format("End date cannot be less than start date. ", EventStartDate.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if ((FaopOrMaxDate != null && FromDateTime != null && (FromDateTime.Value > FaopOrMaxDate.Value)))
                    {
                        // The FAOP bound is inclusive, so an end equal to FaopOrMaxDate passes.
                        return string.Format("End Date Cannot Be More Than Faop Date {0}.", FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if ((FromDateTime != null && (FromDateTime.Value < PreviousEventDate)))
                    {
                        return string.Format("Date cannot be less than {0}", PreviousEventDate.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else
                    {
                        return null;
                    }
                });
            }
            // Added for every event type, including types that match neither branch above.
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireTypeEnabled && string.IsNullOrWhiteSpace(PlkIdOffHireType)
                ? string.Format("{0} cannot be blank", "Off Hire Type") : null);
        }

        /// <summary>
        /// Adds rules for distance sailed, anchored time, drifting and drift figures. The time
        /// rules share one combined limit.
        /// </summary>
        public void AddAdditionalAttributeValidation()
        {
            // Distance sailed is required and capped at 600, with no lower bound in this set.
            AddPropertyValidation(() => TotalDistance, () =>
             {
                 if (TotalDistance == null)
                     return string.Format("{0} cannot be blank.", "Distance Sailed");
                 else if (TotalDistance != null && TotalDistance > 600)
                     return string.Format("Distance cannot be greater than {0}", 600);


                 return null;
             });

            // Anchored time is required. The range check runs only when both dates are known.
            AddPropertyValidation(() => TimeAnchored, () =>
            {
                if (TimeAnchored == null)
                    return string.Format("{0} cannot be blank.", "Time Anchored");
                else if (FromDateTime != null && LastRobEventDate != null && TimeAnchored != null)
                {
                    // Both dates lose their seconds before subtracting, so the limit is a whole
                    // number of minutes. For example, 10:00 to 16:30 gives 6.5 hours.
                    DateTime fromDate = FromDateTime.Value;
                    DateTime lastRobEvent = LastRobEventDate.Value;
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, fromDate.Hour, fromDate.Minute, 0);
                    lastRobEvent = new DateTime(lastRobEvent.Year, lastRobEvent.Month, lastRobEvent.Day, lastRobEvent.Hour, lastRobEvent.Minute, 0);
                    // Exact equality passes. Against 6.5 hours, anchored 4 plus drifted 2.5 is
                    // accepted, but 4 plus 3 fails.
                    var totalHoursInEvent = Convert.ToDecimal((fromDate - lastRobEvent).TotalHours);
                    // Anchored and drifted hours together must not exceed the gap since the last
                    // ROB event. Missing drift time counts as zero.
                    if ((TimeAnchored.Value + (TimeDrifted ?? 0)) > totalHoursInEvent)
                    {
                        return string.Format("Anchored Time & Drifting Time combined duration cannot exceed the time difference between the previous event and current event.");
                    }
                    return null;
                }

                return null;
            });

            // The drift answer is always required in this set.
            AddPropertyValidation(() => IsDrifted, () =>
            {
                if (IsDrifted == null)
                    return "vessel drifted cannot be blank.";

                return null;
            });

            // Required only when drifting is answered yes.
            AddPropertyValidation(() => DistanceDrifted, () =>
            {
                if (IsDrifted != null && IsDrifted.Value == true && DistanceDrifted == null)
                    return string.Format("{0} cannot be blank.", "Distance Drifted");

                return null;
            });

            // Required only when drifting is answered yes, and then limited by the same combined
            // duration.
            AddPropertyValidation(() => TimeDrifted, () =>
            {
                if (IsDrifted != null && IsDrifted.Value == true && TimeDrifted == null)
                    return string.Format("{0} cannot be blank.", "Time Drifted");
                else if (FromDateTime != null && LastRobEventDate != null && IsDrifted != null && IsDrifted.Value == true && TimeDrifted != null)
                {
                    DateTime fromDate = FromDateTime.Value;
                    DateTime lastRobEvent = LastRobEventDate.Value;
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, fromDate.Hour, fromDate.Minute, 0);
                    lastRobEvent = new DateTime(lastRobEvent.Year, lastRobEvent.Month, lastRobEvent.Day, lastRobEvent.Hour, lastRobEvent.Minute, 0);
                    // Both dates are trimmed to whole minutes, as in the anchored time rule, so
                    // the two rules compare against the same total.
                    var totalHoursInEvent = Convert.ToDecimal((fromDate - lastRobEvent).TotalHours);
                    // The same combined limit is attached to TimeDrifted, so whichever field is
                    // edited shows the error.
                    if ((TimeDrifted.Value + (TimeAnchored ?? 0)) > totalHoursInEvent)
                    {
                        return string.Format("Anchored Time & Drifting Time combined duration cannot exceed the time difference between the previous event and current event.");
                    }
                    return null;
                }

                return null;
            });

        }

        public void AddValidationsForReeferCount()
        {
            // Capacity checks run only when both the count and the capacity are known.
            AddPropertyValidation(() => ReeferCount, () => ReeferCount != null && ReeferCountCapacity != null && ReeferCount.Value > ReeferCountCapacity.Value
                ? string.Format("Reefer count exceeds vessel capacity of {0} reefers.", ReeferCountCapacity.Value) : null);
            // A count equal to the capacity passes, so 200 non-reefers against a capacity of 200
            // is accepted.
            AddPropertyValidation(() => NonReeferCount, () => NonReeferCount != null && NonReeferCapacity != null && NonReeferCount.Value > NonReeferCapacity.Value
                ? string.Format("Non Reefer count exceeds vessel capacity of {0} reefers.", NonReeferCapacity.Value) : null);
        }

        public void AddEquipmentNameValidation()
        {
            // The error shows on EquipmentName, but it is PtrId that is tested.
            AddPropertyValidation(() => EquipmentName, () => IsLinkOptionSelected && string.IsNullOrWhiteSpace(PtrId) ? "Equipment required for linking." : null);
        }

        /// <summary>
        /// DelayDuration holds hours plus minutes/100, so a span of 0 h 15 min stores 0.15 and
        /// passes this rule.
        /// </summary>
        public void AddDelayApproveHrsValidation()
        {
            // Delay must be present and strictly positive.
            AddPropertyValidation(() => DelayDuration, () => DelayDuration == null ? "Delay (Hrs) cannot be blank." : DelayDuration <= 0 ? "Delay (Hrs) should be greater than 0." : null);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Builds a HazOcc filter for the linked incident and navigates there. It does nothing when
        /// no incident is linked.
        /// </summary>
        private void NavigateToHazocc()
        {
            if (LinkedOffhireIncident != null)
            {
                HazOcsParameter parameter = new HazOcsParameter();
                parameter.IncidentFilter.UserMenuItem = new UserMenuItem
                {
                    Identifier = LinkedOffhireIncident.VesselId,
                    UserMenuItemType = UserMenuItemType.Offhire
                };
                // The filter is narrowed to the linked incident's vessel and identifier, with the
                // menu item typed as off hire.
                parameter.IncidentFilter.VesselIds = new List<string> { LinkedOffhireIncident.VesselId };
                parameter.IncidentFilter.IncidentIds = new List<string> { LinkedOffhireIncident.Identifier };
                // The search window comes from the incident date and runs one month from it.
                // Failing that, it uses the report's own start and end dates.
                parameter.IncidentFilter.StartDateTime = LinkedOffhireIncident.IncidentDate != null ? LinkedOffhireIncident.IncidentDate.Value : LinkedOffhireIncident.StartDate != default(DateTime) ? LinkedOffhireIncident.StartDate : default(DateTime);
                // For example, an incident date at noon on some day gives a window from that
                // moment to the same moment a month later. With no incident date and default start
                // and end dates, both ends stay default(DateTime).
                parameter.IncidentFilter.EndDateTime = LinkedOffhireIncident.IncidentDate != null ? LinkedOffhireIncident.IncidentDate.Value.AddMonths(1) : LinkedOffhireIncident.EndDate != default(DateTime) ? LinkedOffhireIncident.EndDate : default(DateTime);
                // The ship reference number is also passed as search text.
                parameter.HazOccSearchText = LinkedOffhireIncident.ShipReferenceNumber;
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(parameter);
            }

        }

        private void LinkHazOcc()
        {
            // The link dialog is single select and takes the off hire association type. The
            // current link is passed in so it can be preselected.
            LinkHazoccParameter parameter = new LinkHazoccParameter { ParentId = ID, LinkHazoccIds = LinkedOffhireIncident == null ? null : new List<string> { LinkedOffhireIncident.Identifier },
                Request = new LinkHazzocRequest { AssociationType = VesselModuleAssociationType.Offhire, RelatedEntity = VesselModuleAssociationTable.HAZOCReport,
                    SourceEntity = VesselModuleAssociationTable.VesselPassageEvent, SourceId = PsfId, VesselId = VesId }, IsFinalSave = false, IsSingleSelect = true,
                SelectedHazoccsToLink = AddLinkedOffhireIncident, IsOffhireType = true, IsCheckModuleAssociationAlreadyExists = true, VesselId = VesId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Offhire) };

            // The dialog hands its choice back through SelectedHazoccsToLink, which is
            // AddLinkedOffhireIncident. The source is this event's PsfId and the related entity is
            // a HazOcc report.
            VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(NavigationContext, parameter);

        }

        /// <summary>
        /// Loads report types and then opens the add incident dialog. OnSaveRefreshOffhireLink
        /// points at LinkCreatedOffhireIncident, so the saved report is fetched and linked.
        /// </summary>
        private async Task CreateOffhireIncident()
        {
            await GetIncidentTypes();

            // The new report is opened only if the report types loaded. If the load is cancelled
            // or returns nothing, no dialog opens.
            if (_incidentTypes != null && _incidentTypes.Any())
            {
                // OccurenceDate uses the stored FromDate. ParentId falls back to this event's ID
                // when _parentId is blank.
                HazOcsParameter navigationParameter = new HazOcsParameter()
                {
                    VesselId = VesId,
                    VesselName = _vesselName,
                    ParentId = !string.IsNullOrWhiteSpace(_parentId) ? _parentId : ID,
                    CanLinkChildHazoccReports = _incidentTypes.Where(x => x.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Category1)).FirstOrDefault().EnableLinkChildReport,
                    IncidentTypeId = EnumsHelper.GetKeyValue(HazOccReportCodes.Offhire),
                    OnSaveRefreshOffhireLink = LinkCreatedOffhireIncident,
                    OccurenceDate = FromDate,
                    IsFromVoyage = true
                };
                VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(NavigationContext, navigationParameter);

            }

        }

        /// <summary>
        /// Finds the report just saved by its id, searching from one year before now to one month
        /// after, and links the first match.
        /// </summary>
        private async Task GetCreatedOffhireIncidentAsync(string imrId)
        {
            HazOccPreviewRequest requestParameter = new HazOccPreviewRequest()
            {
                IncidentIds = new List<string>() { imrId },
                VesselId = VesId,
                StartDate = DateTime.Now.AddYears(-1),
                EndDate = DateTime.Now.AddMonths(1)
            };
            PagedRequest request = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 0,
                TotalRecords = null,
            };

            // Reuses the current token, so a cancel elsewhere also abandons this lookup.
            var token = GetCurrentCancellationToken();
            PagedResponse<List<HazOccPreviewResponse>> response = null;

            try
            {
                // No request is sent when VesId is blank. The response then stays null and nothing
                // is linked.
                if (requestParameter != null && !string.IsNullOrWhiteSpace(requestParameter.VesselId))
                {
                    response = await VMService.DataService.VesselHazoccService.GetHazOccPreviewPaged(requestParameter, request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
            }

            if (response != null)
            {
                // Only the first matching report is linked.
                if (response.Result != null && response.Result.Any())
                {
                    // Copies the first result field by field into a HazoccLinkResponse. Each
                    // FirstOrDefault call returns the same first element.
                    HazoccLinkResponse res = new HazoccLinkResponse
                    {
                        Identifier = response.Result.FirstOrDefault().Identifier,
                        Type = response.Result.FirstOrDefault().Type,
                        TypeId = response.Result.FirstOrDefault().TypeId,
                        ShipReferenceNumber = response.Result.FirstOrDefault().ShipReferenceNumber,
                        VesselId = response.Result.FirstOrDefault().VesselId,
                        VesselName = response.Result.FirstOrDefault().VesselName,
                        CategoryId = response.Result.FirstOrDefault().CategoryId,
                        Category = response.Result.FirstOrDefault().Category,
                        Class = response.Result.FirstOrDefault().Class,
                        ClassId = response.Result.FirstOrDefault().ClassId,
                        Status = response.Result.FirstOrDefault().Status,
                        StatusId = response.Result.FirstOrDefault().StatusId,
                        IncidentDate = response.Result.FirstOrDefault().IncidentDate,
                        ActualSeverity = response.Result.FirstOrDefault().ActualSeverity,
                        ActualSeverityId = response.Result.FirstOrDefault().ActualSeverityId,
                        ParentCategory = response.Result.FirstOrDefault().ParentCategory,
                        ParentReportId = response.Result.FirstOrDefault().ParentReportId,
                        ParentShipReferenceNumber = response.Result.FirstOrDefault().ParentShipReferenceNumber,
                    };
                    List<HazoccLinkResponseViewModel> selectedItem = new List<HazoccLinkResponseViewModel>
                    {
                        new HazoccLinkResponseViewModel(res, NavigationContext)
                    };
                    var selectedOffhireIncident = selectedItem;

                    // Goes through the same path as a dialog selection, replacing any current
                    // LinkedOffhireIncident.
                    AddLinkedOffhireIncident(selectedOffhireIncident);
                }

            }
        }

        /// <summary>
        /// Receives the incidents chosen in the link dialog or found after a save. A null or empty
        /// selection leaves the current link untouched.
        /// </summary>
        private void AddLinkedOffhireIncident(IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident)
        {
            if (selectedOffhireIncident != null && selectedOffhireIncident.Any())
            {
                // ID must be a valid GUID string, or the Guid constructor throws.
                LinkedItemGuid = new System.Guid(ID);
                // One incident is linked at a time, so only the first selection is used and marked
                // as off hire.
                selectedOffhireIncident.FirstOrDefault().IsOffhireIncident = true;
                LinkedOffhireIncident = selectedOffhireIncident.FirstOrDefault();
                // The delete callback is attached so that removing the link from the view returns
                // here.
                LinkedOffhireIncident.OnDeleted = OnHazoccDeleted;
            }
        }

        public void OnHazoccDeleted(HazoccLinkResponseViewModel selectedItem)
        {
            // A link already saved, which has a VmaId, is marked deleted and kept for the save to
            // remove. A link that was never saved is simply dropped, and the off hire options open
            // again.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VmaId) && LinkedOffhireIncident != null && !string.IsNullOrWhiteSpace(LinkedOffhireIncident.VmaId))
            {
                // A second removal replaces any link held there before.
                LinkedOffhireIncident.IsDeleted = true;
                AlreadyLinekedIncident = LinkedOffhireIncident;
                LinkedOffhireIncident = null;
            }
            else
            {
                // The off hire type becomes selectable again whatever IsViewMode or IsOffHire
                // hold, and both the create and link choices are cleared.
                LinkedOffhireIncident = null;
                IsOffHireTypeEnabled = true;
                IsCreateIncidentReport = false;
                IsLinkIncidentReport = false;
            }

            // Removing a link always marks the record dirty, so the change is saved.
            if (!IsDirty)
            {
                // Called only when the record is not already dirty.
                AddIsDirty();
            }

        }

        private async Task GetIncidentTypes()
        {
            // The busy state is set before the token is swapped and cleared in finally, even on
            // cancellation.
            AddIsBusy();
            // Any pending request is cancelled and a new token is created, so a late reply for an
            // older call does not mix with this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<HazOccReport> incidentTypes = null;

            try
            {
                incidentTypes = await VMService.DataService.VesselHazoccService.GetHazoccReportTypes(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (incidentTypes != null && incidentTypes.Any())
            {
                // The list is replaced only when types came back. Otherwise the previous list
                // stays.
                _incidentTypes = new List<HazOccReportViewModel>();
                foreach (var type in incidentTypes)
                {
                    // Each report type is wrapped with this screen's navigation context.
                    _incidentTypes?.Add(new HazOccReportViewModel(type, NavigationContext));
                }
            }
        }


        #endregion
        #region Clean Up

        /// <summary>
        /// Delegates and handlers are removed before the base cleanup, so host screens do not keep
        /// this view model alive or receive calls after disposal.
        /// </summary>
        public override void Cleanup()
        {
            // Each subscriber is removed one at a time before the field is set to null.
            if (GetWindForceIdForCurrentWindSpeed != null)
            {
                foreach (var d in GetWindForceIdForCurrentWindSpeed.GetInvocationList())
                {
                    GetWindForceIdForCurrentWindSpeed = (Func<float?, string>)Delegate.Remove(GetWindForceIdForCurrentWindSpeed, d);
                }
                GetWindForceIdForCurrentWindSpeed = null;
            }


            if (ValidateDeckDetails != null)
            {
                foreach (var d in ValidateDeckDetails.GetInvocationList())
                {
                    ValidateDeckDetails = (Func<bool, bool>)Delegate.Remove(ValidateDeckDetails, d);
                }
                ValidateDeckDetails = null;
            }


            if (GetEventName != null)
            {
                foreach (var d in GetEventName.GetInvocationList())
                {
                    GetEventName = (Func<string>)Delegate.Remove(GetEventName, d);
                }
                GetEventName = null;
            }
            if (FromDateChanged != null)
            {
                foreach (var d in FromDateChanged.GetInvocationList())
                {
                    FromDateChanged = (EventHandler)Delegate.Remove(FromDateChanged, d);
                }
                FromDateChanged = null;
            }
            if (CommentChanged != null)
            {
                foreach (var d in CommentChanged.GetInvocationList())
                {
                    CommentChanged = (EventHandler)Delegate.Remove(CommentChanged, d);
                }
                CommentChanged = null;
            }
            if (IsCompletedChanged != null)
            {
                foreach (var d in IsCompletedChanged.GetInvocationList())
                {
                    IsCompletedChanged = (EventHandler)Delegate.Remove(IsCompletedChanged, d);
                }
                IsCompletedChanged = null;
            }
            // This callback is simply set to null.
            if (SetRunningHoursNoteDate != null)
            {
                SetRunningHoursNoteDate = null;
            }

            // Linked incident view models are cleaned up here because this view model holds them.
            if (_linkedOffhireIncident != null)
            {
                _linkedOffhireIncident.Cleanup();
                _linkedOffhireIncident = null;
            }
            if (_alreadyLinkedIncident != null)
            {
                _alreadyLinkedIncident.Cleanup();
                _alreadyLinkedIncident = null;
            }

            // Each report type view model is cleaned up before the list is emptied.
            if (_incidentTypes != null)
            {
                if (_incidentTypes.Any())
                {
                    _incidentTypes.ForEach(x => x.Cleanup());
                }

                _incidentTypes.Clear();
                _incidentTypes = null;
            }

            if (_activeLink != null)
            {
                _activeLink.Cleanup();
                _activeLink = null;
            }
            // Previous links are only removed from the list, while _activeLink above is also
            // cleaned up.
            if (_previousLinks != null)
            {
                _previousLinks.Clear();
                _previousLinks = null;
            }
            // The commands are dropped, so a later read of their properties would create new ones.
            if (_navigateToHazoccCommand != null)
            {
                _navigateToHazoccCommand = null;
            }
            if (_editOffhireIncidentCommand != null)
            {
                _editOffhireIncidentCommand = null;
            }
            // Runs last, after this class has released what it holds.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called from the matching setters. The Changing hooks receive the value by
        /// ref before the comparison and may alter it, as OnMidDraftChanging does. The Changed
        /// hooks run only after a real change.
        /// </summary>
        partial void OnForwardDraftChanged();
        partial void OnMidDraftChanged();
        partial void OnAftDraftChanged();
        partial void OnSpeedOverGroundChanged();
        partial void OnLastRobEventDateChanging(ref DateTime? value);
        partial void OnLastRobEventDateChanged();
        partial void OnReeferCountChanging(ref int? value);
        partial void OnReeferCountChanged();
        partial void OnNonReeferCountChanging(ref int? value);
        partial void OnNonReeferCountChanged();
        partial void OnNoOfSupernumerariesChanging(ref int? value);
        partial void OnNoOfSupernumerariesChanged();
        partial void OnDelayDurationChanging(ref decimal? value);
        partial void OnDelayDurationChanged();

        /// <summary>
        /// These screen properties live outside the entity. Setting them never marks the record
        /// dirty, and each one raises PropertyChanged even for an unchanged value.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// When not blank, CreateOffhireIncident uses this as the parent of a new report instead of
        /// ID.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Read by every Comment rule. While it is false, an empty comment passes.
        /// </summary>
        public bool IsCommentsRequired
        {
            get { return _isCommentsRequired; }
            set
            {
                _isCommentsRequired = value;
                RaisePropertyChanged(() => IsCommentsRequired);
            }
        }

        /// <summary>
        /// While it is true, AddFaopValidations requires ReasonForRobMismatch.
        /// </summary>
        public bool IsReasonToValidate
        {
            get { return _isReasonToValidate; }
            set
            {
                _isReasonToValidate = value;
                RaisePropertyChanged(() => IsReasonToValidate);
            }
        }

        /// <summary>
        /// Inclusive lower bound for NOON starts in the FAOP rule set.
        /// </summary>
        public DateTime? FaopValidationDate
        {
            get { return _faopValidationDate; }
            set
            {
                _faopValidationDate = value;
                RaisePropertyChanged(() => FaopValidationDate);
            }
        }

        /// <summary>
        /// Read by OnIsOffHireChanged. Changing it later does not update IsOffHireTypeEnabled.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        /// <summary>
        /// Controls whether the off hire type rules require a value.
        /// </summary>
        public bool IsOffHireTypeEnabled
        {
            get { return _isOffHireTypeEnabled; }
            set
            {
                _isOffHireTypeEnabled = value;
                RaisePropertyChanged(() => IsOffHireTypeEnabled);
            }
        }

        /// <summary>
        /// When null, the mean draft has no range check at all.
        /// </summary>
        public float? MaxVesselDraft
        {
            get { return _maxVesselDraft; }
            set
            {
                _maxVesselDraft = value;
                RaisePropertyChanged(() => MaxVesselDraft);
            }
        }

        /// <summary>
        /// Inserted into the FAOP upper-bound messages.
        /// </summary>
        public string FaopValidationMessage
        {
            get { return _faopValidationMessage; }
            set
            {
                _faopValidationMessage = value;
                RaisePropertyChanged(() => FaopValidationMessage);
            }
        }

        /// <summary>
        /// Inserted into the NOON lower-bound message of the FAOP rule set.
        /// </summary>
        public string FaopValidationMaxMessage
        {
            get { return _faopValidationMaxMessage; }
            set
            {
                _faopValidationMaxMessage = value;
                RaisePropertyChanged(() => FaopValidationMaxMessage);
            }
        }

        /// <summary>
        /// Read only while the rules are registered, so changing it afterwards does not add or
        /// remove the skipped checks.
        /// </summary>
        public bool IsFromDailyEventLog
        {
            get { return _isFromDailyEventLog; }
            set
            {
                _isFromDailyEventLog = value;
                RaisePropertyChanged(() => IsFromDailyEventLog);
            }
        }

        /// <summary>
        /// Non-nullable. If it is unset it is DateTime.MinValue, and any end date then passes its
        /// check.
        /// </summary>
        public DateTime EventStartDate
        {
            get { return _eventStartDate; }
            set
            {
                _eventStartDate = value;
                RaisePropertyChanged(() => EventStartDate);
            }
        }

        /// <summary>
        /// Validate applies the next port noon check only while this is true.
        /// </summary>
        public bool IsNoonReportMandatory
        {
            get { return _isNoonReportMandatory; }
            set
            {
                _isNoonReportMandatory = value;
                RaisePropertyChanged(() => IsNoonReportMandatory);
            }
        }

        public DateTime PreviousEventDate
        {
            get { return _previousEventDate; }
            set
            {
                _previousEventDate = value;
                RaisePropertyChanged(() => PreviousEventDate);
            }
        }

        /// <summary>
        /// Drift radio flags set from IsDrifted in OnInitialised. This class never writes them back
        /// to IsDrifted.
        /// </summary>
        public bool IsDriftedYes
        {
            get { return _isDriftedYes; }
            set
            {
                _isDriftedYes = value;
                RaisePropertyChanged(() => IsDriftedYes);
            }
        }

        public bool IsDriftedNo
        {
            get { return _isDriftedNo; }
            set
            {
                _isDriftedNo = value;
                RaisePropertyChanged(() => IsDriftedNo);
            }
        }

        /// <summary>
        /// Reefer capacity limits. A null value turns off the matching count rule.
        /// </summary>
        public int? ReeferCountCapacity
        {
            get { return _reeferCountCapacity; }
            set
            {
                _reeferCountCapacity = value;
                RaisePropertyChanged(() => ReeferCountCapacity);
            }
        }

        public int? NonReeferCapacity
        {
            get { return _nonReeferCapacity; }
            set
            {
                _nonReeferCapacity = value;
                RaisePropertyChanged(() => NonReeferCapacity);
            }
        }

        /// <summary>
        /// AddLinkedOffhireIncident attaches the OnDeleted callback. A value assigned directly has
        /// no such callback.
        /// </summary>
        public HazoccLinkResponseViewModel LinkedOffhireIncident
        {
            get { return _linkedOffhireIncident; }
            set
            {
                _linkedOffhireIncident = value;
                RaisePropertyChanged(() => LinkedOffhireIncident);
            }
        }

        /// <summary>
        /// Create and link choice flags. OnHazoccDeleted clears both when an unsaved link is
        /// removed.
        /// </summary>
        public bool IsCreateIncidentReport
        {
            get { return _isCreateIncidentReport; }
            set
            {
                _isCreateIncidentReport = value;
                RaisePropertyChanged(() => IsCreateIncidentReport);
            }
        }

        public bool IsLinkIncidentReport
        {
            get { return _isLinkIncidentReport; }
            set
            {
                _isLinkIncidentReport = value;
                RaisePropertyChanged(() => IsLinkIncidentReport);
            }
        }

        /// <summary>
        /// Set from ID whenever an incident is linked.
        /// </summary>
        public Guid LinkedItemGuid
        {
            get { return _linkedItemGuid; }
            set
            {
                _linkedItemGuid = value;
                RaisePropertyChanged(() => LinkedItemGuid);
            }
        }

        /// <summary>
        /// While it is true, the equipment rule requires PtrId.
        /// </summary>
        public bool IsLinkOptionSelected
        {
            get { return _isLinkOptionSelected; }
            set
            {
                _isLinkOptionSelected = value;
                RaisePropertyChanged(() => IsLinkOptionSelected);
            }
        }
        /// <summary>
        /// Event type key. The rules and OnInitialised compare it with EnumsHelper.GetKeyValue of
        /// PortEventType members.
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
        /// Used as SourceId when the incident link dialog opens.
        /// </summary>
        public string PsfId
        {
            get { return Entity != null ? Entity.PsfId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsfId);
                }
            }
        }

        /// <summary>
        /// Used for incident lookups and links. A blank VesId stops GetCreatedOffhireIncidentAsync
        /// from sending its request.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// The equipment rule tests this field but shows its error on EquipmentName.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// Error target for the equipment rule, which itself checks PtrId.
        /// </summary>
        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }

        /// <summary>
        /// Cleared by OnIsOffHireChanged on every IsOffHire change.
        /// </summary>
        public string PlkIdOffHireType
        {
            get { return Entity != null ? Entity.PlkIdOffHireType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdOffHireType, value))
                    {
                        Entity.PlkIdOffHireType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdOffHireType);
                }
            }
        }

        public string Comment
        {
            get { return Entity != null ? Entity.Comment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        // Raised after the entity has the new text, and only when it really
                        // changed.
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public string WindDirection
        {
            get { return Entity != null ? Entity.WindDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindDirection, value))
                    {
                        Entity.WindDirection = value;
                        AddConditionalIsDirty();
                        // Degrees must be refreshed before true wind speed, because
                        // CalculateTrueWindSpeed reads WindDirInDegs.
                        CalculateWindDirectionInDegs();
                        CalculateTrueWindSpeed();
                    }
                    RaisePropertyChanged(() => this.WindDirection);
                }
            }
        }

        /// <summary>
        /// Overwritten by the host lookup on every real Speed change, so a manual choice may not
        /// last.
        /// </summary>
        public string WindForce
        {
            get { return Entity != null ? Entity.WindForce : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindForce, value))
                    {
                        Entity.WindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WindForce);
                }
            }
        }

        public string SwellDirection
        {
            get { return Entity != null ? Entity.SwellDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellDirection, value))
                    {
                        Entity.SwellDirection = value;
                        AddConditionalIsDirty();
                        // Redraws the swell graph only on a real change.
                        PlotGraph();
                    }
                    RaisePropertyChanged(() => this.SwellDirection);
                }
            }
        }

        /// <summary>
        /// Required in the EOSP rules. Otherwise stored as given.
        /// </summary>
        public string SwellHeight
        {
            get { return Entity != null ? Entity.SwellHeight : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellHeight, value))
                    {
                        Entity.SwellHeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellHeight);
                }
            }
        }

        public string SwellLength
        {
            get { return Entity != null ? Entity.SwellLength : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellLength, value))
                    {
                        Entity.SwellLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellLength);
                }
            }
        }

        public string Waves
        {
            get { return Entity != null ? Entity.Waves : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Waves, value))
                    {
                        Entity.Waves = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Waves);
                }
            }
        }

        public string CurrentWaveDirection
        {
            get { return Entity != null ? Entity.CurrentWaveDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentWaveDirection, value))
                    {
                        Entity.CurrentWaveDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentWaveDirection);
                }
            }
        }

        /// <summary>
        /// Required only while IsMandatoryDelayReason is true.
        /// </summary>
        public string PlkIdDelayReason
        {
            get { return Entity != null ? Entity.PlkIdDelayReason : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdDelayReason, value))
                    {
                        Entity.PlkIdDelayReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdDelayReason);
                }
            }
        }

        public string DelayComment
        {
            get { return Entity != null ? Entity.DelayComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DelayComment, value))
                    {
                        Entity.DelayComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DelayComment);
                }
            }
        }

        /// <summary>
        /// Required only by the FAOP rules, and only while IsReasonToValidate is true.
        /// </summary>
        public string ReasonForRobMismatch
        {
            get { return Entity != null ? Entity.ReasonForRobMismatch : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonForRobMismatch, value))
                    {
                        Entity.ReasonForRobMismatch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReasonForRobMismatch);
                }
            }
        }

        public bool? IsOffHire
        {
            get { return Entity != null ? Entity.IsOffHire : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffHire, value))
                    {
                        Entity.IsOffHire = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new flag. It may show a notice, updates
                        // IsOffHireTypeEnabled and clears the off hire type.
                        OnIsOffHireChanged();
                    }
                    RaisePropertyChanged(() => this.IsOffHire);
                }
            }
        }

        /// <summary>
        /// Set by CalculateDuration. It is not stored on the entity.
        /// </summary>
        public string Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                RaisePropertyChanged(() => Duration);
            }
        }

        public bool IsInBoundMandatory
        {
            get { return _isInBoundMandatory; }
            set
            {
                _isInBoundMandatory = value;
                RaisePropertyChanged(() => IsInBoundMandatory);
            }
        }

        /// <summary>
        /// Lower bound for STS start dates. Null turns that check off.
        /// </summary>
        public DateTime? EOSPDate
        {
            get { return _eospDate; }
            set
            {
                _eospDate = value;
                RaisePropertyChanged(() => EOSPDate);
            }
        }

        /// <summary>
        /// Setting it directly does not recompute true wind; only WindDirection and Speed changes
        /// do.
        /// </summary>
        public double? WindDirInDegs
        {
            get { return _windDirInDegs; }
            set
            {
                _windDirInDegs = value;
                RaisePropertyChanged(() => WindDirInDegs);
            }
        }

        /// <summary>
        /// Graph value from PlotGraph. It is null when no swell direction is set.
        /// </summary>
        public double? Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                RaisePropertyChanged(() => Angle);
            }
        }

        public double WaveAngle
        {
            get { return _waveAngle; }
            set
            {
                _waveAngle = value;
                RaisePropertyChanged(() => WaveAngle);
            }
        }

        public bool? IsDiagonalWave
        {
            get { return _isDiagonalWave; }
            set
            {
                _isDiagonalWave = value;
                RaisePropertyChanged(() => IsDiagonalWave);
            }
        }

        public bool? IsEastWestWave
        {
            get { return _isEastWestWave; }
            set
            {
                _isEastWestWave = value;
                RaisePropertyChanged(() => IsEastWestWave);
            }
        }

        /// <summary>
        /// Set by the host as the lower bound that most date rules compare against.
        /// </summary>
        public DateTime? LastUpdatedEventDate
        {
            get { return _lastUpdatedEventDate; }
            set
            {
                _lastUpdatedEventDate = value;
                RaisePropertyChanged(() => LastUpdatedEventDate);
            }
        }

        /// <summary>
        /// In the ToDate rules the lifted comparison is false when this is null, so
        /// FaopOrMaxDate.Value is read only when a date is set.
        /// </summary>
        public DateTime? FaopOrMaxDate
        {
            get { return _faopOrMaxDate; }
            set
            {
                _faopOrMaxDate = value;
                RaisePropertyChanged(() => FaopOrMaxDate);
            }
        }

        /// <summary>
        /// Strict lower bound for NOON starts in the FAOP rule set.
        /// </summary>
        public DateTime? EospValidationDate
        {
            get { return _eospValidationDate; }
            set
            {
                _eospValidationDate = value;
                RaisePropertyChanged(() => EospValidationDate);
            }
        }

        /// <summary>
        /// Validate reads it together with IsNoonReportMandatory.
        /// </summary>
        public DateTime? NextPortNoonDate
        {
            get { return _nextPortNoonDate; }
            set
            {
                _nextPortNoonDate = value;
                RaisePropertyChanged(() => NextPortNoonDate);
            }
        }

        /// <summary>
        /// Set in OnInitialised from the event type and the completed state.
        /// </summary>
        public bool CanModifyCompleted
        {
            get { return _canModifyCompleted; }
            set
            {
                _canModifyCompleted = value;
                RaisePropertyChanged(() => CanModifyCompleted);
            }
        }

        public bool IsMandatoryDelayReason
        {
            get { return _isMandatoryDelayReason; }
            set
            {
                _isMandatoryDelayReason = value;
                RaisePropertyChanged(() => IsMandatoryDelayReason);
            }
        }

        /// <summary>
        /// Holds a saved link that was removed, marked IsDeleted. Cleanup releases it.
        /// </summary>
        public HazoccLinkResponseViewModel AlreadyLinekedIncident
        {
            get { return _alreadyLinkedIncident; }
            set
            {
                _alreadyLinkedIncident = value;
                RaisePropertyChanged(() => AlreadyLinekedIncident);
            }
        }

        /// <summary>
        /// The event's start as picked on screen; a value is carried into FromDate.
        /// </summary>
        public DateTime? FromDateTime
        {
            get { return _fromDateTime; }
            set
            {
                _fromDateTime = value;
                // A null value leaves FromDate unchanged, since FromDate cannot be null. The
                // FromDateTime rules then report a blank start.
                if (value != null)
                {
                    // Goes through the FromDate setter, so a Local value is cut to whole minutes
                    // there while _fromDateTime keeps its seconds.
                    FromDate = value.Value;
                }
                RaisePropertyChanged(() => FromDateTime);
            }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                _isCompleted = value;
                RaisePropertyChanged(() => IsCompleted);
                // Raised after PropertyChanged on every assignment, even when the value is
                // unchanged.
                if (IsCompletedChanged != null)
                {
                    IsCompletedChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The dialog callback cannot await this, so the lookup and linking finish after the
        /// callback returns.
        /// </summary>
        private async void LinkCreatedOffhireIncident(string imrId)
        {
            await GetCreatedOffhireIncidentAsync(imrId);
        }
    }

}
