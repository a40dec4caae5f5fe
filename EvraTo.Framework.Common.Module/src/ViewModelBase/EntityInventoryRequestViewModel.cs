/*
 * Wraps an EntityInventoryRequest and exposes three of its fields as bindable properties. The
 * setters work as in the other wrappers: they write through, mark the request dirty on a change
 * and always notify. The constructors differ only in two ways: whether they wrap a supplied entity
 * or a new one, and the isStartMarkingDirty flag, which defaults to true when omitted.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityInventoryRequestViewModel : BaseEntityWrapper<EntityInventoryRequest>
    {
        public string COYId
        {
            get => Entity?.COYId;
            set
            {
                // With no entity, the setter returns before RaisePropertyChanged, so an ignored
                // write produces no notification.
                if (Entity == null) return;
                if (!Equals(Entity.COYId, value))
                {
                    Entity.COYId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => COYId);
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PartName, value))
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PartName);
            }
        }
        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MakerReferenceNumber, value))
                {
                    Entity.MakerReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakerReferenceNumber);
            }
        }

        /// <summary>
        /// A shortcut that fixes isStartMarkingDirty at true for a supplied entity.
        /// </summary>
        public EntityInventoryRequestViewModel(EntityInventoryRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The supplied entity goes to the base with false as its first flag; the new-entity
        /// overload passes true in that position.
        /// </summary>
        public EntityInventoryRequestViewModel(EntityInventoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps a fresh EntityInventoryRequest through the overload further down, again defaulting
        /// isStartMarkingDirty to true.
        /// </summary>
        public EntityInventoryRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new EntityInventoryRequest.
        /// </summary>
        public EntityInventoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityInventoryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public EntityInventoryRequestViewModel()
        {
        }
    }
}
