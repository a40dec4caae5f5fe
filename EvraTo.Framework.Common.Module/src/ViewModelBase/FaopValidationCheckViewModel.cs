/*
 * Exposes the seven boolean flags of a wrapped FaopValidationCheck entity as bindable properties
 * on top of BaseEntityWrapper. Every getter reads straight from Entity and falls back to false
 * when no entity is wrapped. Every setter writes through to Entity, calls AddConditionalIsDirty
 * only when the stored flag actually differs, and then raises a change notification for that
 * property. The constructors either wrap a supplied entity, passing false as the base's third
 * argument, or create a new FaopValidationCheck and pass true there. Both routes forward
 * isStartMarkingDirty, which the shorter overloads set to true.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel of FaopValidationCheck
    /// </summary>
    public class FaopValidationCheckViewModel : BaseEntityWrapper<FaopValidationCheck>
	{
        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets IsBerthedRequired
        /// </summary>
        public bool IsBerthedRequired
        {
            // There is no backing field here: the flag lives only on Entity, so edits made to the
            // entity elsewhere show up here on the next read.
            get
            {
                // With no entity wrapped this yields false, so a bound checkbox shows unchecked
                // rather than the binding failing.
                return Entity == null ? default : Entity.IsBerthedRequired;
            }
            // When Entity is null the write is dropped with no notification, and the value is not
            // kept for a later entity.
            set
            {
                if (Entity != null)
                {
                    // This is the static object.Equals, which boxes both bools and compares their
                    // values, so writing true over true skips the dirty step.
                    if (!Equals(Entity.IsBerthedRequired, value))
                    {
                        Entity.IsBerthedRequired = value;
                        // Reached only on a real transition, such as false to true; writing the
                        // same value again leaves dirty tracking untouched.
                        AddConditionalIsDirty();
                    }
                    // Raised on every write while an entity exists, even an unchanged one, so
                    // bound views refresh anyway. The lambda names the property by symbol, so a
                    // rename keeps the notification in step.
                    RaisePropertyChanged(() => IsBerthedRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsUnBerthedRequired
        /// </summary>
        public bool IsUnBerthedRequired
        {
            get
            {
                // Like the other flags, this reports false for a missing entity instead of
                // throwing.
                return Entity == null ? default : Entity.IsUnBerthedRequired;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison comes before the write so that AddConditionalIsDirty sees
                    // only genuine changes of this flag.
                    if (!Equals(Entity.IsUnBerthedRequired, value))
                    {
                        Entity.IsUnBerthedRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUnBerthedRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsFinishWithEngineRequired
        /// </summary>
        public bool IsFinishWithEngineRequired
        {
            get
            {
                return Entity == null ? default : Entity.IsFinishWithEngineRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFinishWithEngineRequired, value))
                    {
                        Entity.IsFinishWithEngineRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFinishWithEngineRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsStandByEngineRequired
        /// </summary>
        public bool IsStandByEngineRequired
        {
            get
            {
                return Entity == null ? default : Entity.IsStandByEngineRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsStandByEngineRequired, value))
                    {
                        Entity.IsStandByEngineRequired = value;
                        // The same rule holds here: an unchanged IsStandByEngineRequired never
                        // reaches the dirty step, although the notification below still fires.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsStandByEngineRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsBunkerEventRequired
        /// </summary>
        public bool IsBunkerEventRequired
        {
            get
            {
                return Entity == null ? default : Entity.IsBunkerEventRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBunkerEventRequired, value))
                    {
                        // Each flag is stored independently on the entity; setting this one does
                        // not read or adjust any of the other six.
                        Entity.IsBunkerEventRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBunkerEventRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsBunkerDataRequired
        /// </summary>
        public bool IsBunkerDataRequired
        {
            get
            {
                return Entity == null ? default : Entity.IsBunkerDataRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBunkerDataRequired, value))
                    {
                        Entity.IsBunkerDataRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBunkerDataRequired);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsRobMismatched
        /// </summary>
        public bool IsRobMismatched
        {
            get
            {
                // Unlike the "Required" flags, this one is just another stored bool, and the
                // wrapper applies no special handling to it.
                return Entity == null ? default : Entity.IsRobMismatched;
            }
            set
            {
                if (Entity != null)
                {
                    // If this comparison were dropped, every write, including redundant ones from
                    // a re-binding view, would call AddConditionalIsDirty.
                    if (!Equals(Entity.IsRobMismatched, value))
                    {
                        Entity.IsRobMismatched = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is the last statement of the last setter; a null entity
                    // reaches neither it nor the write above.
                    RaisePropertyChanged(() => IsRobMismatched);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for a FaopValidationCheckViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public FaopValidationCheckViewModel(FaopValidationCheck entity,
            INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructor for a FaopValidationCheckViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FaopValidationCheckViewModel(FaopValidationCheck entity,
            INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FaopValidationCheckViewModel
        /// </summary>
        /// <param name="context"></param>
        public FaopValidationCheckViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructor for a FaopValidationCheckViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FaopValidationCheckViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new FaopValidationCheck(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FaopValidationCheckViewModel
        /// </summary>
        public FaopValidationCheckViewModel()
        {
        }
        #endregion

        #region Methods

        #endregion
    }
}
