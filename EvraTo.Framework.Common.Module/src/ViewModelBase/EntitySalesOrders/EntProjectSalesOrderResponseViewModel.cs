/*
 * Wraps a sales order response entity for binding. It forwards order, delivery, shipping, expiry
 * and quote dates and two nullable amounts to the wrapped Entity, and adds date-only filter copies
 * and a customer company/order label. Every setter follows the same pattern: it does nothing
 * without an entity, writes and marks dirty only when the value differs, and then raises a
 * notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectSalesOrderResponseViewModel : BaseEntityWrapper<EntProjectSalesOrderResponse>
    {
        #region Class Variables
        /// <summary>
        /// Uses " - " as separator and checks only CustCoyId, so "C9" with order "55" gives "C9 -
        /// 55". A missing entity or blank company gives an empty string, not null.
        /// </summary>
        public string CustCoyAndOrder => Entity != null && !string.IsNullOrWhiteSpace(Entity.CustCoyId) ? Entity.CustCoyId + " - " + Entity.CustOrderNumber : string.Empty;
        /// <summary>
        /// Each filter value truncates its date to midnight for day-based grid filtering, and is
        /// null when the entity or date is absent.
        /// </summary>
        public DateTime? QuoteCreatedOnFilter => Entity != null && Entity.QuoteCreatedOn.HasValue ? Entity.QuoteCreatedOn?.Date : null;
        public DateTime? ReqDeliveryDateFilter => Entity != null && Entity.ReqDeliveryDate.HasValue ? Entity.ReqDeliveryDate?.Date : null;
        public DateTime? ReqShipDateFilter => Entity != null && Entity.ReqShipDate.HasValue ? Entity.ReqShipDate?.Date : null;
        public DateTime? ExpiryDateFilter => Entity != null && Entity.ExpiryDate.HasValue ? Entity.ExpiryDate?.Date : null;
        public DateTime? OrderDateFilter => Entity != null && Entity.OrderDate.HasValue ? Entity.OrderDate?.Date : null;

        public DateTime? OrderDate
        {
            get { return Entity == null ? null : Entity.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable dates compares by value, so a null-to-null assignment is
                    // treated as unchanged and only notifies.
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public decimal? TotalAmount
        {
            // Nullable amounts read as null, not 0, when there is no entity, so bindings can show
            // them as empty.
            get { return Entity == null ? null : Entity.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public decimal? BaseAmount
        {
            get { return Entity == null ? null : Entity.BaseAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal comparison ignores scale, so 10.0 over 10.00 is not stored and does
                    // not mark the wrapper dirty.
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        public DateTime? ReqDeliveryDate
        {
            get { return Entity == null ? null : Entity.ReqDeliveryDate; }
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

        public DateTime? ReqShipDate
        {
            get { return Entity == null ? null : Entity.ReqShipDate; }
            set
            {
                if (Entity != null)
                {
                    // Changing a date here does not raise a notification for its matching Filter
                    // property, which is computed on read.
                    if (!Equals(Entity.ReqShipDate, value))
                    {
                        Entity.ReqShipDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqShipDate);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            get { return Entity == null ? null : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        public DateTime? QuoteCreatedOn
        {
            get { return Entity == null ? null : Entity.QuoteCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuoteCreatedOn, value))
                    {
                        Entity.QuoteCreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuoteCreatedOn);
                }
            }
        }
        #endregion
    }
}
