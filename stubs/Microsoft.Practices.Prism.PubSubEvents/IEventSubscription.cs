// Stand-in for Prism's IEventSubscription: one subscriber as an event stores it.
using System;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// A stored subscription.
    /// </summary>
    public interface IEventSubscription
    {
        /// <summary>
        /// The token that identifies this subscription.
        /// </summary>
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// Returns the action that delivers a publication, or null when the subscriber is gone.
        /// </summary>
        Action<object[]> GetExecutionStrategy();
    }
}
