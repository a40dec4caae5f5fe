/*
 * Declares Prism pub-sub events for the dashboard, each carrying a string, bool,
 * DashboardContentParameters or NavigateToDashboardContent payload, plus a cleanup method that
 * detaches one view model's handlers. Every cleanup method follows the same path: it resolves the
 * navigation service from the service locator, asks it for the records stored under the event's
 * own type name and the given view model name, unsubscribes each record's token from this event
 * and deletes the record. It only finds handlers whose tokens were recorded with the navigation
 * service when they subscribed.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using CommonServiceLocator;
using EvraTo.Framework.Dashboard.HSEQManager.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.Events
{
    /// <summary>
    /// Each ClearAllSubscription in this file removes only the subscriptions recorded with the
    /// navigation service under this event's name and the given view model name; others stay.
    /// </summary>
    public class VesselSelectionChangedEvent : PubSubEvent<string>
    {
        /// <summary>
        /// Pass the view model name used when the tokens were recorded. For example,
        /// ClearAllSubscription("VesselListVM") unsubscribes only tokens stored under
        /// ("VesselSelectionChangedEvent", "VesselListVM"), so another view model listening to the
        /// same event keeps receiving vessel changes.
        /// </summary>
        public void ClearAllSubscription(string VMName)
        {
            // With no live subscriptions, stored records for this view model are left in place.
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                // The navigation service is resolved on every call, so ServiceLocator.Current must
                // already have a provider with INavigationService registered before any cleanup
                // runs.
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                // The lookup key is a string literal, not derived from the type, so renaming this
                // class leaves the key unchanged and it must keep matching the string used when
                // the records were stored.
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("VesselSelectionChangedEvent", VMName);
                // A null result means nothing is stored for this event and view model, and the
                // method ends without unsubscribing anything.
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        // A record whose token is not a SubscriptionToken passes null to
                        // Unsubscribe.
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        // PubSubEvent's Unsubscribe removes the subscription whose token matches,
                        // which detaches that handler from this event only.
                        Unsubscribe(token);
                        // Removes the record too, so the same token is not processed twice on a
                        // later clear.
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    public class VesselSelectionChangedOrderStatusEvent : PubSubEvent<string>
    {
        /// <summary>
        /// Same steps as VesselSelectionChangedEvent's method, but records are looked up under
        /// "VesselSelectionChangedOrderStatusEvent", so order-status handlers and plain
        /// vessel-selection handlers of one view model are cleared independently.
        /// </summary>
        public void ClearAllSubscription(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                // This key must match the string used when order-status subscriptions were
                // recorded, or nothing is found.
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("VesselSelectionChangedOrderStatusEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The payload is a bool, passed unchanged to every subscriber.
    /// </summary>
    public class ChangeDashboardTopStateEvent : PubSubEvent<bool>
    {
        /// <summary>
        /// Named in the plural here, unlike the vessel events, so callers must use
        /// ClearAllSubscriptions for this event.
        /// </summary>
        public void ClearAllSubscriptions(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                // Records are matched on "ChangeDashboardTopStateEvent" together with the view
                // model name.
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("ChangeDashboardTopStateEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    public class NavigateInspectionChartMinToMaxEvent : PubSubEvent<string>
    {
        /// <summary>
        /// Clears only the handlers that the given view model recorded under
        /// "NavigateInspectionChartMinToMaxEvent"; the string payload type plays no part in the
        /// lookup.
        /// </summary>
        public void ClearAllSubscription(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("NavigateInspectionChartMinToMaxEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Shares the DashboardContentParameters payload with RefreshAllRequestEvent and
    /// RefreshDashboardContentEvent, yet each stores its records under its own name, so clearing
    /// one leaves the others subscribed.
    /// </summary>
    public class RefreshContentRequestEvent : PubSubEvent<DashboardContentParameters>
    {
        /// <summary>
        /// Singular name, whereas the other two refresh events expose ClearAllSubscriptions.
        /// </summary>
        public void ClearAllSubscription(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("RefreshContentRequestEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    public class RefreshAllRequestEvent : PubSubEvent<DashboardContentParameters>
    {
        /// <summary>
        /// Removes only tokens recorded under "RefreshAllRequestEvent"; a view model subscribed to
        /// several refresh events needs one cleanup call per event.
        /// </summary>
        public void ClearAllSubscriptions(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("RefreshAllRequestEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tiles subscribe to this in their base constructor; its records are stored under
    /// "RefreshDashboardContentEvent".
    /// </summary>
    public class RefreshDashboardContentEvent : PubSubEvent<DashboardContentParameters>
    {
        /// <summary>
        /// After this call the given view model's handlers no longer receive
        /// RefreshDashboardContentEvent publications, provided their tokens were recorded for that
        /// view model name.
        /// </summary>
        public void ClearAllSubscriptions(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("RefreshDashboardContentEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Its payload names the content and view to navigate to.
    /// </summary>
    public class NavigateToDashboardContentEvent : PubSubEvent<NavigateToDashboardContent>
    {
        /// <summary>
        /// Removes the given view model's navigation handlers, after which publishing this event no
        /// longer reaches them.
        /// </summary>
        public void ClearAllSubscriptions(string VMName)
        {
            if (Subscriptions.Count > 0)
            {
                var subscriptions = new List<IEventSubscription>(Subscriptions);
                var navServices = ServiceLocator.Current.GetInstance<INavigationService>();
                // Records are matched on "NavigateToDashboardContentEvent"; a view model name that
                // was never recorded matches nothing.
                List<EventAggregatorData> eventAggDataSubscriptions = navServices.GetEventArrregatorDataByTypeAndVM("NavigateToDashboardContentEvent", VMName);
                if (eventAggDataSubscriptions != null)
                {
                    foreach (EventAggregatorData eventAggregatorData in eventAggDataSubscriptions)
                    {
                        SubscriptionToken token = eventAggregatorData.Token as SubscriptionToken;
                        Unsubscribe(token);
                        navServices.RemoveEventData(eventAggregatorData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain data holder with no validation: either key may be null or empty, and subscribers
    /// decide how to use them.
    /// </summary>
    public class NavigateToDashboardContent
    {
        public string ContentKey { get; set; }
        public string ViewKey { get; set; }
    }
}
