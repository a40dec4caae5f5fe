/*
 * Wraps an order delivery detail request so its vessel id and date range can be bound. With no
 * entity each getter returns null and each setter does nothing. Otherwise each setter writes
 * through to the entity, marks it dirty only on a real change and raises a change notification on
 * every set.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OrderDeliveryDetailRequestViewModel : BaseEntityWrapper<OrderDeliveryDetailRequest>
    {
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare through Object.Equals by boxed value: null equals
                    // null, and two dates are equal when their ticks match, regardless of
                    // DateTimeKind.
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
    }
}
