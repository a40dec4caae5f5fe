/*
 * Wraps a component run-time detail entity for editing, exposing its stored counter values as
 * change-notifying properties and validating three editable initial fields. Most properties pass
 * straight through to the entity and mark the wrapper dirty only when a value actually changes.
 * The initial reading date, initial value and forecast average instead live in private fields,
 * which OnInitialised seeds from the entity's InitialDate, InitialRunningHours and
 * ForecastAverage. The validation rules are closures registered during construction, so flags set
 * afterwards (IsRunningHours, IsInherited, InheritedMaxInitialValue, IsInitialReading) take effect
 * whenever the rules are next evaluated. Counter type is decided by comparing PjiId with
 * EnumsHelper keys for running hours, revolutions and events.
 */
using System;
using System.Linq.Expressions;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentRunTimeDetailViewModel : BaseEntityWrapper<ComponentRunTimeDetail>
    {
        #region Fields

        public System.Action OnInitialValueChange;

        private bool _isCopyMaintenance;
        #endregion

        #region Constructors
        /// <summary>
        /// Seeds the editable fields and registers the validation rules through OnInitialised. The
        /// three-argument overload runs this first, so the rules already exist before
        /// IsInitialReading is derived, which is harmless because the rules only read the flag when
        /// they run.
        /// </summary>
        public ComponentRunTimeDetailViewModel(ComponentRunTimeDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// A record counts as an initial reading only when it has no PprId and is not being copied
        /// from another maintenance.
        /// </summary>
        public ComponentRunTimeDetailViewModel(INavigationContext context, ComponentRunTimeDetail entity, bool isCopyMaintenance) : this(entity, context)
        {
            _isCopyMaintenance = isCopyMaintenance;
            _isInitialReading = string.IsNullOrWhiteSpace(PprId) && !isCopyMaintenance;
            // The field is written directly rather than through the IsInitialReading setter, so
            // the notification is raised by hand. The flag is derived from PprId once here and is
            // not recalculated if PprId changes later.
            RaisePropertyChanged(() => IsInitialReading);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Together with _inheritedMaxInitialValue, this switches the InitialValue rule from no
        /// check at all to the running-hours cap check for non-blank values.
        /// </summary>
        private bool _isInherited;

        private int? _inheritedMaxInitialValue;

        /// <summary>
        /// Removing each rule only if present keeps this safe to call repeatedly, in step with
        /// CreateRunningHoursValidation.
        /// </summary>
        private void RemoveRunningHoursValidation()
        {
            // Each key is the bare member name returned by PropertyName, for example
            // "InitialReadingDate", the same form CreateRunningHoursValidation tests, so both
            // methods address the same entries.
            var initialReadingDate = PropertyName<ComponentRunTimeDetailViewModel>(x => x.InitialReadingDate);
            if (ValidationRules.ContainsKey(initialReadingDate))
            {
                ValidationRules.Remove(initialReadingDate);
            }
            var initialValue = PropertyName<ComponentRunTimeDetailViewModel>(x => x.InitialValue);
            if (ValidationRules.ContainsKey(initialValue))
            {
                ValidationRules.Remove(initialValue);
            }
            var forecastAverage = PropertyName<ComponentRunTimeDetailViewModel>(x => x.InitialForcastAverageValue);
            if (ValidationRules.ContainsKey(forecastAverage))
            {
                ValidationRules.Remove(forecastAverage);
            }
        }

        /// <summary>
        /// Each rule is added only if its key is missing, so toggling the mode never registers the
        /// same rule twice.
        /// </summary>
        private void CreateRunningHoursValidation()
        {
            var initialReadingDate = PropertyName<ComponentRunTimeDetailViewModel>(property => property.InitialReadingDate);
            var initialValue = PropertyName<ComponentRunTimeDetailViewModel>(property => property.InitialValue);
            var forecastAverage = PropertyName<ComponentRunTimeDetailViewModel>(property => property.InitialForcastAverageValue);

            // The message closures read IsRunningHours each time they run. With the flag off a
            // blank date passes, and turning it on later makes the same rule fail without
            // registering it again.
            if (!ValidationRules.ContainsKey(initialReadingDate))
                AddPropertyValidation<DateTime?>(() => InitialReadingDate, () => ((IsRunningHours && !InitialReadingDate.HasValue) ? "Initial Date cannot be blank." : string.Empty));
            // A blank value gives a counter-specific message. A non-blank value on an inherited
            // record is checked against InheritedMaxInitialValue. Otherwise the value is not
            // checked.
            if (!ValidationRules.ContainsKey(initialValue))
                AddPropertyValidation<int?>(() => InitialValue, () => ((IsRunningHours && !InitialValue.HasValue) ? GetValidationMessage() : (IsInherited == true) ? GetRunningHoursMaxValidation() : string.Empty));
            // A blank forecast average is an error only in running-hours mode; a non-blank one
            // always goes through the range checks.
            if (!ValidationRules.ContainsKey(forecastAverage))
                AddPropertyValidation<int?>(() => InitialForcastAverageValue, () => ((IsRunningHours && !InitialForcastAverageValue.HasValue) ? "Forecast average cannot be blank." : GetForecastAverageValidationMessage()));
        }

        /// <summary>
        /// Applies only when the counter type is running hours. A null InitialValue compares false
        /// with the cap, so it yields no error here.
        /// </summary>
        private string GetRunningHoursMaxValidation()
        {
            string errorMessage = string.Empty;
            // The running-hours key is fetched once here and compared with PjiId below.
            var counterIntervalTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours);

            // Both conditions must hold. With a cap of 5000 and an InitialValue of 5200 the
            // message reads "Running hours cannot be greater than 5000." An InitialValue of
            // exactly 5000 passes, and a null cap makes the lifted comparison false, so no message
            // is produced.
            if (IsRunningHours == true && PjiId == counterIntervalTypeId)
            {
                if (InitialValue > InheritedMaxInitialValue)
                {
                    errorMessage = string.Format("Running hours cannot be greater than {0}.", InheritedMaxInitialValue);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Returns an empty message for any other counter type, so a blank value of an unknown type
        /// passes.
        /// </summary>
        private string GetValidationMessage()
        {
            var message = "";
            // The keys are checked in order: running hours, then revolutions, then events, and the
            // first match picks the counter word for the blank message. The InitialValue rule
            // calls this only when IsRunningHours is true and the value is null.
            if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours))
            {
                message = "Running hours cannot be blank.";
            }
            else if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution))
            {
                message = "Revolutions cannot be blank.";
            }
            else if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events))
            {
                message = "Events cannot be blank.";
            }
            return message;
        }
        /// <summary>
        /// The checks are ordered and the first match wins. The lower bound applies only to initial
        /// readings; the upper bounds depend on counter type: running hours 750, events 900,
        /// revolutions 99999. A null average fails every comparison and passes.
        /// </summary>
        private string GetForecastAverageValidationMessage()
        {
            // Example: with IsInitialReading true, an average of 0 returns the zero message
            // whatever the counter type. With IsInitialReading false, 0 falls through and exceeds
            // no cap, so it passes. An average of 800 fails for running hours (cap 750) but passes
            // for events (cap 900).
            if (IsInitialReading && InitialForcastAverageValue < 1)
            {
                return "Forecast average value should be greater than zero.";
            }
            else if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours) && InitialForcastAverageValue > 750)
            {
                return "Forecast average should not be greater than 750.";
            }
            else if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events) && InitialForcastAverageValue > 900)
            {
                return "Forecast average should not be greater than 900.";
            }
            else if (PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution) && InitialForcastAverageValue > 99999)
            {
                return "Forecast average should not be greater than 99,999.";
            }
            // Reached for a null average, for a value within its type's cap, or for a PjiId
            // matching none of the three types, which has no upper bound.
            return string.Empty;
        }

        /// <summary>
        /// Value-type members come wrapped in a Convert node when boxed to object, so the unwrap
        /// handles both int? and DateTime? members. Any expression that is not a member access
        /// fails.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            // The cast yields null when the body is a Convert node, which is what x =>
            // x.InitialValue produces because an int? is boxed to object. A reference-type member
            // arrives as a plain MemberExpression and skips the unwrap.
            var body = expression.Body as MemberExpression;
            if (body == null)
            {
                // A body that is not a UnaryExpression throws on this cast. A UnaryExpression
                // around something other than a member access leaves body null, and the next line
                // then throws.
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }
            return body.Member.Name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The entity-backed setters share one pattern. With no entity nothing is written and no
        /// notification is raised. Otherwise the wrapper is marked dirty only when Equals reports a
        /// change, but the notification is raised on every set, even for an equal value. Getters
        /// return null when there is no entity.
        /// </summary>
        public int? ActualAverage
        {
            get { return Entity == null ? null : Entity.ActualAverage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualAverage, value))
                    {
                        Entity.ActualAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAverage);
                }
            }
        }
        
        /// <summary>
        /// Unlike the nullable InitialReadingDate, this non-nullable entity value is read by
        /// OnInitialised to seed the editable date. Setting InitialReadingDate does not write back
        /// here.
        /// </summary>
        public DateTime InitialDate
        {
            // With no entity the getter returns DateTime.MinValue, not null.
            get { return Entity == null ? default(DateTime) : Entity.InitialDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitialDate, value))
                    {
                        Entity.InitialDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitialDate);
                }
            }
        }

        public DateTime? ReadingDate
        {
            get { return Entity == null ? null : Entity.ReadingDate; }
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

        public bool? IsDeleted
        {
            get { return Entity == null ? null : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }


        public int? TotalMeterReading
        {
            get { return Entity == null ? null : Entity.TotalMeterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalMeterReading, value))
                    {
                        Entity.TotalMeterReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalMeterReading);
                }
            }
        }

        /// <summary>
        /// This flag gates the blank checks of all three rules and the running-hours cap. Because
        /// it defaults to false, until it is set only the forecast-average range checks can produce
        /// errors.
        /// </summary>
        private bool _isRunningHours;
        /// <summary>
        /// This flag enables the lower bound of the forecast-average check. It stays false when the
        /// view model is built with the two-argument constructor.
        /// </summary>
        private bool _isInitialReading;

        public bool IsInitialReading
        {
            get
            {
                return _isInitialReading;
            }
            set
            {
                _isInitialReading = value;
                RaisePropertyChanged(() => IsInitialReading);
            }
        }

        #endregion

        #region IModelWrapper Members

        /// <summary>
        /// These three editable values are held on the view model, not the entity. Their setters
        /// never write back, so entity values change only through pass-through properties such as
        /// InitialRunningHours and ForecastAverage.
        /// </summary>
        private DateTime? _initialReadingDate;
        private int? _initialValue;
        private int? _initialForcastAverageValue;
        /// <summary>
        /// Copies the stored values into the editable fields when the view model is initialised. A
        /// default InitialDate is treated as unset, so the reading date stays null and the
        /// blank-date rule can fire.
        /// </summary>
        private void OnInitialised()
        {
            // The rules are registered before the null check, so a wrapper with no entity still
            // carries all three, evaluated against null fields.
            CreateRunningHoursValidation();
            if (Entity == null) return;
            if (Entity.InitialDate != default(DateTime))
            {
                _initialReadingDate = Entity.InitialDate;
                RaisePropertyChanged(() => InitialReadingDate);
            }
            // InitialValue is seeded from InitialRunningHours whatever the counter type, and a
            // null stays null, which later trips the blank rule in running-hours mode.
            _initialValue = Entity.InitialRunningHours;
            RaisePropertyChanged(() => InitialValue);
            // The forecast rule then validates this seeded copy, not the entity's ForecastAverage.
            _initialForcastAverageValue = Entity.ForecastAverage;
            RaisePropertyChanged(() => InitialForcastAverageValue);
        }

        #endregion

        /// <summary>
        /// This is a plain field-backed property: it raises a notification on every set, even when
        /// the value is unchanged, and never marks the wrapper dirty.
        /// </summary>
        public int? InitialValue
        {
            get { return _initialValue; }
            set
            {
                _initialValue = value;
                RaisePropertyChanged(() => InitialValue);
            }
        }

        /// <summary>
        /// The InitialValue rule reads this only after its blank check, so a blank inherited value
        /// still gets the counter-specific blank message rather than the cap check.
        /// </summary>
        public bool IsInherited
        {
            get { return _isInherited; }
            set
            {
                _isInherited = value;
                RaisePropertyChanged(() => IsInherited);
            }
        }

        /// <summary>
        /// This is the upper bound for an inherited InitialValue. A value equal to the cap passes,
        /// and a null cap disables the check.
        /// </summary>
        public int? InheritedMaxInitialValue
        {
            get { return _inheritedMaxInitialValue; }
            set
            {
                _inheritedMaxInitialValue = value;
                RaisePropertyChanged(() => InheritedMaxInitialValue);
            }
        }

        /// <summary>
        /// The rules read this at evaluation time, so setting it neither adds nor removes rules.
        /// </summary>
        public bool IsRunningHours
        {
            get { return _isRunningHours; }
            set
            {
                _isRunningHours = value;
                RaisePropertyChanged(() => IsRunningHours);
            }
        }

        /// <summary>
        /// A null here fails the date rule in running-hours mode. OnInitialised leaves it null when
        /// the entity date is the default.
        /// </summary>
        public DateTime? InitialReadingDate
        {
            get { return _initialReadingDate; }
            set
            {
                _initialReadingDate = value;
                RaisePropertyChanged(() => InitialReadingDate);
            }
        }

        /// <summary>
        /// Under the forecast rule, null fails only in running-hours mode, and any non-null value
        /// goes through the ordered range checks.
        /// </summary>
        public int? InitialForcastAverageValue
        {
            get { return _initialForcastAverageValue; }
            set
            {
                _initialForcastAverageValue = value;
                RaisePropertyChanged(() => InitialForcastAverageValue);
            }
        }

        /// <summary>
        /// The validation methods compare this with EnumsHelper keys, so changing it alters which
        /// blank message and which forecast cap apply on the next validation.
        /// </summary>
        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjiId);
                }
            }
        }

        /// <summary>
        /// The three-argument constructor reads this once: a null, empty or whitespace PprId makes
        /// the record an initial reading unless it is a copy.
        /// </summary>
        public string PprId
        {
            get { return Entity != null ? Entity.PprId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PprId, value))
                    {
                        Entity.PprId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PprId);
                }
            }
        }

        public string PrhId
        {
            get { return Entity != null ? Entity.PrhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrhId, value))
                    {
                        Entity.PrhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PrhId);
                }
            }
        }

        public int? CumulativeRunningHours
        {
            get { return Entity != null ? Entity.CumulativeRunningHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CumulativeRunningHours, value))
                    {
                        Entity.CumulativeRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CumulativeRunningHours);
                }
            }
        }

        /// <summary>
        /// This is the stored entity average. The editable InitialForcastAverageValue is copied
        /// from it once in OnInitialised and then edited separately.
        /// </summary>
        public int? ForecastAverage
        {
            get { return Entity != null ? Entity.ForecastAverage : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForecastAverage, value))
                    {
                        Entity.ForecastAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ForecastAverage);
                }
            }
        }

        /// <summary>
        /// This is the stored entity value that OnInitialised copies into InitialValue. Later edits
        /// to InitialValue leave it unchanged.
        /// </summary>
        public int? InitialRunningHours
        {
            get { return Entity != null ? Entity.InitialRunningHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialRunningHours, value))
                    {
                        Entity.InitialRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialRunningHours);
                }
            }
        }

        public int? MeterRunningHours
        {
            get { return Entity != null ? Entity.MeterRunningHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeterRunningHours, value))
                    {
                        Entity.MeterRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeterRunningHours);
                }
            }
        }

        /// <summary>
        /// This and the remaining identifier properties follow the same pass-through and
        /// dirty-marking pattern as ActualAverage.
        /// </summary>
        public string ParentPprId
        {
            get { return Entity != null ? Entity.ParentPprId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentPprId, value))
                    {
                        Entity.ParentPprId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentPprId);
                }
            }
        }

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
    }
}
