/*
 * Wraps a SlopchestAccountOverview entity so a view can bind to its nine decimal totals, each
 * property reading from and writing to the entity with the same guarded pattern. Getters return
 * zero when no entity is attached, and setters do nothing in that case. Otherwise a setter copies
 * a changed value into the entity, flags the wrapper dirty through AddConditionalIsDirty and
 * raises PropertyChanged. No figure is computed here: Balance and the other totals hold whatever
 * the entity or the caller supplies, and the class declares no validation rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ValidationAttributes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SlopchestAccountOverviewViewModel : BaseEntityWrapper<SlopchestAccountOverview>
    {
        private decimal _value;

        /// <summary>
        /// Each of the nine totals repeats this shape, so a change to the pattern has to be made in
        /// every property to keep them consistent.
        /// </summary>
        public System.Decimal BalanceCarryForward
        {
            get
            {
                // default(System.Decimal) is 0, so a view bound before an entity arrives shows
                // zero rather than failing.
                return Entity == null ? default(System.Decimal) : Entity.BalanceCarryForward;
            }
            set
            {
                // Writes made while no entity is wrapped are lost and raise no notification.
                if (Entity == null) 
                {
                    return;
                }
                // Decimal equality ignores scale, so assigning 150.00 over a stored 150.0 counts
                // as no change: the entity keeps 150.0 and the dirty flag is not touched.
                if (!object.Equals(Entity.BalanceCarryForward, value))
                {
                    Entity.BalanceCarryForward = value;
                    // AddConditionalIsDirty runs only inside the change branch, so it is reached
                    // once per actual edit, after the entity already holds the new value.
                    AddConditionalIsDirty();
                }
                // The notification is raised unconditionally after the check, so the view
                // refreshes even for an equal value.
                RaisePropertyChanged(() => BalanceCarryForward);
            }
        }

        public System.Decimal TotalReceipts
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.TotalReceipts;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.TotalReceipts, value))
                {
                    Entity.TotalReceipts = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalReceipts);
            }
        }

        public System.Decimal TotalPayments
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.TotalPayments;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.TotalPayments, value))
                {
                    Entity.TotalPayments = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalPayments);
            }
        }

        /// <summary>
        /// Balance is stored like the other totals; nothing here derives it from
        /// BalanceCarryForward, TotalReceipts or TotalPayments, so changing those leaves Balance as
        /// it was.
        /// </summary>
        public System.Decimal Balance
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.Balance;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.Balance, value))
                {
                    Entity.Balance = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Balance);
            }
        }

        public System.Decimal CommissionOnSlopchest
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.CommissionOnSlopchest;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.CommissionOnSlopchest, value))
                {
                    Entity.CommissionOnSlopchest = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CommissionOnSlopchest);
            }
        }

        public System.Decimal SoldToCrew
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.SoldToCrew;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.SoldToCrew, value))
                {
                    Entity.SoldToCrew = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SoldToCrew);
            }
        }

        /// <summary>
        /// OnChartererAccount and OnOwnerAccount are separate stored amounts; neither setter
        /// adjusts the other or any total.
        /// </summary>
        public System.Decimal OnChartererAccount
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.OnChartererAccount;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.OnChartererAccount, value))
                {
                    Entity.OnChartererAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OnChartererAccount);
            }
        }

        public System.Decimal OnOwnerAccount
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.OnOwnerAccount;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.OnOwnerAccount, value))
                {
                    Entity.OnOwnerAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OnOwnerAccount);
            }
        }

        /// <summary>
        /// TransferTogalley follows the same order as the other setters: entity check, compare,
        /// store and flag dirty, then notify.
        /// </summary>
        public System.Decimal TransferTogalley
        {
            get
            {
                return Entity == null ? default(System.Decimal) : Entity.TransferTogalley;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.TransferTogalley, value))
                {
                    Entity.TransferTogalley = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TransferTogalley);
            }
        }
    }
}
