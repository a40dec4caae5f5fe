/*
 * Gives static, property-based access to the maintainer view models by resolving each one from a
 * Unity container. The static constructor registers design-time services once, before any member
 * is first used. The container is looked up from the common service locator on first use and then
 * cached. Each property read calls Resolve again.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer;
using EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer;


namespace EvraTo.Framework.ProcurementTOM.ViewModel
{
    public static class ViewModelLocator
    {
        #region Constructor

        /// <summary>
        /// A static constructor runs once, before the first access to any static member, so
        /// registration always happens before the container is read.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// Holds the container; it stays null until Container is first read.
        /// </summary>
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            get
            {
                // Lazily fetches and caches the container, so ServiceLocator.Current must be set
                // before the first property read.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Whether repeated reads share an instance depends on the container's registration; an
        /// unregistered concrete type gets a new instance each time.
        /// </summary>
        public static InventorySystemAreaViewModel InventorySystemAreaView
        {
            get
            {
                return Container.Resolve<InventorySystemAreaViewModel>();
            }
        }
        public static InventoryPartsViewModel InventoryPartsView
        {
            get
            {
                return Container.Resolve<InventoryPartsViewModel>();
            }
        }
        public static CategoryMaintainerViewModel CategoryMaintainerView
        {
            get
            {
                return Container.Resolve<CategoryMaintainerViewModel>();
            }
        }
        public static RoleMaintainerViewModel RoleMaintainerView
        {
            get
            {
                return Container.Resolve<RoleMaintainerViewModel>();
            }
        }

        #endregion

        public static TypeMaintainerViewModel TypeMaintainerView
        {
            get
            {
                return Container.Resolve<TypeMaintainerViewModel>();
            }
        }


    }
}
