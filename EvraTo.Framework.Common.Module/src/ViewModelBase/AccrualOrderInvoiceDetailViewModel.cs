/*
 * Wraps an AccrualOrderInvoiceDetail and exposes seven of its fields as bindable properties: order
 * number, company id, voucher number, the received and created invoice dates, order balance and
 * invoice header id. Reads go through Entity and return null when it is absent. Writes are dropped
 * when there is no entity. Otherwise a value that differs by object.Equals is stored and
 * AddConditionalIsDirty is called, and the change notification is raised afterwards either way.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccrualOrderInvoiceDetailViewModel : BaseEntityWrapper<AccrualOrderInvoiceDetail>
    {
        #region members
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
                    // The notification follows the write, so readers of OrderNumber get the stored
                    // value.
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
                    // The wrapper has no backing field for this value; it lives only on Entity.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string VoucherNumber
        {
            get { return Entity?.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    // Voucher numbers are compared ordinally, so a difference in leading zeros or
                    // letter case makes a value count as new.
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public DateTime? InvoiceDateReceived
        {
            // Null covers both a missing entity and an invoice with no received date.
            get { return Entity == null ? null : Entity?.InvoiceDateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDateReceived, value))
                    {
                        Entity.InvoiceDateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDateReceived);
                }
            }
        }

        public decimal? OrderBalanceAmount
        {
            get { return Entity == null ? null : Entity?.OrderBalanceAmount; }
            set
            {
                if (Entity != null)
                {
                    // A balance of 5.0m replaced by 5.00m is equal under decimal.Equals, so it is
                    // not written and the stored value keeps its 5.0m scale.
                    if (!object.Equals(Entity.OrderBalanceAmount, value))
                    {
                        Entity.OrderBalanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderBalanceAmount);
                }
            }
        }

        public DateTime? InvoiceDateCreated
        {
            get { return Entity == null ? null : Entity?.InvoiceDateCreated; }
            set
            {
                if (Entity != null)
                {
                    // The created and received dates are set independently, and nothing here keeps
                    // one before the other.
                    if (!object.Equals(Entity.InvoiceDateCreated, value))
                    {
                        Entity.InvoiceDateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDateCreated);
                }
            }
        }
        public string InvoiceHeaderId
        {
            get { return Entity?.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    // The header id is stored only when it differs. Assigning the same id again
                    // raises the notification without marking anything dirty.
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        #endregion
    }

}
