// Stand-in for Prism's EventAggregator: one instance per event type, created on first request.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// Keeps one instance of each event type and gives each the synchronization context of the
    /// thread that created the aggregator, so that UI-thread subscriptions run there.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        /// <inheritdoc />
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    var created = new TEventType();
                    created.SynchronizationContext = _synchronizationContext;
                    _events[typeof(TEventType)] = created;
                    return created;
                }

                return (TEventType)existing;
            }
        }
    }
}
