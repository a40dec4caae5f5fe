/*
 * Wraps an EntSparePartRequest entity for binding by exposing its CoyId, EppId, PartName and
 * MakerReference as facade properties. The constructors either wrap an existing entity or create a
 * new one, and pass different flags to the base wrapper. Each property reads from and writes to
 * the wrapped Entity, is null-safe when no entity is present, marks the wrapper dirty only on a
 * real change, and raises a change notification.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntSparePartRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EntSparePartRequest>
    {
        #region Constructors

        public EntSparePartRequestViewModel(EntSparePartRequest entity, string coyId, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing-entity path, which passes false as the third base argument where the new-entity
        /// constructor at 25 passes true; the other flags match.
        /// </summary>
        public EntSparePartRequestViewModel(EntSparePartRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public EntSparePartRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh EntSparePartRequest, so Entity is non-null and the setters take effect at
        /// once.
        /// </summary>
        public EntSparePartRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntSparePartRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base default constructor, so the setters work only if Entity is assigned
        /// later.
        /// </summary>
        public EntSparePartRequestViewModel()
        {
        }
        #endregion //Constructors

        #region Public Methods

        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion //Public Methods

        #region Facade Properties

        public string CoyId
        {
            get { return (Entity == null ? null : Entity.CoyId); }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // setting "Valve" over "Valve" skips the dirty mark but still notifies.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after any assignment, changed or not, so bound views refresh either
                    // way.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string EppId
        {
            get { return (Entity == null ? null : Entity.EppId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }

        public string PartName
        {
            get { return (Entity == null ? null : Entity.PartName); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        /// <summary>
        /// Same pattern as the properties above.
        /// </summary>
        public string MakerReference
        {
            get { return (Entity == null ? null : Entity.MakerReference); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReference, value))
                    {
                        Entity.MakerReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReference);
                }
            }
        }

        #endregion //Facade Properties
    }
}
