/*
 * Prism publish/subscribe event carrying a single inspection activity type. ClearAllSubscription
 * looks up the navigation service through the service locator and takes the event records stored
 * for the given view model. For each record it unsubscribes the saved token and then removes that
 * record.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Inspections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events
{
    public class ListFilterSelectionChangedEvent: PubSubEvent<InspectionActivityType>
    {
        public void ClearAllSubscription(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                List<IEventSubscription> currentSubscriptions = new List<IEventSubscription>(Subscriptions);

                INavigationService navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();

                // A null result means nothing is stored for this view model, and the loop below is
                // skipped.
                List<EventAggregatorData> listOfEventDataToRemove = navigationService.GetEventArrregatorDataByTypeAndVM(nameof(ListFilterSelectionChangedEvent), VMName);

                if (listOfEventDataToRemove != null)
                {
                    foreach (var eventData in listOfEventDataToRemove)
                    {
                        // The token is stored untyped in the record and cast back here before
                        // being unsubscribed.
                        SubscriptionToken subscriptionToken = eventData.Token as SubscriptionToken;

                        Unsubscribe(subscriptionToken);
                        navigationService.RemoveEventData(eventData);
                    }
                }
            }
        }
    }
}
