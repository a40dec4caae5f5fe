/*
 * Prism event whose payload is a string, plus a cleanup method that removes only the subscriptions
 * recorded for one view model name. The navigation service keeps a registry of subscription tokens
 * keyed by event and view model. ClearAllSubscriptions reads the matching entries, unsubscribes
 * each token from this event and erases the entry, and does no work while the event has no
 * subscriptions.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using CommonServiceLocator;
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events
{
    public class NavigateToDashboardContentEvent : PubSubEvent<string>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            if (this.Subscriptions.Count > 0)
            {
                // subscriptions will be modified in the unsubcribe so we create our own list of subscribers
                var subscribers = new List<IEventSubscription>(Subscriptions);

                //get all evenaggregator details for this event and for this VMName
                INavigationService _navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
                var eventList = _navigationService.GetEventArrregatorDataByTypeAndVM(EventName.NavigateToDashboardContentEvent, VMName);
                if(eventList != null)
                {
                    foreach (var eventSubscription in eventList)
                    {
                        var token = eventSubscription.Token as Microsoft.Practices.Prism.PubSubEvents.SubscriptionToken;
                        // Token and registry entry are removed together so the two stay in step.
                        this.Unsubscribe(token);
                        _navigationService.RemoveEventData(eventSubscription);
                    }
                }
            }
        }
    }
}
