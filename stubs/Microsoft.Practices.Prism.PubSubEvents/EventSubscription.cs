// Stand-in for Prism's EventSubscription<T>: a subscriber's action, filter and thread option.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// One subscription: calls the action when the filter accepts the payload, on the chosen thread.
    /// </summary>
    public class EventSubscription<TPayload> : IEventSubscription
    {
        private readonly DelegateReference _actionReference;
        private readonly DelegateReference _filterReference;
        private readonly ThreadOption _threadOption;
        private readonly SynchronizationContext _context;

        /// <summary>
        /// Creates a subscription.
        /// </summary>
        public EventSubscription(DelegateReference actionReference, DelegateReference filterReference, ThreadOption threadOption, SynchronizationContext context)
        {
            _actionReference = actionReference ?? throw new ArgumentNullException(nameof(actionReference));
            _filterReference = filterReference;
            _threadOption = threadOption;
            _context = context;
        }

        /// <inheritdoc />
        public SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// The subscriber's action, or null when it is gone.
        /// </summary>
        public Action<TPayload> Action
        {
            get { return (Action<TPayload>)_actionReference.Target; }
        }

        /// <inheritdoc />
        public Action<object[]> GetExecutionStrategy()
        {
            var action = Action;
            if (action == null)
            {
                return null;
            }

            Predicate<TPayload> filter = null;
            if (_filterReference != null)
            {
                filter = (Predicate<TPayload>)_filterReference.Target;
                if (filter == null)
                {
                    return null;
                }
            }

            return arguments =>
            {
                var payload = arguments != null && arguments.Length > 0 && arguments[0] != null ? (TPayload)arguments[0] : default(TPayload);
                if (filter == null || filter(payload))
                {
                    Invoke(action, payload);
                }
            };
        }

        private void Invoke(Action<TPayload> action, TPayload payload)
        {
            switch (_threadOption)
            {
                case ThreadOption.BackgroundThread:
                    Task.Run(() => action(payload));
                    break;
                case ThreadOption.UIThread:
                    // With no context, or when already running on that context, this stub calls
                    // the action at once, synchronously. Prism's UI-thread subscription always
                    // posts to the context instead, so there the action runs later, after Publish
                    // returns.
                    if (_context != null && SynchronizationContext.Current != _context)
                    {
                        _context.Post(_ => action(payload), null);
                    }
                    else
                    {
                        action(payload);
                    }

                    break;
                default:
                    action(payload);
                    break;
            }
        }
    }
}
