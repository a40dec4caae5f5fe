/*
 * Wraps a BallastTankDetailResponse entity so its fields can be bound and edited in place. Each
 * property reads from the wrapped entity and writes through to it, and returns a default when no
 * entity is present. A setter writes and calls AddConditionalIsDirty only when the new value
 * differs, but raises a change notification on every set while an entity exists. The constructor
 * hands the entity to the base and then registers a Quantity rule that reads TankCapacity and
 * IsDeleted.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BallastTankDetailResponseViewModel : BaseEntityWrapper<BallastTankDetailResponse>
    {
        public string EidId
        {
            // A missing entity reads as null, so bindings can evaluate before an entity is
            // present.
            get { return Entity == null ? null : Entity.EidId; }
            set
            {
                // With no entity the assignment is dropped and no change notification is raised.
                if (Entity == null) return;
                // The static object.Equals handles null on either side, so assigning null over
                // null leaves the dirty state alone.
                if (!Equals(Entity.EidId, value))
                {
                    Entity.EidId = value;
                    AddConditionalIsDirty();
                }
                // This call sits outside the equality check, so listeners are notified even when
                // an identical value is assigned.
                RaisePropertyChanged(() => EidId);
            }
        }

        public string EnhId
        {
            get { return Entity == null ? null : Entity.EnhId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EnhId, value))
                {
                    Entity.EnhId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EnhId);
            }
        }

        public string TankId
        {
            get { return Entity == null ? null : Entity.TankId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TankId, value))
                {
                    Entity.TankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankId);
            }
        }

        public string TankName
        {
            get { return Entity == null ? null : Entity.TankName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TankName, value))
                {
                    Entity.TankName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankName);
            }
        }

        public string TankTypeId
        {
            get { return Entity == null ? null : Entity.TankTypeId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TankTypeId, value))
                {
                    Entity.TankTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankTypeId);
            }
        }

        public string TankType
        {
            get { return Entity == null ? null : Entity.TankType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TankType, value))
                {
                    Entity.TankType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankType);
            }
        }

        public string Location
        {
            get { return Entity == null ? null : Entity.Location; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Location, value))
                {
                    Entity.Location = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Location);
            }
        }

        public decimal? TankCapacity
        {
            // With no entity this returns null, not zero.
            get { return Entity == null ? default(decimal?) : Entity.TankCapacity; }
            set
            {
                if (Entity == null) return;
                // Boxed decimals compare by numeric value, so replacing 2.0m with 2.00m counts as
                // unchanged and does not mark the wrapper dirty.
                if (!Equals(Entity.TankCapacity, value))
                {
                    Entity.TankCapacity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankCapacity);
            }
        }

        public decimal? Quantity
        {
            get { return Entity == null ? default(decimal?) : Entity.Quantity; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Quantity, value))
                {
                    Entity.Quantity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Quantity);
            }
        }

        public bool IsDeleted
        {
            // With no entity the row reads as not deleted.
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    // The hook runs only on a real change, after the dirty call.
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        public string FuelTankType
        {
            get { return Entity == null ? null : Entity.FuelTankType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FuelTankType, value))
                {
                    Entity.FuelTankType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FuelTankType);
            }
        }

        private void OnInitialised()
        {
            // The rule is attached to Quantity only and returns null when the value is valid. For
            // example, Quantity 120 against TankCapacity 100 on a row that is not deleted yields
            // the capacity message. With a null TankCapacity, any Quantity passes the capacity
            // check.
            AddPropertyValidation(() => Quantity, () =>
            {
                // A blank quantity is tested first, so a null Quantity never reaches the capacity
                // comparison. Deleted rows pass both checks.
                if (!Quantity.HasValue && !IsDeleted)
                    return "Quantity cannot be blank.";

                if (Quantity.HasValue && TankCapacity.HasValue && Quantity.Value > TankCapacity.Value && !IsDeleted)
                    return "Quantity cannot be greater than tank capacity.";

                return null;
            });
        }
        /// <summary>
        /// Under partial-method rules, if no other part of the class implements this hook, the call
        /// in the IsDeleted setter is removed and does nothing.
        /// </summary>
        partial void OnIsDeletedChanged();

        public BallastTankDetailResponseViewModel(BallastTankDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // The rule is registered only after the base constructor has stored the entity,
            // context and isNew flag.
            OnInitialised();
        }
    }
}
