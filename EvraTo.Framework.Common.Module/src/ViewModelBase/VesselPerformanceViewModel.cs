/*
 * Backs a vessel performance trial form. Most properties read and write the wrapped
 * VesselPerformance record, but the trial date and the start and end hour and minute fields live
 * only in private fields of this view model. OnInitialised fills those fields from a stored record
 * or sets today's date, and SetStartTime and SetEndTime combine them back into StartTime and
 * EndTime. The calculation methods derive mid draft, speed over ground and true wind values
 * through StaticMethods and write the results back through the same setters, which run the partial
 * change hooks on a real change. Two public methods register validation rules, and ExecuteSave
 * stamps the date, the deleted flag and, in main generator mode, a component key before calling
 * the vessel service.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Helpers;

    public partial class VesselPerformanceViewModel : BaseEntityWrapper<VesselPerformance>
    {
        #region Private Members

        /// <summary>
        /// These four hold signed decimal-degree coordinates. CalculateSpeedOverGround recomputes
        /// all of them on each call and is the only place that reads them, so they carry nothing
        /// between calls.
        /// </summary>
        private double _startLatitude;
        private double _endLatitude;
        private double _startLongitude;
        private double _endLongitude;
        /// <summary>
        /// Set by CreateMainGeneratorMonthlyValidations and read by ExecuteSave to decide whether
        /// the main engine key is written to PgrId. Nothing in this class clears it, so once set it
        /// applies to every later save.
        /// </summary>
        private bool _isMainGenerator;
        /// <summary>
        /// Holds the period from the last CalculateSpeedOverGround run so that
        /// RefeshEngineDetailsMeasuringPeriod can send it to the engine detail views.
        /// </summary>
        private double _measuringPeriod;
        /// <summary>
        /// The trial date and the four time parts are kept here rather than on the record. In this
        /// code they reach the record only through SetStartTime, SetEndTime and ExecuteSave.
        /// </summary>
        private DateTime? _performanceTrialDate;
        private int? _startTimeHours;
        private int? _startTimeMinutes;
        private int? _endTimeHours;
        private int? _endTimeMinutes;

        #endregion

        #region Public Properties

        /// <summary>
        /// Each wrapped property follows the same pattern: reads return null while no Entity is
        /// attached, and writes to a missing Entity are dropped. The entity is changed, marked
        /// dirty and its follow-up hook run only when the value really differs, while
        /// PropertyChanged is raised on every set so bound controls and validation refresh even for
        /// an unchanged value.
        /// </summary>
        public decimal? AfterShiftDraft
        {
            get { return base.Entity == null ? null : base.Entity.AfterShiftDraft; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AfterShiftDraft, value))
                    {
                        base.Entity.AfterShiftDraft = value;
                        AddConditionalIsDirty();
                        // Changing the after draft triggers a partial hook, which can recompute
                        // the mid draft from the forward and after drafts.
                        OnAfterShiftDraftChanged();
                    }
                    base.RaisePropertyChanged(() => AfterShiftDraft);
                }
            }
        }

        /// <summary>
        /// ExecuteSave sets the record's Deleted to false before every save, so a true value set
        /// through this property is not what gets sent.
        /// </summary>
        public bool? Deleted
        {
            get { return base.Entity == null ? null : base.Entity.Deleted; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Deleted, value))
                    {
                        base.Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public decimal? Displacement
        {
            get { return base.Entity == null ? null : base.Entity.Displacement; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Displacement, value))
                    {
                        base.Entity.Displacement = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Displacement);
                }
            }
        }

        public int? EndLatitudeDegrees
        {
            get { return base.Entity == null ? null : base.Entity.EndLatitudeDegrees; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndLatitudeDegrees, value))
                    {
                        base.Entity.EndLatitudeDegrees = value;
                        AddConditionalIsDirty();
                        // Every start and end latitude and longitude part has its own change hook,
                        // so speed over ground can be recomputed as soon as any one coordinate
                        // field is edited.
                        OnEndLatitudeDegreesChanged();
                    }
                    base.RaisePropertyChanged(() => EndLatitudeDegrees);
                }
            }
        }

        public int? EndLatitudeMinutes
        {
            get { return base.Entity == null ? null : base.Entity.EndLatitudeMinutes; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndLatitudeMinutes, value))
                    {
                        base.Entity.EndLatitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnEndLatitudeMinutesChanged();
                    }
                    base.RaisePropertyChanged(() => EndLatitudeMinutes);
                }
            }
        }

        public int? EndLongitudeDegrees
        {
            get { return base.Entity == null ? null : base.Entity.EndLongitudeDegrees; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndLongitudeDegrees, value))
                    {
                        base.Entity.EndLongitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnEndLongitudeDegreesChanged();
                    }
                    base.RaisePropertyChanged(() => EndLongitudeDegrees);
                }
            }
        }

        public int? EndLongitudeMinutes
        {
            get { return base.Entity == null ? null : base.Entity.EndLongitudeMinutes; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndLongitudeMinutes, value))
                    {
                        base.Entity.EndLongitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnEndLongitudeMinutesChanged();
                    }
                    base.RaisePropertyChanged(() => EndLongitudeMinutes);
                }
            }
        }

        /// <summary>
        /// Normally written by SetEndTime from the trial date and the end hour and minute.
        /// OnInitialised reads it back into those fields when an existing record is loaded.
        /// </summary>
        public DateTime? EndTime
        {
            get { return base.Entity == null ? null : base.Entity.EndTime; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndTime, value))
                    {
                        base.Entity.EndTime = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => EndTime);
                }
            }
        }

        public decimal? ForwardDraft
        {
            get { return base.Entity == null ? null : base.Entity.ForwardDraft; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ForwardDraft, value))
                    {
                        base.Entity.ForwardDraft = value;
                        AddConditionalIsDirty();
                        OnForwardDraftChanged();
                    }
                    base.RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }

        /// <summary>
        /// Written by CalculateMidShiftDraft, which also clears it to null when either draft is
        /// missing.
        /// </summary>
        public decimal? MidShiftDraft
        {
            get { return base.Entity == null ? null : base.Entity.MidShiftDraft; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MidShiftDraft, value))
                    {
                        base.Entity.MidShiftDraft = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MidShiftDraft);
                }
            }
        }

        /// <summary>
        /// For an existing record OnInitialised copies this into PerformanceTrialDate, and
        /// ExecuteSave overwrites it with that field's date part. A value set here directly is
        /// therefore replaced on save.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get { return base.Entity == null ? null : base.Entity.PerformanceDate; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PerformanceDate, value))
                    {
                        base.Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }

        /// <summary>
        /// RefeshEngineDetailsCalculateEngineDistance sends this to the engine detail listeners,
        /// with 0 in place of null.
        /// </summary>
        public decimal? PropellerPitch
        {
            get { return base.Entity == null ? null : base.Entity.PropellerPitch; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PropellerPitch, value))
                    {
                        base.Entity.PropellerPitch = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PropellerPitch);
                }
            }
        }

        public int? ShipHeading
        {
            get { return base.Entity == null ? null : base.Entity.ShipHeading; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ShipHeading, value))
                    {
                        base.Entity.ShipHeading = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ShipHeading);
                }
            }
        }

        public decimal? Slip
        {
            get { return base.Entity == null ? null : base.Entity.Slip; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Slip, value))
                    {
                        base.Entity.Slip = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Slip);
                }
            }
        }

        /// <summary>
        /// Written by CalculateSpeedOverGround and read as an input by both true wind calculations.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get { return base.Entity == null ? null : base.Entity.SpeedOverGround; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SpeedOverGround, value))
                    {
                        base.Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();
                        // Speed over ground feeds the true wind speed and direction, so its hook
                        // runs only on a real change, which keeps the derived wind values from
                        // recalculating in a loop.
                        OnSpeedOverGroundChanged();
                    }
                    base.RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }

        public decimal? SpeedOverWater
        {
            get { return base.Entity == null ? null : base.Entity.SpeedOverWater; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SpeedOverWater, value))
                    {
                        base.Entity.SpeedOverWater = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => SpeedOverWater);
                }
            }
        }

        public int? StartLatitudeDegrees
        {
            get { return base.Entity == null ? null : base.Entity.StartLatitudeDegrees; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartLatitudeDegrees, value))
                    {
                        base.Entity.StartLatitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnStartLatitudeDegreesChanged();
                    }
                    base.RaisePropertyChanged(() => StartLatitudeDegrees);
                }
            }
        }

        public int? StartLatitudeMinutes
        {
            get { return base.Entity == null ? null : base.Entity.StartLatitudeMinutes; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartLatitudeMinutes, value))
                    {
                        base.Entity.StartLatitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnStartLatitudeMinutesChanged();
                    }
                    base.RaisePropertyChanged(() => StartLatitudeMinutes);
                }
            }
        }

        public int? StartLongitudeDegrees
        {
            get { return base.Entity == null ? null : base.Entity.StartLongitudeDegrees; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartLongitudeDegrees, value))
                    {
                        base.Entity.StartLongitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnStartLongitudeDegreesChanged();
                    }
                    base.RaisePropertyChanged(() => StartLongitudeDegrees);
                }
            }
        }

        public int? StartLongitudeMinutes
        {
            get { return base.Entity == null ? null : base.Entity.StartLongitudeMinutes; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartLongitudeMinutes, value))
                    {
                        base.Entity.StartLongitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnStartLongitudeMinutesChanged();
                    }
                    base.RaisePropertyChanged(() => StartLongitudeMinutes);
                }
            }
        }

        /// <summary>
        /// SetStartTime builds this from the trial date and the start time parts. On load,
        /// OnInitialised splits it back into those parts, so both forms agree after loading.
        /// </summary>
        public DateTime? StartTime
        {
            get { return base.Entity == null ? null : base.Entity.StartTime; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartTime, value))
                    {
                        base.Entity.StartTime = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => StartTime);
                }
            }
        }

        /// <summary>
        /// Set by CalculateTrueWindDirection to a whole number of degrees, or cleared to null when
        /// its inputs are incomplete.
        /// </summary>
        public decimal? TrueWindDirection
        {
            get { return base.Entity == null ? null : base.Entity.TrueWindDirection; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.TrueWindDirection, value))
                    {
                        base.Entity.TrueWindDirection = value;
                        AddConditionalIsDirty();
                        OnTrueWindDirectionChanged();
                    }
                    base.RaisePropertyChanged(() => TrueWindDirection);
                }
            }
        }

        /// <summary>
        /// Set by CalculateTrueWindSpeed to two decimals. CalculateTrueWindDirection reads it as an
        /// input and needs it positive, so computing speed before direction gives the direction the
        /// current speed.
        /// </summary>
        public decimal? TrueWindSpeed
        {
            get { return base.Entity == null ? null : base.Entity.TrueWindSpeed; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.TrueWindSpeed, value))
                    {
                        base.Entity.TrueWindSpeed = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => TrueWindSpeed);
                }
            }
        }

        public decimal? WindDirection
        {
            get { return base.Entity == null ? null : base.Entity.WindDirection; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WindDirection, value))
                    {
                        base.Entity.WindDirection = value;
                        AddConditionalIsDirty();
                        OnWindDirectionChanged();
                    }
                    base.RaisePropertyChanged(() => WindDirection);
                }
            }
        }

        public decimal? WindSpeed
        {
            get { return base.Entity == null ? null : base.Entity.WindSpeed; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WindSpeed, value))
                    {
                        base.Entity.WindSpeed = value;
                        AddConditionalIsDirty();
                        OnWindSpeedChanged();
                    }
                    base.RaisePropertyChanged(() => WindSpeed);
                }
            }
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// An existing record (one with a PerformanceId) splits its stored start and end times into
        /// hour and minute fields for editing. A new record starts with today's local date at
        /// midnight. Either way the trial date is broadcast on the main generator token so
        /// listeners share the same date.
        /// </summary>
        private void OnInitialised()
        {
            // A set PerformanceId is what marks the record as already stored. A record without one
            // takes the else branch even if it already holds start or end times.
            if (base.Entity != null && base.Entity.PerformanceId != null)
            {
                // A missing stored time becomes 0 hours and 0 minutes rather than null, so the
                // blank-field validations do not fire for an existing record with no times.
                _startTimeHours = StartTime.HasValue ? StartTime.Value.Hour : 0;
                _startTimeMinutes = StartTime.HasValue ? StartTime.Value.Minute : 0;

                // These assignments go to the backing fields and not through the setters, so no
                // PropertyChanged is raised for the time parts or the trial date during
                // initialisation.
                _endTimeHours = EndTime.HasValue ? EndTime.Value.Hour : 0;
                _endTimeMinutes = EndTime.HasValue ? EndTime.Value.Minute : 0;

                // Any time of day on the stored date is copied too. ExecuteSave strips it again
                // with .Date before saving.
                _performanceTrialDate = PerformanceDate;
            }
            else
            {
                // DateTime.Now is local time, so the default date follows the machine's clock and
                // time zone. For example, a form opened at 14:35 on some day gets that day at
                // 00:00.
                var localDateTime = DateTime.Now;
                _performanceTrialDate = new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day, 0, 0, 0);
            }
            // The message is sent even when the date is null, as it is for a stored record with no
            // PerformanceDate. Listeners must register with exactly this token string to receive
            // it.
            Messenger.Default.Send(PerformanceTrialDate, "MainGeneratorMonthlyPerformanceOverHulDetailToken");
        }

        #endregion

        #region Private Methods
        #region Calculations
        /// <summary>
        /// Missing wind speed, wind direction or speed over ground is passed in as 0 instead of
        /// skipping the calculation. The result is kept to 2 decimals.
        /// </summary>
        private void CalculateTrueWindSpeed()
        {
            // Each nullable decimal goes through double for StaticMethods, and the double result
            // is cast back to decimal. Math.Round on a decimal rounds halves to even, so 12.345
            // becomes 12.34. The value is written through the TrueWindSpeed setter, so an
            // unchanged result leaves the dirty state alone.
            TrueWindSpeed = Math.Round((decimal)StaticMethods.Calculate_TrueWindSpeed(Convert.ToDouble(WindSpeed ?? 0), Convert.ToDouble(WindDirection ?? 0),
                Convert.ToDouble(SpeedOverGround ?? 0)), 2);
        }

        private void CalculateTrueWindDirection()
        {
            // The direction is worked out only when all four inputs are positive. Otherwise it is
            // cleared, so a direction that no longer fits the inputs is not left showing. A wind
            // direction of exactly 0 also clears it.
            if (SpeedOverGround > 0 && WindSpeed > 0 && WindDirection > 0 && TrueWindSpeed > 0)
            {
                // Convert.ToString and decimal.TryParse both use the current culture, so the
                // decimal separator written is the one read back. The later decimal.Round rounds
                // halves to even, so 122.5 becomes 122 and 123.5 becomes 124.
                decimal trueDirection = 0;
                // The double result goes through a string and TryParse instead of a cast, so a
                // value that does not parse, such as NaN, ends up as 0 rather than throwing.
                decimal.TryParse(Convert.ToString(StaticMethods.Calculate_TrueWindDirection(Convert.ToDouble(SpeedOverGround ?? 0),
                    Convert.ToDouble(WindSpeed ?? 0), Convert.ToDouble(WindDirection ?? 0),
                     Convert.ToDouble(TrueWindSpeed ?? 0))), out trueDirection);

                // The direction is stored as whole degrees, for example 123.6 becomes 124.
                TrueWindDirection = decimal.Round(trueDirection, 0);
            }
            else
            {
                // Clearing goes through the setter, so clearing a direction that is already null
                // does not mark the record dirty.
                TrueWindDirection = null;
            }
        }

        /// <summary>
        /// SpeedOverGround is written through its setter, so a real change marks the record dirty
        /// and runs the speed hook.
        /// </summary>
        private void CalculateSpeedOverGround()
        {
            // Missing degree or minute parts count as 0 here, so a distance is still computed. The
            // full HasValue check below decides whether that distance is used.
            _startLatitude = StaticMethods.CoordinatesInDecimalDegrees(StartLatitudeDegrees ?? 0, StartLatitudeMinutes ?? 0);
            _endLatitude = StaticMethods.CoordinatesInDecimalDegrees(EndLatitudeDegrees ?? 0, EndLatitudeMinutes ?? 0);
            _startLongitude = StaticMethods.CoordinatesInDecimalDegrees(StartLongitudeDegrees ?? 0, StartLongitudeMinutes ?? 0);
            _endLongitude = StaticMethods.CoordinatesInDecimalDegrees(EndLongitudeDegrees ?? 0, EndLongitudeMinutes ?? 0);

            // Southern latitudes and western longitudes are made negative before the distance is
            // measured. Any other direction value, including blank, is treated as north or east.
            if (!string.IsNullOrWhiteSpace(StartLatitudeDirection) && StartLatitudeDirection.Equals("S"))
            {
                _startLatitude *= -1;
            }
            // Longitude uses IsNullOrEmpty where latitude uses IsNullOrWhiteSpace. A value made
            // only of spaces still fails Equals("W"), so both forms give the same result.
            if (!string.IsNullOrEmpty(StartLongitudeDirection) && StartLongitudeDirection.Equals("W"))
            {
                _startLongitude *= -1;
            }

            // Equals here is ordinal and case-sensitive, so a lowercase "s" or a padded " S"
            // leaves the coordinate positive.
            if (!string.IsNullOrWhiteSpace(EndLatitudeDirection) && EndLatitudeDirection.Equals("S"))
            {
                _endLatitude *= -1;
            }
            if (!string.IsNullOrEmpty(EndLongitudeDirection) && EndLongitudeDirection.Equals("W"))
            {
                _endLongitude *= -1;
            }

            // The measuring period is built only from the hour and minute fields, with missing
            // parts taken as 0. The trial date plays no part in it.
            _measuringPeriod = Convert.ToDouble(StaticMethods.Calculate_MeasuringPeriod(StartTimeHours ?? 0, StartTimeMinutes ?? 0, EndTimeHours ?? 0, EndTimeMinutes ?? 0));

            // The distance is computed before the completeness check, so with blank parts it comes
            // from the zero-filled coordinates. The else-if below reads it in that case.
            var distanceInKnot = (decimal)StaticMethods.CoordinateDistanceInKnots(_startLatitude, _startLongitude, _endLatitude,
                _endLongitude);

            // A speed is set only when the period is positive and every coordinate and time part
            // is entered.
            if (_measuringPeriod > 0 &&
                StartLatitudeDegrees.HasValue && StartLatitudeMinutes.HasValue &&
                EndLatitudeDegrees.HasValue && EndLatitudeMinutes.HasValue &&
                StartLongitudeDegrees.HasValue && StartLongitudeMinutes.HasValue &&
                EndLongitudeDegrees.HasValue && EndLongitudeMinutes.HasValue &&
                StartTimeHours.HasValue && StartTimeMinutes.HasValue &&
                EndTimeHours.HasValue && EndTimeMinutes.HasValue)
            {
                // Math.Round with two places rounds halves to even, so a raw speed of 11.125 is
                // stored as 11.12.
                SpeedOverGround = Math.Round((StaticMethods.Calculate_SpeedOverGround(distanceInKnot, (decimal)_measuringPeriod)), 2);
            }
            else if (distanceInKnot <= 0 || _measuringPeriod <= 0)
            {
                // When some parts are blank but both the distance and the period are positive,
                // neither branch runs and the previous SpeedOverGround is kept.
                SpeedOverGround = null;
            }

            // The measuring period is always broadcast, even when no speed is set, so engine
            // detail views stay in step with the time fields.
            RefeshEngineDetailsMeasuringPeriod();
        }

        #endregion

        /// <summary>
        /// The start time is the trial date's calendar day plus the entered hour and minute, with
        /// seconds set to 0. If any part is missing, the previous StartTime is left unchanged, but
        /// the record is still marked dirty.
        /// </summary>
        private void SetStartTime()
        {
            if (PerformanceTrialDate.HasValue && StartTimeHours.HasValue && StartTimeMinutes.HasValue)
            {
                // For example, a trial date of 3 March at 00:00 with hours 14 and minutes 5 gives
                // 3 March 14:05:00. The DateTime constructor throws ArgumentOutOfRangeException
                // for an hour outside 0 to 23 or a minute outside 0 to 59, and the time part
                // setters accept any integer.
                StartTime = new DateTime(PerformanceTrialDate.Value.Year, PerformanceTrialDate.Value.Month, PerformanceTrialDate.Value.Day,
                    StartTimeHours.Value, StartTimeMinutes.Value, 0);
            }
            AddIsDirty();
        }

        /// <summary>
        /// Built the same way as the start time, so start and end always fall on the same day as
        /// the trial date.
        /// </summary>
        private void SetEndTime()
        {
            // Because the end takes the same calendar day, an end hour earlier than the start hour
            // gives an end before the start. The hour rules in CreateMonthlyValidations report
            // that order as an error.
            if (PerformanceTrialDate.HasValue && EndTimeHours.HasValue && EndTimeMinutes.HasValue)
            {
                EndTime = new DateTime(PerformanceTrialDate.Value.Year, PerformanceTrialDate.Value.Month, PerformanceTrialDate.Value.Day,
                    EndTimeHours.Value, EndTimeMinutes.Value, 0);
            }
            AddIsDirty();
        }

        private void RefeshEngineDetailsCalculateEngineDistance()
        {
            // A missing pitch is sent as 0, so listeners always get a number under this key.
            var messageData = new Dictionary<string, object> { { "PropellerPitch", PropellerPitch ?? 0 } };

            // The pitch is boxed as a decimal, so a receiver must unbox it as decimal. The key
            // string and the token must match the listener's exactly.
            Messenger.Default.Send(messageData, "CalculateEngineDistance");
        }

        private void RefeshEngineDetailsMeasuringPeriod()
        {
            // _measuringPeriod is a double, so receivers reading the MeasuringPeriod key must
            // unbox it as double, not decimal.
            var messageData = new Dictionary<string, object> { { "MeasuringPeriod", _measuringPeriod } };

            Messenger.Default.Send(messageData, "RefreshMeasuringPeriod");
        }

        #region Validations

        /// <summary>
        /// Sets the main generator flag, so saving stamps the main engine key on the record. Only
        /// the trial date is validated in this mode.
        /// </summary>
        public void CreateMainGeneratorMonthlyValidations()
        {
            // Setting the flag here means calling this method also changes what ExecuteSave writes
            // to PgrId.
            _isMainGenerator = true;
            AddPropertyValidation(() => PerformanceTrialDate,
                () =>
                {
                    if (!PerformanceTrialDate.HasValue)
                    {
                        return "Trial date cannot be blank.";
                    }
                    // Only calendar days are compared, so any time later today is still accepted.
                    if (PerformanceTrialDate.Value.Date > DateTime.Now.Date)
                    {
                        return "Trial date cannot be greater than today's date.";
                    }

                    return string.Empty;
                });
        }

        /// <summary>
        /// Each rule returns an empty string when the field is valid and a message when it is not.
        /// This method does not set _isMainGenerator, so saves in this mode leave the record's
        /// PgrId as it is.
        /// </summary>
        public void CreateMonthlyValidations()
        {
            #region Latitude

            // The degree and minute rules only check that a value is entered. They do not check
            // that the value is in range.
            AddPropertyValidation(() => StartLatitudeDegrees,
            () => !StartLatitudeDegrees.HasValue ? "Start latitude degrees cannot be blank." : string.Empty);

            AddPropertyValidation(() => StartLatitudeMinutes,
                () => !StartLatitudeMinutes.HasValue ? "Start latitude minutes cannot be blank." : string.Empty);

            // The direction rules only require some text. Any non-blank value passes, but
            // CalculateSpeedOverGround acts only on "S" and "W".
            AddPropertyValidation(() => StartLatitudeDirection,
                () => string.IsNullOrWhiteSpace(StartLatitudeDirection) ? "Start latitude direction cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLatitudeDegrees,
                () => !EndLatitudeDegrees.HasValue ? "End latitude degree cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLatitudeMinutes,
                () => !EndLatitudeMinutes.HasValue ? "End latitude minutes cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLatitudeDirection,
                () => string.IsNullOrWhiteSpace(EndLatitudeDirection) ? "End latitude direction cannot be blank." : string.Empty);

            #endregion

            #region Longitude

            AddPropertyValidation(() => StartLongitudeDegrees,
            () => !StartLongitudeDegrees.HasValue ? "Start longitude degrees cannot be blank." : string.Empty);

            AddPropertyValidation(() => StartLongitudeMinutes,
                () => !StartLongitudeMinutes.HasValue ? "Start longitude minutes cannot be blank." : string.Empty);

            AddPropertyValidation(() => StartLongitudeDirection,
                () => string.IsNullOrWhiteSpace(StartLongitudeDirection) ? "Start longitude direction cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLongitudeDegrees,
                () => !EndLongitudeDegrees.HasValue ? "End longitude degrees cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLongitudeMinutes,
                () => !EndLongitudeMinutes.HasValue ? "End longitude minutes cannot be blank." : string.Empty);

            AddPropertyValidation(() => EndLongitudeDirection,
                () => string.IsNullOrWhiteSpace(EndLongitudeDirection) ? "End longitude direction cannot be blank." : string.Empty);

            #endregion

            // A comparison with a null end hour is false in C#, so the ordering message appears
            // only once both hours are entered.
            AddPropertyValidation(() => StartTimeHours,
                () => !StartTimeHours.HasValue ? "Start time hours cannot be blank." :
                StartTimeHours > EndTimeHours ? "Start time hours cannot be greater than end time hours." : string.Empty);

            // The minute order is checked only when both hours are equal. Equal start and end
            // times fail, so the measuring period is always greater than zero.
            AddPropertyValidation(() => StartTimeMinutes,
               () => !StartTimeMinutes.HasValue ? "Start time minutes cannot be blank." : ValidateStartTimeMinutes());

            // This uses the same comparison as the start hour rule, so a wrong order shows an
            // error on both hour fields at once. For example, start 15 and end 14 flags both.
            AddPropertyValidation(() => EndTimeHours,
                () => !EndTimeHours.HasValue ? "End time hours cannot be blank." :
                StartTimeHours > EndTimeHours ? "End time hours cannot be less than start time hours." : string.Empty);

            AddPropertyValidation(() => EndTimeMinutes,
                () => !EndTimeMinutes.HasValue ? "End time minutes cannot be blank." : ValidateEndTimeMinutes());

            // Presence is checked first and then the sign, so null gives the blank message and 0.0
            // gives the greater-than-zero message.
            AddPropertyValidation(() => ForwardDraft,
                () => !ForwardDraft.HasValue ? "Forward draft cannot be blank." : ForwardDraft <= 0 ? "Forward draft should be greater than zero." : string.Empty);

            AddPropertyValidation(() => AfterShiftDraft,
                () => !AfterShiftDraft.HasValue ? "After draft cannot be blank." : AfterShiftDraft <= 0 ? "After draft should be greater than zero." : string.Empty);

            // Only presence is checked, so a heading of 400 or -5 passes.
            AddPropertyValidation(() => ShipHeading,
                () => !ShipHeading.HasValue ? "Ship heading cannot be blank." : string.Empty);

            // Unlike wind speed, a wind direction of 0 is accepted here, yet
            // CalculateTrueWindDirection clears the true direction when the wind direction is 0.
            AddPropertyValidation(() => WindDirection,
                () => !WindDirection.HasValue ? "Wind direction cannot be blank." : string.Empty);

            AddPropertyValidation(() => WindSpeed,
                () => !WindSpeed.HasValue ? "Wind speed cannot be blank." : WindSpeed <= 0 ? "Wind speed should be greater than zero." : string.Empty);

            AddPropertyValidation(() => SwellDirectionId,
                () => string.IsNullOrWhiteSpace(SwellDirectionId) ? "Swell direction cannot be blank." : string.Empty);

            // These are the same checks as in CreateMainGeneratorMonthlyValidations, so a change
            // to the date rule has to be made in both places.
            AddPropertyValidation(() => PerformanceTrialDate,
                () =>
                {
                    if (!PerformanceTrialDate.HasValue)
                    {
                        return "Trial date cannot be blank.";
                    }
                    if (PerformanceTrialDate.Value.Date > DateTime.Now.Date)
                    {
                        return "Trial date cannot be greater than today's date.";
                    }

                    return string.Empty;
                });

            AddPropertyValidation(() => Displacement,
                () => !Displacement.HasValue ? "Displacement cannot be blank." : Displacement <= 0 ? "Displacement should be greater than zero." : string.Empty);

            // IsNullOrWhiteSpace rejects an id made only of spaces, just like a missing one.
            AddPropertyValidation(() => CargoDetailId,
                () => string.IsNullOrWhiteSpace(CargoDetailId) ? "Cargo detail cannot be blank" : string.Empty);

            AddPropertyValidation(() => SpeedOverWater,
                () => !SpeedOverWater.HasValue ? "Speed over water cannot be blank." : SpeedOverWater <= 0 ? "Speed over water should be greater than zero." : string.Empty);
        }

        /// <summary>
        /// Shares its condition with ValidateEndTimeMinutes, so both minute fields show an error
        /// together. Keep the two in step.
        /// </summary>
        private string ValidateStartTimeMinutes()
        {
            string message = string.Empty;

            // For example, 10:30 to 10:30 and 10:45 to 10:30 both fail. 10:30 to 11:15 passes
            // because the hours differ, and a start hour later than the end hour is left to the
            // hour rules.
            if (StartTimeHours != null && EndTimeHours != null && StartTimeHours == EndTimeHours && StartTimeMinutes != null && EndTimeMinutes != null && StartTimeMinutes >= EndTimeMinutes)
            {
                message = "Start time minutes cannot be greater than or equal to end time minutes.";
            }
            return message;
        }

        private string ValidateEndTimeMinutes()
        {
            string message = string.Empty;

            if (StartTimeHours != null && EndTimeHours != null && StartTimeHours == EndTimeHours && StartTimeMinutes != null && EndTimeMinutes != null && StartTimeMinutes >= EndTimeMinutes)
            {
                // The condition is the same as in ValidateStartTimeMinutes, only the wording
                // differs so the message fits the field it appears on.
                message = "End time minutes cannot be less than or equal to start time minutes.";
            }
            return message;
        }

        /// <summary>
        /// Rounded to one decimal place. If either draft is missing, the mid draft is cleared
        /// rather than kept.
        /// </summary>
        private void CalculateMidShiftDraft()
        {
            if (ForwardDraft.HasValue && AfterShiftDraft.HasValue)
            {
                // Both drafts are known to be present here, so GetValueOrDefault returns the
                // entered values. Math.Round rounds halves to even, so a mid draft of 8.25 becomes
                // 8.2 and 8.35 becomes 8.4.
                MidShiftDraft = Math.Round(StaticMethods.Calculate_MidDraft(ForwardDraft.GetValueOrDefault(), AfterShiftDraft.GetValueOrDefault()), 1);
            }
            else
                MidShiftDraft = null;
        }

        #endregion
        #endregion

        /// <summary>
        /// PerformanceTrialDate.Value throws if the trial date is null, so saving relies on the
        /// trial date validation having passed.
        /// </summary>
        protected override async Task<UpdateResponse<VesselPerformance>> ExecuteSave(VesselPerformance entity,
          CancellationToken token)
        {
            // Deleted is set to false before every save, so this path does not store a record
            // marked deleted.
            entity.Deleted = false;
            // Only the date part is stored, so no time of day is saved with the performance date.
            entity.PerformanceDate = PerformanceTrialDate.Value.Date;
            if (_isMainGenerator)
            {
                // Only main generator mode writes PgrId. In the monthly mode the record keeps
                // whatever PgrId it already held.
                entity.PgrId = EnumsHelper.GetKeyValue(VesselComponentKeys.MainEngineId);
            }

            // This passes true as the second argument where the trial wrapper passes false. The
            // cancellation token is handed on to the service.
            UpdateResponse<VesselPerformance> result =
                        await VMService.DataService.VesselServiceCoreAPI.SaveVesselPerformance(
                            entity, true, token);
            // The new PerformanceId is copied back and the dirty flag cleared only after a
            // successful result. On failure the record stays dirty, so the user can save again.
            if (result != null && result.Result != null)
            {
                // The id is written straight to the record, bypassing the PerformanceId setter, so
                // no PropertyChanged is raised for it.
                Entity.PerformanceId = result.Result.PerformanceId;
                ClearIsDirty();
            }
            return result;
        }
        /// <summary>
        /// The setters above call these hooks only when a value really changes. A partial method
        /// with no implementing declaration does nothing, and its calls are dropped.
        /// </summary>
        partial void OnAfterShiftDraftChanged();
        partial void OnEndLatitudeDegreesChanged();
        partial void OnEndLatitudeMinutesChanged();
        partial void OnEndLongitudeDegreesChanged();
        partial void OnEndLongitudeMinutesChanged();
        partial void OnForwardDraftChanged();
        partial void OnSpeedOverGroundChanged();
        partial void OnStartLatitudeDegreesChanged();
        partial void OnStartLatitudeMinutesChanged();
        partial void OnStartLongitudeDegreesChanged();
        partial void OnStartLongitudeMinutesChanged();
        partial void OnTrueWindDirectionChanged();
        partial void OnWindDirectionChanged();
        partial void OnWindSpeedChanged();

        /// <summary>
        /// Unlike the wrapped properties, these setters work with no record attached, raise
        /// PropertyChanged on every set and mark nothing dirty. A change here does not reach the
        /// record until SetStartTime, SetEndTime or ExecuteSave copies it.
        /// </summary>
        public DateTime? PerformanceTrialDate
        {
            get { return _performanceTrialDate; }
            set
            {
                _performanceTrialDate = value;
                RaisePropertyChanged(() => PerformanceTrialDate);
            }
        }

        public int? StartTimeHours
        {
            get { return _startTimeHours; }
            set
            {
                _startTimeHours = value;
                RaisePropertyChanged(() => StartTimeHours);
            }
        }

        public int? StartTimeMinutes
        {
            get { return _startTimeMinutes; }
            set
            {
                _startTimeMinutes = value;
                RaisePropertyChanged(() => StartTimeMinutes);
            }
        }

        public int? EndTimeHours
        {
            get { return _endTimeHours; }
            set
            {
                _endTimeHours = value;
                RaisePropertyChanged(() => EndTimeHours);
            }
        }

        public int? EndTimeMinutes
        {
            get { return _endTimeMinutes; }
            set
            {
                _endTimeMinutes = value;
                RaisePropertyChanged(() => EndTimeMinutes);
            }
        }

        public string CargoDetailId
        {
            get { return Entity != null ? Entity.CargoDetailId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CargoDetailId, value))
                    {
                        Entity.CargoDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CargoDetailId);
                }
            }
        }

        /// <summary>
        /// CalculateSpeedOverGround reads the direction strings to sign the coordinates. Their
        /// setters call no change hook, so changing a direction does not recompute the speed from
        /// here.
        /// </summary>
        public string EndLatitudeDirection
        {
            get { return Entity != null ? Entity.EndLatitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatitudeDirection, value))
                    {
                        Entity.EndLatitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLatitudeDirection);
                }
            }
        }

        public string EndLongitudeDirection
        {
            get { return Entity != null ? Entity.EndLongitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongitudeDirection, value))
                    {
                        Entity.EndLongitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLongitudeDirection);
                }
            }
        }

        public string StartLatitudeDirection
        {
            get { return Entity != null ? Entity.StartLatitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatitudeDirection, value))
                    {
                        Entity.StartLatitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLatitudeDirection);
                }
            }
        }

        public string StartLongitudeDirection
        {
            get { return Entity != null ? Entity.StartLongitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongitudeDirection, value))
                    {
                        Entity.StartLongitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLongitudeDirection);
                }
            }
        }

        public string SwellDirectionId
        {
            get { return Entity != null ? Entity.SwellDirectionId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwellDirectionId, value))
                    {
                        Entity.SwellDirectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SwellDirectionId);
                }
            }
        }

        /// <summary>
        /// OnInitialised treats a record with this set as already stored. ExecuteSave writes the
        /// service's id straight to the record rather than through this setter.
        /// </summary>
        public string PerformanceId
        {
            get { return Entity != null ? Entity.PerformanceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PerformanceId, value))
                    {
                        Entity.PerformanceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PerformanceId);
                }
            }
        }

    }
}
