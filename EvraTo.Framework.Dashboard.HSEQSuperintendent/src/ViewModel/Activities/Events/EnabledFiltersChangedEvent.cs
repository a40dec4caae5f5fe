/*
 * Prism pub/sub event that carries a set of inspection activity types, with a helper that removes
 * the subscriptions made by one view model, using token records the navigation service keeps.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using CommonServiceLocator;
using Sdcontracts.Enums.Inspections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events
{
    public class EnabledFiltersChangedEvent : PubSubEvent<IEnumerable<InspectionActivityType>>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            // With no live subscriptions it returns at once, and any stored records for VMName
            // stay in the navigation service.
            if (Subscriptions.Count <= 0)
            {
                return;
            }

            var subscriptions = new List<IEventSubscription>(Subscriptions);
            var navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
            var allEventData = navigationService.GetEventArrregatorDataByTypeAndVM("EnabledFiltersChangedEvent", VMName);
            if (allEventData != null)
            {
                // Each record is unsubscribed through its token and then removed, so a later call
                // for the same view model finds none.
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
