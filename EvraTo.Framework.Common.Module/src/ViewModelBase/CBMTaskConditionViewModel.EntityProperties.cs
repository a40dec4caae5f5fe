/*
 * Binds a CBMTaskCondition entity to the UI as a view model. The condition id, the from/to stand
 * values, the read-only and selection flags and the value are held in the view model's own backing
 * fields. The entity-binding properties read and write through to the wrapped entity and call
 * AddConditionalIsDirty only when a stored value actually differs. Setting a stand value copies it
 * into FromValue or ToValue, and changing the selection calls OnConditionSelected. Constructors
 * either wrap a supplied entity or create a new empty one, and pass isStartMarkingDirty (true by
 * default) on to the base wrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for CBM Task Condition
    /// </summary>
    public partial class CBMTaskConditionViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition>
    {

        #region Private variables
        /// <summary>
        /// Starts true, so a condition is read-only until something sets IsReadOnly to false.
        /// </summary>
        private bool _isReadOnly = true;
        #endregion

        #region Public properties
        /// <summary>
        /// Condition id
        /// </summary>
        public string ConditionId
        {
            get { return _conditionId; }
            set { Set(() => ConditionId, ref _conditionId, value); }
        }

        /// <summary>
        /// From Value for database
        /// </summary>
        public System.Nullable<decimal> FormStandValue
        {
            get { return _formStandValue; }
            // FromValue is updated only when Set reports a change. For example, setting 2.5 over
            // null stores 2.5 and copies it to FromValue, while setting 2.5 again leaves FromValue
            // untouched.
            set { if (Set(() => FormStandValue, ref _formStandValue, value)) { FromValue = value; } }
        }

        /// <summary>
        /// To value for database
        /// </summary>
        public System.Nullable<decimal> ToStandValue
        {
            get { return _toStandValue; }
            // Mirrors into ToValue the same way FormStandValue mirrors into FromValue, and only on
            // a real change.
            set { if (Set(() => ToStandValue, ref _toStandValue, value)) { ToValue = value; } }
        }

        /// <summary>
        /// Read Only
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            // Only the field and its notification change here; no other state follows the
            // read-only flag in this setter.
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        /// <summary>
        /// Is Selected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // OnConditionSelected fires only on an actual change, so reassigning the same
            // selection state triggers nothing.
            set { if (Set(() => IsSelected, ref _isSelected, value)) { OnConditionSelected(); } }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }
        #endregion

        #region Methods
        #endregion

        #region Entity binding

        /// <summary>
        /// ttv_id
        /// </summary>
        public string TtvId
        {
            get
            {
                // Reads through to the entity, so the value is null when no entity is wrapped.
                return Entity?.TtvId;
            }
            set
            {
                // Without an entity the write is dropped silently, and no change notification is
                // raised either.
                if (Entity != null)
                {
                    // Dirty marking happens only when the value differs. The notification below is
                    // raised even for an equal value, so bindings refresh either way.
                    if (!object.Equals(Entity.TtvId, value))
                    {
                        Entity.TtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TtvId);
                }
            }
        }

        /// <summary>
        /// tcm_description
        /// </summary>
        public string TcmDescription
        {
            get
            {
                return Entity?.TcmDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TcmDescription, value))
                    {
                        Entity.TcmDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcmDescription);
                }
            }
        }

        /// <summary>
        /// tcm_id
        /// </summary>
        public string TcmId
        {
            get
            {
                return Entity?.TcmId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TcmId, value))
                    {
                        Entity.TcmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcmId);
                }
            }
        }

        /// <summary>
        /// condition_color
        /// </summary>
        public string ConditionColor
        {
            get
            {
                return Entity?.ConditionColor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionColor, value))
                    {
                        Entity.ConditionColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionColor);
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
        /// ptt_id
        /// </summary>
        public string PttId
        {
            get
            {
                return Entity?.PttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PttId, value))
                    {
                        Entity.PttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PttId);
                }
            }
        }

        /// <summary>
        /// pst_id
        /// </summary>
        public string PstId
        {
            get
            {
                return Entity?.PstId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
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
                // The null-coalescing fallback makes a view model with no entity report false
                // instead of throwing.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed bool values, so writing the current flag
                    // only re-raises the notification without marking anything dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public CBMTaskConditionViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the base's third argument for a supplied entity. The context-only
        /// constructor passes true there because it creates the entity itself.
        /// </summary>
        public CBMTaskConditionViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public CBMTaskConditionViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Creates a fresh, empty CBMTaskCondition for the view model to wrap.
        /// </summary>
        public CBMTaskConditionViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Chains implicitly to the base wrapper's parameterless constructor, so no entity or
        /// context is supplied here.
        /// </summary>
        public CBMTaskConditionViewModel()
        { }
        #endregion
    }
}
