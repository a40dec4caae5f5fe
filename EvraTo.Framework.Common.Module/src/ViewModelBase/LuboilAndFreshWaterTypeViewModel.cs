/*
 * Exposes two nullable flags of a LuboilAndFreshWaterType entity for binding. Each getter yields
 * null without an entity, and each setter writes through only while an entity is attached, marking
 * it dirty on a real change and notifying listeners on every such write.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LuboilAndFreshWaterTypeViewModel : BaseEntityWrapper<LuboilAndFreshWaterType>
    {
        #region [Properties]
        public bool? IsLuboilTypeRequired
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.IsLuboilTypeRequired;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and false are different values here, so clearing a false flag to null
                    // counts as a change and calls AddConditionalIsDirty.
                    if (!Equals(Entity.IsLuboilTypeRequired, value))
                    {
                        Entity.IsLuboilTypeRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLuboilTypeRequired);
                }
            }
        }
        public bool? IsFreshWaterTypeRequired
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.IsFreshWaterTypeRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFreshWaterTypeRequired, value))
                    {
                        Entity.IsFreshWaterTypeRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFreshWaterTypeRequired);
                }
            }
        }

        #endregion
    }
}
