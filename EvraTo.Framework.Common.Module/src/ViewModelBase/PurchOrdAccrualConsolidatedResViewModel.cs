/*
 * Exposes the fields of a consolidated purchase-order accrual result as bindable properties. Each
 * property passes straight through to the Entity held by the base wrapper. Every getter returns
 * the entity's value, or the type's default when there is no entity. Every setter writes to the
 * entity, calls AddConditionalIsDirty only when Equals reports a difference, then raises a
 * property-changed notification. No state is kept here beyond the entity, so reads reflect the
 * entity's current values and no call order is required.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PurchOrdAccrualConsolidatedResViewModel : BaseEntityWrapper<PurchOrdAccrualConsolidatedRes>
    {
        #region Properties

        /// <summary>
        /// With no entity the getter yields false, and the setter drops the value without
        /// notifying, so a binding set before an entity is attached is lost rather than queued.
        /// </summary>
        public bool IsAccountFromChart
        {
            // The null check lets a view bind before an entity is attached without a null
            // dereference.
            get { return Entity != null ? Entity.IsAccountFromChart : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAccountFromChart, value))
                    {
                        Entity.IsAccountFromChart = value;
                        // This sits inside the inequality check, so re-assigning the current value
                        // never reaches it.
                        AddConditionalIsDirty();
                    }
                    // The notification is raised on every set while an entity exists, even for an
                    // unchanged value, so bound views still refresh; only the dirty hook is
                    // skipped for an equal value.
                    RaisePropertyChanged(() => IsAccountFromChart);
                }
            }
        }

        /// <summary>
        /// Strings compare by content through Equals, so assigning a separate copy of the same text
        /// leaves the dirty hook uncalled, while null and an empty string count as different
        /// values.
        /// </summary>
        public string OrderId
        {
            get { return Entity != null ? Entity.OrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>
        /// OrderNumber and OrderId are separate entity fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Nullable enums are boxed before comparison: null against null is equal, but null against
        /// any member, including the enum's zero value, counts as a change and calls the dirty
        /// hook.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// Uses the same nullable-enum comparison as OrderStatus; setting one does not alter or
        /// validate the other, since each field is written on its own.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType
        {
            get { return Entity != null ? Entity.OrderType : default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderType, value))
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
            get { return Entity != null ? Entity.OrderCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCurrency, value))
                    {
                        Entity.OrderCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCurrency);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value, not scale. Setting 10.00 over a stored 10.0
        /// counts as no change, so the entity keeps 10.0 and the dirty hook is not called, though
        /// the notification still fires.
        /// </summary>
        public decimal? OrderBalanceAmount
        {
            get { return Entity != null ? Entity.OrderBalanceAmount : default(decimal? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderBalanceAmount, value))
                    {
                        Entity.OrderBalanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderBalanceAmount);
                }
            }
        }

        /// <summary>
        /// Stored independently of OrderBalanceAmount; neither setter updates the other, so each
        /// must be assigned explicitly.
        /// </summary>
        public decimal? OrderBalanceAmountBaseCurrency
        {
            get { return Entity != null ? Entity.OrderBalanceAmountBaseCurrency : default(decimal? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderBalanceAmountBaseCurrency, value))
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
            get { return Entity != null ? Entity.OrderAmount : default(decimal? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderAmount, value))
                    {
                        Entity.OrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmount);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs from the stored one only
        /// in Kind, such as local versus UTC with the same ticks, is not a change and the entity
        /// keeps its original Kind.
        /// </summary>
        public System.DateTime? OrderDate
        {
            get { return Entity != null ? Entity.OrderDate : default(System.DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Each date property is compared and stored separately; nothing here checks any ordering
        /// between OrderDate and the later dates.
        /// </summary>
        public System.DateTime? OrderDateReceived
        {
            get { return Entity != null ? Entity.OrderDateReceived : default(System.DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDateReceived, value))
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
            get { return Entity != null ? Entity.OrderDateSupplierDelivered : default(System.DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDateSupplierDelivered, value))
                    {
                        Entity.OrderDateSupplierDelivered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDateSupplierDelivered);
                }
            }
        }

        /// <summary>
        /// Reference-type getters return null when there is no entity, so a bound display shows
        /// blank rather than failing.
        /// </summary>
        public string SupplierName
        {
            get { return Entity != null ? Entity.SupplierName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads as 0, which a binding cannot tell apart from an entity that
        /// actually holds 0.
        /// </summary>
        public int InvoiceCount
        {
            get { return Entity != null ? Entity.InvoiceCount : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority
        {
            get { return Entity != null ? Entity.OrderPriority : default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string OrderAccId
        {
            get { return Entity != null ? Entity.OrderAccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderAccId, value))
                    {
                        Entity.OrderAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAccId);
                }
            }
        }

        /// <summary>
        /// Like the other date fields this is nullable, so clearing it means assigning null; null
        /// differs from any stored date and therefore calls the dirty hook.
        /// </summary>
        public System.DateTime? OrderDateExpectDelivery
        {
            get { return Entity != null ? Entity.OrderDateExpectDelivery : default(System.DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDateExpectDelivery, value))
                    {
                        Entity.OrderDateExpectDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDateExpectDelivery);
                }
            }
        }
        #endregion
    }
}
