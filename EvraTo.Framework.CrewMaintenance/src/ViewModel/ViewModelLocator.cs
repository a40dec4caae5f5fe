/*
 * Gives static access to the view models of the crew maintenance screens, such as for XAML
 * bindings. Each property asks a Unity container to resolve its type on every read. Whether a read
 * returns a new or a shared instance therefore depends on how the container registered that type.
 * The container is fetched once from the common service locator on first use and kept in a static
 * field. The locator must be set up before any property here is read. The static constructor runs
 * the design-time service registrations once, before any member of the class is first used.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.SalaryTransferLetterMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer;

namespace EvraTo.Framework.CrewMaintenance.ViewModel
{
    public static class ViewModelLocator
    {
        private static IUnityContainer _container;
        /// <summary>
        /// The first read stores the container. Later reads reuse that instance even if the service
        /// locator is set up again afterwards.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        /// <summary>
        /// This is resolved afresh on each read, so repeated bindings to it may get separate
        /// instances unless the container registers the type as shared.
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        /// <summary>
        /// The language runs this once, before the first static member is accessed, so the
        /// registrations exist before any property resolves a view model.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        public static RankMaintainerStartViewModel RankMaintainerStartView => Container.Resolve<RankMaintainerStartViewModel>();
        public static ContractMaintainerStartViewModel ContractMaintainerStartView => Container.Resolve<ContractMaintainerStartViewModel>();
        public static TravelCostMaintainerStartViewModel TravelCostMaintainerStartView => Container.Resolve<TravelCostMaintainerStartViewModel>();
        public static TravelCostMaintainerCopyStartViewModel TravelCostMaintainerCopyStartView => Container.Resolve<TravelCostMaintainerCopyStartViewModel>();
        public static PayscaleTemplateMaintainerStartViewModel PayscaleTemplateMaintainerStartView => Container.Resolve<PayscaleTemplateMaintainerStartViewModel>();
        public static DocumentMaintainerStartViewModel DocumentMaintainerStartView => Container.Resolve<DocumentMaintainerStartViewModel>();
        public static AttributeMaintainerStartViewModel AttributeMaintainerStartView => Container.Resolve<AttributeMaintainerStartViewModel>();
        public static WageScaleMaintainerStartViewModel WageScaleMaintainerStartView => Container.Resolve<WageScaleMaintainerStartViewModel>();
        public static ContractTemplateMaintainerStartViewModel ContractTemplateMaintainerStartView => Container.Resolve<ContractTemplateMaintainerStartViewModel>();
        /// <summary>
        /// The property name is spelled differently from its type name; bindings must use the
        /// property name exactly as written here.
        /// </summary>
        public static CrewPoolVesselConfigurationStartViewModel CrewPoolVessalConfigurationStartView => Container.Resolve<CrewPoolVesselConfigurationStartViewModel>();
        public static PlanningFleetMaintainerStartViewModel PlanningFleetMaintainerStartView => Container.Resolve<PlanningFleetMaintainerStartViewModel>();
        public static EngineCategoryMaintainerStartViewModel EngineCategoryMaintainerStartView => Container.Resolve<EngineCategoryMaintainerStartViewModel>();
        /// <summary>
        /// Resolution fails if the container cannot construct the requested type or its
        /// dependencies.
        /// </summary>
        public static SalaryTransferLetterMaintainerStartViewModel SalaryTransferLetterMaintainerStartView => Container.Resolve<SalaryTransferLetterMaintainerStartViewModel>();

    }
}
