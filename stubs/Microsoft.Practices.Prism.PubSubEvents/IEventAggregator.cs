// Stand-in for Prism's IEventAggregator: hands out one shared event instance per event type.
namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// Gives access to the events that publishers and subscribers share.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gets the single instance of <typeparamref name="TEventType"/>, creating it on first use.
        /// </summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
