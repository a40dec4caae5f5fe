using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Overview;
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// This class contains static references to the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        private static IUnityContainer _container;

        /// <summary>
        /// The Unity container is looked up once on first use and reused afterwards, so the service
        /// locator has to be configured before any binding reads these properties.
        /// </summary>
        private static IUnityContainer Container => _container ??= ServiceLocator.Current.GetInstance<IUnityContainer>();

        /// <summary>
        /// Each property access resolves through Unity, which returns a new instance for each read
        /// unless the type is registered with a shared lifetime.
        /// </summary>
        public static StartViewModel StartViewModel => Container.Resolve<StartViewModel>();


        public static OverviewViewModel OverviewViewModel => Container.Resolve<OverviewViewModel>();

        public static OfficeTileViewModel OfficeTileViewModel => Container.Resolve<OfficeTileViewModel>();
    }
}
