/*
 * Exposes view models and a parameter converter as static properties for bindings, resolving each
 * one from a Unity container obtained from the common service locator.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.PCInventory.ViewModel.Start;

namespace EvraTo.Framework.PCInventory.ViewModel
{
    public class PCInventoryViewModelLocator
    {
        /// <summary>
        /// The first read fetches the container from the service locator and stores it, and later
        /// reads reuse it, so the locator must be configured before any property here is used.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
        private static IUnityContainer _container;

        public static PcInventoryStartViewModel PCInventoryItemViewModel
        {
            get { return Container.Resolve<PcInventoryStartViewModel>(); }
        }
        
        public static PcInventoryStartViewModel PCInventoryStartViewModel
        {
            get { return Container.Resolve<PcInventoryStartViewModel>(); }
        }
        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();


    }
}
