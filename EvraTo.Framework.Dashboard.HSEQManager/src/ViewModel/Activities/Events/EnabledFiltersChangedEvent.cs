/*
 * Prism publish/subscribe event carrying a sequence of inspection activity types. Its helper drops
 * the subscriptions that one view model recorded with the navigation service: it fetches those
 * records, unsubscribes each stored token, then deletes the record.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Inspections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events
{
    public class EnabledFiltersChangedEvent : PubSubEvent<IEnumerable<InspectionActivityType>>
    {
        public void ClearAllSubscription(string VMName)
        {
            // With no current subscribers the method returns at once and leaves any stored records
            // untouched.
            if (Subscriptions.Count > 0)
            {
                List<IEventSubscription> currentSubscriptions = new List<IEventSubscription>(Subscriptions);

                INavigationService navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();

                // Records match on the class name from nameof plus VMName, so they must be stored
                // under this exact type name.
                List<EventAggregatorData> listOfEventDataToRemove = navigationService.GetEventArrregatorDataByTypeAndVM(nameof(EnabledFiltersChangedEvent), VMName);

                if (listOfEventDataToRemove != null)
                {
                    foreach (var eventData in listOfEventDataToRemove)
                    {
                        SubscriptionToken subscriptionToken = eventData.Token as SubscriptionToken;

                        Unsubscribe(subscriptionToken);
                        navigationService.RemoveEventData(eventData);
                    }
                }
            }
        }
    }
}
