/*
 * Wraps one management transfer search result so a view can bind to it. Each property reads from
 * the wrapped entity and writes back to it. A setter does nothing while there is no entity, marks
 * the wrapper dirty only when the stored value changes, and always raises change notification. Two
 * read-only values are built from the pass-through properties: a combined company and order label,
 * and a check that reports whether any of the four order classification fields is missing.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapper has no constructor of its own, so whatever sets up Entity and the dirty state
    /// comes from the base wrapper.
    /// </summary>
    public class ManagementTransferSearchResponseViewModel : BaseEntityWrapper<ManagementTransferSearchResponse>
    {
        /// <summary>
        /// Same pattern as every property here. A write is dropped while Entity is null.
        /// object.Equals decides whether the value changed, so two nulls count as equal, and only a
        /// real change calls AddConditionalIsDirty. The notification is raised whenever there is an
        /// entity.
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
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
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string OrderTitle
        {
            get { return Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        /// <summary>
        /// Nullable, and one of the four values IsRequiredOrderDetailsNull checks.
        /// </summary>
        public PurchaseOrderStage? OrderStage
        {
            get { return Entity?.OrderStage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        /// <summary>
        /// Nullable, and a missing status also makes IsRequiredOrderDetailsNull true.
        /// </summary>
        public PurchaseOrderStatus ? OrderStatus
        {
            get { return Entity?.OrderStatus; }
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
        /// A missing priority likewise makes IsRequiredOrderDetailsNull true.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity?.OrderPriority; }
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

        public DateTime? RequisitionDate
        {
            get { return Entity?.RequisitionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionDate, value))
                    {
                        Entity.RequisitionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        /// <summary>
        /// Nullable here, so with no entity it reads as null and counts as missing in
        /// IsRequiredOrderDetailsNull.
        /// </summary>
        public PurchaseOrderType? OrderType
        {
            get { return Entity?.OrderType; }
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

        public string AccountCodeId
        {
            get { return Entity?.AccountCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCodeId, value))
                    {
                        Entity.AccountCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeId);
                }
            }
        }

        public string AccountCodeDescription
        {
            get { return Entity?.AccountCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }





        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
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
        /// A plain int, so with no entity the getter returns 0 rather than null. Writing the same
        /// count again leaves the dirty state unchanged.
        /// </summary>
        public int InvoiceCount
        {
            get { return Entity != null ? Entity.InvoiceCount : 0; }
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

        public string OrderCurrency
        {
            get { return Entity?.OrderCurrency; }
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
        /// Change detection uses decimal value equality. For example, writing 1.00 over a stored
        /// 1.0 counts as no change, so AddConditionalIsDirty is not called, but the notification
        /// still fires.
        /// </summary>
        public decimal? OrderAmount
        {
            get { return Entity?.OrderAmount; }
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
        /// Follows the same write rules as OrderAmount. The stored balance is passed through as
        /// given, with no calculation here.
        /// </summary>
        public decimal? OrderAmountBalance
        {
            get { return Entity?.OrderAmountBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderAmountBalance, value))
                    {
                        Entity.OrderAmountBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmountBalance);
                }
            }
        }
        /// <summary>
        /// Always joins the two parts with " - ", and a null part becomes an empty string. CoyId
        /// "A1" with OrderNumber "123" gives "A1 - 123". A null CoyId with "123" gives " - 123",
        /// and two nulls give " - ". It is rebuilt on every read and raises no notification of its
        /// own.
        /// </summary>
        public string CoyIdAndOrderNumber
        {
            get
            { return CoyId + " - " + OrderNumber; }
        }

        /// <summary>
        /// True when any one of stage, status, priority or type has no value. With no entity all
        /// four read as null, so the result is true.
        /// </summary>
        public bool IsRequiredOrderDetailsNull
        {
            get
            {
                return !OrderStage.HasValue || !OrderStatus.HasValue || !OrderPriority.HasValue || !OrderType.HasValue;
            }
        }
    }
}
