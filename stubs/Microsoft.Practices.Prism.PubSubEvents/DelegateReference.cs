// Stand-in for Prism's DelegateReference: holds a subscriber's delegate strongly or weakly.
using System;
using System.Reflection;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// Holds a delegate either strongly (keep-alive) or through a weak reference to its target,
    /// so that a subscription does not keep its subscriber alive.
    /// </summary>
    public class DelegateReference
    {
        private readonly Delegate _delegate;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        /// <summary>
        /// Creates a reference to <paramref name="delegate"/>.
        /// </summary>
        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null)
            {
                throw new ArgumentNullException(nameof(@delegate));
            }

            if (keepReferenceAlive || @delegate.Target == null)
            {
                _delegate = @delegate;
            }
            else
            {
                _weakTarget = new WeakReference(@delegate.Target);
                _method = @delegate.GetMethodInfo();
                _delegateType = @delegate.GetType();
            }
        }

        /// <summary>
        /// The delegate, or null when its target has been collected.
        /// </summary>
        public Delegate Target
        {
            get
            {
                if (_delegate != null)
                {
                    return _delegate;
                }

                var target = _weakTarget.Target;
                return target == null ? null : _method.CreateDelegate(_delegateType, target);
            }
        }
    }
}
