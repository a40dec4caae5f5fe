/*
 * Serves view models through static properties. The static constructor registers design-time
 * services before any member runs, and Start resolves StartViewModel from the Unity container
 * fetched from the common service locator.
 */
using Unity;
using CommonServiceLocator;
using EvraTo.Framework.VesselsIntoMang.ViewModels;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.VesselsIntoMang.ViewModel
{
    class VesselsIntoMangViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            get
            {
                // The first read caches the container in the field.
                return _container ??
                   (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }
        static VesselsIntoMangViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        public static StartViewModel Start
        {
            get
            {
                return Container.Resolve<StartViewModel>();
            }
        }

        public static void Cleanup()
        {
        }

    }
}
