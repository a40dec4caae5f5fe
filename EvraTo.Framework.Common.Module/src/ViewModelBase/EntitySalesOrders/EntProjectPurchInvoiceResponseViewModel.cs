/*
 * Wraps a purchase invoice response entity for binding. It forwards invoice date and amount to the
 * wrapped Entity and adds a date-only filter value and a combined company/order key. Setters mark
 * the wrapper dirty only on a real change, and they notify listeners whenever an entity is
 * present.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectPurchInvoiceResponseViewModel : BaseEntityWrapper<EntProjectPurchInvoiceResponse>
    {
        #region Class Variables
        /// <summary>
        /// Date-only copy of InvoiceDate for day-based filtering; it is null if either the entity
        /// or the date is missing.
        /// </summary>
        public DateTime? InvoiceDateFilter => Entity != null && Entity.InvoiceDate.HasValue ? Entity.InvoiceDate?.Date : null;

        /// <summary>
        /// The key is built only when both parts have text, so "A1" with a blank order number gives
        /// null rather than "A1-".
        /// </summary>
        public string CoyAndOrder =>
            string.IsNullOrWhiteSpace(CoyId) || string.IsNullOrWhiteSpace(OrderNumber) ? null : CoyId + "-" + OrderNumber;

        public DateTime? InvoiceDate
        {
            get { return Entity == null ? null : Entity.InvoiceDate; }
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
            get { return Entity == null ? 0M : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 1.00 over a stored 1.0 counts as
                    // unchanged: the entity keeps 1.0 and nothing is marked dirty.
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
