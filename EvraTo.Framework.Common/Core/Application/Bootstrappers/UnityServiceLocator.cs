using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Common.Core.Application.Bootstrappers
{
    /// <summary>
    /// Adapts the Unity container to the common service locator, so that
    /// <c>ServiceLocator.Current.GetInstance&lt;T&gt;()</c> resolves from the container.
    /// </summary>
    public class UnityServiceLocator : ServiceLocatorImplBase
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Creates the adapter over <paramref name="container"/>.
        /// </summary>
        public UnityServiceLocator(IUnityContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <inheritdoc />
        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.Resolve(serviceType, key);
        }

        /// <inheritdoc />
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.ResolveAll(serviceType);
        }
    }
}
