/*
 * Wraps a welfare account overview entity so its four amounts can be bound and edited. Each
 * property reads from the entity and, on set, writes through, marks the wrapper dirty only when
 * the value actually differs and then raises a change notification. With no entity, gets return
 * zero and sets do nothing. Balance is stored like the others and is not recomputed here from
 * carry forward, receipts and payments.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WelfareAccountOverviewViewModel : BaseEntityWrapper<WelfareAccountOverview>
    {
        public decimal BalanceCarryForward
        {
            get { return Entity != null ? Entity.BalanceCarryForward : default; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is numeric, so changing 1.0m to 1.00m counts as equal:
                    // there is no dirty mark and the stored value keeps its old scale, yet the
                    // notification below still fires.
                    if (!object.Equals(Entity.BalanceCarryForward, value))
                    {
                        Entity.BalanceCarryForward = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BalanceCarryForward);
                }
            }
        }

        public decimal TotalReceipts
        {
            get { return Entity != null ? Entity.TotalReceipts : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalReceipts, value))
                    {
                        Entity.TotalReceipts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalReceipts);
                }
            }
        }

        public decimal TotalPayments
        {
            get { return Entity != null ? Entity.TotalPayments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPayments, value))
                    {
                        Entity.TotalPayments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPayments);
                }
            }
        }

        public decimal Balance
        {
            get { return Entity != null ? Entity.Balance : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Balance, value))
                    {
                        Entity.Balance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Balance);
                }
            }
        }
    }
}
