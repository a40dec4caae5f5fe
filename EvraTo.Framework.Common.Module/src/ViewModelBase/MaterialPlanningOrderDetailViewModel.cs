/*
 * Wraps a MaterialPlanningOrderDetail entity so its order fields can be bound and edited,
 * forwarding each property to the same-named member of Entity. Setters are skipped entirely
 * without an entity. With one, they store the value and call AddConditionalIsDirty only on an
 * actual change, then always raise a notification. Getters for non-nullable types fall back to 0
 * or the enum default when no entity is wrapped.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MaterialPlanningOrderDetailViewModel : BaseEntityWrapper<MaterialPlanningOrderDetail>
    {
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals handles null on either side, so assigning null to a VesselId
                    // that is already null is treated as no change.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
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
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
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
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public PurchaseOrderStatus OrderStatus
        {
            // The property type is not nullable, so a missing entity reads as
            // default(PurchaseOrderStatus), the enum value whose underlying number is zero, rather
            // than null.
            get { return Entity?.OrderStatus ?? default(PurchaseOrderStatus); }
            set
            {
                if (Entity != null)
                {
                    // Enum values are boxed and compared by type and value, so reassigning the
                    // current status skips the dirty call but still notifies.
                    if (!Object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// Nullable priority: null reads the same whether there is no entity or the entity has no
        /// priority set.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity?.OrderPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        public int OrderedQuantity
        {
            // Returns 0 without an entity. With an entity, the stored quantity is passed through
            // as is, since neither accessor checks its range.
            get { return Entity?.OrderedQuantity ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderedQuantity, value))
                    {
                        Entity.OrderedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQuantity);
                }
            }
        }

        /// <summary>
        /// Dates compare by tick value; setting a date over null, or null over a date, counts as a
        /// change.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity?.ExpectedDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
    }
}
