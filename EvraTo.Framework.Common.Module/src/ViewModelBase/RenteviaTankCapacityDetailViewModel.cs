/*
 * Exposes a tank capacity as a non-nullable decimal that reads 0 when no entity is wrapped, and
 * writes differing values back to Entity with a dirty call and a notification.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RenteviaTankCapacityDetailViewModel : BaseEntityWrapper<RenteviaTankCapacityDetail>
    {
        public decimal Capacity
        {
            get { return Entity != null ? Entity.Capacity : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimal comparison ignores scale, so setting 100.0 over a stored 100
                    // is no change.
                    if (!Equals(Entity.Capacity, value))
                    {
                        Entity.Capacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Capacity);
                }
            }
        }
    }
}
