/*
 * Wraps a merge requisition detail record, covering the accounting company, number, title, date,
 * priority and type of an order, as bindable properties over the Entity it holds. Reads pass
 * through to the entity and return null when there is none. Writes go straight into the entity,
 * call AddConditionalIsDirty only on a real change and then raise the change notification.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MergeRequisitionDetailViewModel : BaseEntityWrapper<MergeRequisitionDetail>
    {
        public String AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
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
            get { return Entity != null ? Entity.OrderNumber : null; }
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
            get { return Entity != null ? Entity.OrderTitle : null; }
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

        public DateTime? OrderDate
        {
            // The nullable return means a missing entity and an entity with no order date both
            // read as null.
            get { return Entity != null ? Entity.OrderDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime? values and compares their ticks, so a
                    // value differing only in DateTime.Kind counts as equal, while 00:00 versus
                    // 00:01 on the same day is a change.
                    if (!Object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity != null ? Entity.OrderPriority : null; }
            set
            {
                if (Entity != null)
                {
                    // For the nullable enum, null against any priority is a change and two equal
                    // priorities are not; null assigned over null only raises the notification.
                    if (!Object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        public PurchaseOrderType? OrderType
        {
            get { return Entity != null ? Entity.OrderType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    // Notification comes after the store, so a PropertyChanged handler reading
                    // OrderType already sees the new value.
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
    }
}
