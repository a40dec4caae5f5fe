/*
 * Exposes a tracked order's priority, expected delivery date and confirmed date as bindable
 * properties. All three follow the same pattern. With no entity, reads give null and writes are
 * ignored. With an entity, a write stores the value and marks the wrapper dirty only when the
 * value really changes. A property-changed notification is raised on every write.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// view model for TrackedOrderDetailsResponse
    /// </summary>
    public partial class TrackedOrderDetailsResponseViewModel : BaseEntityWrapper<TrackedOrderDetailsResponse>
    {
        /// <summary>
        /// Gets or sets the Order Priority property.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get
            {
                // Null signals "no entity" as well as "no priority set".
                return this.Entity != null ? this.Entity.OrderPriority : default(PurchaseOrderPriority?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Equals compares boxed nullable values, so null to null counts as unchanged
                    // and does not mark the model dirty.
                    if (!Equals(this.Entity.OrderPriority, value))
                    {
                        this.Entity.OrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls re-read the value
                    // after every set.
                    this.RaisePropertyChanged(() => this.OrderPriority);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Expected Delivery property.
        /// </summary>
        public DateTime? DateExpectDelivery
        {
            get
            {
                // Without an entity this reads as null, the same as an order with no expected
                // date.
                return this.Entity != null ? this.Entity.DateExpectDelivery : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DateExpectDelivery, value))
                    {
                        this.Entity.DateExpectDelivery = value;
                        // Only a real change reaches the dirty flag. Setting the same date again
                        // leaves the wrapper clean.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateExpectDelivery);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Date Confirmed property.
        /// </summary>
        public DateTime? DateConfirmed
        {
            get
            {
                return this.Entity != null ? this.Entity.DateConfirmed : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DateConfirmed, value))
                    {
                        this.Entity.DateConfirmed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateConfirmed);
                }
            }
        }
    }
}
