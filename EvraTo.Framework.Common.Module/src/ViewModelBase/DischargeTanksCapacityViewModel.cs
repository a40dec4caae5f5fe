/*
 * Binds the sludge, slop and bilge tank capacities of a DischargeTanksCapacity. With no entity
 * each reads 0, and writes are dropped without notice.
 */
#region Using Directives

using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DischargeTanksCapacityViewModel : BaseEntityWrapper<DischargeTanksCapacity>
    {
        #region Properties

        public float SludgeCapacity
        {
            get
            {
                // A missing entity and a real capacity of 0 read the same, so 0 alone does not
                // show that an entity is loaded.
                return Entity?.SludgeCapacity ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed float comparison treats NaN as equal to NaN and 0 as equal to -0, so
                    // neither replacement marks the wrapper dirty. Any other difference, however
                    // small, does.
                    if (!Equals(Entity.SludgeCapacity, value))
                    {
                        Entity.SludgeCapacity = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even on an unchanged value.
                    RaisePropertyChanged(() => SludgeCapacity);
                }
            }
        }

        public float SlopCapacity
        {
            get
            {
                return Entity?.SlopCapacity ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlopCapacity, value))
                    {
                        Entity.SlopCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlopCapacity);
                }
            }
        }

        public float BilgeCapacity
        {
            get
            {
                return Entity?.BilgeCapacity ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BilgeCapacity, value))
                    {
                        Entity.BilgeCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BilgeCapacity);
                }
            }
        }

        #endregion
    }
}
