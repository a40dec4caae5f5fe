/*
 * Exposes a purchase invoice comparator response entity for binding by forwarding its invoice date
 * and amount to the wrapped Entity and deriving two read-only values for filtering and display.
 * Each setter writes through and marks the wrapper dirty only when the value changes, and raises a
 * change notification whenever an entity is present.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectPurchInvComparatorResponseViewModel : BaseEntityWrapper<EntProjectPurchInvComparatorResponse>
    {
        #region Class Variables
        /// <summary>
        /// Drops the time of day so filters can match by date: an invoice at 14:30 becomes midnight
        /// of the same day. Null when there is no entity or no date.
        /// </summary>
        public DateTime? InvoiceDateFilter => Entity != null && Entity.InvoiceDate.HasValue ? Entity.InvoiceDate?.Date : null;

        /// <summary>
        /// Null unless both CoyId and OrderNumber contain non-blank text; for example "A1" and
        /// "123" give "A1-123".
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
                    // Reassigning the same date neither rewrites the entity nor marks it dirty,
                    // but the notification below still fires.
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
            // With no entity this reads as 0, which looks the same as a real zero amount, and
            // assignments are dropped silently.
            get { return Entity == null ? 0M : Entity.Amount; }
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
