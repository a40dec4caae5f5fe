/*
 * Wraps an InvoiceRateScheduleMain entity for binding: most properties read from and write through
 * to the wrapped Entity, while the schedule start and end dates and the active flag live only in
 * this view model. Each entity-backed setter does nothing when Entity is null, writes and marks
 * dirty only on a real change, then raises a change notification. The constructor taking a
 * callback builds a new entity and registers validation rules for the schedule name and the two
 * schedule dates.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InvoiceRateScheduleMainViewModel : BaseEntityWrapper<InvoiceRateScheduleMain>
    {
        public Action OnValuesChanged;
        private DateTime? _scheduleStartDate;

        private DateTime? _scheduleEndDate;

        /// <summary>
        /// Chains to the constructor that creates a fresh entity with isStartMarkingDirty set to
        /// true, then stores the callback and registers validation; only this constructor adds the
        /// rules.
        /// </summary>
        public InvoiceRateScheduleMainViewModel(INavigationContext context, Action onValueChanged)
            : this(context, true)
        {
            this.OnValuesChanged = onValueChanged;
            this.AddValidationRules();
        }

        /// <summary>
        /// Each rule is keyed by property name and returns an error message, or null when valid;
        /// the ContainsKey checks stop a repeated call from adding the same key twice.
        /// </summary>
        private void AddValidationRules()
        {
            if (!this.ValidationRules.ContainsKey(nameof(this.ScheduleName)))
            {
                this.ValidationRules.Add(nameof(this.ScheduleName), () =>
                {
                    if (string.IsNullOrWhiteSpace(this.ScheduleName))
                        return "Schedule name is missing.";

                    return null;
                });
            }

            // Both date rules check ScheduleStartDate and ScheduleEndDate held in this view model,
            // not the entity's BeginDate and EndDate.
            if (!this.ValidationRules.ContainsKey(nameof(this.ScheduleStartDate)))
            {
                this.ValidationRules.Add(nameof(this.ScheduleStartDate), () =>
                {
                    if (!this.ScheduleStartDate.HasValue)
                        return "Start date is missing.";

                    return null;
                });
            }

            if (!this.ValidationRules.ContainsKey(nameof(this.ScheduleEndDate)))
            {
                this.ValidationRules.Add(nameof(this.ScheduleEndDate), () =>
                {
                    if (!this.ScheduleEndDate.HasValue)
                        return "End date is missing.";

                    return null;
                });
            }
        }

        /// <summary>
        /// Reads as 0 without an entity. Assigning an equal value skips the dirty mark and the
        /// change hook but still raises PropertyChanged, so bound views refresh either way.
        /// </summary>
        public int Attribute
        {
            get { return this.Entity != null ? this.Entity.Attribute : default(int); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Attribute, value))
                    {
                        this.Entity.Attribute = value;
                        this.AddConditionalIsDirty();
                        this.OnAttributeChanged();
                    }

                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads as DateTime.MinValue, the default for DateTime.
        /// </summary>
        public DateTime BeginDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.BeginDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BeginDate, value))
                    {
                        this.Entity.BeginDate = value;
                        this.AddConditionalIsDirty();
                        this.OnBeginDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.BeginDate);
                }
            }
        }
        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                        this.OnCoyIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public DateTime EndDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.EndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
        /// <summary>
        /// Unlike the other entity-backed setters, a change here calls no partial hook; IsrId is
        /// also the sole key used by Equals.
        /// </summary>
        public string IsrId
        {
            get { return this.Entity != null ? this.Entity.IsrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsrId, value))
                    {
                        this.Entity.IsrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsrId);
                }
            }
        }
        public string ScheduleName
        {
            get { return this.Entity != null ? this.Entity.ScheduleName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ScheduleName, value))
                    {
                        this.Entity.ScheduleName = value;
                        this.AddConditionalIsDirty();
                        this.OnScheduleNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ScheduleName);
                }
            }
        }

        /// <summary>
        /// Starts true, so a newly built schedule is active; the value is kept only in this field
        /// and never read from or written to the entity.
        /// </summary>
        bool _isActive = true;
        bool _isHOBRates = true;

        /// <summary>
        /// Whether the schedule is active; a new schedule starts active.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing entity; it differs from the next constructor only in the entity it
        /// passes and the false third argument to the base.
        /// </summary>
        public InvoiceRateScheduleMainViewModel(InvoiceRateScheduleMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a new empty entity and passes true as the third base argument;
        /// isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public InvoiceRateScheduleMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceRateScheduleMain(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion

        #region Equals

        /// <summary>
        /// Identity is IsrId alone, so two view models whose IsrId are both null compare equal; vm
        /// must not be null because its IsrId is read directly.
        /// </summary>
        public bool Equals(InvoiceRateScheduleMainViewModel vm)
        {
            return object.Equals(vm.IsrId, this.IsrId);
        }

        #endregion        
        /// <summary>
        /// Change hooks called by the setters only after a real change; a partial method with no
        /// body makes its call a no-op by language rule.
        /// </summary>
        partial void OnAttributeChanged();
        partial void OnBeginDateChanged();
        partial void OnCoyIdChanged();
        partial void OnEndDateChanged();
        partial void OnScheduleNameChanged();

        /// <summary>
        /// Set with no equality check and no dirty marking, so every assignment raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public DateTime? ScheduleStartDate
        {
            get { return _scheduleStartDate; }
            set
            {
                _scheduleStartDate = value;
                RaisePropertyChanged(() => ScheduleStartDate);
            }
        }

        public DateTime? ScheduleEndDate
        {
            get { return _scheduleEndDate; }
            set
            {
                _scheduleEndDate = value;
                RaisePropertyChanged(() => ScheduleEndDate);
            }
        }

        /// <summary>
        /// These two overloads always forward true for isStartMarkingDirty.
        /// </summary>
        public InvoiceRateScheduleMainViewModel(InvoiceRateScheduleMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public InvoiceRateScheduleMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        // important for XAML designer
        public InvoiceRateScheduleMainViewModel()
        {
        }
    }
}
