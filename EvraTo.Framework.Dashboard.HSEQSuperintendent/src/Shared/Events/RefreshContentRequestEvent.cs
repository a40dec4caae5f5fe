/*
 * Prism event carrying DashboardContentParameters, extended so a view model's earlier
 * subscriptions can be removed by name. ClearAllSubscriptions returns at once if nobody is
 * subscribed. Otherwise it fetches from the navigation service each recorded subscription for this
 * event and that view model name, unsubscribes it and deletes its record.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using CommonServiceLocator;
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events
{
    public class RefreshContentRequestEvent : PubSubEvent<DashboardContentParameters>
    {
        public void ClearAllSubscriptions(string VMName)
        {
            if (this.Subscriptions.Count > 0)
            {
                // subscriptions will be modified in the unsubcribe so we create our own list of subscribers
                var subscribers = new List<IEventSubscription>(Subscriptions);

                //get all evenaggregator details for this event and for this VMName
                INavigationService _navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
                var eventList = _navigationService.GetEventArrregatorDataByTypeAndVM(EventName.RefreshContentRequestEvent, VMName);
                if(eventList != null)
                {
                    foreach (var eventSubscription in eventList)
                    {
                        // Each record holds the token returned by Subscribe; unsubscribing by
                        // token removes exactly that one subscription.
                        var token = eventSubscription.Token as Microsoft.Practices.Prism.PubSubEvents.SubscriptionToken;
                        this.Unsubscribe(token);
                        _navigationService.RemoveEventData(eventSubscription);
                    }
                }
            }
        }
    }
}
