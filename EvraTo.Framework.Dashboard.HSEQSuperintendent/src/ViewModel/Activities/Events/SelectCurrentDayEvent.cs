/*
 * Prism pub/sub event with an untyped payload, plus a helper that unsubscribes one view model's
 * handlers by reading their tokens from the navigation service and then deleting those records.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using CommonServiceLocator;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events
{
    public class SelectCurrentDayEvent : PubSubEvent<object>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            // An event with no subscriptions skips the lookup entirely, so nothing is removed from
            // the navigation service then.
            if (Subscriptions.Count <= 0)
            {
                return;
            }

            var subscriptions = new List<IEventSubscription>(Subscriptions);
            var navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
            var allEventData = navigationService.GetEventArrregatorDataByTypeAndVM("SelectCurrentDayEvent", VMName);
            if (allEventData != null)
            {
                // A null result from the lookup means no loop; otherwise every matching record is
                // unsubscribed and removed.
                foreach (var eventData in allEventData)
                {
                    var subscriptiontToken = eventData.Token as SubscriptionToken;
                    Unsubscribe(subscriptiontToken);
                    navigationService.RemoveEventData(eventData);
                }
            }
        }

    }
}
