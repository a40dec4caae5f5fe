/*
 * Wraps one ComponentFuelCounterReadingDetail for editing its reading date, running-hours reading,
 * meter reading and cumulative reading. Each of those setters offers partial hooks before and
 * after a real change. The constructor wraps the entity and then runs OnInitialised, which reads a
 * security permission and registers validation rules. Those rules test the readings against the
 * last counter history entry in LastCounterReading, against the ParentReading, ParentMeterReading
 * and ParentCumulativeReading caps, and against a limit on hours per elapsed day. Private helpers
 * derive running hours or a total from the other readings using the last history totals, and PprId
 * and PrhId sit in wrapper fields rather than on the entity.
 */
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ComponentFuelCounterReadingDetailViewModel : BaseEntityWrapper<ComponentFuelCounterReadingDetail>
    {
        /// <summary>
        /// Only the CumulativeReading rule reads this flag; the meter and running-hours rules apply
        /// regardless.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// Set once from the security permission; when true, the per-day hours limit in
        /// CheckValidRunningHours is skipped.
        /// </summary>
        bool _isReadingDateEdit;
        /// <summary>
        /// Null until a caller sets LastCounterReading; every rule and helper checks for null
        /// before reading its totals.
        /// </summary>
        SearchCounterHistoryResponseViewModel _lastCounterReading;

        /// <summary>
        /// These are caps copied from the parent reading. When one is null, the matching "greater
        /// than" check never fails, because lifted comparisons with null are false.
        /// </summary>
        public int? ParentReading;

        /// <summary>
        /// Upper cap for MeterReading; for example, a MeterReading of 5100 against a cap of 5000
        /// fails.
        /// </summary>
        public int? ParentMeterReading;

        /// <summary>
        /// Upper cap for CumulativeReading, tested only when IsReadOnly is false.
        /// </summary>
        public int? ParentCumulativeReading;

        public DateTime? ReadingDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ReadingDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The partial hook may change the incoming value before it is compared and
                    // stored.
                    this.OnReadingDateChanging(ref value);
                    // The comparison uses the value after the hook ran, so a hook that resets the
                    // input to the stored date turns the set into no change.
                    if (!object.Equals(this.Entity.ReadingDate, value))
                    {
                        this.Entity.ReadingDate = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();

                        //// This will call OnReadingDateChanged() method.
                        this.OnReadingDateChanged();
                    }

                    // Notification is raised even when nothing changed, but OnReadingDateChanged
                    // runs only after a real change.
                    this.RaisePropertyChanged(() => this.ReadingDate);
                }
            }
        }

        /// <summary>
        /// Holds the running hours for this reading; CalculateRunningHours fills it from
        /// MeterReading, and both total helpers read it.
        /// </summary>
        public int? Reading
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.Reading;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnReadingChanging(ref value);
                    if (!object.Equals(this.Entity.Reading, value))
                    {
                        this.Entity.Reading = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();

                        //// This will call OnReadingChanged() method.
                        this.OnReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.Reading);
                }
            }
        }

        /// <summary>
        /// When CalculateTotalMeterReading sets this, it goes through the setter, so hooks and
        /// dirty handling run just as they do for user input.
        /// </summary>
        public int? MeterReading
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.MeterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnMeterReadingChanging(ref value);
                    if (!object.Equals(this.Entity.MeterReading, value))
                    {
                        this.Entity.MeterReading = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();

                        //// This will call OnMeterReadingChanged() method.
                        this.OnMeterReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.MeterReading);
                }
            }
        }

        public int? CumulativeReading
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.CumulativeReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnCumulativeReadingChanging(ref value);
                    if (!object.Equals(this.Entity.CumulativeReading, value))
                    {
                        this.Entity.CumulativeReading = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();

                        //// This will call OnCumulativeReadingChanged() method.
                        this.OnCumulativeReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.CumulativeReading);
                }
            }
        }

        private void OnInitialised()
        {
            // The permission comes from the module security service for the planned maintenance
            // area, with the key string passed as given.
            this._isReadingDateEdit = this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "B99A2CDA-7E71-46F3-BCD9-1E2CF2EEEDDF").Permission;
            // Rules are registered once per instance, here during construction.
            this.CreateValidations();
        }

        private void CreateValidations()
        {
            this.AddPropertyValidation(
                () => this.CumulativeReading,
                () =>
                    {
                        // Read-only rows skip both the required check and the upper-limit check.
                        if (!this.IsReadOnly && !this.CumulativeReading.HasValue)
                        {
                            return "Reading cannot be blank.";
                        }

                        // Example: with ParentCumulativeReading 2000, a CumulativeReading of 2100
                        // returns the message naming 2000; with IsReadOnly true, both checks pass.
                        if (!this.IsReadOnly && this.CumulativeReading.HasValue && this.ParentCumulativeReading.HasValue && this.CumulativeReading > this.ParentCumulativeReading)
                        {
                            return string.Format("Value cannot be greater than {0}.", this.ParentCumulativeReading);
                        }

                        return string.Empty;
                    });

            // Meter readings may not fall below the last history total; for example, a last total
            // of 5000 and a MeterReading of 4990 return the message naming 5000.
            this.AddPropertyValidation(
                () => this.MeterReading,
                () =>
                    {
                        // Nulls pass: a null MeterReading compares false against both limits.
                        if (this.LastCounterReading != null && this.LastCounterReading.MeterTotalReading.HasValue && this.MeterReading < this.LastCounterReading.MeterTotalReading)
                        {
                            return string.Format("Total Meter Reading should be greater than equal to {0}", this.LastCounterReading.MeterTotalReading);
                        }

                        // A null ParentMeterReading makes this comparison false, so there is then
                        // no upper cap.
                        if (this.MeterReading > this.ParentMeterReading)
                        {
                            return string.Format("Value cannot be greater than {0}.", this.ParentMeterReading);
                        }

                        return string.Empty;
                    });

            // Checks run in order and the first failure is returned: a negative value, then the
            // ParentReading cap, then the per-day limit.
            this.AddPropertyValidation(
                () => this.Reading,
                () =>
                    {
                        // A null Reading passes both comparisons and goes straight to the per-day
                        // hours check.
                        if (this.Reading < 0)
                        {
                            return string.Format("{0} should be greater than zero.", "Running Hours");
                        }

                        if (this.Reading > this.ParentReading)
                        {
                            return string.Format("Value cannot be greater than {0}.", this.ParentReading);
                        }

                        // An empty string from the per-day check means the value is valid.
                        return this.CheckValidRunningHours();
                    });
        }

        /// <summary>
        /// Example: a history total of 1200 and a Reading of 40 give a CumulativeReading of 1240,
        /// written through its setter.
        /// </summary>
        private void CalculateTotalRunningHours()
        {
            // No history, or history without TotalRunningHours, uses 0, so the total equals the
            // new Reading.
            var lastCounterRunningHours = this.LastCounterReading != null ? this.LastCounterReading.TotalRunningHours ?? 0 : 0;
            // A null Reading gives a null total instead of treating it as 0, so the required-value
            // rule on CumulativeReading still fires.
            CumulativeReading = this.Reading == null ? null : (lastCounterRunningHours + this.Reading.Value);
        }

        /// <summary>
        /// Example: a MeterReading of 5040 with a last meter total of 5000 gives a Reading of 40.
        /// </summary>
        private void CalculateRunningHours()
        {
            // Unlike the total calculations, a null meter reading counts as 0 here; for example, a
            // null meter with a last total of 5000 gives -5000, which fails the negative check.
            this.Reading = this.MeterReading.GetValueOrDefault() - (this.LastCounterReading != null ? this.LastCounterReading.MeterTotalReading ?? 0 : 0);
        }

        private void CalculateTotalMeterReading()
        {
            var lastCounterMeterReading = this.LastCounterReading != null ? this.LastCounterReading.MeterTotalReading ?? 0 : 0;
            // Example: a last meter total of 5000 and a Reading of 40 give a MeterReading of 5040;
            // with no history the result is 40.
            MeterReading = Reading == null ? null : (lastCounterMeterReading + this.Reading.Value);
        }

        private string CheckValidRunningHours()
        {
            bool hoursExceeded = false;

            // The limit applies only when the permission is absent, a history entry exists, and
            // the reading date is later than that entry's date.
            if (!this._isReadingDateEdit && this.LastCounterReading != null && this.ReadingDate > this.LastCounterReading.HistoryDate)
            {
                // Uses the same limit of 25 hours per whole elapsed day as the parent screen. A
                // null ReadingDate skips this, because the lifted comparison above is false.
                hoursExceeded = this.Reading > (this.ReadingDate - this.LastCounterReading.HistoryDate).Value.Days * 25;
            }

            // Example: 10 whole days since HistoryDate allow 250 hours, so a Reading of 260 fails;
            // 1 day 23 hours counts as 1 day and allows only 25.
            if (hoursExceeded)
            {
                return "Running Hours is invalid.";
            }

            return string.Empty;
        }
        /// <summary>
        /// Partial hooks; a call to one that has no body is omitted, so each setter works whether
        /// or not a hook is supplied.
        /// </summary>
        partial void OnReadingDateChanging(ref DateTime? value);
        partial void OnReadingDateChanged();
        partial void OnReadingChanging(ref int? value);
        partial void OnReadingChanged();
        partial void OnMeterReadingChanging(ref int? value);
        partial void OnMeterReadingChanged();
        partial void OnCumulativeReadingChanging(ref int? value);
        partial void OnCumulativeReadingChanged();

        /// <summary>
        /// Setting this only stores the value and notifies; it does not recompute Reading,
        /// MeterReading or CumulativeReading.
        /// </summary>
        public SearchCounterHistoryResponseViewModel LastCounterReading
        {
            get
            {
                return _lastCounterReading;
            }
            set
            {
                _lastCounterReading = value;
                RaisePropertyChanged(() => LastCounterReading);
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this flag is not stored on the entity and does not
        /// mark the wrapper dirty.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        /// <summary>
        /// Calls OnInitialised after the base constructor, so every instance gets the permission
        /// and the rules.
        /// </summary>
        public ComponentFuelCounterReadingDetailViewModel(ComponentFuelCounterReadingDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Has no partial hooks, unlike the four readings above, but follows the same dirty and
        /// notify steps.
        /// </summary>
        public string MlaIdMeterMode
        {
            get { return Entity != null ? Entity.MlaIdMeterMode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdMeterMode, value))
                    {
                        Entity.MlaIdMeterMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdMeterMode);
                }
            }
        }

        private string _pprId;

        /// <summary>
        /// Held on the wrapper, not on the entity, so a change calls no AddConditionalIsDirty and
        /// is not kept on the entity.
        /// </summary>
        public string PprId
        {
            get { return _pprId; }
            set { Set(() => PprId, ref _pprId, value); }
        }

        private string _prhId;

        /// <summary>
        /// Like PprId, this is a wrapper-only value set through Set.
        /// </summary>
        public string PrhId
        {
            get { return _prhId; }
            set { Set(() => PrhId, ref _prhId, value); }
        }
    }
}
