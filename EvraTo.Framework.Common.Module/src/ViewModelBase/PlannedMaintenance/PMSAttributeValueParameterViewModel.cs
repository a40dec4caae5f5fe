/*
 * Exposes the fields of a PmsAttributeValueParameter entity as bindable view-model properties. An
 * entity-backed setter ignores the write when no entity is wrapped and passes the value through a
 * Changing hook that may alter it. It stores the value and marks the model dirty only on a real
 * change, then calls the Changed hook, and raises PropertyChanged either way. MlaParam differs
 * because it lives in a private field on the view model, not on the entity. Constructors wrap an
 * existing entity or create a new one, and every hook is empty.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public class PmsAttributeValueParameterViewModel : BaseEntityWrapper<PmsAttributeValueParameter>
    {
        #region Properties

        public string PavId
        {
            // Reads through to the entity and gives null when none is wrapped, rather than
            // throwing.
            get { return Entity != null ? Entity.PavId : null; }
            set
            {
                // With no entity the write is dropped silently and no change notification is
                // raised.
                if (Entity == null) return;
                // Runs before the comparison, so a value replaced by the hook is the one that gets
                // compared and stored.
                OnPavIdChanging(ref value);
                // object.Equals compares strings by value, so setting the same text again skips
                // the store, AddConditionalIsDirty and OnPavIdChanged.
                if (!Equals(Entity.PavId, value))
                {
                    Entity.PavId = value;
                    AddConditionalIsDirty();
                    OnPavIdChanged();
                }

                // Raised even when the value was unchanged: assigning "A" when PavId is already
                // "A" still notifies bindings.
                RaisePropertyChanged(() => PavId);
            }
        }

        public string AttributeName
        {
            get { return Entity != null ? Entity.AttributeName : null; }
            set
            {
                if (Entity == null) return;
                OnAttributeNameChanging(ref value);
                if (!Equals(Entity.AttributeName, value))
                {
                    Entity.AttributeName = value;
                    AddConditionalIsDirty();
                    OnAttributeNameChanged();
                }

                RaisePropertyChanged(() => AttributeName);
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity == null) return;
                OnVesIdChanging(ref value);
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }

                RaisePropertyChanged(() => VesId);
            }
        }

        public string SourceTypeId
        {
            get { return Entity != null ? Entity.SourceTypeId : null; }
            set
            {
                if (Entity == null) return;
                OnSourceTypeIdChanging(ref value);
                if (!Equals(Entity.SourceTypeId, value))
                {
                    Entity.SourceTypeId = value;
                    AddConditionalIsDirty();
                    OnSourceTypeIdChanged();
                }

                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        /// <summary>
        /// The hooks for this property are named OnMla_Id_AttributeChanging and
        /// OnMla_Id_AttributeChanged, not after the property.
        /// </summary>
        public string MlaIdAttribute
        {
            get { return Entity != null ? Entity.MlaIdAttribute : null; }
            set
            {
                if (Entity == null) return;
                OnMla_Id_AttributeChanging(ref value);
                if (!Equals(Entity.MlaIdAttribute, value))
                {
                    Entity.MlaIdAttribute = value;
                    AddConditionalIsDirty();
                    OnMla_Id_AttributeChanged();
                }

                RaisePropertyChanged(() => MlaIdAttribute);
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : null; }
            set
            {
                if (Entity == null) return;
                OnSourceIdChanging(ref value);
                if (!Equals(Entity.SourceId, value))
                {
                    Entity.SourceId = value;
                    AddConditionalIsDirty();
                    OnSourceIdChanged();
                }

                RaisePropertyChanged(() => SourceId);
            }
        }

        public bool BitValue
        {
            // Returns false both when no entity is wrapped and when the stored bit is false, so a
            // caller cannot tell the two cases apart from this value.
            get { return Entity != null && Entity.BitValue; }
            set
            {
                if (Entity == null) return;
                OnBitValueChanging(ref value);
                // Equals boxes both bools and compares their values, so assigning true over true
                // counts as unchanged.
                if (!Equals(Entity.BitValue, value))
                {
                    Entity.BitValue = value;
                    AddConditionalIsDirty();
                    OnBitValueChanged();
                }

                RaisePropertyChanged(() => BitValue);
            }
        }

        /// <summary>
        /// Backing field for MlaParam, which this class never copies into Entity.
        /// </summary>
        private string _mlaParam;
        public string MlaParam
        {
            get { return _mlaParam; }
            // Uses the base Set helper instead of the entity pattern, so it works with no entity
            // wrapped and does not itself call AddConditionalIsDirty or a Changing hook.
            set { Set(() => MlaParam, ref _mlaParam, value); }
        }
        #endregion

        #region Constructors
        public PmsAttributeValueParameterViewModel(PmsAttributeValueParameter entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity, and OnCreated is not called on this path.
        /// </summary>
        public PmsAttributeValueParameterViewModel(PmsAttributeValueParameter entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PmsAttributeValueParameterViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity and passes true as the third base argument where the wrapping path
        /// passes false, then runs OnCreated before OnInitialised.
        /// </summary>
        public PmsAttributeValueParameterViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PmsAttributeValueParameter(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        
        /// <summary>
        /// Calls neither hook and supplies no entity from this class.
        /// </summary>
        public PmsAttributeValueParameterViewModel()
        {
        }
        #endregion

        private void OnCreated()
        {
        }

        private void OnInitialised()
        {
        }

        #region Extensibility Method Definitions

        /// <summary>
        /// These hooks are empty. A body added to a Changing hook can rewrite the incoming value
        /// through the ref parameter before the setter compares it.
        /// </summary>
        private void OnPavIdChanging(ref string value)
        {
        }

        private void OnPavIdChanged()
        {
        }

        private void OnVesIdChanging(ref string value)
        {
        }

        private void OnVesIdChanged()
        {
        }

        private void OnSourceTypeIdChanging(ref string value)
        {
        }

        private void OnSourceTypeIdChanged()
        {
        }

        private void OnSourceIdChanging(ref string value)
        {
        }

        private void OnSourceIdChanged()
        {
        }

        private void OnBitValueChanging(ref bool value)
        {
        }

        private void OnBitValueChanged()
        {
        }

        private void OnAttributeNameChanging(ref string value)
        {
        }

        private void OnAttributeNameChanged()
        {
        }

        private void OnMla_Id_AttributeChanging(ref string value)
        {
        }

        private void OnMla_Id_AttributeChanged()
        {
        }

        #endregion
    }
}
