using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Keeps the recorded event-aggregator subscriptions of the view models.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly List<EventAggregatorData> _eventData = new List<EventAggregatorData>();

        /// <inheritdoc />
        public INavigationContext ActiveContext { get; set; }

        /// <inheritdoc />
        public void AddEventData(EventAggregatorData eventData)
        {
            if (eventData == null)
            {
                throw new ArgumentNullException(nameof(eventData));
            }

            lock (_eventData)
            {
                _eventData.Add(eventData);
            }
        }

        /// <inheritdoc />
        public List<EventAggregatorData> GetEventArrregatorDataByTypeAndVM(string eventName, string viewModelName)
        {
            lock (_eventData)
            {
                return _eventData.Where(e => string.Equals(e.EventName, eventName, StringComparison.Ordinal)
                    && string.Equals(e.ViewModelName, viewModelName, StringComparison.Ordinal)).ToList();
            }
        }

        /// <inheritdoc />
        public void RemoveEventData(EventAggregatorData eventData)
        {
            lock (_eventData)
            {
                _eventData.Remove(eventData);
            }
        }
    }
}
