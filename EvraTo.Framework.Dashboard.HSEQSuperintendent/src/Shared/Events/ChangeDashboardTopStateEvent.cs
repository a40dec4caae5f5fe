/*
 * Prism event carrying a bool, with a helper that drops the subscriptions a named view model
 * registered for it. ClearAllSubscriptions does nothing when the event has no subscribers.
 * Otherwise it asks the navigation service for the records stored under this event's name and the
 * given view model name, then unsubscribes each stored token and deletes that record.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using CommonServiceLocator;
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events
{
    public class ChangeDashboardTopStateEvent : PubSubEvent<bool>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            if (this.Subscriptions.Count > 0)
            {
                // subscriptions will be modified in the unsubcribe so we create our own list of subscribers
                var subscribers = new List<IEventSubscription>(Subscriptions);

                //get all evenaggregator details for this event and for this VMName
                INavigationService _navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
                // A null result means nothing was recorded, so nothing is removed.
                var eventList = _navigationService.GetEventArrregatorDataByTypeAndVM(EventName.ChangeDashboardTopStateEvent, VMName);
                if(eventList != null)
                {
                    foreach (var eventSubscription in eventList)
                    {
                        var token = eventSubscription.Token as Microsoft.Practices.Prism.PubSubEvents.SubscriptionToken;
                        this.Unsubscribe(token);
                        _navigationService.RemoveEventData(eventSubscription);
                    }
                }
            }
        }
    }
}
