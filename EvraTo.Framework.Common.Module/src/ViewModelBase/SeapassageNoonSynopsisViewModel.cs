/*
 * Exposes one SeapassageNoonSynopsis record to data binding. Each entity-backed property reads
 * through to Entity; on assignment it writes only a changed value, marks the wrapper dirty and
 * raises a change notice, and Effect, AvgSpeed, FromDate and ToDate also run partial hooks after a
 * real change. CalculateTimeDifference turns the FromDate to ToDate span into the TimeSp display
 * text and the TimeDifference hours value. AddValidations registers per-property rules that keep
 * both dates inside the window set by PrevReportDate and CurrentNoonDate and that bound AvgSpeed
 * and Effect. TimeSp, PrevReportDate and CurrentNoonDate live only in this view model, not in
 * Entity.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents a ViewModel for the <see cref="SeapassageNoonSynopsis"/> entity.
    /// </summary>
    public partial class SeapassageNoonSynopsisViewModel : BaseEntityWrapper<SeapassageNoonSynopsis>
    {
        #region Fields
        private string _timeSp;
        private int _noonIdentifier;
        private Lookup _selectedSynopsisType;
        private Lookup _selectedCurrentType;
        private DateTime? _prevReportDate;
        private DateTime? _currentNoonDate;
        #endregion

        #region Partial Methods

        /// <summary>
        /// Hooks called by the Effect, AvgSpeed, FromDate and ToDate setters only after the new
        /// value is stored and the wrapper is marked dirty, so an implementation in another part of
        /// the class sees the entity already updated; without an implementation the calls do
        /// nothing.
        /// </summary>
        partial void OnEffectChanged();
        partial void OnAvgSpeedChanged();
        partial void OnFromDateChanged();
        partial void OnToDateChanged();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Effect.
        /// </summary>
        /// <value>
        /// The Effect.
        /// Effect
        /// </value>
        public decimal? Effect
        {
            // Reads straight from the wrapped entity; with no Entity the value is null, and the
            // setter below then ignores assignments and raises no notice.
            get { return Entity == null ? null : Entity.Effect; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullable decimals by value, so replacing
                    // 1.0 with 1.00 counts as unchanged and leaves the dirty state alone, while
                    // going from null to 0 counts as a change; every entity-backed property in
                    // this class uses the same check.
                    if (!Object.Equals(Entity.Effect, value))
                    {
                        Entity.Effect = value;
                        AddConditionalIsDirty();
                        OnEffectChanged();
                    }

                    // Raised even when the value did not change, so bound controls re-read it
                    // after every assignment.
                    RaisePropertyChanged(() => this.Effect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Course.
        /// </summary>
        /// <value>
        /// The Course.
        /// Course
        /// </value>
        public decimal? Course
        {
            get { return Entity == null ? null : Entity.Course; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Course, value))
                    {
                        Entity.Course = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Course);
                }
            }
        }

        /// <summary>
        /// Stored type code for the synopsis; AddValidations rejects null, empty or whitespace-only
        /// values.
        /// </summary>
        public string TypeId
        {
            get { return Entity == null ? null : Entity.TypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SpeedOverGround.
        /// </summary>
        /// <value>
        /// The SpeedOverGround.
        /// Speed over ground
        /// </value>
        public decimal? SpeedOverGround
        {
            get { return Entity == null ? null : Entity.SpeedOverGround; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpeedOverGround, value))
                    {
                        Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SpeedOverGround);
                }
            }
        }

        /// <summary>
        /// Gets or sets the MasterOrderedSpeed.
        /// </summary>
        /// <value>
        /// The MasterOrderedSpeed.
        /// NULL
        /// </value>
        public decimal? MasterOrderedSpeed
        {
            get { return Entity == null ? null : Entity.MasterOrderedSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MasterOrderedSpeed, value))
                    {
                        Entity.MasterOrderedSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MasterOrderedSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AvgSpeed.
        /// </summary>
        /// <value>
        /// The AvgSpeed.
        /// Avg speed
        /// </value>
        public decimal? AvgSpeed
        {
            get { return Entity == null ? null : Entity.AvgSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AvgSpeed, value))
                    {
                        Entity.AvgSpeed = value;
                        AddConditionalIsDirty();
                        OnAvgSpeedChanged();
                    }

                    RaisePropertyChanged(() => this.AvgSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DistanceByEngine.
        /// </summary>
        /// <value>
        /// The DistanceByEngine.
        /// Distance by engine
        /// </value>
        public decimal? DistanceByEngine
        {
            get { return Entity == null ? null : Entity.DistanceByEngine; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DistanceByEngine, value))
                    {
                        Entity.DistanceByEngine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DistanceByEngine);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DistanceOnPassage.
        /// </summary>
        /// <value>
        /// The DistanceOnPassage.
        /// Distance on passage
        /// </value>
        public decimal? DistanceOnPassage
        {
            get { return Entity == null ? null : Entity.DistanceOnPassage; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DistanceOnPassage, value))
                    {
                        Entity.DistanceOnPassage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DistanceOnPassage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        /// <value>
        /// The ToDate.
        /// To date
        /// </value>
        public DateTime? ToDate
        {
            get { return Entity == null ? null : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }

                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        /// <value>
        /// The FromDate.
        /// From date
        /// </value>
        public DateTime? FromDate
        {
            get { return Entity == null ? null : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }

                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TimeDifference.
        /// </summary>
        /// <value>
        /// The TimeDifference.
        /// NULL
        /// </value>
        public decimal? TimeDifference
        {
            // When filled by CalculateTimeDifference this holds the span in decimal hours rounded
            // to two places, for example 2.50 for two and a half hours.
            get { return Entity == null ? null : Entity.TimeDifference; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TimeDifference, value))
                    {
                        Entity.TimeDifference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TimeDifference);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Subtracting nullable dates gives null when either date is null, which lands in the else
        /// branch together with zero or negative spans, and both outputs are then cleared;
        /// assigning TimeDifference goes through its property, so a new value also marks the
        /// wrapper dirty.
        /// </summary>
        private void CalculateTimeDifference()
        {
            var timeDifference = ToDate - FromDate;
            if (timeDifference != null && timeDifference.Value > TimeSpan.Zero)
            {
                // Hours come from TotalHours truncated to an int, so spans past a day keep
                // counting (30 hours 5 minutes gives "30:05"), while Minutes is the 0 to 59
                // component; "0#" pads single digits to two, so 10:00 to 12:30 gives "02:30".
                TimeSp = ((int)timeDifference.Value.TotalHours).ToString("0#") + ":" + timeDifference.Value.Minutes.ToString("0#");
                var duration = timeDifference.Value;
                duration = TimeSpan.Parse(duration.ToString());
                // TotalHours is rounded to two decimals, formatted with "#.00" and parsed back to
                // decimal, both steps using the current culture so they agree on the separator; 2
                // h 30 min gives 2.5, "2.50", 2.50m, and 20 minutes gives 0.333..., ".33", 0.33m.
                string hoursText = Math.Round(Convert.ToDouble(duration.TotalHours), 2).ToString("#.00");
                TimeDifference = Convert.ToDecimal(hoursText);
            }
            else
            {
                TimeSp = "";
                TimeDifference = null;
            }

        }


        /// <summary>
        /// Each rule returns the first failing message in the order written, or null when the value
        /// is valid, and is registered for the property picked by the first lambda.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => this.TypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.TypeId))
                    return "Navigation synopsis reason cannot be blank";

                return null;
            });
            // Together with the FromDate rule this keeps the span inside the window after
            // PrevReportDate up to and including CurrentNoonDate: with PrevReportDate 08:00 and
            // CurrentNoonDate 12:00, ToDate 12:00 passes, 12:01 fails, and 08:00 fails because it
            // must be strictly later; a null bound is skipped.
            AddPropertyValidation(() => this.ToDate, () =>
            {
                if (this.ToDate == null)
                    return "To date cannot be blank.";
                if (this.FromDate != null && ToDate <= FromDate)
                    return "To date time cannot be less than or equal to From date time.";
                if (PrevReportDate != null && ToDate != null && ToDate <= PrevReportDate)
                    return string.Format("To date time cannot be less than or equal to {0}.", PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                if (CurrentNoonDate != null && ToDate != null && ToDate > CurrentNoonDate)
                    return string.Format("To date time cannot be greater than {0}.", CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));

                return null;
            });
            // FromDate may equal PrevReportDate but must stay before both ToDate and
            // CurrentNoonDate; in the 08:00 to 12:00 example FromDate 08:00 passes and 12:00
            // fails.
            AddPropertyValidation(() => this.FromDate, () =>
            {
                if (this.FromDate == null)
                    return "From date cannot be blank.";
                if (this.ToDate != null && FromDate >= ToDate)
                    return "From date and time cannot be greater than to date and time.";
                if (PrevReportDate != null && FromDate != null && FromDate < PrevReportDate)
                    return string.Format("From date time cannot be less than {0}.", PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                if (CurrentNoonDate != null && FromDate != null && FromDate >= CurrentNoonDate)
                    return string.Format("From date time cannot be greater than or equal to {0}.", CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));

                return null;
            });
            // AvgSpeed is required and capped at 60.00 inclusive; there is no lower bound, so
            // negative values pass.
            AddPropertyValidation(() => this.AvgSpeed, () =>
            {
                if (this.AvgSpeed == null)
                    return "Avg. speed cannot be blank.";
                if (this.AvgSpeed > 60.00m)
                    return "Avg. speed cannot be greater than 60.00 knots";

                return null;
            });

            // Effect is optional and is rounded to three decimals before the checks, so -99.9994
            // rounds to -99.999 and passes while -99.9996 rounds to -100.000 and fails; the upper
            // check uses the same bound of 100.
            AddPropertyValidation(() => this.Effect, () =>
            {
                if (this.Effect != null && Math.Round(this.Effect.Value, 3) <= -100.000m)
                    return "Current value cannot be less than -99.999";
                if (this.Effect != null && Math.Round(this.Effect.Value, 3) >= 100.00m)
                    return "Current value cannot be greater than 99.999";
                return null;
            });
        }
        #endregion

        /// <summary>
        /// Display text set by CalculateTimeDifference; unlike the entity-backed properties it
        /// always raises a notice and never marks the wrapper dirty.
        /// </summary>
        public string TimeSp
        {
            get { return _timeSp; }
            set
            {
                _timeSp = value;
                RaisePropertyChanged(() => TimeSp);
            }
        }

        /// <summary>
        /// PrevReportDate and CurrentNoonDate only bound the date rules in AddValidations; they are
        /// kept in fields rather than Entity, and setting them marks nothing dirty.
        /// </summary>
        public DateTime? PrevReportDate
        {
            get { return _prevReportDate; }
            set
            {
                _prevReportDate = value;
                RaisePropertyChanged(() => PrevReportDate);
            }
        }

        public DateTime? CurrentNoonDate
        {
            get { return _currentNoonDate; }
            set
            {
                _currentNoonDate = value;
                RaisePropertyChanged(() => CurrentNoonDate);
            }
        }
    }
}
