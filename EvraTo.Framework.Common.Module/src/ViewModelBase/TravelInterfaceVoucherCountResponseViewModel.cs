/*
 * Wraps a TravelInterfaceVoucherCountResponse for binding, exposing its nullable pending, error
 * and revalidate counts. Each setter writes to the entity only when the value differs and marks
 * the wrapper dirty on that change. It raises PropertyChanged whenever an entity is present.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceVoucherCountResponseViewModel : BaseEntityWrapper<TravelInterfaceVoucherCountResponse>
    {

        #region Public properties

        public int? PendingVouchersCount
        {
            get => Entity?.PendingVouchersCount;
            set
            {
                if (Entity != null)
                {
                    // Null and a number are unequal, so setting 0 over null marks the wrapper
                    // dirty. With no entity, the assignment is dropped and no notification is
                    // sent.
                    if (!Equals(Entity.PendingVouchersCount, value))
                    {
                        Entity.PendingVouchersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingVouchersCount);
                }
            }
        }

        public int? ErrorVouchersCount
        {
            get => Entity?.ErrorVouchersCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ErrorVouchersCount, value))
                    {
                        Entity.ErrorVouchersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorVouchersCount);
                }
            }
        }

        public int? RevalidateVouchersCount
        {
            get => Entity?.RevalidateVouchersCount;
            set
            {
                if (Entity != null)
                {
                    // Setting 3 over a stored 3 re-raises PropertyChanged without adding a dirty
                    // mark.
                    if (!Equals(Entity.RevalidateVouchersCount, value))
                    {
                        Entity.RevalidateVouchersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RevalidateVouchersCount);
                }
            }
        }

        #endregion Public properties
    }
}
