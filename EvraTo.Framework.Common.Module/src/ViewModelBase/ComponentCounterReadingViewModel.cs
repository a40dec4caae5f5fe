/*
 * Wraps a ComponentCounterReading entity so a component's counter reading can be edited against
 * the previous reading. Entity-backed properties (HistoryDate, TotalMeterReading, RunningHours,
 * TotalRunningHours) write straight to the entity and mark it dirty only on a real change.
 * View-only state such as ReadingDate and LastCounterReading lives in fields. The full constructor
 * runs OnInitialised, which reads the date-edit permission, builds one child view model per fuel
 * counter reading and registers the validation rules. Afterwards, setting LastCounterReading
 * pushes the matching previous fuel readings to those children, and changing RunningHours
 * recomputes TotalRunningHours from the previous total.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Usings

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    #endregion

    /// <summary>
    /// Component Counter Reading ViewModel
    /// </summary>
    public partial class ComponentCounterReadingViewModel : BaseEntityWrapper<ComponentCounterReading>
    {
        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered, no fuel rows are built and
        /// IsReadingDateEdit stays false.
        /// </summary>
        public ComponentCounterReadingViewModel()
        {
        }

        public ComponentCounterReadingViewModel(ComponentCounterReading entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after the base constructor has stored the entity and context, since
            // initialisation reads Entity and NavigationContext.
            OnInitialised();
        }

        #region Class members
        /// <summary>
        /// Previous reading, used as the baseline for the calculations and validations. When it is
        /// null every baseline counts as 0 and the date-based checks are skipped.
        /// </summary>
        private SearchCounterHistoryResponseViewModel _lastCounterReading;
        /// <summary>
        /// Display text used in validation messages, while _intervalTypeId is compared with
        /// JobIntervalType keys to choose which limit CheckValidRunningHours applies.
        /// </summary>
        private string _intervalType;
        private string _intervalTypeId;
        /// <summary>
        /// Edited date kept apart from the entity's HistoryDate; it is used only for the blank
        /// check and the future-date check.
        /// </summary>
        private DateTime? _readingDate;
        private bool _isReadingDateEdit;

        private bool _isMeterBroken;
        private bool _isMeterCalibrated;
        private SpecialisedObservableCollection<ComponentFuelCounterReadingDetailViewModel> _componentFuelCounterReadings;
        #endregion

        #region Private Methods

        /// <summary>
        /// Calculates the total running hours.
        /// </summary>
        private void CalculateTotalRunningHours()
        {
            // Adds this period's running hours to the previous total: a previous total of 1200
            // plus 30 running hours gives 1230. With no previous reading the total equals
            // RunningHours.
            this.TotalRunningHours = (this.LastCounterReading != null ? this.LastCounterReading.TotalRunningHours ?? 0 : 0) + this.RunningHours;
        }

        /// <summary>
        /// Calculates the running hours.
        /// </summary>
        private void CalculateRunningHours()
        {
            // Running hours are the meter's advance since the last reading: a meter of 5030 after
            // a previous 5000 gives 30. A null meter counts as 0, which yields a negative value
            // that the RunningHours rule rejects.
            this.RunningHours = (this.TotalMeterReading ?? 0) - (this.LastCounterReading != null ? this.LastCounterReading.MeterTotalReading ?? 0 : 0);
        }

        /// <summary>
        /// Calculates the total meter reading.
        /// </summary>
        private void CalculateTotalMeterReading()
        {
            // Inverse of CalculateRunningHours: a previous meter reading of 5000 plus 30 running
            // hours gives 5030.
            this.TotalMeterReading = (this.LastCounterReading != null ? this.LastCounterReading.MeterTotalReading ?? 0 : 0) + this.RunningHours;
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // A meter reading below the previous one is rejected. If either value is null the
            // lifted comparison is false, so the reading passes.
            this.AddPropertyValidation(() => this.TotalMeterReading, () =>
            {
                if (this.LastCounterReading != null && this.LastCounterReading.MeterTotalReading != null && this.TotalMeterReading < this.LastCounterReading.MeterTotalReading)
                {
                    return string.Format("Total Running Hours should be greater than equal to {0}", this.LastCounterReading.MeterTotalReading);
                }

                return string.Empty;
            });

            // Negative values fail first and zero is accepted; otherwise the interval-specific
            // limits in CheckValidRunningHours decide.
            this.AddPropertyValidation(() => this.RunningHours, () => this.RunningHours < 0 ? string.Format("{0} should be greater than zero.", this.IntervalType) : this.CheckValidRunningHours());
            // A blank date fails before any range check runs.
            this.AddPropertyValidation(() => this.ReadingDate, () => !this.ReadingDate.HasValue ? "Reading date cannot be blank." : this.CheckValidReadingDate());
        }

        /// <summary>
        /// Checks the valid reading date.
        /// </summary>
        /// <returns>Error Message</returns>
        private string CheckValidReadingDate()
        {
            // Both date checks apply only to users with date-edit permission. This one compares
            // the entity's HistoryDate, not ReadingDate, with the previous reading's date, so an
            // equal date is rejected as well.
            if (this.IsReadingDateEdit && this.LastCounterReading != null && this.LastCounterReading.HistoryDate.HasValue && this.HistoryDate <= this.LastCounterReading.HistoryDate)
            {
                return string.Format("Reading date cannot be less than or equal to {0}.", this.LastCounterReading.HistoryDate.Value.ToString(EvraTo.Framework.Resource.Helpers.Constants.ApplicationDateFormat));
            }

            // Only calendar dates are compared, so any time later today is still allowed.
            if (this.IsReadingDateEdit && this.ReadingDate.HasValue && this.ReadingDate.Value.Date > DateTime.Now.Date)
            {
                return string.Format("Reading date cannot be greater than {0}.", DateTime.Now.Date.ToString(EvraTo.Framework.Resource.Helpers.Constants.ApplicationDateFormat));
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks the valid running hours.
        /// </summary>
        /// <returns>Valid Status</returns>
        private string CheckValidRunningHours()
        {
            bool hoursExceeded = false;

            // The daily hours cap applies only to users without date-edit permission.
            if (!this.IsReadingDateEdit)
            {
                if (this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours) && this.LastCounterReading != null && this.HistoryDate > this.LastCounterReading.HistoryDate)
                {
                    // Allows at most 25 hours per elapsed whole day: a 3-day gap allows 75, so 80
                    // fails. TimeSpan.Days truncates, so 2 days 23 hours allows only 50. The Value
                    // access is reached only after the date comparison above has succeeded, and
                    // that comparison is false when the previous date is null.
                    hoursExceeded = this.RunningHours > (this.HistoryDate - this.LastCounterReading.HistoryDate).Value.Days * 25;
                }
            }

            if (hoursExceeded)
            {
                return "Running Hours is invalid.";
            }

            // Revolutions and events are checked regardless of permission, against fixed maxima,
            // and only when this reading is dated after the previous one.
            bool revolutionsExceeded = this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && this.LastCounterReading != null && this.HistoryDate > this.LastCounterReading.HistoryDate ? this.RunningHours > CommonModuleConstants.MaximumRevolutions : false;
            if (revolutionsExceeded)
            {
                return "Revolutions are invalid.";
            }

            bool eventsExceeded = this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events) && this.LastCounterReading != null && this.HistoryDate > this.LastCounterReading.HistoryDate ? this.RunningHours > CommonModuleConstants.MaximumEvents : false;
            if (eventsExceeded)
            {
                return "Events are invalid.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the last counter reading for fuels.
        /// </summary>
        private void SetLastCounterReadingForFuels()
        {
            // Runs only when both lists have entries; otherwise the fuel rows keep whatever
            // previous reading they already had.
            if (this.ComponentFuelCounterReadings != null && this.ComponentFuelCounterReadings.Any() &&
                this.LastCounterReading != null && this.LastCounterReading.FuelTypeHistoryRecords != null && this.LastCounterReading.FuelTypeHistoryRecords.Any())
            {
                this.ComponentFuelCounterReadings.ToList().ForEach(x =>
                {
                    // Matched by meter mode; a fuel row with no previous record of the same mode
                    // gets null.
                    x.LastCounterReading = this.LastCounterReading.FuelTypeHistoryRecords.FirstOrDefault(f => f.MlaIdMeterMode == x.MlaIdMeterMode);
                });
            }
        }

        /// <summary>
        /// Sets the parent readings for fuel types.
        /// </summary>
        private void SetParentReadingsForFuelTypes()
        {
            // Copies the parent's current running hours and meter reading into every fuel row, the
            // same values OnInitialised gives the rows when it creates them.
            if (this.ComponentFuelCounterReadings != null && this.ComponentFuelCounterReadings.Any())
            {
                this.ComponentFuelCounterReadings.ToList().ForEach(x =>
                {
                    x.ParentReading = this.RunningHours;
                    x.ParentMeterReading = this.TotalMeterReading;
                });
            }
        }
        #endregion

        #region Protected and Public methods

        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns>Result Of Executed Save Operation.</returns>
        protected override async Task<UpdateResponse<ComponentCounterReading>> ExecuteSave(ComponentCounterReading entity, CancellationToken token)
        {
            // Saves through the vessel service and passes the cancellation token on.
            return await this.VMService.DataService.VesselServiceCoreAPI.SaveComponentCounterReading(entity, false, token);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Fuel rows are cleaned up and the reference dropped before the base cleanup runs.
            if (this._componentFuelCounterReadings != null)
            {
                this._componentFuelCounterReadings.Cleanup();
                this._componentFuelCounterReadings = null;
            }

            base.Cleanup();
        }

        public DateTime HistoryDate
        {
            get
            {
                // With no entity the getter returns DateTime.MinValue and the setter does nothing.
                return this.Entity == null ? default(DateTime) : this.Entity.HistoryDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The entity is marked dirty only on a real change, but PropertyChanged is
                    // raised on every assignment while an entity exists.
                    if (!object.Equals(this.Entity.HistoryDate, value))
                    {
                        this.Entity.HistoryDate = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HistoryDate);
                }
            }
        }

        public int? TotalMeterReading
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.TotalMeterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Works like HistoryDate, but a real change also calls the
                    // OnTotalMeterReadingChanged hook. No running-hours recalculation happens in
                    // this setter.
                    if (!object.Equals(this.Entity.TotalMeterReading, value))
                    {
                        this.Entity.TotalMeterReading = value;

                        //// Set IsDirty to true for Updating EntityState.
                        this.AddConditionalIsDirty();

                        //// This will call OnTotalMeterReadingChanged() method.
                        this.OnTotalMeterReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.TotalMeterReading);
                }
            }
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // A security-key permission decides whether the reading date may be edited, and that
            // in turn decides which validation branches apply.
            this.IsReadingDateEdit = this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "B99A2CDA-7E71-46F3-BCD9-1E2CF2EEEDDF").Permission;
            // ReadingDate starts as the entity's date, so the blank-date rule passes until the
            // user clears the field.
            this.ReadingDate = this.HistoryDate;

            if (this.Entity != null && this.Entity.ComponentFuelCounterReadings != null && this.Entity.ComponentFuelCounterReadings.Any())
            {
                // Each fuel row receives a snapshot of the parent's running hours and meter
                // reading as they are at this point. Later changes reach the rows only through
                // SetParentReadingsForFuelTypes.
                this.ComponentFuelCounterReadings = new SpecialisedObservableCollection<ComponentFuelCounterReadingDetailViewModel>(this.Entity.ComponentFuelCounterReadings.Select(x => new ComponentFuelCounterReadingDetailViewModel(x, this.NavigationContext)
                {
                    ParentReading = this.RunningHours,
                    ParentMeterReading = this.TotalMeterReading
                }));
            }

            // Rules are registered last, after the initial values are in place.
            this.CreateValidations();
        }
        #endregion
        /// <summary>
        /// Hook invoked by the TotalMeterReading setter after a real change.
        /// </summary>
        partial void OnTotalMeterReadingChanged();

        public SearchCounterHistoryResponseViewModel LastCounterReading
        {
            get { return _lastCounterReading; }
            set
            {
                _lastCounterReading = value;
                RaisePropertyChanged(() => LastCounterReading);
                // Every assignment, even of the same value, re-runs the fuel matching. When the
                // value is null or there are no fuel rows, nothing is pushed.
                SetLastCounterReadingForFuels();
            }
        }

        public string IntervalType
        {
            get { return _intervalType; }
            set
            {
                _intervalType = value;
                RaisePropertyChanged(() => IntervalType);
            }
        }

        public string IntervalTypeId
        {
            get { return _intervalTypeId; }
            set
            {
                _intervalTypeId = value;
                RaisePropertyChanged(() => IntervalTypeId);
            }
        }

        public DateTime? ReadingDate
        {
            get { return _readingDate; }
            set
            {
                _readingDate = value;
                RaisePropertyChanged(() => ReadingDate);
            }
        }

        public bool IsReadingDateEdit
        {
            get { return _isReadingDateEdit; }
            set
            {
                _isReadingDateEdit = value;
                RaisePropertyChanged(() => IsReadingDateEdit);
            }
        }

        public SpecialisedObservableCollection<ComponentFuelCounterReadingDetailViewModel> ComponentFuelCounterReadings
        {
            get { return _componentFuelCounterReadings; }
            set
            {
                _componentFuelCounterReadings = value;
                RaisePropertyChanged(() => ComponentFuelCounterReadings);
            }
        }

        /// <summary>
        /// Writes to the entity; a real change marks it dirty and recomputes TotalRunningHours.
        /// TotalRunningHours therefore follows RunningHours, but not the other way round.
        /// </summary>
        public int RunningHours
        {
            get { return Entity != null ? Entity.RunningHours : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                        CalculateTotalRunningHours();
                    }
                    RaisePropertyChanged(() => this.RunningHours);
                }
            }
        }

        /// <summary>
        /// Stored on the entity and normally set through CalculateTotalRunningHours; setting it
        /// directly does not change RunningHours.
        /// </summary>
        public int TotalRunningHours
        {
            get { return Entity != null ? Entity.TotalRunningHours : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRunningHours, value))
                    {
                        Entity.TotalRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalRunningHours);
                }
            }
        }

        /// <summary>
        /// Backing field for IsMeterBroken, updated through the base Set helper rather than through
        /// the entity.
        /// </summary>
        private bool _isMeterBrokenValue;

        public bool IsMeterBroken
        {
            get { return _isMeterBrokenValue; }
            set { Set(() => IsMeterBroken, ref _isMeterBrokenValue, value); }
        }

        private bool _isMeterCalibratedValue;

        public bool IsMeterCalibrated
        {
            get { return _isMeterCalibratedValue; }
            set { Set(() => IsMeterCalibrated, ref _isMeterCalibratedValue, value); }
        }
    }
}
