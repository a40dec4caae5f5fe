/*
 * Exposes a discharge tank's quantity for binding, writing changes through to the entity.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesDischargeTankDetailViewModel : BaseEntityWrapper<VesDischargeTankDetail>
    {
        #region Property


        /// <summary>
        /// The dirty flag is set only on a real change, while the notification fires on every set
        /// made while an entity is present.
        /// </summary>
        public decimal? TankQuantity
        {
            get => Entity?.TankQuantity;
            set
            {
                if(Entity != null)
                {
                    if(!System.Object.Equals(Entity.TankQuantity, value))
                    {
                        Entity.TankQuantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TankQuantity);
                }
            }
        }
        #endregion Property
    }
}
