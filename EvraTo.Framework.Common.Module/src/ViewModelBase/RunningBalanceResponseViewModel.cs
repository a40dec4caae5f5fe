/*
 * Exposes RunningBalanceBase and RunningBalanceOrig of a wrapped RunningBalanceResponse as
 * bindable decimals. Reads default to zero when no entity is wrapped. Writes follow the shared
 * pattern: they update the entity, call AddConditionalIsDirty only on a real change, and then
 * notify.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RunningBalanceResponseViewModel : BaseEntityWrapper<RunningBalanceResponse>
    {
        #region Override Properies


        public decimal RunningBalanceBase
        {
            get { return Entity == null ? default(decimal) : Entity.RunningBalanceBase; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 10.00 over a stored 10.0 counts
                    // as unchanged: the entity keeps 10.0 and AddConditionalIsDirty is not called.
                    if (!object.Equals(Entity.RunningBalanceBase, value))
                    {
                        Entity.RunningBalanceBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningBalanceBase);
                }
            }
        }

        public decimal RunningBalanceOrig
        {
            get { return Entity == null ? default(decimal) : Entity.RunningBalanceOrig; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningBalanceOrig, value))
                    {
                        Entity.RunningBalanceOrig = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningBalanceOrig);
                }
            }
        }
        #endregion
    }
}
