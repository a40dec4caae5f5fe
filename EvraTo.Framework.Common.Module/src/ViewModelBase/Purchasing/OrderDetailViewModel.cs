/*
 * Exposes an order detail's entry, expected-delivery and confirmation dates for binding, reading
 * through to the wrapped entity and writing back to it. A setter with no entity does nothing.
 * Otherwise it writes the value and marks the wrapper dirty only when the value differs, but
 * raises the change notification on every write, so bound views refresh even when the same value
 * is assigned again.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class OrderDetailViewModel: BaseEntityWrapper<OrderDetail>
    {
        public DateTime DateOrdEntered
        {
            // With no entity the getter yields DateTime.MinValue instead of throwing.
            get => Entity?.DateOrdEntered ?? DateTime.MinValue;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed values and treats two nulls as equal, so
                    // assigning the same date twice leaves the dirty state untouched.
                    if (!Equals(Entity.DateOrdEntered, value))
                    {
                        Entity.DateOrdEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOrdEntered);
                }
            }
        }
        public DateTime? DateExpectDelivery
        {
            get => Entity != null ? Entity.DateExpectDelivery : default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateExpectDelivery, value))
                    {
                        Entity.DateExpectDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateExpectDelivery);                    
                }
            }
        }
        public DateTime? DateConfirmed
        {
            get => Entity != null ? Entity.DateConfirmed : default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateConfirmed, value))
                    {
                        Entity.DateConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateConfirmed);
                }
            }
        }
    }
}
