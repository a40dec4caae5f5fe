/*
 * Prism pub/sub event that carries a single selected inspection activity type, with a helper that
 * drops one view model's subscriptions by looking up their stored tokens in the navigation
 * service.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using CommonServiceLocator;
using Sdcontracts.Enums.Inspections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events
{
    public class ListFilterSelectionChangedEvent : PubSubEvent<InspectionActivityType>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            if (Subscriptions.Count <= 0)
            {
                return;
            }

            var subscriptions = new List<IEventSubscription>(Subscriptions);
            var navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
            // Records are looked up by the literal event name together with VMName, so only this
            // event's entries for that view model are touched.
            var allEventData = navigationService.GetEventArrregatorDataByTypeAndVM("ListFilterSelectionChangedEvent", VMName);
            if (allEventData != null)
            {
                foreach (var eventData in allEventData)
                {
                    // Unsubscribing comes before removing the record, so the token is still in
                    // hand when the subscription is dropped.
                    var subscriptiontToken = eventData.Token as SubscriptionToken;
                    Unsubscribe(subscriptiontToken);
                    navigationService.RemoveEventData(eventData);
                }
            }
        }

    }
}
