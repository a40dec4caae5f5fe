/*
 * Presents an accrual order detail entity as bindable properties over the wrapped Entity: order
 * identity, status and type, currency, amounts, dates, supplier, invoice count and priority. Every
 * property follows one pattern. The getter returns the entity's value, or the type's default when
 * Entity is null. The setter acts only when Entity exists: it compares with Object.Equals, writes
 * and calls AddConditionalIsDirty on a difference, then raises a change notification regardless.
 * No property depends on another, so they may be set in any order, and the entity remains the only
 * store of state.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EntityAccrualOrderDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.EntityAccrualOrderDetail>
   {
        #region Entity properties mapping
        public bool IsAccountFromChart
        {
            get
            {
                // A missing entity reads as false, indistinguishable from a real false value.
                return Entity !=null ? Entity.IsAccountFromChart : default(bool);
            }
           set
           {
                if (Entity != null)
                {
                    // Object.Equals boxes both bools and compares their values, so assigning the
                    // current value skips the write and the dirty flag.
                    if (!Object.Equals(Entity.IsAccountFromChart, value))
                        {
                        Entity.IsAccountFromChart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAccountFromChart);
                }
            }

        }

        public string OrderId
        {
            get
            {
                return Entity !=null ? Entity.OrderId : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive: changing "po-1" to
                    // "PO-1" counts as a change and marks the wrapper dirty, and null versus an
                    // empty string also differ.
                    if (!Object.Equals(Entity.OrderId, value))
                        {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }

        }

        public string OrderNumber
        {
            get
            {
                return Entity !=null ? Entity.OrderNumber : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                        {
                        Entity.OrderNumber = value;
                        // A changed number is written and flagged before the notification, so the
                        // stored value is already updated when handlers run.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }

        }

        public string AccountingCompanyId
        {
            get
            {
                // The getter reads Entity on every access, so it reflects whatever entity is
                // currently wrapped.
                return Entity !=null ? Entity.AccountingCompanyId : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                        {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }

        }

        public EntityPurchaseOrderStatus OrderStatus
        {
            get
            {
                // Without an entity this reads as the enum value whose underlying number is zero.
                return Entity !=null ? Entity.OrderStatus : default(EntityPurchaseOrderStatus);
            }
           set
           {
                if (Entity != null)
                {
                    // Enums are compared by underlying value after boxing, so reassigning the same
                    // status only re-raises the notification.
                    if (!Object.Equals(Entity.OrderStatus, value))
                        {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }

        }

        public EntityPurchaseOrderType OrderType
        {
            get
            {
                return Entity !=null ? Entity.OrderType : default(EntityPurchaseOrderType);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                        {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }

        }

        public string OrderCurrency
        {
            get
            {
                return Entity !=null ? Entity.OrderCurrency : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderCurrency, value))
                        {
                        Entity.OrderCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCurrency);
                }
            }

        }

        public decimal? OrderBalanceAmount
        {
            get
            {
                return Entity !=null ? Entity.OrderBalanceAmount : default(decimal?);
            }
           set
           {
                if (Entity != null)
                {
                    // Decimal equality is numeric and ignores scale: if the entity holds 10.5 and
                    // 10.50 is assigned, Object.Equals returns true, the entity keeps 10.5 and no
                    // dirty flag is added, though the notification still fires.
                    if (!Object.Equals(Entity.OrderBalanceAmount, value))
                        {
                        Entity.OrderBalanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderBalanceAmount);
                }
            }

        }

        public decimal? OrderBalanceAmountBaseCurrency
        {
            get
            {
                // Kept as a separate stored value; nothing here derives it from OrderBalanceAmount
                // or OrderCurrency, so callers must set both amounts themselves.
                return Entity !=null ? Entity.OrderBalanceAmountBaseCurrency : default(decimal?);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderBalanceAmountBaseCurrency, value))
                        {
                        Entity.OrderBalanceAmountBaseCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderBalanceAmountBaseCurrency);
                }
            }

        }

        public decimal? OrderAmount
        {
            get
            {
                return Entity !=null ? Entity.OrderAmount : default(decimal?);
            }
           set
           {
                if (Entity != null)
                {
                    // Null is a distinct value from zero: assigning 0 to a null amount is a
                    // change, and assigning null to a null amount is not.
                    if (!Object.Equals(Entity.OrderAmount, value))
                        {
                        Entity.OrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmount);
                }
            }

        }

        public System.DateTime? OrderDate
        {
            get
            {
                // Both a missing entity and a missing date read as null here, so a null result
                // does not show which case applies.
                return Entity !=null ? Entity.OrderDate : default(System.DateTime?);
            }
           set
           {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so replacing a local time
                    // with a UTC time of the same tick count is treated as unchanged and not
                    // written.
                    if (!Object.Equals(Entity.OrderDate, value))
                        {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows the write, so handlers reading OrderDate already
                    // see the new value.
                    RaisePropertyChanged(() => OrderDate);
                }
            }

        }

        public System.DateTime? OrderDateReceived
        {
            get
            {
                return Entity !=null ? Entity.OrderDateReceived : default(System.DateTime?);
            }
           set
           {
                if (Entity != null)
                {
                    // Set independently of OrderDate and OrderDateSupplierDelivered; no ordering
                    // between the three dates is checked.
                    if (!Object.Equals(Entity.OrderDateReceived, value))
                        {
                        Entity.OrderDateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDateReceived);
                }
            }

        }

        public System.DateTime? OrderDateSupplierDelivered
        {
            get
            {
                return Entity !=null ? Entity.OrderDateSupplierDelivered : default(System.DateTime?);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDateSupplierDelivered, value))
                        {
                        Entity.OrderDateSupplierDelivered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDateSupplierDelivered);
                }
            }

        }

        public string SupplierName
        {
            get
            {
                return Entity !=null ? Entity.SupplierName : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierName, value))
                        {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }

        }

        public int InvoiceCount
        {
            get
            {
                // Returns 0 both when there is no entity and when the entity's count is zero.
                return Entity !=null ? Entity.InvoiceCount : default(int);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceCount, value))
                        {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }

        }

        public EntityPurchaseOrderPriority? OrderPriority
        {
            get
            {
                // Null for either a missing entity or an unset priority on an existing entity.
                return Entity !=null ? Entity.OrderPriority : default(EntityPurchaseOrderPriority?);
            }
           set
           {
                if (Entity != null)
                {
                    // Null compared with null is equal and skips the write; null compared with any
                    // priority, or two different priorities, is a change.
                    if (!Object.Equals(Entity.OrderPriority, value))
                        {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }

        }

        #endregion


   }
}
