/*
 * Prism event carrying a string, separate from VesselSelectionChangedEvent so it has its own
 * subscriber list and its own registry name. ClearAllSubscriptions removes the subscriptions
 * recorded for one view model. When any subscription exists, it fetches the records for this event
 * name and the view model name from the navigation service, unsubscribes each stored token and
 * deletes each record.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using CommonServiceLocator;
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events
{
    public class VesselSelectionChangedOrderStatusEvent : PubSubEvent<string>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            if (this.Subscriptions.Count > 0)
            {
                // subscriptions will be modified in the unsubcribe so we create our own list of subscribers
                var subscribers = new List<IEventSubscription>(Subscriptions);

                //get all evenaggregator details for this event and for this VMName
                INavigationService _navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
                var eventList = _navigationService.GetEventArrregatorDataByTypeAndVM(EventName.VesselSelectionChangedOrderStatusEvent, VMName);
                if(eventList != null)
                {
                    foreach (var eventSubscription in eventList)
                    {
                        var token = eventSubscription.Token as Microsoft.Practices.Prism.PubSubEvents.SubscriptionToken;
                        // Records belonging to other view models for this event stay subscribed.
                        this.Unsubscribe(token);
                        _navigationService.RemoveEventData(eventSubscription);
                    }
                }
            }
        }
    }
}
