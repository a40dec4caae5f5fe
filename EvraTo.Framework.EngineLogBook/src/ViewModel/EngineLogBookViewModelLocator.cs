using GalaSoft.MvvmLight.Ioc;

using CommonServiceLocator;
using Unity;

using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EngineLogBook.ViewModel
{
    /// <summary>
    /// This class contains static references to all of the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    internal static class EngineLogBookViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            // Resolved lazily on first use, so the service locator provider must be set before
            // this property is read.
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }

        static EngineLogBookViewModelLocator()
        {
            // Runs once, before any member of this static class is first used, so design-time
            // services exist before the Start view model is resolved.
            ServiceRegistry.RegisterDesignTimeServices();
        }

        public static Start.EngineLogBookStartViewModel Start
        {
            // Each read asks the locator again, so whether callers share one instance depends on
            // how the type is registered.
            get { return ServiceLocator.Current.GetInstance<Start.EngineLogBookStartViewModel>(); }
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
            // Reads Start twice, which resolves from the locator twice.
            if (Start != null)
            {
                Start.Cleanup();
            }
        }
    }
}
