/*
 * Wraps an EntityInventoryResponse and exposes five of its fields as bindable properties. Each
 * setter writes through to the entity only when the value differs, calls AddConditionalIsDirty on
 * a real change and raises a notification for every write it accepts. The constructors either wrap
 * a supplied response or create a new one, and they pass isStartMarkingDirty through to
 * BaseEntityWrapper, defaulting it to true. When no entity is wrapped, reads give null and writes
 * are dropped without notification.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityInventoryResponseViewModel : BaseEntityWrapper<EntityInventoryResponse>
    {
        /// <summary>
        /// The getter returns null both when the response has no id and when no entity is wrapped,
        /// so a caller cannot tell those two cases apart from this value.
        /// </summary>
        public string EntPurchInventoryId
        {
            get => Entity?.EntPurchInventoryId;
            set
            {
                // This early return also skips RaisePropertyChanged, so an ignored write produces
                // no notification.
                if (Entity == null) return;
                if (!Equals(Entity.EntPurchInventoryId, value))
                {
                    Entity.EntPurchInventoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EntPurchInventoryId);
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
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DrawingPosition, value))
                {
                    Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrawingPosition);
            }
        }
        /// <summary>
        /// The property is named MeasurUnit to match the entity property it forwards to. The
        /// spare-part wrapper exposes its unit as UnitOfMeasurement, so the two cannot share one
        /// binding path.
        /// </summary>
        public string MeasurUnit
        {
            get => Entity?.MeasurUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MeasurUnit, value))
                {
                    Entity.MeasurUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MeasurUnit);
            }
        }

        /// <summary>
        /// A shortcut that fixes isStartMarkingDirty at true for a supplied response.
        /// </summary>
        public EntityInventoryResponseViewModel(EntityInventoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The supplied response goes to the base with false as its first flag, whereas the
        /// new-entity overload passes true there.
        /// </summary>
        public EntityInventoryResponseViewModel(EntityInventoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh EntityInventoryResponse through the overload further down, again with
        /// isStartMarkingDirty defaulting to true.
        /// </summary>
        public EntityInventoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new EntityInventoryResponse.
        /// </summary>
        public EntityInventoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityInventoryResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public EntityInventoryResponseViewModel()
        {
        }
    }
}
