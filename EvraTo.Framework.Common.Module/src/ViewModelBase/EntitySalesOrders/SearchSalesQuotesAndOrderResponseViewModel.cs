/*
 * Wraps one row of a sales quote and order search result for a grid. Besides editable dates and
 * amounts that write through to the entity, it offers read-only values. One is a label that joins
 * the customer id and the order number, and it is null when there is no entity or the customer id
 * is blank. The others are date-only copies of the creation, requested delivery, order and
 * expiration dates used for filtering. These copies drop the time of day and are null only when
 * there is no entity, except the order date copy, which is also null when the order date is.
 * Interpolation renders a null order number as empty, so a customer id of C01 with no order number
 * gives C01 followed by a dash.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Search Sales Quote and Order 
    /// </summary>
    public partial class SearchSalesQuotesAndOrderResponseViewModel : BaseEntityWrapper<SearchSalesQuotesAndOrderResponse>
    {
        #region Properties

        /// <summary>
        /// Combination of Customer Code and Order Reference
        /// </summary>
        public string CustomerPoNumber
           => Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerCoyId) ? $"{Entity.CustomerCoyId} - {Entity.CustomerOrderNo}" : null;

        /// <summary>
        /// Created quotation Date utilized for grid filter 
        /// </summary>
        public DateTime? QuoteCreationDateForFilter
            => Entity is not null ? Entity.QuoteCreationDate.Date : null;

        /// <summary>
        /// Requested Delivery Date utilized for grid filter 
        /// </summary>
        public DateTime? ReqDeliveryDateForFilter
            => Entity is not null ? Entity.ReqDeliveryDate.Date : null;

        /// <summary>
        /// Order Date  utilized for grid filter 
        /// </summary>
        public DateTime? OrderDateForFilter
            => Entity is not null && Entity.OrderDate != null ? Entity.OrderDate.Value.Date : null;

        /// <summary>
        /// Expiration Date utilized for grid filter 
        /// </summary>
        public DateTime? ExpirationDateForFilter
            => Entity is not null ? Entity.ExpirationDate.Date : null;

        /// <summary>
        /// Created Quotation Date
        /// </summary>
        public DateTime QuoteCreationDate
        {
            // The property is not nullable, so a missing entity reads as DateTime.MinValue, while
            // QuoteCreationDateForFilter reads as null for the same row.
            get { return Entity == null ? default(DateTime) : Entity.QuoteCreationDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so assigning the same moment with a
                    // different Kind does not count as a change.
                    if (!Equals(Entity.QuoteCreationDate, value))
                    {
                        Entity.QuoteCreationDate = value;

                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when nothing changed, as long as an entity
                    // is wrapped.
                    RaisePropertyChanged(() => QuoteCreationDate);
                }
            }
        }

        /// <summary>
        /// Total Price of Quotation
        /// </summary>
        public decimal? TotalAmount
        {
            // Gives null, not 0, when no entity is wrapped.
            get { return Entity?.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    // Boxed values compare by value: null against null is equal, but null against
                    // 0 is not, so clearing a zero total marks the wrapper dirty.
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        /// <summary>
        /// BaseAmount Total Price of Quotation
        /// </summary>
        public decimal? BaseAmount
        {
            // BaseAmount is stored separately from TotalAmount, and nothing here converts one into
            // the other.
            get { return Entity?.BaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        /// <summary>
        /// Requested Delivery Date
        /// </summary>
        public DateTime ReqDeliveryDate
        {
            // Reads as DateTime.MinValue without an entity, in the same way as QuoteCreationDate.
            get { return Entity == null ? default(DateTime) : Entity.ReqDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReqDeliveryDate, value))
                    {
                        Entity.ReqDeliveryDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Requested Ship Date
        /// </summary>
        public DateTime ReqShipDate
        {
            // ReqShipDate has no filter copy, and its getter follows the same MinValue rule.
            get { return Entity == null ? default(DateTime) : Entity.ReqShipDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReqShipDate, value))
                    {
                        Entity.ReqShipDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqShipDate);
                }
            }
        }

        /// <summary>
        /// Expiration Date 
        /// </summary>
        public DateTime ExpirationDate
        {
            // Uses the same MinValue fallback, and only ExpirationDateForFilter trims the time
            // part.
            get { return Entity == null ? default(DateTime) : Entity.ExpirationDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpirationDate, value))
                    {
                        Entity.ExpirationDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpirationDate);
                }
            }
        }

        /// <summary>
        /// Order Date 
        /// </summary>
        public DateTime? OrderDate
        {
            // This is the only nullable date here, so both a missing entity and an unset order
            // date read as null.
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

        #endregion
    }
}
