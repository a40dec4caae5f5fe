/*
 * Wraps a dashboard request for a list of comparator invoices so its company, order number and two
 * boolean filters can be bound and edited. Reads pass through to Entity, with defaults when it is
 * null. Writes reach Entity only when it exists, flag dirtiness on a real change and then notify.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EntityComparatorInvoiceListRequestForDashboardViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityComparatorInvoiceListRequestForDashboard>
   {
        #region Entity properties mapping
        public string AccountingCompanyId
        {
            get
            {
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

        public bool IsFetchAgedInvoices
        {
            get
            {
                // A null entity reads as false, so the aged-invoices filter appears switched off
                // until an entity is attached.
                return Entity !=null ? Entity.IsFetchAgedInvoices : default(bool);
            }
           set
           {
                if (Entity != null)
                {
                    // Because bools compare by value, toggling true to false marks the wrapper
                    // dirty, while assigning true over true only raises the notification.
                    if (!Object.Equals(Entity.IsFetchAgedInvoices, value))
                        {
                        Entity.IsFetchAgedInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchAgedInvoices);
                }
            }

        }

        public string OrderNo
        {
            get
            {
                return Entity !=null ? Entity.OrderNo : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // An order number differing only by letter case or by surrounding spaces
                    // counts as a change, since string equality here is exact.
                    if (!Object.Equals(Entity.OrderNo, value))
                        {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }

        }

        public bool IsShowAllAwaitingApproval
        {
            get
            {
                return Entity !=null ? Entity.IsShowAllAwaitingApproval : default(bool);
            }
           set
           {
                // Setting this before an entity exists has no effect and is not remembered for
                // later.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsShowAllAwaitingApproval, value))
                        {
                        Entity.IsShowAllAwaitingApproval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowAllAwaitingApproval);
                }
            }

        }

        #endregion


   }
}
