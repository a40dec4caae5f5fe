// Stand-in for Prism's CompositePresentationEvent<T>: the older name of PubSubEvent<T>.
using Microsoft.Practices.Prism.PubSubEvents;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// An event carrying a payload; behaves as <see cref="PubSubEvent{TPayload}"/>.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : PubSubEvent<TPayload>
    {
    }
}
