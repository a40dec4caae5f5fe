/*
 * Prism publish/subscribe event whose payload is an untyped object. ClearAllSubscription asks the
 * navigation service for records keyed by this event's class name and the given view model name.
 * For each record it unsubscribes the saved token and then deletes the record, in list order.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Inspections;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events
{
    public class SelectCurrentDayEvent : PubSubEvent<Object>
    {
        public void ClearAllSubscription(string VMName)
        {
            // Without subscribers the navigation service is never queried.
            if (Subscriptions.Count > 0)
            {
                List<IEventSubscription> currentSubscriptions = new List<IEventSubscription>(Subscriptions);

                INavigationService navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();

                List<EventAggregatorData> listOfEventDataToRemove = navigationService.GetEventArrregatorDataByTypeAndVM(nameof(SelectCurrentDayEvent), VMName);

                if (listOfEventDataToRemove != null)
                {
                    foreach (var eventData in listOfEventDataToRemove)
                    {
                        SubscriptionToken subscriptionToken = eventData.Token as SubscriptionToken;

                        // Unsubscribing comes before removing the record, so each token is
                        // released before its bookkeeping entry is deleted.
                        Unsubscribe(subscriptionToken);
                        navigationService.RemoveEventData(eventData);
                    }
                }
            }
        }
    }
}
