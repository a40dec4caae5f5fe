/*
 * Wraps a NoonReportNavigation entity for data binding. Each property writes through to Entity,
 * marks the record dirty only on a real change, and raises a change notification on every
 * assignment. Edits cascade through derived values: a new Date recomputes the gap since
 * PreviousDate, then time on passage, business time and the ETA, while a new distance on passage
 * recomputes total distance and average speed before its event fires. Several rule sets (full
 * save, draft, per section, daily report and other events) register property validations as
 * lambdas that read current values whenever they are evaluated. The derived values depend on
 * context properties such as PreviousDate, StoppageTime and IsNoon being set before the edits that
 * read them. Static forms of the distance-to-go, speed and ETA formulas let callers compute the
 * same numbers without an instance.
 */
using System;
using System.Linq.Expressions;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Contracts.Common;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReportNavigationViewModel : BaseEntityWrapper<NoonReportNavigation>
    {
        /// <summary>
        /// This is the upper bound for SOP and other-event dates, and it is shown in their
        /// messages.
        /// </summary>
        private DateTime? _noonDate;
        /// <summary>
        /// This is the label used in date messages. A blank label falls back to "Noon".
        /// </summary>
        private string _currentEventLabel;


        #region Public Properties

        /// <summary>
        /// Formatted zero time. Validation treats time on passage equal to this string as "no
        /// steaming".
        /// </summary>
        public const string DEFAULT_TIME_STRING = "00:00";

        /// <summary>
        /// Raised by OnSpeedOverGroundChanged only after SpeedOverGround really changes. Assigning
        /// the same value again still raises the property notification but not this event, so
        /// subscribers only hear about new values.
        /// </summary>
        public event EventHandler SpeedOverGroundChanged;

        /// <summary>
        /// Raised at the end of OnDisToGrChanged, after TotalDistance and Speed have been
        /// recomputed for the new distance on passage, so a handler that reads either one sees
        /// matching values. DistGo and the ETA are not refreshed before it fires.
        /// </summary>
        public event EventHandler DisToGrChanged;

        /// <summary>
        /// Raised at the start of OnDistLogChanged, before DistanceByEngine is copied from the new
        /// log distance. A handler that reads DistanceByEngine therefore still sees the value from
        /// before the edit.
        /// </summary>
        public event EventHandler DistLogChanged;

        /// <summary>
        /// Raised from OnSteamTimeChanged once BusinessTime and BusinessTimeD hold the values for
        /// the new steaming text. CalculateTimeOnPassage writes SteamTime, so an edit of Date or
        /// NewShipTime can raise it too, but only when the formatted text actually changes.
        /// </summary>
        public event EventHandler TimeOnPassageChanged;

        /// <summary>
        /// Raised first in OnDateChanged. Handlers see the new Date but still read the date gap,
        /// SteamD, SteamTime, BusinessTime and EtaDate that were derived from the old one.
        /// </summary>
        public event EventHandler DateChanged;

        /// <summary>
        /// Cleanup detaches its subscribers together with those of the other five events.
        /// </summary>
        public event EventHandler BusinessTimeChanged;


        /// <summary>
        /// Backing flag for the yes option of the route confirmation pair. OnInitialised fills it
        /// from SpaRouteChanged, and it stays false when that value is null.
        /// </summary>
        private bool _spaRouteChangedYes;

        /// <summary>
        /// Backing flag for the no option. OnInitialised sets it to the inverse of SpaRouteChanged,
        /// so after loading a stored answer exactly one of the two flags is true.
        /// </summary>
        private bool _spaRouteChangedNo;

        /// <summary>
        /// Stoppage time is subtracted from the date gap to give time on passage, then added back
        /// to steaming time to give business time. It defaults to zero, and changing it does not
        /// recompute anything by itself.
        /// </summary>
        private TimeSpan _stoppageTime;

        private bool _canEditView;


        /// <summary>
        /// This is the lower bound for SOP and other-event dates, compared inclusively.
        /// </summary>
        private DateTime? _eventDateForValidation;
        /// <summary>
        /// This is the IDL-adjusted lower bound. The Date rule is strict here, while RENTEVIA and fuel
        /// dates may equal it.
        /// </summary>
        private DateTime? _eventDateForValidationIDL;
        /// <summary>
        /// This is the IDL-adjusted upper bound for Date, RENTEVIA and fuel change-over dates.
        /// </summary>
        private DateTime? _endEventDateForValidationIDL;


        /// <summary>
        /// This is the time from the previous report to Date. It is only updated when the date line
        /// has not been crossed.
        /// </summary>
        private TimeSpan? _dateDifference;

        /// <summary>
        /// Date of the previous report. It starts the date gap, and an SOP Date may not equal it.
        /// Setting it leaves the stored gap alone until Date next changes.
        /// </summary>
        private DateTime? _previousDate;

        private float? _prevTotalTimeSailedD;

        /// <summary>
        /// Total average speed over the passage. CalculateETA falls back to it when the day's Speed
        /// is 0 or missing.
        /// </summary>
        private float? _totalAvgSpeed;
        /// <summary>
        /// Break distance is held only in this object, not in Entity. It is written by the
        /// BreakDist setter and by UpdateBreakDistance.
        /// </summary>
        private float _breakDist;

        /// <summary>
        /// Running total of this report's distance on passage plus the actual distance from earlier
        /// reports. CalculateDistGo subtracts it from the charter distance, and
        /// CalculateTotalAvgSpeed divides it by total time sailed.
        /// </summary>
        private float? _totalDistance;
        private int? _crossedIDLDays;

        /// <summary>
        /// Total time sailed in hours, which is the divisor of the total average speed.
        /// UpdatedTotalTimeSailed writes it together with the HH:MM text in _totalTimeSailed.
        /// </summary>
        private float? _totalTimeSailedD;
        private string _totalTimeSailed;

        /// <summary>
        /// Selected start UTC lookup, held only in this object; UpdateSelectedStartUTCWithoutDirty
        /// sets it without a setter.
        /// </summary>
        private Lookup _selectedStartUTC;

        /// <summary>
        /// Business time as HH:MM text. The business time rule is attached to this property but
        /// reads the hours held in _businessTimeD.
        /// </summary>
        private string _businessTime;
        /// <summary>
        /// Steaming time text. Its setter drives the business time recompute, and the rules compare
        /// it with DEFAULT_TIME_STRING to decide whether distance and speed over ground must be
        /// zero.
        /// </summary>
        private string _steamTime;
        /// <summary>
        /// Break text mirrors BreakTimeD and is filled by CalculateBreakTime; the out-of-service
        /// text below is filled the same way by CalculateOutServTime.
        /// </summary>
        private string _breakTime;
        private string _outServTime;

        /// <summary>
        /// Business time in hours. The rules refuse it when negative and compare it with
        /// BreakTimeD.
        /// </summary>
        private float? _businessTimeD;

        /// <summary>
        /// Fallback ETA used by CalculateETA on noon reports when there is no usable speed or no
        /// Date.
        /// </summary>
        private DateTime? _eospDate;


        private bool _isValidComment;
        private bool _isValidOtherDetails;


        /// <summary>
        /// Break time is in hours. The business time rule compares it with BusinessTimeD.
        /// </summary>
        public float? BreakTimeD
        {
            get { return (Entity == null) ? null : Entity.BreakTimeD; }
            set
            {
                // With no Entity the value is dropped and no notification is raised, so bindings
                // keep reading null from the getter.
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullables, so null against null counts as
                    // equal and null against a value counts as a change. Only a real change writes
                    // Entity and calls AddConditionalIsDirty, while the notification below is
                    // raised on every assignment. The other write-through properties in this class
                    // follow the same pattern.
                    if (!Object.Equals(Entity.BreakTimeD, value))
                    {
                        Entity.BreakTimeD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BreakTimeD);
                }
            }
        }

        /// <summary>
        /// Course in degrees. The full-save rules require it and accept 0 to 360 inclusive, while
        /// the draft rules only check the range of a value that is present.
        /// </summary>
        public float? Course
        {
            get { return (Entity == null) ? null : Entity.Course; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Course, value))
                    {
                        Entity.Course = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Course);
                }
            }
        }

        /// <summary>
        /// Report date and the entry point of the recalculation chain: a real change, judged after
        /// normalisation, runs OnDateChanged. Example: with PreviousDate 01 12:00 and StoppageTime
        /// 1 h, setting Date to 02 12:00 gives a 24 h gap, SteamD 23, SteamTime "23:00" and
        /// business time "24:00".
        /// </summary>
        public DateTime? Date
        {
            get { return (Entity == null) ? null : Entity.Date; }
            set
            {
                if (Entity != null)
                {
                    // The candidate value is normalised first, so the comparison below sees the
                    // value that will actually be stored.
                    OnDateChanging(ref value);
                    if (!Object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        // OnDateChanged runs only after the entity holds the new value, because
                        // each of its steps reads Date back through the getter.
                        OnDateChanged();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <summary>
        /// Written by OnDistLogChanged from DistLog as well as directly. When
        /// SetOtherEventsValidations is called with showDistance true, it must be present and
        /// non-zero.
        /// </summary>
        public decimal? DistanceByEngine
        {
            get { return (Entity == null) ? null : Entity.DistanceByEngine; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DistanceByEngine, value))
                    {
                        Entity.DistanceByEngine = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceByEngine);
                }
            }
        }

        /// <summary>
        /// Distance to go is normally derived by CalculateDistGo. Setting it runs the hook that
        /// follows a change.
        /// </summary>
        public float? DistGo
        {
            get { return (Entity == null) ? null : Entity.DistGo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DistGo, value))
                    {
                        Entity.DistGo = value;
                        AddConditionalIsDirty();
                        OnDistGoChanged();
                    }
                    RaisePropertyChanged(() => DistGo);
                }
            }
        }

        /// <summary>
        /// Setting the log distance also updates DistanceByEngine through OnDistLogChanged.
        /// </summary>
        public float? DistLog
        {
            get { return (Entity == null) ? null : Entity.DistLog; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DistLog, value))
                    {
                        Entity.DistLog = value;
                        AddConditionalIsDirty();
                        OnDistLogChanged();
                    }
                    RaisePropertyChanged(() => DistLog);
                }
            }
        }

        /// <summary>
        /// This is the distance on passage. A change updates the total distance and average speed,
        /// then raises DisToGrChanged.
        /// </summary>
        public float? DisToGr
        {
            get { return (Entity == null) ? null : Entity.DisToGr; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DisToGr, value))
                    {
                        Entity.DisToGr = value;
                        AddConditionalIsDirty();
                        // Recalculation only runs on a real change. Assigning the same distance
                        // again does not refresh TotalDistance or Speed and does not notify
                        // DisToGrChanged subscribers.
                        OnDisToGrChanged();
                    }
                    RaisePropertyChanged(() => DisToGr);
                }
            }
        }

        /// <summary>
        /// A change re-raises RenteviaExitDate so the paired order check refreshes.
        /// </summary>
        public DateTime? RenteviaEntryDate
        {
            get { return (Entity == null) ? null : Entity.RenteviaEntryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RenteviaEntryDate, value))
                    {
                        Entity.RenteviaEntryDate = value;
                        AddConditionalIsDirty();
                        OnRenteviaEntryDateChanged();
                    }
                    RaisePropertyChanged(() => RenteviaEntryDate);
                }
            }
        }

        /// <summary>
        /// Exit date of the RENTEVIA window. Its rules refuse an exit before the entry date and,
        /// like the entry date, hold it within the IDL-adjusted bounds.
        /// </summary>
        public DateTime? RenteviaExitDate
        {
            get { return (Entity == null) ? null : Entity.RenteviaExitDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RenteviaExitDate, value))
                    {
                        Entity.RenteviaExitDate = value;
                        AddConditionalIsDirty();
                        OnRenteviaExitDateChanged();
                    }
                    RaisePropertyChanged(() => RenteviaExitDate);
                }
            }
        }

        /// <summary>
        /// Estimated arrival, normally written by CalculateETA. A value typed in by hand is
        /// overwritten the next time Date changes, because OnDateChanged always recalculates it.
        /// </summary>
        public DateTime? EtaDate
        {
            get { return (Entity == null) ? null : Entity.EtaDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EtaDate, value))
                    {
                        Entity.EtaDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtaDate);
                }
            }
        }

        public bool? IsDeleted
        {
            get { return (Entity == null) ? null : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Lat1, Lat2, Long1 and Long2 are plain write-through fields. The position rules in this
        /// class are attached to the SpaNew counterparts instead.
        /// </summary>
        public short? Lat1
        {
            get { return (Entity == null) ? null : Entity.Lat1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Lat1, value))
                    {
                        Entity.Lat1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Lat1);
                }
            }
        }

        public short? Lat2
        {
            get { return (Entity == null) ? null : Entity.Lat2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Lat2, value))
                    {
                        Entity.Lat2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Lat2);
                }
            }
        }

        public short? Long1
        {
            get { return (Entity == null) ? null : Entity.Long1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Long1, value))
                    {
                        Entity.Long1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Long1);
                }
            }
        }

        public short? Long2
        {
            get { return (Entity == null) ? null : Entity.Long2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Long2, value))
                    {
                        Entity.Long2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Long2);
                }
            }
        }

        /// <summary>
        /// This is the ship clock change in hours. GetTimeDiffBasedOnShipTime applies it with the
        /// opposite sign.
        /// </summary>
        public decimal? NewShipTime
        {
            get { return (Entity == null) ? null : Entity.NewShipTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewShipTime, value))
                    {
                        Entity.NewShipTime = value;
                        AddConditionalIsDirty();
                        OnNewShipTimeChanged();
                    }
                    RaisePropertyChanged(() => NewShipTime);
                }
            }
        }

        /// <summary>
        /// Out-of-service time in hours, written together with its HH:MM text by
        /// CalculateOutServTime. No rule in this class checks its value.
        /// </summary>
        public float? OutServD
        {
            get { return (Entity == null) ? null : Entity.OutServD; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OutServD, value))
                    {
                        Entity.OutServD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutServD);
                }
            }
        }

        /// <summary>
        /// Whole-number ship time. The ship-time shift helpers read NewShipTime, not this value.
        /// </summary>
        public int? ShipTime
        {
            get { return (Entity == null) ? null : Entity.ShipTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShipTime, value))
                    {
                        Entity.ShipTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipTime);
                }
            }
        }

        /// <summary>
        /// Latitude degrees of the SpaNew position. Full-save rules require a value from 0 to 90
        /// inclusive, while drafts only range-check a value that is present.
        /// </summary>
        public decimal? SpaNewLat1
        {
            get { return (Entity == null) ? null : Entity.SpaNewLat1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaNewLat1, value))
                    {
                        Entity.SpaNewLat1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaNewLat1);
                }
            }
        }

        /// <summary>
        /// The value is rounded to two decimals before it is compared and stored.
        /// </summary>
        public decimal? SpaNewLat2
        {
            get { return (Entity == null) ? null : Entity.SpaNewLat2; }
            set
            {
                if (Entity != null)
                {
                    OnSpaNewLat2Changing(ref value);
                    if (!Object.Equals(Entity.SpaNewLat2, value))
                    {
                        Entity.SpaNewLat2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaNewLat2);
                }
            }
        }

        /// <summary>
        /// Longitude degrees of the SpaNew position, from 0 to 180 inclusive, with the same
        /// required and draft split as latitude degrees.
        /// </summary>
        public decimal? SpaNewLong1
        {
            get { return (Entity == null) ? null : Entity.SpaNewLong1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaNewLong1, value))
                    {
                        Entity.SpaNewLong1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaNewLong1);
                }
            }
        }

        /// <summary>
        /// Longitude minutes are rounded by OnSpaNewLong2Changing before the change check, so
        /// assigning 30.004 over a stored 30.00 counts as no change and does not mark the record
        /// dirty.
        /// </summary>
        public decimal? SpaNewLong2
        {
            get { return (Entity == null) ? null : Entity.SpaNewLong2; }
            set
            {
                if (Entity != null)
                {
                    OnSpaNewLong2Changing(ref value);
                    if (!Object.Equals(Entity.SpaNewLong2, value))
                    {
                        Entity.SpaNewLong2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaNewLong2);
                }
            }
        }

        /// <summary>
        /// Route confirmation as a nullable bool: null means unanswered and fails the full-save
        /// rule, and true makes the reason field required. OnSpaRouteChangedChanged is a partial
        /// hook that runs only on a real change.
        /// </summary>
        public bool? SpaRouteChanged
        {
            get { return (Entity == null) ? null : Entity.SpaRouteChanged; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaRouteChanged, value))
                    {
                        Entity.SpaRouteChanged = value;
                        AddConditionalIsDirty();
                        OnSpaRouteChangedChanged();
                    }
                    RaisePropertyChanged(() => SpaRouteChanged);
                }
            }
        }

        /// <summary>
        /// This is the day's average speed, derived from distance and steaming hours. It is the
        /// first choice of speed for the ETA.
        /// </summary>
        public float? Speed
        {
            get { return (Entity == null) ? null : Entity.Speed; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Speed, value))
                    {
                        Entity.Speed = value;
                        AddConditionalIsDirty();
                        OnSpeedChanged();
                    }
                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        /// <summary>
        /// Speed over ground. Its rules require a value from 0.01 to 60 while SteamTime is not
        /// "00:00", and exactly 0 when it is. A real change raises SpeedOverGroundChanged.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get { return (Entity == null) ? null : Entity.SpeedOverGround; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpeedOverGround, value))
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
        /// This is steaming time in hours, and the divisor for the average speed.
        /// </summary>
        public float? SteamD
        {
            get { return (Entity == null) ? null : Entity.SteamD; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SteamD, value))
                    {
                        Entity.SteamD = value;
                        AddConditionalIsDirty();
                        OnSteamDChanged();
                    }
                    RaisePropertyChanged(() => SteamD);
                }
            }
        }


        /// <summary>
        /// Time zone clock value stored as entered. None of the shift calculations in this class
        /// read it.
        /// </summary>
        public decimal? TimeZoneClock
        {
            get { return (Entity == null) ? null : Entity.TimeZoneClock; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TimeZoneClock, value))
                    {
                        Entity.TimeZoneClock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeZoneClock);
                }
            }
        }
        /// <summary>
        /// End of the fuel change-over. When set, it must lie between EventDateForValidationIDL and
        /// EndEventDateForValidationIDL, both inclusive.
        /// </summary>
        public DateTime? SpaFuelChangeOverEndDateTime
        {
            get { return (Entity == null) ? null : Entity.SpaFuelChangeOverEndDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaFuelChangeOverEndDateTime, value))
                    {
                        Entity.SpaFuelChangeOverEndDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFuelChangeOverEndDateTime);
                }
            }
        }
        /// <summary>
        /// Start of the fuel change-over. Its rule also refuses a start later than the end, and a
        /// null end passes through the lifted comparison.
        /// </summary>
        public DateTime? SpaFuelChangeOverStartDateTime
        {
            get { return (Entity == null) ? null : Entity.SpaFuelChangeOverStartDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaFuelChangeOverStartDateTime, value))
                    {
                        Entity.SpaFuelChangeOverStartDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFuelChangeOverStartDateTime);
                }
            }
        }

        public decimal? SpaDisByECDIS
        {
            get { return (Entity == null) ? null : Entity.SpaDisByECDIS; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpaDisByECDIS, value))
                    {
                        Entity.SpaDisByECDIS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaDisByECDIS);
                }
            }
        }

        public int? TotalCrewCount
        {
            get { return (Entity == null) ? null : Entity.TotalCrewCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalCrewCount, value))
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
            get { return (Entity == null) ? null : Entity.TotalPassengerCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalPassengerCount, value))
                    {
                        Entity.TotalPassengerCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPassengerCount);
                }
            }
        }

        /// <summary>
        /// This maps the byte flag IdldoMecp to a bool, where 1 is crossed and any other value is
        /// not. With no Entity it reads as false.
        /// </summary>
        public bool IsCrossedIDL
        {
            get { return (Entity != null) && Entity.IdldoMecp == 1; }
            set
            {
                if (Entity != null)
                {
                    // The write goes through the IdldoMecp property rather than straight to
                    // Entity, so its own change handling runs. OnIdldoMecpChanged then raises
                    // IsCrossedIDL.
                    byte idldoMecp = value ? (byte)1 : (byte)0;
                    // The lifted comparison treats a stored null as different from 0, so clearing
                    // the flag on a record that has no value writes 0 and marks it dirty.
                    if (Entity.IdldoMecp != idldoMecp)
                    {
                        IdldoMecp = idldoMecp;
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The two radio-button flags are set from the stored nullable bool. When SpaRouteChanged
        /// is null, both stay false, so neither option shows as chosen.
        /// </summary>
        private void OnInitialised()
        {
            if (SpaRouteChanged.HasValue)
            {
                // The stored answer is copied straight into the backing fields, bypassing the
                // SpaRouteChangedYes and SpaRouteChangedNo setters, and each notification is
                // raised by hand. Example: true gives yes true and no false, and false gives the
                // reverse.
                _spaRouteChangedYes = Convert.ToBoolean(SpaRouteChanged);
                this.RaisePropertyChanged(() => SpaRouteChangedYes);

                _spaRouteChangedNo = !Convert.ToBoolean(SpaRouteChanged);
                this.RaisePropertyChanged(() => SpaRouteChangedNo);
            }

            // Each of these calls starts with ResetValidation, so the full set is applied last.
            DetailsResetAndAddValidations();
            NavigationResetAndAddValidations();
            CommentsResetAndAddValidations();
            ResetAndAddValidations();
        }
        /// <summary>
        /// Dates for every event other than noon are normalised before the equality check in the
        /// Date setter runs. Without this, a value that differs from the stored one only in Kind or
        /// milliseconds would count as a change, and the validation "Date == PreviousDate" could
        /// miss a match. Noon dates pass through as given.
        /// </summary>
        private void OnDateChanging(ref DateTime? value)
        {
            if (value.HasValue && !IsNoon)
            {
                // DateTime equality compares ticks only, so the Kind is reset to keep saved values
                // uniform, not to make them compare equal. The value is relabelled and its clock
                // time is not shifted.
                if (value.Value.Kind != DateTimeKind.Unspecified)
                {
                    value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);
                }

                // This strips milliseconds but keeps the seconds. For example, 12:00:05.250
                // becomes 12:00:05.000.
                if (value.Value.Millisecond != 0)
                {
                    value = value.Value.AddMilliseconds(-value.Value.Millisecond);
                }
            }
        }
        /// <summary>
        /// The order of these steps matters. Subscribers hear about the new date first. Then the
        /// elapsed time since the previous report is recomputed, which feeds time on passage. The
        /// ETA is last because it is built on the new Date.
        /// </summary>
        private void OnDateChanged()
        {
            if (DateChanged != null)
            {
                DateChanged(this, EventArgs.Empty);
            }

            // If the date line has been crossed, SetDateDifference leaves _dateDifference as it
            // was, so time on passage keeps its last value.
            SetDateDifference();
            // A null difference or a null StoppageTime gives a null argument through lifted
            // arithmetic.
            CalculateTimeOnPassage(_dateDifference - StoppageTime);

            // CalculateETA reads the DistGo, Speed and TotalAvgSpeed already stored. A date change
            // does not recompute them, so the ETA is built from the last known distance and
            // speeds.
            CalculateETA();

            // The RENTEVIA entry and exit rules are bounded by dates tied to Date. Re-raising both
            // makes their validation messages refresh when the report date moves.
            RaisePropertyChanged(() => RenteviaEntryDate);
            RaisePropertyChanged(() => RenteviaExitDate);
        }
        /// <summary>
        /// Distance by engine follows the log distance through a float to decimal cast. Setting it
        /// goes through the DistanceByEngine setter, so it marks the record dirty.
        /// </summary>
        private void OnDistLogChanged()
        {
            if (DistLogChanged != null)
            {
                DistLogChanged(this, EventArgs.Empty);
            }

            // The float to decimal conversion keeps at most seven significant digits, so a log of
            // 123.456789 becomes 123.4568. A null DistLog clears DistanceByEngine, and that setter
            // marks the record dirty on its own.
            DistanceByEngine = (decimal?)DistLog;
        }
        /// <summary>
        /// Total distance must be updated before the average speed, and listeners are told last.
        /// That way they read values that are already consistent.
        /// </summary>
        private void OnDisToGrChanged()
        {
            CalculateTotalDistanceOnPassage();
            // CalculateAvgSpeed writes Speed through its setter, so OnSpeedChanged runs if the
            // speed changes. Neither the total average speed nor the ETA is refreshed here.
            this.CalculateAvgSpeed();

            if (DisToGrChanged != null)
            {
                DisToGrChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Entry and exit validate against each other, so changing one re-raises the other to clear
        /// or show the paired message.
        /// </summary>
        private void OnRenteviaEntryDateChanged()
        {
            RaisePropertyChanged(() => RenteviaExitDate);
        }
        /// <summary>
        /// This is the mirror of OnRenteviaEntryDateChanged, for the same paired validation.
        /// </summary>
        private void OnRenteviaExitDateChanged()
        {
            RaisePropertyChanged(() => RenteviaEntryDate);
        }
        /// <summary>
        /// Called only from the IdldoMecp setter after a real change, so the bool view refreshes
        /// together with the byte flag, whichever of the two properties was written.
        /// </summary>
        private void OnIdldoMecpChanged()
        {
            RaisePropertyChanged(() => IsCrossedIDL);
        }
        /// <summary>
        /// A change in ship time only recomputes time on passage, from the last stored date
        /// difference.
        /// </summary>
        private void OnNewShipTimeChanged()
        {
            CalculateTimeOnPassage(_dateDifference - StoppageTime);
        }

        private void OnPlaIdChanged()
        {
            // Refreshes bindings on IsNoon, which controls date normalisation, distance to go, the
            // ETA and the noon-only rules.
            RaisePropertyChanged(() => IsNoon);
        }

        /// <summary>
        /// Minutes are held to two decimals before the equality check. Math.Round on decimal rounds
        /// half to even, so 12.345 becomes 12.34 and 12.355 becomes 12.36.
        /// </summary>
        private void OnSpaNewLat2Changing(ref decimal? value)
        {
            if (value.HasValue)
                value = Math.Round(value.Value, 2);
        }

        /// <summary>
        /// This uses the same two-decimal rounding as latitude minutes, to match the 0 to 59.99
        /// rule.
        /// </summary>
        private void OnSpaNewLong2Changing(ref decimal? value)
        {
            if (value.HasValue)
                value = Math.Round(value.Value, 2);
        }

        private void OnSpeedOverGroundChanged()
        {
            if (SpeedOverGroundChanged != null)
            {
                SpeedOverGroundChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Business time is steaming time plus stoppage time. For example, "22:30" plus 1 h 30 m
        /// gives 24 h, shown as "24:00".
        /// </summary>
        private void OnSteamTimeChanged()
        {
            // SteamTime is parsed back from its HH:MM text, so any seconds the formatter dropped
            // stay dropped. A 22 h 30 m 40 s passage with no stoppage gives 22.5 business hours,
            // not 22.51.
            CalculateBusinessTime(GetTimeSpanFromString(SteamTime) + StoppageTime);

            if (TimeOnPassageChanged != null)
            {
                TimeOnPassageChanged(this, EventArgs.Empty);
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// These are the full-save rules for the whole report. Comparisons on nullable values are
        /// lifted, so a check like "Date &lt; EventDateForValidation" is false when either side is
        /// null and adds no message.
        /// </summary>
        public void ResetAndAddValidations()
        {
            // This is called first, so the rules below are registered on a freshly reset set.
            ResetValidation();

            // An empty or blank comment passes, and only text longer than 250 characters fails.
            AddPropertyValidation(() => SpaComment, () => !(string.IsNullOrWhiteSpace(SpaComment) || SpaComment.Length <= 250) ? "Comment length cannot be greater than 250." : string.Empty);


            // Zero business hours pass, and only a negative value is refused. Example: a Date one
            // hour before PreviousDate with no stoppage gives a -1 h gap, formatted "-01:00", so
            // business time is -1 and fails. The rule returns string.Empty rather than null when
            // it passes.
            AddPropertyValidation(() => BusinessTime, () => (BusinessTimeD.HasValue && BusinessTimeD.Value < 0) ? string.Format("{0} cannot be less than {1}.", "Business time", 0) : string.Empty);

            AddPropertyValidation(() => Date, () =>
            {
                // SOP events get the start-of-passage checks: a date is required, it must not fall
                // before the event bound, it must not equal the previous report's date, and it
                // must not pass the noon date. Every other event type is only stopped from being
                // in the future.
                bool isSopPassage = (this.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.SOP));

                // Lifted == counts two nulls as equal. That is why a null Date is answered here,
                // before the PreviousDate equality test below could match a null PreviousDate.
                if (isSopPassage && this.Date == null)
                {
                    return Messages.DateBlankMessage;
                }
                else if (isSopPassage && this.Date < EventDateForValidation)
                {
                    // EventDateForValidation has a value whenever this branch is reached, because
                    // the lifted < is false when it is null.
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (isSopPassage && this.Date == PreviousDate)
                {
                    return string.Format("Date cannot be equal to {0}", PreviousDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (isSopPassage && this.Date > _noonDate)
                {
                    // _noonDate is formatted with the default DateTime format, not the application
                    // long format used by the other messages.
                    return string.Format("EOSP date cannot be greater than {0} or fill noon for {0}.", _noonDate.Value);
                }
                else if (!isSopPassage && this.Date != null && this.Date.Value.Date > DateTime.Now.Date)
                {
                    // Only the calendar day is compared with the local clock. Any time later today
                    // passes, while 00:00 tomorrow fails.
                    return string.Format("{0} report cannot be added for future date.", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }
                else if (IsCrossedIDL && (Date == null))
                {
                    // This is reached only for a non-SOP report, because a null SOP date already
                    // returned from the first branch.
                    return Messages.DateBlankMessage;
                }
                else if (IsCrossedIDL && Date <= EventDateForValidationIDL)
                {
                    // Unlike the SOP lower bound, equality fails here. With an IDL bound of 05
                    // 10:00, a Date of exactly 05 10:00 is refused, while 05 10:01 passes this
                    // check.
                    return string.Format("Date cannot be less than or equal to {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsCrossedIDL && EventDateForValidationIDL != null && Date > EndEventDateForValidationIDL)
                {
                    // The extra null test on EventDateForValidationIDL means the IDL upper bound
                    // is only enforced once a lower bound exists.
                    return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                return null;
            });

            AddPropertyValidation(() => EtaDate, () =>
            {
                if (IsNoon && EtaDate == null)
                {
                    // A null ETA is refused only on noon reports. For other events CalculateETA
                    // copies Date, so a null Date leaves the ETA null without any message.
                    return Messages.DateBlankMessage;
                }

                // The ETA must be strictly after the report date. A null on either side passes
                // through the lifted comparison.
                if (IsNoon && EtaDate <= Date)
                {
                    // An ETA equal to Date fails as well. CalculateETA yields exactly that when
                    // DistGo is 0 and a speed is usable, since 0 divided by any speed adds no
                    // hours.
                    return string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }

                return null;
            });

            AddPropertyValidation(() => SpaNewLat1, () =>
            {
                if (!SpaNewLat1.HasValue)
                {
                    return "Latitude Degrees cannot be empty";
                }
                else if (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)
                {
                    // Both ends are inclusive for decimal degrees: 0 and 90 pass, while 90.01 and
                    // -0.01 fail.
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLat2, () =>
            {
                if (!SpaNewLat2.HasValue)
                {
                    return "Latitude Minutes cannot be empty";
                }
                else if (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)
                {
                    // The top is 59.99 because minutes are rounded to two decimals on entry.
                    // 59.994 rounds to 59.99 and passes, while 59.995 rounds half to even up to
                    // 60.00 and fails.
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong1, () =>
            {
                if (!SpaNewLong1.HasValue)
                {
                    return "Longitude Degrees cannot be empty";
                }
                else if (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)
                {
                    // Negative degrees fail just like values above 180. The direction text is held
                    // separately in Long3, which has its own blank check.
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong2, () =>
            {
                if (!SpaNewLong2.HasValue)
                {
                    return "Longitude Minutes cannot be empty";
                }
                else if (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            // Any non-blank text passes. The direction value itself is not compared against a list
            // of allowed values.
            AddPropertyValidation(() => Lat3, () => string.IsNullOrWhiteSpace(Lat3) ? "Latitude direction cannot be blank." : null);
            AddPropertyValidation(() => Long3, () => string.IsNullOrWhiteSpace(Long3) ? "Longitude direction cannot be blank." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                if (!DisToGr.HasValue)
                {
                    return "Distance on passage cannot be blank.";
                }
                else if ((DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    // A SteamTime that is null or not yet computed is not "00:00", so the range
                    // applies. For example, 0 nm with steam "01:00" fails here, while 0 nm with
                    // "00:00" passes.
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    // With SteamTime "00:00", any non-zero distance is refused, even 0.5 nm or a
                    // negative value.
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => Course, () =>
            {
                if (!Course.HasValue)
                {
                    return "Course cannot be blank.";
                }
                else if (Course < 0 || Course > 360)
                {
                    // These are lifted float comparisons, so 360.0 passes and 360.1 fails.
                    return "Course degree value should be between 0 to 360";
                }
                return null;
            });

            AddPropertyValidation(() => DistLog, () =>
            {
                if (!DistLog.HasValue)
                {
                    return "Distance by engine cannot be blank.";
                }
                else if (DistLog.HasValue && DistLog > 600)
                {
                    // There is only an upper bound. A negative log distance passes this rule, and
                    // exactly 600 passes too.
                    return "Distance by engine cannot be greater than 600.";
                }
                return null;
            });

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                // This is the same dependency on "00:00" as distance on passage, with a 0.01 to 60
                // range when steaming.
                const int SPEED_OVER_GROUND_THRESHOLD = 60;
                if (!SpeedOverGround.HasValue)
                {
                    return "Speed over ground cannot be blank.";
                }
                else if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || SpeedOverGround < 0.01M) && SteamTime != DEFAULT_TIME_STRING)
                {
                    // The decimal bounds are inclusive while steaming: 0.01 and 60 pass, 0.009 and
                    // 60.01 fail.
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaEntryDate, () =>
            {
                if (RenteviaEntryDate != null)
                {
                    if (RenteviaEntryDate > RenteviaExitDate)
                    {
                        // An entry equal to the exit passes. A null exit makes this lifted test
                        // false, so an entry on its own can pass.
                        return "RENTEVIA entry date cannot be greater than RENTEVIA exit date";
                    }
                    else if (PreviousDate != null && RenteviaEntryDate < EventDateForValidationIDL)
                    {
                        // The lower bound applies only once PreviousDate is known, and the test is
                        // strict. An entry exactly at EventDateForValidationIDL passes, unlike the
                        // IDL rule on Date.
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaEntryDate > EndEventDateForValidationIDL)
                    {
                        // The upper bound is checked only when Date is set. A null
                        // EndEventDateForValidationIDL makes the comparison false, so no upper
                        // limit applies.
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                // A null entry date skips every check and passes.
                return null;
            });

            AddPropertyValidation(() => RenteviaExitDate, () =>
            {
                if (RenteviaExitDate != null)
                {
                    if (RenteviaExitDate < RenteviaEntryDate)
                    {
                        // This mirrors the entry order test from the exit side, so a reversed pair
                        // such as entry 03 08:00 and exit 03 07:00 shows a message on both fields.
                        return "RENTEVIA exit date cannot be less than RENTEVIA entry date";
                    }
                    else if (PreviousDate != null && RenteviaExitDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaExitDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverStartDateTime, () =>
            {
                if (SpaFuelChangeOverStartDateTime != null)
                {
                    if (SpaFuelChangeOverStartDateTime > SpaFuelChangeOverEndDateTime)
                    {
                        // A start equal to the end passes. With no end entered, the lifted
                        // comparison is false and only the bound checks remain.
                        return "Fuel change over start date cannot be greater than Fuel change over end date";
                    }
                    else if (PreviousDate != null && SpaFuelChangeOverStartDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverStartDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            // Unlike the start rule, the end has no start-versus-end check of its own. The
            // ordering is only reported on the start field.
            AddPropertyValidation(() => SpaFuelChangeOverEndDateTime, () =>
            {
                if (SpaFuelChangeOverEndDateTime != null)
                {
                    if (PreviousDate != null && SpaFuelChangeOverEndDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverEndDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            // Speed is derived by CalculateAvgSpeed, so this message points the user back to the
            // distance input.
            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);

            // A zero distance to go is only refused on noon reports, because CalculateDistGo
            // yields 0 for every other event type.
            AddPropertyValidation(() => DistGo, () => (DistGo.HasValue && DistGo.Value == 0 && IsNoon) ? "Dist. to go cannot be zero." : null);

            // Only null fails, so an answer of false is just as valid as true.
            AddPropertyValidation(() => SpaRouteChanged, () => (!SpaRouteChanged.HasValue) ? "Planned route confirmation is mandatory." : null);

            // A reason is required only when a route change has been confirmed as yes.
            AddPropertyValidation(() => PlkIdRouteChangeReason, () => (SpaRouteChanged.HasValue && SpaRouteChanged.Value && string.IsNullOrWhiteSpace(PlkIdRouteChangeReason)) ? string.Format("{0} cannot be blank", "Reason") : null);

            // This is checked only when both durations are known. Both are hours as floats.
            AddPropertyValidation(() => BreakTime, () => (BreakTimeD.HasValue && BusinessTimeD.HasValue && BreakTimeD > BusinessTimeD) ? "Break in passage time cannot be greater than business time." : null);
        }
        /// <summary>
        /// These are the full-save rules for the details section only: business time, date, route
        /// confirmation and reason.
        /// </summary>
        public void DetailsResetAndAddValidations()
        {
            // Unlike the full set, the details set has no comment, position, distance or
            // time-of-passage rules, so only business time, Date and route fields get messages
            // from it.
            ResetValidation();

            AddPropertyValidation(() => BusinessTime, () => (BusinessTimeD.HasValue && BusinessTimeD.Value < 0) ? string.Format("{0} cannot be less than {1}.", "Business time", 0) : string.Empty);
            AddPropertyValidation(() => Date, () =>
            {
                bool isSopPassage = (this.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.SOP));

                if (isSopPassage && this.Date == null)
                {
                    return Messages.DateBlankMessage;
                }
                else if (isSopPassage && this.Date < EventDateForValidation)
                {
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (isSopPassage && this.Date == PreviousDate)
                {
                    return string.Format("Date cannot be equal to {0}", PreviousDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (isSopPassage && this.Date > _noonDate)
                {
                    // When _noonDate is null, the lifted > is false and SOP dates have no upper
                    // bound.
                    return string.Format("EOSP date cannot be greater than {0} or fill noon for {0}.", _noonDate.Value);
                }
                else if (!isSopPassage && this.Date != null && this.Date.Value.Date > DateTime.Now.Date)
                {
                    return string.Format("{0} report cannot be added for future date.", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }
                else if (IsCrossedIDL && (Date == null))
                {
                    return Messages.DateBlankMessage;
                }
                else if (IsCrossedIDL && Date <= EventDateForValidationIDL)
                {
                    return string.Format("Date cannot be less than or equal to {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsCrossedIDL && EventDateForValidationIDL != null && Date > EndEventDateForValidationIDL)
                {
                    return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                return null;
            });
            AddPropertyValidation(() => SpaRouteChanged, () => (!SpaRouteChanged.HasValue) ? "Planned route confirmation is mandatory." : null);

            // The reason is required only when the answer is true. False or null leaves it
            // optional.
            AddPropertyValidation(() => PlkIdRouteChangeReason, () => (SpaRouteChanged.HasValue && SpaRouteChanged.Value && string.IsNullOrWhiteSpace(PlkIdRouteChangeReason)) ? string.Format("{0} cannot be blank", "Reason") : null);
        }
        /// <summary>
        /// These are the full-save rules for the navigation section. Its checks match the
        /// navigation part of ResetAndAddValidations.
        /// </summary>
        public void NavigationResetAndAddValidations()
        {
            // Across the details, navigation and comments methods, every full-save rule appears
            // except the break time rule.
            ResetValidation();

            AddPropertyValidation(() => EtaDate, () =>
            {
                // Only noon reports are checked. For other events the ETA gets no message from
                // this set.
                if (IsNoon && EtaDate == null)
                {
                    return Messages.DateBlankMessage;
                }

                if (IsNoon && EtaDate <= Date)
                {
                    return string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }

                return null;
            });

            AddPropertyValidation(() => SpaNewLat1, () =>
            {
                if (!SpaNewLat1.HasValue)
                {
                    return "Latitude Degrees cannot be empty";
                }
                else if (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLat2, () =>
            {
                if (!SpaNewLat2.HasValue)
                {
                    return "Latitude Minutes cannot be empty";
                }
                else if (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong1, () =>
            {
                if (!SpaNewLong1.HasValue)
                {
                    return "Longitude Degrees cannot be empty";
                }
                else if (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong2, () =>
            {
                if (!SpaNewLong2.HasValue)
                {
                    return "Longitude Minutes cannot be empty";
                }
                else if (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => Lat3, () => string.IsNullOrWhiteSpace(Lat3) ? "Latitude direction cannot be blank." : null);
            AddPropertyValidation(() => Long3, () => string.IsNullOrWhiteSpace(Long3) ? "Longitude direction cannot be blank." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                if (!DisToGr.HasValue)
                {
                    return "Distance on passage cannot be blank.";
                }
                else if ((DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    // Example while steaming "23:00": 650 nm fails the 600 cap and 0.005 nm fails
                    // the 0.01 floor.
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => Course, () =>
            {
                if (!Course.HasValue)
                {
                    return "Course cannot be blank.";
                }
                else if (Course < 0 || Course > 360)
                {
                    return "Course degree value should be between 0 to 360";
                }
                return null;
            });

            AddPropertyValidation(() => DistLog, () =>
            {
                if (!DistLog.HasValue)
                {
                    return "Distance by engine cannot be blank.";
                }
                else if (DistLog.HasValue && DistLog > 600)
                {
                    // This rule checks DistLog itself, not the DistanceByEngine copy. 600 passes
                    // and 600.5 fails.
                    return "Distance by engine cannot be greater than 600.";
                }
                return null;
            });

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                const int SPEED_OVER_GROUND_THRESHOLD = 60;
                if (!SpeedOverGround.HasValue)
                {
                    return "Speed over ground cannot be blank.";
                }
                else if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || SpeedOverGround < 0.01M) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaEntryDate, () =>
            {
                if (RenteviaEntryDate != null)
                {
                    if (RenteviaEntryDate > RenteviaExitDate)
                    {
                        return "RENTEVIA entry date cannot be greater than RENTEVIA exit date";
                    }
                    else if (PreviousDate != null && RenteviaEntryDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaEntryDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaExitDate, () =>
            {
                if (RenteviaExitDate != null)
                {
                    if (RenteviaExitDate < RenteviaEntryDate)
                    {
                        return "RENTEVIA exit date cannot be less than RENTEVIA entry date";
                    }
                    else if (PreviousDate != null && RenteviaExitDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaExitDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverStartDateTime, () =>
            {
                if (SpaFuelChangeOverStartDateTime != null)
                {
                    if (SpaFuelChangeOverStartDateTime > SpaFuelChangeOverEndDateTime)
                    {
                        // Example: a start of 03 14:00 with an end of 03 13:00 fails here, while
                        // both at 03 14:00 pass.
                        return "Fuel change over start date cannot be greater than Fuel change over end date";
                    }
                    else if (PreviousDate != null && SpaFuelChangeOverStartDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverStartDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverEndDateTime, () =>
            {
                if (SpaFuelChangeOverEndDateTime != null)
                {
                    if (PreviousDate != null && SpaFuelChangeOverEndDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverEndDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);

            // CalculateDistGo gives 0 once the travelled total reaches the charter distance, so a
            // noon report at or past that point fails this rule until the distances change.
            AddPropertyValidation(() => DistGo, () => (DistGo.HasValue && DistGo.Value == 0 && IsNoon) ? "Dist. to go cannot be zero." : null);
        }
        /// <summary>
        /// Only the comment length rule is kept here. A blank comment is allowed.
        /// </summary>
        public void CommentsResetAndAddValidations()
        {
            ResetValidation();

            // A comment of exactly 250 characters passes and 251 fails. Blank text makes the inner
            // test true before Length is read, so a null comment never reaches Length.
            AddPropertyValidation(() => SpaComment, () => !(string.IsNullOrWhiteSpace(SpaComment) || SpaComment.Length <= 250) ? "Comment length cannot be greater than 250." : string.Empty);
        }
        /// <summary>
        /// These are the draft-save rules. Emptiness checks are dropped, so missing values pass,
        /// but any value that is entered must still be in range and in order.
        /// </summary>
        public void ResetAndAddValidationsForSaveAsDraft()
        {
            // Besides dropping the blank checks, the draft set leaves out the comment, Lat3,
            // Long3, route confirmation, DistGo and break time rules entirely.
            ResetValidation();
            AddPropertyValidation(() => BusinessTime, () => (BusinessTimeD.HasValue && BusinessTimeD.Value < 0) ? string.Format("{0} cannot be less than {1}.", "Business time", 0) : string.Empty);

            // The reason stays required on a draft once the route change is confirmed as true.
            AddPropertyValidation(() => PlkIdRouteChangeReason, () => (SpaRouteChanged.HasValue && SpaRouteChanged.Value && string.IsNullOrWhiteSpace(PlkIdRouteChangeReason)) ? string.Format("{0} cannot be blank", "Reason") : null);

            AddPropertyValidation(() => Date, () =>
            {
                bool isSopPassage = (this.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.SOP));

                // Each SOP check first requires Date, so a draft may leave the SOP date blank.
                // IDL-crossed reports still require it below.
                if (Date != null && isSopPassage && Date < EventDateForValidation)
                {
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && isSopPassage && Date == PreviousDate)
                {
                    // The Date != null guard keeps a blank SOP date from matching a blank
                    // PreviousDate through lifted equality.
                    return string.Format("Date cannot be equal to {0}", PreviousDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && isSopPassage && Date > _noonDate)
                {
                    return string.Format("EOSP date cannot be greater than {0} or fill noon for {0}.", _noonDate.Value);
                }
                else if (!isSopPassage && this.Date != null && this.Date.Value.Date > DateTime.Now.Date)
                {
                    return string.Format("{0} report cannot be added for future date.", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }
                else if (IsCrossedIDL && (Date == null))
                {
                    return Messages.DateBlankMessage;
                }
                else if (IsCrossedIDL && Date <= EventDateForValidationIDL)
                {
                    return string.Format("Date cannot be less than or equal to {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsCrossedIDL && EventDateForValidationIDL != null && Date > EndEventDateForValidationIDL)
                {
                    return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }

                return null;
            });

            // On a draft, the ETA is only compared when one has been entered.
            AddPropertyValidation(() => EtaDate, () => (IsNoon && EtaDate.HasValue && EtaDate <= Date) ? string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon") : null);

            // The degree and minute ranges match the full set, and a null value passes.
            AddPropertyValidation(() => SpaNewLat1, () => (SpaNewLat1.HasValue && (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)) ? "Degree value should be between 0 to 90." : null);
            AddPropertyValidation(() => SpaNewLat2, () => (SpaNewLat2.HasValue && (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => SpaNewLong1, () => (SpaNewLong1.HasValue && (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)) ? "Degree value should be between 0 to 180." : null);
            AddPropertyValidation(() => SpaNewLong2, () => (SpaNewLong2.HasValue && (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                // Draft example: a blank distance passes, while 700 nm with steam "12:00" still
                // fails the range.
                if (DisToGr.HasValue && (DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr.HasValue && DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            // A null course makes both lifted comparisons false, so a blank course passes on a
            // draft.
            AddPropertyValidation(() => Course, () => (Course < 0 || Course > 360) ? "Course degree value should be between 0 to 360" : null);

            // Only the 600 cap applies, so blank and negative log distances pass on a draft.
            AddPropertyValidation(() => DistLog, () => (DistLog.HasValue && DistLog > 600) ? "Distance by engine cannot be greater than 600." : null);

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                const int SPEED_OVER_GROUND_THRESHOLD = 60;

                // A null speed over ground fails both tests, so a blank value passes on a draft.
                if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || (SpeedOverGround.HasValue && SpeedOverGround.Value < 0.01M)) && SteamTime != DEFAULT_TIME_STRING)
                {
                    // Example: 0 knots with steam "12:00" fails the 0.01 floor, and a blank value
                    // passes.
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround.HasValue && SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaEntryDate, () =>
            {
                if (RenteviaEntryDate != null)
                {
                    if (RenteviaEntryDate > RenteviaExitDate)
                    {
                        return "RENTEVIA entry date cannot be greater than RENTEVIA exit date";
                    }
                    else if (PreviousDate != null && RenteviaEntryDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaEntryDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaExitDate, () =>
            {
                if (RenteviaExitDate != null)
                {
                    if (RenteviaExitDate < RenteviaEntryDate)
                    {
                        return "RENTEVIA exit date cannot be less than RENTEVIA entry date";
                    }
                    else if (PreviousDate != null && RenteviaExitDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaExitDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverStartDateTime, () =>
            {
                if (SpaFuelChangeOverStartDateTime != null)
                {
                    if (SpaFuelChangeOverStartDateTime > SpaFuelChangeOverEndDateTime)
                    {
                        return "Fuel change over start date cannot be greater than Fuel change over end date";
                    }
                    else if (PreviousDate != null && SpaFuelChangeOverStartDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverStartDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverEndDateTime, () =>
            {
                if (SpaFuelChangeOverEndDateTime != null)
                {
                    if (PreviousDate != null && SpaFuelChangeOverEndDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverEndDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            // Only the average speed cap remains for Speed, and DistGo has no draft rule.
            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);
        }
        /// <summary>
        /// These are the draft rules for the navigation section: range and order checks only, with
        /// no required fields.
        /// </summary>
        public void NavigationResetAndAddValidationsForSaveAsDraft()
        {
            // These are the navigation rules of the full section set without the blank checks and
            // without the Lat3, Long3 and DistGo rules.
            ResetValidation();

            // The ETA is compared only when it is present. A null Date makes the lifted <= false,
            // so the ETA passes then too.
            AddPropertyValidation(() => EtaDate, () => (IsNoon && EtaDate.HasValue && EtaDate <= Date) ? string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon") : null);

            AddPropertyValidation(() => SpaNewLat1, () => (SpaNewLat1.HasValue && (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)) ? "Degree value should be between 0 to 90." : null);
            AddPropertyValidation(() => SpaNewLat2, () => (SpaNewLat2.HasValue && (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => SpaNewLong1, () => (SpaNewLong1.HasValue && (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)) ? "Degree value should be between 0 to 180." : null);
            AddPropertyValidation(() => SpaNewLong2, () => (SpaNewLong2.HasValue && (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                if (DisToGr.HasValue && (DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr.HasValue && DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            // A course of -1 or 361 still fails on a draft. Only a missing course passes.
            AddPropertyValidation(() => Course, () => (Course < 0 || Course > 360) ? "Course degree value should be between 0 to 360" : null);

            AddPropertyValidation(() => DistLog, () => (DistLog.HasValue && DistLog > 600) ? "Distance by engine cannot be greater than 600." : null);

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                const int SPEED_OVER_GROUND_THRESHOLD = 60;

                if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || (SpeedOverGround.HasValue && SpeedOverGround.Value < 0.01M)) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround.HasValue && SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaEntryDate, () =>
            {
                if (RenteviaEntryDate != null)
                {
                    if (RenteviaEntryDate > RenteviaExitDate)
                    {
                        return "RENTEVIA entry date cannot be greater than RENTEVIA exit date";
                    }
                    else if (PreviousDate != null && RenteviaEntryDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaEntryDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => RenteviaExitDate, () =>
            {
                if (RenteviaExitDate != null)
                {
                    if (RenteviaExitDate < RenteviaEntryDate)
                    {
                        return "RENTEVIA exit date cannot be less than RENTEVIA entry date";
                    }
                    else if (PreviousDate != null && RenteviaExitDate < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && RenteviaExitDate > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverStartDateTime, () =>
            {
                if (SpaFuelChangeOverStartDateTime != null)
                {
                    if (SpaFuelChangeOverStartDateTime > SpaFuelChangeOverEndDateTime)
                    {
                        return "Fuel change over start date cannot be greater than Fuel change over end date";
                    }
                    else if (PreviousDate != null && SpaFuelChangeOverStartDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverStartDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => SpaFuelChangeOverEndDateTime, () =>
            {
                if (SpaFuelChangeOverEndDateTime != null)
                {
                    if (PreviousDate != null && SpaFuelChangeOverEndDateTime < EventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be less than {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                    else if (Date != null && SpaFuelChangeOverEndDateTime > EndEventDateForValidationIDL)
                    {
                        return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                    }
                }
                return null;
            });

            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);
        }

        /// <summary>
        /// These are the draft rules for the details section: business time, route change reason
        /// and date order.
        /// </summary>
        public void DetailsResetAndAddValidationsForSaveAsDraft()
        {
            // Route confirmation may stay unanswered on a draft, and only the reason rule depends
            // on it.
            ResetValidation();
            AddPropertyValidation(() => BusinessTime, () => (BusinessTimeD.HasValue && BusinessTimeD.Value < 0) ? string.Format("{0} cannot be less than {1}.", "Business time", 0) : string.Empty);
            AddPropertyValidation(() => PlkIdRouteChangeReason, () => (SpaRouteChanged.HasValue && SpaRouteChanged.Value && string.IsNullOrWhiteSpace(PlkIdRouteChangeReason)) ? string.Format("{0} cannot be blank", "Reason") : null);

            AddPropertyValidation(() => Date, () =>
            {
                bool isSopPassage = (this.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.SOP));

                if (Date != null && isSopPassage && Date < EventDateForValidation)
                {
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && isSopPassage && Date == PreviousDate)
                {
                    return string.Format("Date cannot be equal to {0}", PreviousDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && isSopPassage && Date > _noonDate)
                {
                    return string.Format("EOSP date cannot be greater than {0} or fill noon for {0}.", _noonDate.Value);
                }
                else if (!isSopPassage && this.Date != null && this.Date.Value.Date > DateTime.Now.Date)
                {
                    return string.Format("{0} report cannot be added for future date.", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }
                else if (IsCrossedIDL && (Date == null))
                {
                    return Messages.DateBlankMessage;
                }
                else if (IsCrossedIDL && Date <= EventDateForValidationIDL)
                {
                    return string.Format("Date cannot be less than or equal to {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsCrossedIDL && EventDateForValidationIDL != null && Date > EndEventDateForValidationIDL)
                {
                    return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }

                return null;
            });
        }


        /// <summary>
        /// These are the daily report details rules. The date is always required, and the lower
        /// bound, previous-date and future checks apply to every event type. The future check only
        /// applies outside SOP.
        /// </summary>
        public void ResetAndAddValidationsForDailyReportDetails()
        {
            // This set registers no IDL checks and no noon-date upper bound for Date.
            ResetValidation();

            AddPropertyValidation(() => BusinessTime, () => (BusinessTimeD.HasValue && BusinessTimeD.Value < 0) ? string.Format("{0} cannot be less than {1}.", "Business time", 0) : string.Empty);

            AddPropertyValidation(() => Date, () =>
            {
                bool isSopPassage = (this.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.SOP));

                if (this.Date == null)
                {
                    return Messages.DateBlankMessage;
                }
                else if (Date != null && Date < EventDateForValidation)
                {
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && Date == PreviousDate)
                {
                    return string.Format("Date cannot be equal to {0}", PreviousDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (!isSopPassage && Date.Value.Date > DateTime.Now.Date)
                {
                    // Date.Value is read without a guard because the first branch already returned
                    // for a null Date.
                    return string.Format("{0} report cannot be added for future date.", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }

                return null;
            });
        }

        /// <summary>
        /// These are the daily report navigation rules. They are the full navigation set without
        /// the distance by engine, RENTEVIA and fuel change-over rules.
        /// </summary>
        public void ResetAndAddValidationsForDailyReportNavigation()
        {
            ResetValidation();

            AddPropertyValidation(() => EtaDate, () =>
            {
                if (IsNoon && EtaDate == null)
                {
                    return Messages.DateBlankMessage;
                }

                if (IsNoon && EtaDate <= Date)
                {
                    return string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon");
                }

                return null;
            });

            AddPropertyValidation(() => SpaNewLat1, () =>
            {
                if (!SpaNewLat1.HasValue)
                {
                    return "Latitude Degrees cannot be empty";
                }
                else if (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLat2, () =>
            {
                if (!SpaNewLat2.HasValue)
                {
                    return "Latitude Minutes cannot be empty";
                }
                else if (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong1, () =>
            {
                if (!SpaNewLong1.HasValue)
                {
                    return "Longitude Degrees cannot be empty";
                }
                else if (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong2, () =>
            {
                if (!SpaNewLong2.HasValue)
                {
                    return "Longitude Minutes cannot be empty";
                }
                else if (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => Lat3, () => string.IsNullOrWhiteSpace(Lat3) ? "Latitude direction cannot be blank." : null);
            AddPropertyValidation(() => Long3, () => string.IsNullOrWhiteSpace(Long3) ? "Longitude direction cannot be blank." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                if (!DisToGr.HasValue)
                {
                    // The daily navigation set still requires distance on passage, with the same
                    // steaming-time split as the full set.
                    return "Distance on passage cannot be blank.";
                }
                else if ((DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => Course, () =>
            {
                if (!Course.HasValue)
                {
                    return "Course cannot be blank.";
                }
                else if (Course < 0 || Course > 360)
                {
                    return "Course degree value should be between 0 to 360";
                }
                return null;
            });

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                const int SPEED_OVER_GROUND_THRESHOLD = 60;
                if (!SpeedOverGround.HasValue)
                {
                    return "Speed over ground cannot be blank.";
                }
                else if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || SpeedOverGround < 0.01M) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            // The Speed cap is kept, while DistGo has no rule in this set.
            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);
        }

        /// <summary>
        /// These are the draft rules for daily report navigation. The ETA is compared only when
        /// both it and Date are set.
        /// </summary>
        public void ResetAndAddValidationsForDailyReportNavigationDraft()
        {
            // Like the daily navigation full set, this one leaves out the DistLog, RENTEVIA and
            // fuel change-over rules.
            ResetValidation();

            AddPropertyValidation(() => EtaDate, () => (IsNoon && EtaDate != null && Date != null && EtaDate <= Date) ? string.Format("ETA Date cannot be less than or equal to Current {0} Date", !string.IsNullOrWhiteSpace(_currentEventLabel) ? _currentEventLabel : "Noon") : null);

            AddPropertyValidation(() => SpaNewLat1, () => (SpaNewLat1.HasValue && (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)) ? "Degree value should be between 0 to 90." : null);
            AddPropertyValidation(() => SpaNewLat2, () => (SpaNewLat2.HasValue && (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => SpaNewLong1, () => (SpaNewLong1.HasValue && (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)) ? "Degree value should be between 0 to 180." : null);
            AddPropertyValidation(() => SpaNewLong2, () => (SpaNewLong2.HasValue && (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)) ? "Minutes value should be between 0 to 59.99." : null);

            AddPropertyValidation(() => DisToGr, () =>
            {
                if (DisToGr.HasValue && (DisToGr < 0.01f || DisToGr > 600) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be between 0.01 to 600.";
                }
                else if (DisToGr.HasValue && DisToGr != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Distance on passage should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => Course, () => (Course < 0 || Course > 360) ? "Course degree value should be between 0 to 360" : null);

            AddPropertyValidation(() => SpeedOverGround, () =>
            {
                const int SPEED_OVER_GROUND_THRESHOLD = 60;

                if ((SpeedOverGround > SPEED_OVER_GROUND_THRESHOLD || (SpeedOverGround.HasValue && SpeedOverGround.Value < 0.01M)) && SteamTime != DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be between 0.01 and 60.";
                }
                else if (SpeedOverGround.HasValue && SpeedOverGround != 0 && SteamTime == DEFAULT_TIME_STRING)
                {
                    return "Speed over ground should be zero for time on passage 00:00 hrs.";
                }
                return null;
            });

            AddPropertyValidation(() => Speed, () => (Speed.HasValue && Speed.Value > 60) ? "Avg. speed should be between 0-60. Check distance on passage." : null);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This only runs when the date line has not been crossed. If either date is null, the
        /// difference is null. Example: previous 01 noon and current 02 noon give 24 hours.
        /// </summary>
        private void SetDateDifference()
        {
            // While the line is crossed, _dateDifference keeps whatever was computed before, or
            // null if nothing was.
            if (!IsCrossedIDL)
            {
                // Lifted subtraction can give a negative gap. Date 01 10:00 against PreviousDate
                // 01 12:00 gives -2 h, which flows on to a negative time on passage and business
                // time.
                _dateDifference = (Date != null && PreviousDate != null) ? (Date - PreviousDate) : null;
            }
        }

        /// <summary>
        /// Total distance is this report's distance plus the actual distance from earlier reports,
        /// with null treated as 0. Example: 240 + 960 = 1200.
        /// </summary>
        public void CalculateTotalDistanceOnPassage()
        {
            // This goes through the TotalDistance setter, which only notifies. Neither the total
            // average speed nor DistGo is recomputed here.
            TotalDistance = DisToGr.GetValueOrDefault() + ActualPrevDistanceTravelled.GetValueOrDefault();
        }
       
        /// <summary>
        /// This writes the backing field, not the TotalDistance property, so anything the property
        /// setter triggers is skipped. It then raises the notification and recomputes the total
        /// average speed itself.
        /// </summary>
        public void UpdateTotalDistanceOnPassageWithoutDistToGo()
        {
            _totalDistance = DisToGr.GetValueOrDefault() + ActualPrevDistanceTravelled.GetValueOrDefault();
            this.RaisePropertyChanged(() => TotalDistance);
            // This is called after the field is written, so the division uses the new total.
            this.CalculateTotalAvgSpeed();
        }

        /// <summary>
        /// Total average speed is total distance divided by total time sailed in hours. Example:
        /// 1200 / 100 = 12. When either value is missing or time is zero, it is 0 instead of a
        /// division error.
        /// </summary>
        private void CalculateTotalAvgSpeed()
        {
            if (TotalDistance != null && TotalTimeSailedD != null && TotalTimeSailedD.Value != 0)
            {
                // This is plain float division with no rounding: 1000 / 3 gives about 333.33.
                TotalAvgSpeed = TotalDistance.Value / TotalTimeSailedD.Value;
            }
            else
            {
                TotalAvgSpeed = 0;
            }
        }
        /// <summary>
        /// Distance to go is the charter distance minus the distance already travelled, only on
        /// noon reports and only while some remains. Example: 3000 - 1200 = 1800. Otherwise it is
        /// 0, which is why the noon rule refuses zero.
        /// </summary>
        public void CalculateDistGo()
        {
            // The lifted comparison is false when TotalCharterDistance is null, so a missing
            // charter distance gives 0.
            if (IsNoon && (TotalCharterDistance > TotalDistance.GetValueOrDefault()))
            {
                // This goes through the DistGo setter, so OnDistGoChanged runs and the record is
                // marked dirty only when the value changes.
                DistGo = TotalCharterDistance.GetValueOrDefault() - TotalDistance.GetValueOrDefault();
            }
            else
            {
                // A report past its charter distance also lands here: a charter of 3000 with 3100
                // travelled gives 0, not -100.
                DistGo = 0;
            }
        }

        /// <summary>
        /// This is a static form of CalculateDistGo with the same rule, for callers without an
        /// instance. Example: (true, 3000, 1200) gives 1800.
        /// </summary>
        public static float? CalculateDistGo(bool isNoon, float? totalCharterDistance, float? totalTravelledDistance)
        {
            // A null travelled distance counts as 0, so (true, 500, null) gives 500.
            if (isNoon && (totalCharterDistance > totalTravelledDistance.GetValueOrDefault()))
            {
                return totalCharterDistance.GetValueOrDefault() - totalTravelledDistance.GetValueOrDefault();
            }
            else
            {
                // Non-noon events return 0 whatever the distances are.
                return 0;
            }
        }

        /// <summary>
        /// This is a static form of the total average speed: distance over hours, or 0 when data is
        /// missing or time is zero.
        /// </summary>
        public static float? CalculateTotalAvgSpeed(float? totalDistance, float? totalTimeSailedD)
        {
            // Float division by zero would give Infinity, or NaN for 0/0, rather than throwing.
            // The guard returns 0 instead, so (1200, 0) gives 0.
            if (totalDistance != null && totalTimeSailedD != null && totalTimeSailedD.Value != 0)
            {
                return totalDistance.Value / totalTimeSailedD.Value;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// This method has no ResetValidation call, so it adds its rules to whatever set is
        /// current. The comment rule here also refuses a blank comment.
        /// </summary>
        public void SetOtherEventsValidations(bool showDistance)
        {
            // There are three outcomes: over 250 characters fails on length, blank text fails with
            // the blank message, and anything else returns string.Empty.
            AddPropertyValidation(() => SpaComment, () => !(string.IsNullOrWhiteSpace(SpaComment) || SpaComment.Length <= 250) ? "Comment length cannot be greater than 250." : string.IsNullOrWhiteSpace(SpaComment) ? Messages.CommentBlankMessage : string.Empty);

            // For every event, this date rule bounds Date below by EventDateForValidation and
            // above by _noonDate, with no previous-date or future-day checks.
            AddPropertyValidation(() => Date, () =>
            {
                if (Date == null)
                {
                    return Messages.DateBlankMessage;
                }
                else if (Date != null && Date < EventDateForValidation)
                {
                    return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (Date != null && Date > _noonDate)
                {
                    // The upper bound is inclusive: a Date equal to _noonDate passes. The message
                    // reuses the EOSP wording of the SOP rule.
                    return string.Format("EOSP date cannot be greater than {0} or fill noon for {0}.", _noonDate.Value);
                }
                else if (IsCrossedIDL && (Date == null))
                {
                    return Messages.DateBlankMessage;
                }
                else if (IsCrossedIDL && Date <= EventDateForValidationIDL)
                {
                    return string.Format("Date cannot be less than or equal to {0}", EventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsCrossedIDL && EventDateForValidationIDL != null && Date > EndEventDateForValidationIDL)
                {
                    return string.Format("Date cannot be greater than {0}", EndEventDateForValidationIDL.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLat1, () =>
            {
                if (!SpaNewLat1.HasValue)
                {
                    return "Latitude Degrees cannot be empty";
                }
                else if (SpaNewLat1.Value < 0 || SpaNewLat1.Value > 90)
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLat2, () =>
            {
                if (!SpaNewLat2.HasValue)
                {
                    return "Latitude Minutes cannot be empty";
                }
                else if (SpaNewLat2.Value < 0 || SpaNewLat2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong1, () =>
            {
                if (!SpaNewLong1.HasValue)
                {
                    return "Longitude Degrees cannot be empty";
                }
                else if (SpaNewLong1.Value < 0 || SpaNewLong1.Value > 180)
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => SpaNewLong2, () =>
            {
                if (!SpaNewLong2.HasValue)
                {
                    return "Longitude Minutes cannot be empty";
                }
                else if (SpaNewLong2.Value < 0 || SpaNewLong2.Value > 59.99M)
                {
                    return "Minutes value should be between 0 to 59.99.";
                }
                return null;
            });

            AddPropertyValidation(() => Lat3, () => string.IsNullOrWhiteSpace(Lat3) ? "Latitude direction cannot be blank." : null);
            AddPropertyValidation(() => Long3, () => string.IsNullOrWhiteSpace(Long3) ? "Longitude direction cannot be blank." : null);

            // A distance is only required when the caller asks for it. It must then be present and
            // non-zero, but negative values are not checked.
            if (showDistance)
            {
                AddPropertyValidation(() => DistanceByEngine, () =>
                {
                    if (!DistanceByEngine.HasValue)
                    {
                        return string.Format("{0} cannot be blank.", "Distance");
                    }
                    else if (DistanceByEngine != null && DistanceByEngine == 0)
                    {
                        // Decimal zero at any scale, such as 0.00, counts as zero here.
                        return "Distance must be greater than 0.";
                    }
                    return null;
                });
            }
        }

        /// <summary>
        /// Average speed is distance on passage over steaming hours. Example: 240 / 24 = 10. A
        /// missing value or steaming time of zero or less gives 0. Setting Speed goes through its
        /// setter and marks the record dirty.
        /// </summary>
        public void CalculateAvgSpeed()
        {
            // This goes through the Speed setter, so OnSpeedChanged runs on a real change. A
            // negative SteamD, as after a negative date gap, also gives 0. Speed is not capped
            // here, and the 60 knot rule reports larger values.
            Speed = DisToGr == null || SteamD == null || SteamD <= 0 ? 0 : DisToGr / SteamD;
        }
        /// <summary>
        /// This is a static form of CalculateAvgSpeed with the same zero fallback.
        /// </summary>
        public static float? CalculateAvgSpeed(float? distToGr,float? steamD)
        {
            // The numbers match the instance method: (240, 24) gives 10, and (240, 0) or (null,
            // 24) gives 0.
            return(distToGr == null || steamD == null || steamD <= 0 ? 0 : distToGr / steamD);
        }
        /// <summary>
        /// On noon reports, the ETA is the report date plus the distance to go divided by a speed.
        /// The day's average speed is preferred, falling back to the total average speed when the
        /// day's is 0 or missing. Example: 1800 nm at 12 kn gives Date + 150 h. If neither speed is
        /// usable, or Date is null, the ETA falls back to EospDate. For every other event, the ETA
        /// is simply the event date.
        /// </summary>
        public void CalculateETA()
        {
            if (IsNoon)
            {
                // Example of the speed choice: Speed 0 with TotalAvgSpeed 12 picks 12, Speed 10
                // picks 10 whatever the total, and both 0 gives null.
                var totalAvg = ((Speed.GetValueOrDefault() == 0) ? ((TotalAvgSpeed.GetValueOrDefault() == 0) ? null : TotalAvgSpeed) : Speed);

                float? timeToReachTheDestination = null;

                if (totalAvg.HasValue)
                {
                    // totalAvg is never 0 here, because zero speeds were turned into null above.
                    // The guard only keeps the division safe if that changes.
                    timeToReachTheDestination = totalAvg.Value == 0 ? null : DistGo.GetValueOrDefault() / totalAvg.Value;
                }

                // A missing Date also sends the ETA to EospDate, even when a speed is usable.
                if (timeToReachTheDestination.HasValue && Date.HasValue)
                {
                    // AddHours takes fractional hours, so 1800 nm at 11 kn adds about 163.6 h.
                    EtaDate = Date.Value.AddHours(timeToReachTheDestination.Value);
                }
                else
                {
                    // EospDate may itself be null, which leaves the ETA blank. The noon rule then
                    // refuses it on a full save.
                    EtaDate = EospDate;
                }
            }
            else
            {
                // For other events the ETA simply follows the event date, and the ETA rules, which
                // only apply to noon reports, do not compare the two.
                EtaDate = Date;
            }
        }
        /// <summary>
        /// This is a static form of CalculateETA. spaDate plays the part of Date and estEndDate the
        /// part of EospDate. Example: (true, 0, 12, 1800, d, e) gives d + 150 h, because the zero
        /// day speed falls back to 12.
        /// </summary>
        public static DateTime? CalculateETA(bool isNoon, float? avgSpeed, float? totalAvgSpeed, float? distGo, DateTime? spaDate, DateTime? estEndDate)
        {
            if (isNoon)
            {
                var totalAvg = ((avgSpeed.GetValueOrDefault() == 0) ? ((totalAvgSpeed.GetValueOrDefault() == 0) ? null : totalAvgSpeed) : avgSpeed);

                float? timeToReachTheDestination = null;

                if (totalAvg.HasValue)
                {
                    timeToReachTheDestination = totalAvg.Value == 0 ? null : distGo.GetValueOrDefault() / totalAvg.Value;
                }

                if (timeToReachTheDestination.HasValue && spaDate.HasValue)
                {
                    return spaDate.Value.AddHours(timeToReachTheDestination.Value);
                }
                else
                {
                    // (true, 0, 0, 1800, d, e) returns e, because neither speed is usable.
                    return estEndDate;
                }
            }
            else
            {
                // (false, …) returns spaDate whatever the speeds and distance are.
                return spaDate;
            }
        }

        /// <summary>
        /// The break is stored twice, as float hours for arithmetic and as an "HH:MM" string for
        /// display. Example: 1 h 45 m gives 1.75 and "01:45".
        /// </summary>
        public void CalculateBreakTime(TimeSpan time)
        {
            // The float hours feed the break-versus-business time rule, which is attached to
            // BreakTime but reads BreakTimeD.
            BreakTimeD = (float?)time.TotalHours;
            BreakTime = GetFormattedTimeString(time);
        }

        /// <summary>
        /// Out-of-service time is kept in the same two forms as break time.
        /// </summary>
        public void CalculateOutServTime(TimeSpan time)
        {
            // Example: 3 h 20 m gives 3.333 hours and "03:20".
            OutServD = (float?)time.TotalHours;
            OutServTime = GetFormattedTimeString(time);
        }

        /// <summary>
        /// Time on passage is kept in the same two forms as break time: SteamD in hours and
        /// SteamTime as "HH:MM". A null span gives 0 hours and "00:00".
        /// </summary>
        public void CalculateTimeOnPassage(TimeSpan? time)
        {
            // Writing SteamD runs OnSteamDChanged on a change. Writing SteamTime then recomputes
            // business time and raises TimeOnPassageChanged, but only if the text differs.
            SteamD = time.HasValue ? (float?)time.Value.TotalHours : 0;
            SteamTime = GetFormattedTimeString(time);
        }

        /// <summary>
        /// A null span gives 0 hours and "00:00". A negative span is stored as is and is then
        /// caught by the business time rule, which refuses values below 0.
        /// </summary>
        public void CalculateBusinessTime(TimeSpan? time)
        {
            // BusinessTimeD is written before the text, so a handler of the text notification
            // reads matching hours.
            BusinessTimeD = (time.HasValue ? (float)time.Value.TotalHours : 0);
            BusinessTime = GetFormattedTimeString(time);
        }

        /// <summary>
        /// Total time sailed is the previous total plus this report's steaming hours, with nulls
        /// treated as 0. Example: 100 + 24 gives 124 and "124:00".
        /// </summary>
        public void UpdatedTotalTimeSailed(float? steamTime, float? prevTotalSailedTime)
        {
            // The local variable shadows the TotalTimeSailed property, which is why the string
            // below is written through this.
            var TotalTimeSailed = TimeSpan.FromHours((double)(prevTotalSailedTime.GetValueOrDefault() + steamTime.GetValueOrDefault()));
            TotalTimeSailedD = (float?)(TotalTimeSailed.TotalHours);
            // Setting TotalTimeSailedD does not recompute the total average speed. That happens in
            // UpdateTotalDistanceOnPassageWithoutDistToGo.
            this.TotalTimeSailed = GetFormattedTimeString(TotalTimeSailed);
        }

        /// <summary>
        /// Hours are whole TotalHours, so they can run past 24, and the minutes come from the
        /// span's minute part. Example: 26.5 h gives "26:30", and null gives "00:00". Seconds are
        /// dropped.
        /// </summary>
        public static string GetFormattedTimeString(TimeSpan? time)
        {
            // The custom format "0#" pads single digits, so 5 h 7 m becomes "05:07", while
            // three-digit hours such as 124 print in full.
            return time == null ? DEFAULT_TIME_STRING : ((int)time.Value.TotalHours).ToString("0#") + ":" + (time.Value.Minutes).ToString("0#");
        }

        /// <summary>
        /// The span is shifted by the ship-time offset before formatting. A null span gives
        /// "00:00".
        /// </summary>
        private string GetSteamTimeBasedOnShipTime(TimeSpan? time)
        {
            if (time != null)
            {
                // Example: a 24 h span with NewShipTime 1 becomes 23 h, shown as "23:00".
                return GetFormattedTimeString(time.Value.Add(GetTimeDiffBasedOnShipTime()));
            }
            // time is null here, so this returns DEFAULT_TIME_STRING.
            return GetFormattedTimeString(time);
        }

        /// <summary>
        /// This gives the same shift as GetSteamTimeBasedOnShipTime, but in hours. A null span
        /// gives 0.
        /// </summary>
        private double GetTotalHoursBasedOnShipTime(TimeSpan? time)
        {
            if (time != null)
            {
                // Example: 10 h with NewShipTime -0.5 gives 10.5.
                TimeSpan shiftedTime = (time ?? new TimeSpan()).Add(GetTimeDiffBasedOnShipTime());
                return shiftedTime.TotalHours;
            }
            return 0;
        }



        /// <summary>
        /// A ship-time change is applied with the opposite sign. For example, NewShipTime 1 gives
        /// -1 h and -0.5 gives +30 m, while no change gives zero.
        /// </summary>
        private TimeSpan GetTimeDiffBasedOnShipTime()
        {
            if (NewShipTime != null)
            {
                // The decimal is converted to double before it is negated, so 1.25 gives -1 h 15
                // m.
                return TimeSpan.FromHours(-(double)NewShipTime.Value);
            }
            return TimeSpan.Zero;
        }
        public static TimeSpan GetTimeSpanFromString(string time)
        {
            if (!string.IsNullOrEmpty(time))
            {
                var hrsMins = time.Split(':');

                if (hrsMins.Length == 2)
                {
                    // Minutes are not limited to 59, so "1:90" gives 2.5 h.
                    return TimeSpan.FromHours(Convert.ToDouble(hrsMins[0])).Add(TimeSpan.FromMinutes(Convert.ToDouble(hrsMins[1])));
                }
            }

            return TimeSpan.Zero;
        }

        /// <summary>
        /// Security text is set without AddConditionalIsDirty, so loading it does not mark the
        /// report as changed. The notification is still raised when there is no Entity.
        /// </summary>
        public void UpdateSpaSecurityWithoutMarkDirty(string spaSecurity)
        {
            if ((Entity != null)) Entity.SpaSecurity = spaSecurity;
            RaisePropertyChanged(() => SpaSecurity);
        }
        /// <summary>
        /// This sets the break distance field directly, with no dirty marking.
        /// </summary>
        public void UpdateBreakDistance(float breakDist)
        {
            _breakDist = breakDist;
            RaisePropertyChanged(() => BreakDist);
        }

        /// <summary>
        /// This sets the start UTC lookup without going through a setter, so the record is not
        /// marked dirty.
        /// </summary>
        public void UpdateSelectedStartUTCWithoutDirty(Lookup lookup)
        {
            _selectedStartUTC = lookup;
            RaisePropertyChanged(() => SelectedStartUTC);
        }
        /// <summary>
        /// Every subscriber is detached from the six events so this object no longer holds
        /// references to the listeners once the screen is disposed. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SpeedOverGroundChanged != null)
            {
                // GetInvocationList returns a copy of the handler list, so removing handlers
                // inside the loop does not disturb the iteration.
                foreach (var handler in this.SpeedOverGroundChanged.GetInvocationList())
                {
                    this.SpeedOverGroundChanged -= (EventHandler)handler;
                }
                this.SpeedOverGroundChanged = null;
            }

            if (this.DisToGrChanged != null)
            {
                foreach (var handler in this.DisToGrChanged.GetInvocationList())
                {
                    this.DisToGrChanged -= (EventHandler)handler;
                }
                this.DisToGrChanged = null;
            }

            if (this.DistLogChanged != null)
            {
                foreach (var handler in this.DistLogChanged.GetInvocationList())
                {
                    this.DistLogChanged -= (EventHandler)handler;
                }
                this.DistLogChanged = null;
            }

            if (this.TimeOnPassageChanged != null)
            {
                foreach (var handler in this.TimeOnPassageChanged.GetInvocationList())
                {
                    this.TimeOnPassageChanged -= (EventHandler)handler;
                }
                this.TimeOnPassageChanged = null;
            }

            if (this.DateChanged != null)
            {
                foreach (var handler in this.DateChanged.GetInvocationList())
                {
                    this.DateChanged -= (EventHandler)handler;
                }
                this.DateChanged = null;
            }

            if (this.BusinessTimeChanged != null)
            {
                foreach (var handler in this.BusinessTimeChanged.GetInvocationList())
                {
                    this.BusinessTimeChanged -= (EventHandler)handler;
                }
                this.BusinessTimeChanged = null;
            }

            base.Cleanup();
        }
        #endregion       
        /// <summary>
        /// These are partial hooks for changes to DistGo, SpaRouteChanged, Speed and SteamD, and
        /// the setters call them only after a real change. A partial void method with no
        /// implementing declaration does nothing when called.
        /// </summary>
        partial void OnDistGoChanged();
        partial void OnSpaRouteChangedChanged();
        partial void OnSpeedChanged();
        partial void OnSteamDChanged();

        /// <summary>
        /// Bound flag for the yes option. Its setter only stores the flag and notifies, leaving
        /// SpaRouteChanged and the no flag as they are.
        /// </summary>
        public bool SpaRouteChangedYes
        {
            get { return _spaRouteChangedYes; }
            set
            {
                _spaRouteChangedYes = value;
                RaisePropertyChanged(() => SpaRouteChangedYes);
            }
        }

        /// <summary>
        /// Same pattern for the no option: only the flag changes and its notification is raised.
        /// </summary>
        public bool SpaRouteChangedNo
        {
            get { return _spaRouteChangedNo; }
            set
            {
                _spaRouteChangedNo = value;
                RaisePropertyChanged(() => SpaRouteChangedNo);
            }
        }

        /// <summary>
        /// Set this before Date, NewShipTime or SteamTime changes, because those changes are the
        /// only points that read it.
        /// </summary>
        public TimeSpan StoppageTime
        {
            get { return _stoppageTime; }
            set
            {
                _stoppageTime = value;
                RaisePropertyChanged(() => StoppageTime);
            }
        }

        /// <summary>
        /// The bounds are read by the rule lambdas when they run, so they can be set before or
        /// after a rule set is registered. Setting one only raises its own notification.
        /// </summary>
        public DateTime? EventDateForValidation
        {
            get { return _eventDateForValidation; }
            set
            {
                _eventDateForValidation = value;
                RaisePropertyChanged(() => EventDateForValidation);
            }
        }

        public DateTime? EventDateForValidationIDL
        {
            get { return _eventDateForValidationIDL; }
            set
            {
                _eventDateForValidationIDL = value;
                RaisePropertyChanged(() => EventDateForValidationIDL);
            }
        }

        public DateTime? EndEventDateForValidationIDL
        {
            get { return _endEventDateForValidationIDL; }
            set
            {
                _endEventDateForValidationIDL = value;
                RaisePropertyChanged(() => EndEventDateForValidationIDL);
            }
        }

        /// <summary>
        /// Set this before Date. The gap in SetDateDifference is computed only when Date changes,
        /// so a PreviousDate set later leaves the old gap in place.
        /// </summary>
        public DateTime? PreviousDate
        {
            get { return _previousDate; }
            set
            {
                _previousDate = value;
                RaisePropertyChanged(() => PreviousDate);
            }
        }

        public float? TotalAvgSpeed
        {
            get { return _totalAvgSpeed; }
            set
            {
                _totalAvgSpeed = value;
                RaisePropertyChanged(() => TotalAvgSpeed);
            }
        }

        public float BreakDist
        {
            get { return _breakDist; }
            set
            {
                _breakDist = value;
                RaisePropertyChanged(() => BreakDist);
            }
        }

        /// <summary>
        /// Setting this does not refresh TotalDistance. The total only picks it up when
        /// CalculateTotalDistanceOnPassage or UpdateTotalDistanceOnPassageWithoutDistToGo next
        /// runs.
        /// </summary>
        public float? ActualPrevDistanceTravelled
        {
            get { return Entity != null ? Entity.ActualPrevDistanceTravelled : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualPrevDistanceTravelled, value))
                    {
                        Entity.ActualPrevDistanceTravelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualPrevDistanceTravelled);
                }
            }
        }

        /// <summary>
        /// Read by CalculateDistGo. A null charter distance makes distance to go 0, which the noon
        /// rule then refuses.
        /// </summary>
        public float? TotalCharterDistance
        {
            get { return Entity != null ? Entity.TotalCharterDistance : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCharterDistance, value))
                    {
                        Entity.TotalCharterDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCharterDistance);
                }
            }
        }

        public float? TotalDistance
        {
            get { return _totalDistance; }
            set
            {
                _totalDistance = value;
                RaisePropertyChanged(() => TotalDistance);
            }
        }

        public float? TotalTimeSailedD
        {
            get { return _totalTimeSailedD; }
            set
            {
                _totalTimeSailedD = value;
                RaisePropertyChanged(() => TotalTimeSailedD);
            }
        }

        public Lookup SelectedStartUTC
        {
            get { return _selectedStartUTC; }
            set
            {
                _selectedStartUTC = value;
                RaisePropertyChanged(() => SelectedStartUTC);
            }
        }

        public string BusinessTime
        {
            get { return _businessTime; }
            set
            {
                _businessTime = value;
                RaisePropertyChanged(() => BusinessTime);
            }
        }

        /// <summary>
        /// Steaming time as "HH:MM". A change recalculates business time.
        /// </summary>
        public string SteamTime
        {
            get { return _steamTime; }
            set
            {
                // The guard is a string comparison, so "0:00" and "00:00" count as different and
                // would rerun the business time chain.
                if (_steamTime != value)
                {
                    _steamTime = value;
                    RaisePropertyChanged(() => SteamTime);
                    // The notification comes before the recompute, so listeners on SteamTime see
                    // the new text while BusinessTime still holds the old value.
                    OnSteamTimeChanged();
                }
            }
        }

        public string BreakTime
        {
            get { return _breakTime; }
            set
            {
                _breakTime = value;
                RaisePropertyChanged(() => BreakTime);
            }
        }

        public string OutServTime
        {
            get { return _outServTime; }
            set
            {
                _outServTime = value;
                RaisePropertyChanged(() => OutServTime);
            }
        }

        public string TotalTimeSailed
        {
            get { return _totalTimeSailed; }
            set
            {
                _totalTimeSailed = value;
                RaisePropertyChanged(() => TotalTimeSailed);
            }
        }

        public float? BusinessTimeD
        {
            get { return _businessTimeD; }
            set
            {
                _businessTimeD = value;
                RaisePropertyChanged(() => BusinessTimeD);
            }
        }

        public DateTime? EospDate
        {
            get { return _eospDate; }
            set
            {
                _eospDate = value;
                RaisePropertyChanged(() => EospDate);
            }
        }

        /// <summary>
        /// The Date rules compare this with the SOP activity key to choose which set of checks
        /// applies.
        /// </summary>
        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlaId);
                }
            }
        }

        public string Lat3
        {
            get { return Entity != null ? Entity.Lat3 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Lat3, value))
                    {
                        Entity.Lat3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Lat3);
                }
            }
        }

        public string Long3
        {
            get { return Entity != null ? Entity.Long3 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Long3, value))
                    {
                        Entity.Long3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Long3);
                }
            }
        }

        public string SpaSecurity
        {
            get { return Entity != null ? Entity.SpaSecurity : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaSecurity, value))
                    {
                        Entity.SpaSecurity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaSecurity);
                }
            }
        }

        /// <summary>
        /// A real change here also notifies IsCrossedIDL through OnIdldoMecpChanged, whether the
        /// write came from this property or from IsCrossedIDL.
        /// </summary>
        public byte? IdldoMecp
        {
            get { return Entity != null ? Entity.IdldoMecp : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IdldoMecp, value))
                    {
                        Entity.IdldoMecp = value;
                        AddConditionalIsDirty();
                        OnIdldoMecpChanged();
                    }
                    RaisePropertyChanged(() => IdldoMecp);
                }
            }
        }

        /// <summary>
        /// Read by OnDateChanging, CalculateDistGo, CalculateETA and the ETA and DistGo rules. Set
        /// it before Date, so that a noon date keeps its Kind and milliseconds as given.
        /// </summary>
        public bool IsNoon
        {
            get { return Entity != null ? Entity.IsNoon : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNoon, value))
                    {
                        Entity.IsNoon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNoon);
                }
            }
        }

        public string PlkIdRouteChangeReason
        {
            get { return Entity != null ? Entity.PlkIdRouteChangeReason : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdRouteChangeReason, value))
                    {
                        Entity.PlkIdRouteChangeReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdRouteChangeReason);
                }
            }
        }

        /// <summary>
        /// The length rules count the raw text, including surrounding spaces, so 248 letters plus
        /// two spaces make 250 and pass.
        /// </summary>
        public string SpaComment
        {
            get { return Entity != null ? Entity.SpaComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaComment, value))
                    {
                        Entity.SpaComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaComment);
                }
            }
        }
    }
}
