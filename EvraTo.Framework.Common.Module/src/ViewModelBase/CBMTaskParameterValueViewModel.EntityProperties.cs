/*
 * Wraps a CBMTaskParameterValue entity as a bindable view model for one task parameter and its
 * readings. Flags, readings, colours and sort order live in the view model's own fields. The
 * entity-binding properties write through to the entity, call AddConditionalIsDirty only on a real
 * change, and raise PropertyChanged whenever an entity is present. Several changes fan out to the
 * class's notification hooks. Value, section and section-number changes reach
 * RaiseParameterValuesChanged, selection reaches RaiseSelectionChanged, and name or unit changes
 * on fuel-oil rows reach RaiseFuelOilParamterCheckedValuesChanged. Every constructor except the
 * parameterless one ends up running OnInitialised after base set-up.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for CBM Task Parameter Value
    /// </summary>
    public partial class CBMTaskParameterValueViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue>
    {

        #region Private variables
        /// <summary>
        /// Starts true, so a parameter row is enabled until IsEnabled is set false.
        /// </summary>
        private bool _isEnabled = true;
        #endregion

        #region Public properties
        /// <summary>
        /// Is User Defined
        /// </summary>
        public bool IsUserDefined
        {
            get { return _isUserDefined; }
            set { Set(() => IsUserDefined, ref _isUserDefined, value); }
        }

        /// <summary>
        /// Is Fuel Oil
        /// </summary>
        public bool IsFuelOil
        {
            get { return _isFuelOil; }
            // AddFuelOilValidations runs on every real change of the flag, whether it turns on or
            // off.
            set { if (Set(() => IsFuelOil, ref _isFuelOil, value)) { AddFuelOilValidations(); } }
        }

        /// <summary>
        /// Is Enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        /// <summary>
        /// Is Selected, will be used for screening for added enties
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // RaiseSelectionChanged fires only when the selection actually flips.
            set { if (Set(() => IsSelected, ref _isSelected, value)) { RaiseSelectionChanged(); } }
        }

        /// <summary>
        /// Parameter Type
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters ParameterType
        {
            get { return _paramterType; }
            set { Set(() => ParameterType, ref _paramterType, value); }
        }

        /// <summary>
        /// Reading Value
        /// </summary>
        public decimal? ParameterValue
        {
            get { return _parameterValue; }
            set
            {
                // On a real change, RaiseParameterValuesChanged runs first, then bindings are told
                // to re-read VelocityVibrationColour. The colour itself is not recomputed in this
                // setter.
                if (Set(() => ParameterValue, ref _parameterValue, value))
                {
                    RaiseParameterValuesChanged();
                    RaisePropertyChanged(() => VelocityVibrationColour);
                }
            }
        }

        /// <summary>
        /// Enumerator parameter for Exhaust port analysis
        /// </summary>
        public bool IsParameterEnable
        {
            get { return _isParameterEnable; }
            set
            {
                if (Set(() => IsParameterEnable, ref _isParameterEnable, value))
                {
                    // Turning the parameter off clears the reading by writing the backing field
                    // directly, which bypasses ParameterValue's setter. Only ParameterValue's
                    // notification goes out; RaiseParameterValuesChanged and the colour
                    // notification do not. Turning it back on leaves the value null rather than
                    // restoring it.
                    if (!value)
                    {
                        _parameterValue = null;
                        RaisePropertyChanged(() => ParameterValue);
                    }
                }
            }
        }

        /// <summary>
        /// Checked parameter
        /// </summary>
        public bool IsParamterChecked
        {
            get { return _isParamterChecked; }
            set
            {
                // RaiseParameterCheckedValuesChanged runs only when the checked state changes.
                if (Set(() => IsParamterChecked, ref _isParamterChecked, value))
                {
                    RaiseParameterCheckedValuesChanged();
                }
            }
        }

        /// <summary>
        /// Velocity Vibration Colour
        /// </summary>
        public string VelocityVibrationColour
        {
            get { return _velocityVibrationColour; }
            set { Set(() => VelocityVibrationColour, ref _velocityVibrationColour, value); }
        }

        /// <summary>
        /// Second Last Reading from Historical
        /// </summary>
        public decimal? SecondLastHistoricalReading
        {
            get { return _secondLastHistoricalReading; }
            set { Set(() => SecondLastHistoricalReading, ref _secondLastHistoricalReading, value); }
        }

        /// <summary>
        /// Last Reading from Historical
        /// </summary>
        public decimal? LastHistoricalReading
        {
            get { return _lastHistoricalReading; }
            set { Set(() => LastHistoricalReading, ref _lastHistoricalReading, value); }
        }

        /// <summary>
        /// Current Reading
        /// </summary>
        public decimal? CurrentReading
        {
            get { return _currentReading; }
            set
            {
                if (Set(() => CurrentReading, ref _currentReading, value))
                {
                    RaisePropertyChanged(() => CurrentReading);
                }
            }
        }

        /// <summary>
        /// Condition Colour
        /// </summary>
        public string ConditionColor
        {
            get { return _conditionColor; }
            set { Set(() => ConditionColor, ref _conditionColor, value); }
        }

        /// <summary>
        /// Last Reading Colour
        /// </summary>
        public string LastReadingConditionColor
        {
            get { return _lastReadingConditionColor; }
            set { Set(() => LastReadingConditionColor, ref _lastReadingConditionColor, value); }
        }

        /// <summary>
        /// Second Last Reading Colour
        /// </summary>
        public string SecondLastReadingConditionColor
        {
            get { return _secondLastReadingConditionColor; }
            set { Set(() => SecondLastReadingConditionColor, ref _secondLastReadingConditionColor, value); }
        }

        /// <summary>
        /// Sort Order
        /// </summary>
        public System.Nullable<int> SortOrder
        {
            // Nullable, so a row can have no sort position at all.
            get { return _sortOrder; }
            set { Set(() => SortOrder, ref _sortOrder, value); }
        }

        /// <summary>
        /// Reading Read only flag
        /// </summary>
        public bool IsReadingReadOnly
        {
            // There is no setter, so only code inside the class can change this flag through
            // _isReadingReadOnly.
            get { return _isReadingReadOnly; }
        }

        #endregion
        #region Methods
        #endregion

        #region Entity binding

        /// <summary>
        /// ctv_id
        /// </summary>
        public string CtvId
        {
            get
            {
                // Null when no entity is wrapped, as with every string property in this region.
                return Entity?.CtvId;
            }
            set
            {
                // A write with no entity is ignored and raises no notification.
                if (Entity != null)
                {
                    // Equal values skip AddConditionalIsDirty but still fall through to the
                    // notification.
                    if (!object.Equals(Entity.CtvId, value))
                    {
                        Entity.CtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtvId);
                }
            }
        }

        /// <summary>
        /// cjp_id
        /// </summary>
        public string CjpId
        {
            get
            {
                return Entity?.CjpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CjpId, value))
                    {
                        Entity.CjpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CjpId);
                }
            }
        }

        /// <summary>
        /// section_number
        /// </summary>
        public string SectionNumber
        {
            get
            {
                return Entity?.SectionNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionNumber, value))
                    {
                        Entity.SectionNumber = value;
                        AddConditionalIsDirty();
                        // OnSectionNumberChanged runs only on a real change. It runs after dirty
                        // marking and before the property's own notification.
                        OnSectionNumberChanged();
                    }
                    RaisePropertyChanged(() => SectionNumber);
                }
            }
        }

        /// <summary>
        /// section
        /// </summary>
        public string Section
        {
            get
            {
                return Entity?.Section;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Section, value))
                    {
                        Entity.Section = value;
                        AddConditionalIsDirty();
                        // Same ordering as SectionNumber, and both hooks end in
                        // RaiseParameterValuesChanged.
                        OnSectionChanged();
                    }
                    RaisePropertyChanged(() => Section);
                }
            }
        }

        /// <summary>
        /// section_description
        /// </summary>
        public string SectionDescription
        {
            get
            {
                return Entity?.SectionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionDescription, value))
                    {
                        Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }

        /// <summary>
        /// mla_unit
        /// </summary>
        public string MlaUnit
        {
            get
            {
                return Entity?.MlaUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaUnit, value))
                    {
                        Entity.MlaUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaUnit);
                }
            }
        }

        /// <summary>
        /// mla_source
        /// </summary>
        public string MlaSource
        {
            get
            {
                return Entity?.MlaSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaSource, value))
                    {
                        Entity.MlaSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaSource);
                }
            }
        }

        /// <summary>
        /// is_deleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // Reports false when no entity is wrapped.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// parameter_name
        /// </summary>
        public string ParameterName
        {
            get
            {
                return Entity?.ParameterName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                        // OnParameterNameChanged does something only for fuel-oil rows, that is,
                        // when IsFuelOil is true.
                        OnParameterNameChanged();
                    }
                    RaisePropertyChanged(() => ParameterName);
                }
            }
        }

        /// <summary>
        /// parameter_unit
        /// </summary>
        public string ParameterUnit
        {
            get
            {
                return Entity?.ParameterUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterUnit, value))
                    {
                        Entity.ParameterUnit = value;
                        AddConditionalIsDirty();
                        // Like ParameterName, this reaches the fuel-oil notification only when
                        // IsFuelOil is set. For example, a unit change on a non-fuel-oil row only
                        // marks dirty and notifies.
                        OnParameterUnitChanged();
                    }
                    RaisePropertyChanged(() => ParameterUnit);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Chains through the supplied-entity constructor, so OnInitialised has already run before
        /// _isReportWorkDone is assigned here.
        /// </summary>
        public CBMTaskParameterValueViewModel(EvraTo.Framework.Common.Services.INavigationContext context, EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue entity, bool isReportWorkDone)
           : this(entity, context, true)
        {
            _isReportWorkDone = isReportWorkDone;
        }

        public CBMTaskParameterValueViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the base's third argument for the supplied entity. OnInitialised runs
        /// last, after the base wrapper has taken the entity and context.
        /// </summary>
        public CBMTaskParameterValueViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new entity but goes through the supplied-entity constructor, so the base
        /// receives false as its third argument, unlike the context-only constructor below. Both
        /// flags are set only after OnInitialised has run.
        /// </summary>
        public CBMTaskParameterValueViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isInitialLoad, bool isReportWorkDone)
            : this(new EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue(), context, true)
        {
            _isInitialLoad = isInitialLoad;
            _isReportWorkDone = isReportWorkDone;
        }

        public CBMTaskParameterValueViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Passes true as the base's third argument for the entity it creates, then runs
        /// OnInitialised.
        /// </summary>
        public CBMTaskParameterValueViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Section-number edits are routed to the same parameter-values notification that a new
        /// reading raises.
        /// </summary>
        private void OnSectionNumberChanged()
        {
            RaiseParameterValuesChanged();
        }

        /// <summary>
        /// Section edits share that notification with section-number edits and reading changes.
        /// </summary>
        private void OnSectionChanged()
        {
            RaiseParameterValuesChanged();
        }

        private void OnMinimumRangeChanged()
        {
            if (IsFuelOil)
            {
                RaiseFuelOilParamterCheckedValuesChanged();
            }
        }

        private void OnMaximumRangeChanged()
        {
            if (IsFuelOil)
            {
                RaiseFuelOilParamterCheckedValuesChanged();
            }
        }

        /// <summary>
        /// Name edits re-raise the fuel-oil checked-values notification only on fuel-oil rows; on
        /// other rows this does nothing.
        /// </summary>
        private void OnParameterNameChanged()
        {
            if (IsFuelOil)
            {
                RaiseFuelOilParamterCheckedValuesChanged();
            }
        }

        private void OnParameterUnitChanged()
        {
            if (IsFuelOil)
            {
                RaiseFuelOilParamterCheckedValuesChanged();
            }
        }

        /// <summary>
        /// Chains implicitly to the base's parameterless constructor and does not run
        /// OnInitialised.
        /// </summary>
        public CBMTaskParameterValueViewModel()
        { }
        #endregion
    }
}
