/*
 * Wraps a historical counter reading response for editing and keeps the current, total meter and
 * cumulative readings in step with the previous readings held in the view model. Entity-backed
 * properties write through and mark the model dirty only on a real change. A change to
 * CurrentReading derives MeterReading and CumulativeReading, runs the optional callbacks, and then
 * pushes the new values down to the fuel-type child rows. Those child rows are instances of this
 * same class, built from the entity's FuelTypeHistoryDetails, and their validation checks them
 * against the parent's readings. Validation rules are registered once at construction, and Cleanup
 * releases the callbacks and the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UpdateHistoricalCounterReadingResponseViewModel
        : BaseEntityWrapper<UpdateHistoricalCounterReadingResponse>
    {
        /// <summary>
        /// Turns dirty tracking on by default and hands over to the three-argument constructor, so
        /// both paths end in OnInitialised.
        /// </summary>
        public UpdateHistoricalCounterReadingResponseViewModel(UpdateHistoricalCounterReadingResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so Entity and NavigationContext are set
        /// when the child rows and validations are built.
        /// </summary>
        public UpdateHistoricalCounterReadingResponseViewModel(UpdateHistoricalCounterReadingResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #region private fields

        /// <summary>
        /// Backs LastMeterReading, the previous total that MeterReading is derived from and must
        /// not fall below.
        /// </summary>
        private int? _lastMeterReading;
        /// <summary>
        /// Backs LastCumulativeReading, which is added to CurrentReading to give CumulativeReading.
        /// </summary>
        private int? _lastCumulativeReading;
        private int? _newLastMeterReading;
        private int? _newLastCumulativeReading;
        private int? _newCurrentReading;
        private int? _newTotalMeterReading;
        private int? _newCumulativeReading;
        private bool _showNewCurrentReading;
        private bool _showNewMeterReading;
        private bool _showNewCumulativeReading;
        private bool _showNewLastMeterReading;
        private bool _showNewLastCumulativeReading;
        private bool _isMeterBroken;
        private bool _isMeterCalibrated;
        private string _meterConditionId;
        private string _meterCondition;
        private string _meterConditionColor;
        /// <summary>
        /// Backs IntervalTypeId, which selects the range check in ValidateReading.
        /// </summary>
        private string _intervalTypeId;
        /// <summary>
        /// Backs LastReadingDate; ValidateReading applies its range checks only when ReadingDate is
        /// later than this.
        /// </summary>
        private DateTime? _lastReadingDate;
        /// <summary>
        /// Parent values copied onto fuel-type child rows; they act as upper limits in the child's
        /// validation.
        /// </summary>
        private int? _parentCurrentReading;
        private int? _parentMeterReading;
        /// <summary>
        /// Fuel-type child rows; this stays null when the entity has no detail list.
        /// </summary>
        private SpecialisedObservableCollection<UpdateHistoricalCounterReadingResponseViewModel> _fuelTypeHistoryDetails;

        #endregion private fields

        #region public properties

        /// <summary>
        /// Setter writes through to Entity and does nothing while Entity is null. The change notice
        /// is raised even when the value is unchanged, but only a real change marks the model
        /// dirty.
        /// </summary>
        public DateTime? ReadingDate
        {
            get => Entity?.ReadingDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }

        /// <summary>
        /// The reading the user edits. On a real change the derived MeterReading and
        /// CumulativeReading are set, and raise their own notices, before this property's notice is
        /// raised, so listeners see the derived values first.
        /// </summary>
        public int? CurrentReading
        {
            get => Entity?.CurrentReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentReading, value))
                    {
                        Entity.CurrentReading = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change. It recomputes CumulativeReading and
                        // MeterReading from this value, so those two must not call back here.
                        OnCurrentReadingChanged();
                    }

                    RaisePropertyChanged(() => CurrentReading);
                }
            }
        }

        public int? MeterReading
        {
            get => Entity?.MeterReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterReading, value))
                    {
                        Entity.MeterReading = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change. The hook is defined elsewhere in the partial
                        // class; CalculateCurrentReading gives the reverse step of MeterReading
                        // minus LastMeterReading.
                        OnMeterReadingChanged();
                    }

                    RaisePropertyChanged(() => MeterReading);
                }
            }
        }

        /// <summary>
        /// Normally set by CalculateCumulativeReading; assigning it directly changes no other
        /// reading.
        /// </summary>
        public int? CumulativeReading
        {
            get => Entity?.CumulativeReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CumulativeReading, value))
                    {
                        Entity.CumulativeReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CumulativeReading);
                }
            }
        }

        /// <summary>
        /// A plain write-through with no derived effects, like AdjustmentValue below.
        /// </summary>
        public int? Average
        {
            get => Entity?.Average;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Average, value))
                    {
                        Entity.Average = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Average);
                }
            }
        }

        public int? AdjustmentValue
        {
            get => Entity?.AdjustmentValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustmentValue, value))
                    {
                        Entity.AdjustmentValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdjustmentValue);
                }
            }
        }

        #endregion public properties

        private void OnInitialised()
        {
            // With no entity or no fuel-type list, FuelTypeHistoryDetails stays null and
            // SetFuelTypesParentReadings then does nothing. Each child runs its own constructor,
            // and so its own OnInitialised and validations, before the object initializer sets its
            // parent readings.
            if (Entity != null && Entity.FuelTypeHistoryDetails != null)
            {
                // Each fuel-type row gets this row's readings as parents when it is built.
                // SetFuelTypesParentReadings keeps them in step after later edits.
                FuelTypeHistoryDetails = new SpecialisedObservableCollection<UpdateHistoricalCounterReadingResponseViewModel>(NavigationContext, Entity
                    .FuelTypeHistoryDetails
                    .Select(x => new UpdateHistoricalCounterReadingResponseViewModel(x, NavigationContext)
                    {
                        ParentCurrentReading = CurrentReading,
                        ParentMeterReading = MeterReading,
                    }));
            }

            // Validations are added after the child rows exist, so rules that use the parent
            // readings work from the start.
            CreateValidations();
        }

        /// <summary>
        /// Optional callback run after each real change of CurrentReading, once the cumulative and
        /// total readings have been recomputed; Cleanup sets it to null.
        /// </summary>
        public System.Action CumulativeReadingChangedAction;
        /// <summary>
        /// Optional callback that receives this row's MlaIdMeterMode on the same change, and only
        /// when that mode is non-blank.
        /// </summary>
        public System.Action<string> FuelTypeReadingChangedAction;
        /// <summary>
        /// Order matters: cumulative and total are derived before the callbacks run, so listeners
        /// read the updated figures. Children are revalidated last against the new parent values.
        /// </summary>
        private void OnCurrentReadingChanged()
        {
            // calculate cumulative reading
            CalculateCumulativeReading();

            // calculate total meter reading
            CalculateTotalMeterReading();

            if (CumulativeReadingChangedAction != null)
            {
                CumulativeReadingChangedAction();
            }

            // A null or blank MlaIdMeterMode skips this callback, so it fires only for fuel-type
            // rows.
            if (!string.IsNullOrWhiteSpace(MlaIdMeterMode) && FuelTypeReadingChangedAction != null)
            {
                FuelTypeReadingChangedAction(MlaIdMeterMode);
            }

            // Runs last, so children are compared with the recomputed MeterReading as well as the
            // new CurrentReading.
            SetFuelTypesParentReadings();
        }

        /// <summary>
        /// Goes through the CumulativeReading setter, so the result is written to Entity and marks
        /// the model dirty when it differs.
        /// </summary>
        private void CalculateCumulativeReading()
        {
            // Nulls count as zero. Example: last cumulative 1200 and current 50 give 1250.
            CumulativeReading = LastCumulativeReading.GetValueOrDefault() + CurrentReading.GetValueOrDefault();
        }

        /// <summary>
        /// Assigning CurrentReading here runs OnCurrentReadingChanged on a real change, which sets
        /// MeterReading back to LastMeterReading plus the new value. Example: meter 5300 and last
        /// 5000 give current 300, and the recomputed meter is 5300 again, so nothing further
        /// changes.
        /// </summary>
        private void CalculateCurrentReading()
        {
            // Nulls count as zero. Example: meter 5300 and last meter 5000 give 300.
            CurrentReading = MeterReading.GetValueOrDefault() - LastMeterReading.GetValueOrDefault();
        }

        /// <summary>
        /// Uses the MeterReading setter, so a changed total also calls OnMeterReadingChanged.
        /// </summary>
        private void CalculateTotalMeterReading()
        {
            // Nulls count as zero. Example: last meter 5000 and current 300 give 5300.
            MeterReading = LastMeterReading.GetValueOrDefault() + CurrentReading.GetValueOrDefault();
        }

        /// <summary>
        /// Registers two rules through AddPropertyValidation. Each rule returns the first failing
        /// message in its order of checks, or an empty string when all checks pass.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => MeterReading, () =>
            {
                if (MeterReading == null)
                {
                    return "Meter Reading cannot be blank.";
                }

                // A null LastMeterReading makes this comparison false, so there is then no lower
                // bound. Example: last 5000 with total 4990 fails, while 5000 passes.
                if (MeterReading < LastMeterReading)
                {
                    return $"Total Meter Reading should be greater than equal to {LastMeterReading}";
                }

                // This check applies only to rows with MlaIdMeterMode set, that is fuel-type rows:
                // a child meter may not exceed the parent meter.
                if (!string.IsNullOrWhiteSpace(MlaIdMeterMode) && ParentMeterReading != null && MeterReading > ParentMeterReading)
                {
                    return $"Value cannot be greater than {ParentMeterReading}.";
                }

                return string.Empty;
            });

            // Checks run in this order: blank, negative, above the parent limit, then the
            // interval-type range.
            AddPropertyValidation(() => CurrentReading, () =>
            {
                if (CurrentReading == null)
                {
                    return "Reading cannot be blank.";
                }

                // Zero passes this check; only negative readings are rejected here.
                if (CurrentReading < 0)
                {
                    return "Reading should be greater than zero.";
                }

                // A fuel-type row's reading may not exceed the parent's current reading.
                if (!string.IsNullOrWhiteSpace(MlaIdMeterMode) && ParentCurrentReading != null && CurrentReading > ParentCurrentReading)
                {
                    return $"Value cannot be greater than {ParentCurrentReading}.";
                }

                // Runs only after the blank and negative checks pass.
                return ValidateReading();
            });
        }

        /// <summary>
        /// Returns an error text when the reading is out of range for its interval type, or an
        /// empty string when it is in range. Each check applies only when ReadingDate is after
        /// LastReadingDate.
        /// </summary>
        private string ValidateReading()
        {
            // In each block below, a true result from the condition returns that block's error
            // text.
            bool valid;
            // IntervalTypeId is compared with the key EnumsHelper gives for each JobIntervalType.
            // A null or unmatched id skips all three blocks and returns an empty string.
            if (this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours))
            {
                // Allows at most 25 per elapsed day, counting whole days. Example: 2 days allow up
                // to 50, so 51 fails.
                valid = CurrentReading != null && ReadingDate > LastReadingDate
                    && CurrentReading > (ReadingDate - LastReadingDate).Value.Days * 25;
                if (valid)
                {
                    return "Running Hours is invalid.";
                }
            }

            if (IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                // Unlike the hours check, this one tests LastMeterReading for null. A null
                // CurrentReading or a null date makes the lifted comparisons false, so the check
                // then passes.
                valid = LastMeterReading != null
                    && ReadingDate > LastReadingDate
                    && CurrentReading > CommonModuleConstants.MaximumRevolutions;
                if (valid)
                {
                    return "Revolutions are invalid.";
                }
            }

            // Same shape as the revolutions check, with the events limit.
            if (IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                valid = LastMeterReading != null
                    && ReadingDate > LastReadingDate
                    && CurrentReading > CommonModuleConstants.MaximumEvents;
                if (valid)
                {
                    return "Events are invalid.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Pushes this row's readings down to every fuel-type child and revalidates each child, so
        /// child errors follow the parent's edits.
        /// </summary>
        private void SetFuelTypesParentReadings()
        {
            if (FuelTypeHistoryDetails != null && FuelTypeHistoryDetails.Any())
            {
                // ToList iterates over a copy of the collection. Each child's limits are updated
                // before its Validate call, so its errors reflect the new parent values.
                FuelTypeHistoryDetails.ToList().ForEach(x =>
                {
                    x.ParentCurrentReading = CurrentReading;
                    x.ParentMeterReading = MeterReading;
                    x.Validate();
                });
            }
        }

        /// <summary>
        /// Clears the callbacks and the child rows so that listeners and children are not kept
        /// alive after the screen closes.
        /// </summary>
        public override void Cleanup()
        {
            CumulativeReadingChangedAction = null;
            FuelTypeReadingChangedAction = null;
            // Writes the backing field directly rather than the FuelTypeHistoryDetails property,
            // so no change notice is raised during cleanup. The children are cleaned up before
            // base.Cleanup runs.
            if (_fuelTypeHistoryDetails != null)
            {
                _fuelTypeHistoryDetails.Cleanup();
                _fuelTypeHistoryDetails = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook called from the MeterReading setter on a real change. If no part of the
        /// class implements it, the language drops the declaration and the call.
        /// </summary>
        partial void OnMeterReadingChanged();

        /// <summary>
        /// Held in the view model, not in Entity. Setting it raises a notice but marks nothing
        /// dirty and recomputes neither MeterReading nor CumulativeReading; those change only when
        /// CurrentReading does.
        /// </summary>
        public int? LastMeterReading
        {
            get { return _lastMeterReading; }
            set
            {
                _lastMeterReading = value;
                RaisePropertyChanged(() => LastMeterReading);
            }
        }

        public int? LastCumulativeReading
        {
            get { return _lastCumulativeReading; }
            set
            {
                _lastCumulativeReading = value;
                RaisePropertyChanged(() => LastCumulativeReading);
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

        /// <summary>
        /// Set by the parent row in OnInitialised and SetFuelTypesParentReadings. In a fuel-type
        /// row it caps CurrentReading, and the cap is ignored while it is null.
        /// </summary>
        public int? ParentCurrentReading
        {
            get { return _parentCurrentReading; }
            set
            {
                _parentCurrentReading = value;
                RaisePropertyChanged(() => ParentCurrentReading);
            }
        }

        /// <summary>
        /// Set by the parent row in the same places; it caps MeterReading in a fuel-type row and is
        /// ignored while null.
        /// </summary>
        public int? ParentMeterReading
        {
            get { return _parentMeterReading; }
            set
            {
                _parentMeterReading = value;
                RaisePropertyChanged(() => ParentMeterReading);
            }
        }

        /// <summary>
        /// Replacing the collection through this setter does not call Cleanup on the previous one.
        /// </summary>
        public SpecialisedObservableCollection<UpdateHistoricalCounterReadingResponseViewModel> FuelTypeHistoryDetails
        {
            get { return _fuelTypeHistoryDetails; }
            set
            {
                _fuelTypeHistoryDetails = value;
                RaisePropertyChanged(() => FuelTypeHistoryDetails);
            }
        }

        /// <summary>
        /// Writes through to Entity. A non-blank value turns on the parent-limit checks and the
        /// FuelTypeReadingChangedAction callback.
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

        /// <summary>
        /// The lower date bound for ValidateReading. While it or ReadingDate is null, the date
        /// comparison is false, so no range check fails.
        /// </summary>
        public DateTime? LastReadingDate
        {
            get { return _lastReadingDate; }
            set
            {
                _lastReadingDate = value;
                RaisePropertyChanged(() => LastReadingDate);
            }
        }

        /// <summary>
        /// These flags and the New* values below are stored only in the view model. They never
        /// touch Entity or call AddConditionalIsDirty, and the notice is left to Set.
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

        private string _meterConditionValue;

        public string MeterCondition
        {
            get { return _meterConditionValue; }
            set { Set(() => MeterCondition, ref _meterConditionValue, value); }
        }

        private string _meterConditionColorValue;

        public string MeterConditionColor
        {
            get { return _meterConditionColorValue; }
            set { Set(() => MeterConditionColor, ref _meterConditionColorValue, value); }
        }

        private string _meterConditionIdValue;

        public string MeterConditionId
        {
            get { return _meterConditionIdValue; }
            set { Set(() => MeterConditionId, ref _meterConditionIdValue, value); }
        }

        private int? _newCumulativeReadingValue;

        /// <summary>
        /// Nothing here derives it from CurrentReading or the other readings; it changes only when
        /// assigned.
        /// </summary>
        public int? NewCumulativeReading
        {
            get { return _newCumulativeReadingValue; }
            set { Set(() => NewCumulativeReading, ref _newCumulativeReadingValue, value); }
        }

        private int? _newCurrentReadingValue;

        public int? NewCurrentReading
        {
            get { return _newCurrentReadingValue; }
            set { Set(() => NewCurrentReading, ref _newCurrentReadingValue, value); }
        }

        private int? _newLastCumulativeReadingValue;

        public int? NewLastCumulativeReading
        {
            get { return _newLastCumulativeReadingValue; }
            set { Set(() => NewLastCumulativeReading, ref _newLastCumulativeReadingValue, value); }
        }

        private int? _newLastMeterReadingValue;

        public int? NewLastMeterReading
        {
            get { return _newLastMeterReadingValue; }
            set { Set(() => NewLastMeterReading, ref _newLastMeterReadingValue, value); }
        }

        private int? _newTotalMeterReadingValue;

        public int? NewTotalMeterReading
        {
            get { return _newTotalMeterReadingValue; }
            set { Set(() => NewTotalMeterReading, ref _newTotalMeterReadingValue, value); }
        }
    }
}
