/*
 * Gives views their view models by resolving them from the Unity container, which is taken from
 * the common service locator on first use and then cached; the static constructor registers
 * design-time services first.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PositionList.ViewModel
{
    /// <summary>
    /// Takes care of giving all View Models connection to services.</summary>
    // ReSharper disable once InconsistentNaming
    public static class ViewModelLocator
    {
        /// <summary>
        /// Resolves on every access; the instance's lifetime follows its container registration.
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        private static IUnityContainer _container;

        private static IUnityContainer Container { 
            get
            {
                // Looked up only once; later accesses reuse the cached container.
                if (_container == null)
                {
                    _container = ServiceLocator.Current.GetInstance<IUnityContainer>();
                }
                return _container;
        }
    } 

        static ViewModelLocator()
        {
            // Runs before the first use of any member of this class.
            ServiceRegistry.RegisterDesignTimeServices();
        }
    }
}
