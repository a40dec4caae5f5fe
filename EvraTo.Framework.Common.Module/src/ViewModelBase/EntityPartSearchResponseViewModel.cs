/*
 * Exposes the fields of an EntityPartSearchResponse as bindable properties over the Entity held by
 * BaseEntityWrapper. Each getter reads straight through to Entity and yields null when no entity
 * is wrapped. Each setter writes to Entity only when the new value differs and then calls
 * AddConditionalIsDirty. It then raises a change notification for that property, whether or not a
 * write happened.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityPartSearchResponseViewModel : BaseEntityWrapper<EntityPartSearchResponse>
    {
        /// <summary>
        /// Passes the caller's isStartMarkingDirty to the base constructor, together with fixed
        /// false and true arguments whose meaning is decided there.
        /// </summary>
        public EntityPartSearchResponseViewModel(EntityPartSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Behaves like the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public EntityPartSearchResponseViewModel(EntityPartSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                // With no wrapped entity the assignment is dropped silently and no notification is
                // raised; every setter below uses this same guard.
                if (Entity != null)
                {
                    // Static object.Equals compares strings by value, so assigning the current
                    // text again skips both the write and the dirty call. Null and an empty string
                    // still count as different.
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while Entity is set.
                    RaisePropertyChanged(() => this.EpiId);
                }
            }
        }

        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PartName);
                }
            }
        }

        public string MakersReference
        {
            get => Entity?.MakersReference;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersReference, value))
                    {
                        Entity.MakersReference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MakersReference);
                }
            }
        }

        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        public string UnitOfMeasurement
        {
            get => Entity?.UnitOfMeasurement;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UnitOfMeasurement);
                }
            }
        }
        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    // The nullable flag has three states, so assigning false over null counts as a
                    // change and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        /// <summary>
        /// Stored independently of Component on Entity; setting one leaves the other untouched.
        /// </summary>
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public decimal? UnitPrice
        {
            get => Entity?.UnitPrice;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not scale. With UnitPrice at 1.0,
                    // assigning 1.00 is treated as equal, so the stored 1.0 is kept and nothing is
                    // marked.
                    if (!Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UnitPrice);
                }
            }
        }

        public EntityOrderLineEquipmentDetail Component
        {
            get => Entity?.Component;
            set
            {
                if (Entity != null)
                {
                    // Equality here is whatever EntityOrderLineEquipmentDetail's own Equals
                    // defines, which is reference identity unless that type overrides it. A
                    // different object with the same contents may therefore still count as a
                    // change.
                    if (!Equals(Entity.Component, value))
                    {
                        Entity.Component = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Component);
                }
            }
        }

    }
}
