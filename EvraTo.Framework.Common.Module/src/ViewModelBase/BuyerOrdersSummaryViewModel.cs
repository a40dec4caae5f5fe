/*
 * Wraps a per-buyer order summary so a view can bind to its user and order count, writing edits
 * back to the entity and marking the wrapper dirty only when a value changes.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BuyerOrdersSummaryViewModel : BaseEntityWrapper<BuyerOrdersSummary>
    {

        public string UserId
        {
            // Null when no entity is wrapped, and the setter then does nothing.
            get => Entity?.UserId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public string UserDisplayName
        {
            get => Entity?.UserDisplayName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }

        public int TotalOrdersForBuyer
        {
            // Reads 0 without an entity; the boxed ints compare by value, so reassigning the same
            // count is not written but still raises the notification.
            get => Entity != null ? Entity.TotalOrdersForBuyer : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalOrdersForBuyer, value))
                    {
                        Entity.TotalOrdersForBuyer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalOrdersForBuyer);
                }
            }
        }
    }

}
