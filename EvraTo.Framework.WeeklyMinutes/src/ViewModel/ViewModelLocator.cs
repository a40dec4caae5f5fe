/*
 * Static entry point that XAML can bind to for view models resolved from the shared Unity
 * container.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Runs once before the first use of any member, so design-time services are registered
        /// before anything is resolved.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static IUnityContainer _container;

        /// <summary>
        /// Looks up the container from the service locator on first access and reuses it after
        /// that.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        public static WeeklyMinutesStartViewModel Start => Container.Resolve<WeeklyMinutesStartViewModel>();
        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();

    }
}
