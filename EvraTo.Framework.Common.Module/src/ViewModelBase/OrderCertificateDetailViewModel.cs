/*
 * Wraps an OrderCertificateDetail entity so its vessel id, source id, source and related entity
 * kinds and association type can be bound and edited through change-notifying properties. Every
 * property reads from and writes to the wrapped Entity, and falls back to the type's default when
 * no entity is held. On a real change a setter calls AddConditionalIsDirty before it raises its
 * notification. The constructors either take an existing entity or create a new one, and hand both
 * cases on to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.Certificates;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OrderCertificateDetailViewModel : BaseEntityWrapper<OrderCertificateDetail>
    {

        #region Public Properties
public string VesselId
        {
            get
            {
                // With no entity held the getter yields null here, so a binding sees an empty
                // value rather than an exception.
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                // When Entity is null the assignment is dropped: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // Static Equals compares by value and accepts null on either side, so
                    // assigning "A" over "A", or null over null, skips the dirty hook.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, as long as an entity is held.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }public VesselModuleAssociationTable SourceEntity
        {
            get
            {
                // Enum properties fall back to the enum's zero value when no entity is held.
                return Entity != null ? Entity.SourceEntity : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceEntity, value))
                    {
                        Entity.SourceEntity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceEntity);
                }
            }
        }public VesselModuleAssociationTable RelatedEntity
        {
            get
            {
                return Entity != null ? Entity.RelatedEntity : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelatedEntity, value))
                    {
                        Entity.RelatedEntity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelatedEntity);
                }
            }
        }public VesselModuleAssociationType AssociationType
        {
            get
            {
                return Entity != null ? Entity.AssociationType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssociationType, value))
                    {
                        Entity.AssociationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssociationType);
                }
            }
        }public string SourceId
        {
            get
            {
                return Entity != null ? Entity.SourceId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        #endregion

        #region Constructors
/// <summary>
/// Defaults isStartMarkingDirty to true, as the context-only one-argument constructor also does.
/// </summary>
public OrderCertificateDetailViewModel(OrderCertificateDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument because the caller supplies the entity; the
        /// context-only overloads pass true together with a freshly created one.
        /// </summary>
        public OrderCertificateDetailViewModel(OrderCertificateDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public OrderCertificateDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public OrderCertificateDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OrderCertificateDetail(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Supplies no entity and no navigation context; whatever the base parameterless
        /// constructor sets up is all the wrapper gets.
        /// </summary>
        public OrderCertificateDetailViewModel()
        {
        }

        #endregion
    }
}
