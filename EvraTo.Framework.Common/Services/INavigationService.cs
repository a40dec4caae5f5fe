using System.Collections.Generic;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Keeps the event-aggregator subscriptions that view models made, so that an event can drop those
    /// of one view model.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Gets or sets the navigation context the user works in (the shell's active tab).
        /// </summary>
        INavigationContext ActiveContext { get; set; }

        /// <summary>
        /// Records a subscription.
        /// </summary>
        void AddEventData(EventAggregatorData eventData);

        /// <summary>
        /// Gets the subscriptions recorded for <paramref name="eventName"/> by <paramref name="viewModelName"/>.
        /// </summary>
        List<EventAggregatorData> GetEventArrregatorDataByTypeAndVM(string eventName, string viewModelName);

        /// <summary>
        /// Removes a recorded subscription.
        /// </summary>
        void RemoveEventData(EventAggregatorData eventData);
    }
}
