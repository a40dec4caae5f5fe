// Stand-in for Prism's SubscriptionToken: identifies one subscription so it can be removed.
using System;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// Identifies a subscription; disposing it unsubscribes.
    /// </summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _token = Guid.NewGuid();
        private Action<SubscriptionToken> _unsubscribeAction;

        /// <summary>
        /// Creates a token that calls <paramref name="unsubscribeAction"/> when disposed.
        /// </summary>
        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction)
        {
            _unsubscribeAction = unsubscribeAction;
        }

        /// <inheritdoc />
        public bool Equals(SubscriptionToken other)
        {
            return other != null && _token.Equals(other._token);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return _token.GetHashCode();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _unsubscribeAction?.Invoke(this);
            _unsubscribeAction = null;
        }
    }
}
