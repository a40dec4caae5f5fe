/*
 * Wraps a non-PO project invoice entity and exposes its invoice date and amount as editable
 * properties, plus a date-only copy of the invoice date for filtering.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectNonPoInvoiceResponseViewModel : BaseEntityWrapper<EntProjectNonPoInvoiceResponse>
    {
        #region Properties

        /// <summary>
        /// Drops the time of day, so an invoice stamped at 14:30 filters as midnight of the same
        /// day. A missing entity or a missing date gives null.
        /// </summary>
        public DateTime? InvoiceDateFilter
            => Entity is not null && Entity.InvoiceDate?.Date is not null ? Entity.InvoiceDate.Value.Date : null;

        public DateTime? InvoiceDate
        {
            get { return Entity?.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public decimal Amount
        {
            // A missing entity reads as 0, which looks the same as a real zero amount.
            get { return Entity != null ? Entity.Amount : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        #endregion
    }
}
