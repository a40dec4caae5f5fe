/*
 * Wraps an ExpectedOrderDetail so that an expected order line can be bound and edited, including
 * its order, supplier, delivery date, air waybill, requisition, component, system area and port.
 * Three constructors cover a fresh empty record, a wrapper created without base arguments, and an
 * existing record. After construction, each property reads from Entity and writes back through the
 * same check, write, mark-dirty and notify sequence. Nothing here loads or saves the record; dirty
 * tracking is left to AddConditionalIsDirty in the base.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ExpectedOrderDetailViewModel : BaseEntityWrapper<ExpectedOrderDetail>
    {
        /// <summary>
        /// Starts a new record by handing a freshly constructed ExpectedOrderDetail to the base
        /// with a third argument of true. The wrapping constructor, by contrast, passes only the
        /// entity and the context.
        /// </summary>
        public ExpectedOrderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new ExpectedOrderDetail(), context, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so if Entity stays null, the getters return null and every
        /// setter is ignored until an entity is supplied.
        /// </summary>
        public ExpectedOrderDetailViewModel()
        {
        }

        /// <summary>
        /// Uses the two-argument base constructor to wrap an existing detail record.
        /// </summary>
        public ExpectedOrderDetailViewModel(ExpectedOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        /// <summary>
        /// This pattern applies to all properties: an equal value skips the write and the dirty
        /// mark, but the notification is raised on every set while an Entity exists. So
        /// re-assigning the same company id still refreshes bindings.
        /// </summary>
        public String AccountingCompanyId
        {
            get { return Entity == null ? null : Entity.AccountingCompanyId; }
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

        public String OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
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

        public String OrderTitle
        {
            get { return Entity == null ? null : Entity.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        /// <summary>
        /// Object.Equals on nullable dates treats two nulls as equal and compares dates by ticks
        /// while ignoring DateTimeKind. As a result, the same clock time tagged Local or Utc counts
        /// as unchanged.
        /// </summary>
        public DateTime? OrderedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OrderedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderedDate, value))
                    {
                        Entity.OrderedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedDate);
                }
            }
        }

        /// <summary>
        /// Independent of OrderedDate: no ordering between the two dates is enforced here, so a
        /// delivery date earlier than the order date is accepted.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate; }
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

        public String SupplierName
        {
            get { return Entity == null ? null : Entity.SupplierName; }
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

        /// <summary>
        /// Stored as text without any format check, so any string, including an empty one, is
        /// written whenever it differs from the current value.
        /// </summary>
        public String AirWayBillNumber
        {
            get { return Entity == null ? null : Entity.AirWayBillNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AirWayBillNumber, value))
                    {
                        Entity.AirWayBillNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirWayBillNumber);
                }
            }
        }

        public String ExternalRequisitionNumber
        {
            get { return Entity == null ? null : Entity.ExternalRequisitionNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExternalRequisitionNumber, value))
                    {
                        Entity.ExternalRequisitionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExternalRequisitionNumber);
                }
            }
        }

        /// <summary>
        /// OrderId is kept separately from OrderNumber, and setting either one leaves the other
        /// untouched.
        /// </summary>
        public String OrderId
        {
            get { return Entity == null ? null : Entity.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public String ComponentId
        {
            get { return Entity == null ? null : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public String SystemAreaId
        {
            get { return Entity == null ? null : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public String PortName
        {
            get { return Entity == null ? null : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        #endregion
    }
}
