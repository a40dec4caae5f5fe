/*
 * Wraps an AccrualOrderDetail so that seventeen of its fields can be bound from a view: order
 * identity, status, type and priority, amounts, dates, supplier and invoice count. Every property
 * reads from and writes to Entity and holds no state of its own. A setter writes only when
 * object.Equals reports a difference and then calls AddConditionalIsDirty. It raises the change
 * notification afterwards whenever Entity is present. Without Entity, the bool and int properties
 * fall back to false and 0, the rest to null, and setters ignore input.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccrualOrderDetailViewModel : BaseEntityWrapper<AccrualOrderDetail>
    {
        #region members
        public bool IsAccountFromChart
        {
            // With no entity this reads false, the same as an entity whose flag is off; a binding
            // cannot tell the two apart.
            get { return Entity == null ? false : Entity.IsAccountFromChart; }
            set
            {
                if (Entity != null)
                {
                    // Booleans are boxed for object.Equals, so setting true over true is not a
                    // change and does not mark the row dirty.
                    if (!object.Equals(Entity.IsAccountFromChart, value))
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
            get { return Entity?.OrderId; }
            set
            {
                if (Entity != null)
                {
                    // OrderId follows the string rule: null and an empty string differ, so
                    // clearing a field from null to empty marks it dirty.
                    if (!object.Equals(Entity.OrderId, value))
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
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    // OrderNumber and OrderId are separate fields, and each is written and
                    // notified on its own.
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public PurchaseOrderStatus? OrderStatus
        {
            // Nullable enums stay null when Entity is missing, which keeps an unset status
            // distinct from any defined status value.
            get { return Entity == null ? null : Entity?.OrderStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        public PurchaseOrderType? OrderType
        {
            get { return Entity == null ? null : Entity?.OrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderType, value))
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
            get { return Entity?.OrderCurrency; }
            set
            {
                if (Entity != null)
                {
                    // Currency text is compared ordinally, so a code typed in a different letter
                    // case is treated as new and written.
                    if (!object.Equals(Entity.OrderCurrency, value))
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
            // This returns null both for a missing entity and for an entity with no balance.
            get { return Entity == null ? null : Entity?.OrderBalanceAmount; }
            set
            {
                if (Entity != null)
                {
                    // decimal.Equals ignores scale: 10.0m and 10.00m compare equal, so entering
                    // 10.00 over 10.0 writes nothing and leaves the dirty state alone.
                    if (!object.Equals(Entity.OrderBalanceAmount, value))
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
            get { return Entity == null ? null : Entity?.OrderBalanceAmountBaseCurrency; }
            set
            {
                if (Entity != null)
                {
                    // The base-currency amount is a field of its own. Changing OrderBalanceAmount
                    // does not touch it, and each setter notifies only for its own property.
                    if (!object.Equals(Entity.OrderBalanceAmountBaseCurrency, value))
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
            // OrderAmount is independent of both balance figures here, and nothing recalculates a
            // balance when it changes.
            get { return Entity == null ? null : Entity?.OrderAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderAmount, value))
                    {
                        Entity.OrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmount);
                }
            }
        }

        public DateTime? OrderDate
        {
            // These dates are nullable, so a missing entity and an unset date both read as null.
            get { return Entity == null ? null : Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in
                    // DateTimeKind is treated as unchanged and is not written.
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public DateTime? OrderDateReceived
        {
            get { return Entity == null ? null : Entity?.OrderDateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDateReceived, value))
                    {
                        Entity.OrderDateReceived = value;
                        AddConditionalIsDirty();
                    }
                    // The notification comes after the write, so a handler that reads
                    // OrderDateReceived sees the stored date.
                    RaisePropertyChanged(() => OrderDateReceived);
                }
            }
        }

        public DateTime? OrderDateSupplierDelivered
        {
            get { return Entity == null ? null : Entity?.OrderDateSupplierDelivered; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDateSupplierDelivered, value))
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
            get { return Entity?.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    // The supplier name is stored as given with no trimming, so trailing spaces
                    // make it differ from the stored text.
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public int InvoiceCount
        {
            // With no entity this reads 0, which cannot be told apart from an entity with no
            // invoices.
            get { return Entity == null ? 0 : Entity?.InvoiceCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // Setting 0 on an entity whose count is already 0 is not a change, so nothing
                    // is marked dirty.
                    if (!object.Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity == null ? null : Entity?.OrderPriority; }
            set
            {
                if (Entity != null)
                {
                    // Priority follows the nullable-enum rule: null to a value, or one value to
                    // another, is a change, but null to null is not.
                    if (!object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        public DateTime? OrderDateExpectDelivery
        {
            get { return Entity == null ? null : Entity?.OrderDateExpectDelivery; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDateExpectDelivery, value))
                    {
                        Entity.OrderDateExpectDelivery = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the expected delivery date was unchanged, as long
                    // as an entity is attached.
                    RaisePropertyChanged(() => OrderDateExpectDelivery);
                }
            }
        }
        #endregion
    }

}
