/*
 * Exposes a ballast tank request's vessel id, discharge id and three tank flags as bindable
 * properties that read from and write to the wrapped entity. When no entity is wrapped, getters
 * return null or false and setters do nothing, not even a notification. With an entity present,
 * each setter writes the value and calls the base class's AddConditionalIsDirty only if the value
 * differs, and it raises the change notification either way.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own: every value lives in the entity kept by the base wrapper.
    /// </summary>
    public class BallastTankDetailRequestViewModel : BaseEntityWrapper<BallastTankDetailRequest>
    {
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // writing the same id again, or null over null, leaves the dirty state alone.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged; only the dirty mark depends on a
                    // real change.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool IsFuelTankRequired
        {
            // With no entity the flag reads false, and setting it to true has no effect, so the
            // getter still returns false afterwards.
            get { return Entity?.IsFuelTankRequired ?? false; }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed for object.Equals, which compares them by value, so a
                    // true-to-true write does not mark dirty.
                    if (!object.Equals(Entity.IsFuelTankRequired, value))
                    {
                        Entity.IsFuelTankRequired = value;
                        base.AddConditionalIsDirty();
                    }
                    // Every setter in the class follows this order: write, conditional dirty mark,
                    // then notification.
                    RaisePropertyChanged(() => IsFuelTankRequired);
                }
            }
        }

        public bool IsSlopTank
        {
            get { return Entity?.IsSlopTank ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSlopTank, value))
                    {
                        Entity.IsSlopTank = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSlopTank);
                }
            }
        }

        public bool IsBallastTank
        {
            get { return Entity?.IsBallastTank ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBallastTank, value))
                    {
                        Entity.IsBallastTank = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBallastTank);
                }
            }
        }

        public string DischargeId
        {
            get { return Entity?.DischargeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }
    }
}
