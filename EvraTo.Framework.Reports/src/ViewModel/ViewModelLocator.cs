/*
 * Exposes the start view model to XAML by resolving it from a Unity container. The container is
 * fetched once through the common service locator. The static constructor registers design-time
 * services before the first access.
 */
using EvraTo.Framework.Common.Services;
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Reports.ViewModel
{
    public static class ViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }

        public static StartViewModel Start
        {
            get { return Container.Resolve<StartViewModel>(); }
        }

        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }
    }
}
