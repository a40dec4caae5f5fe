// Stand-in for the DevExpress MVVM library's ServiceContainer: services kept in registration order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public class ServiceContainer : IServiceContainer
    {
        private readonly List<object> _services = new List<object>();

        public void RegisterService(object service)
        {
            if (service == null)
                throw new ArgumentNullException(nameof(service));
            if (!_services.Contains(service))
                _services.Add(service);
        }

        /// <summary>
        /// Only this list is searched; DevExpress can also search parent view models.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return _services.OfType<T>().FirstOrDefault();
        }
    }
}
