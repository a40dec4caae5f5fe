/*
 * Exposes the wrapped response's nullable MappedCountryCnt with a write-through setter that tracks
 * changes.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class CollectorUserDetailsResponseViewModel : BaseEntityWrapper<CollectorUserDetailResponse>
    {
        public int? MappedCountryCnt
        {
            get { return Entity == null ? null : Entity.MappedCountryCnt; }
            set
            {
                if (Entity != null)
                {
                    // A null Entity makes the getter return null and the setter a silent no-op.
                    // Setting the same count, or null over null, skips AddConditionalIsDirty but
                    // still notifies.
                    if (!Equals(Entity.MappedCountryCnt, value))
                    {
                        Entity.MappedCountryCnt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedCountryCnt);
                }
            }
        }
    }
}
