/*
 * Exposes the planned-maintenance view models as static properties, each of which asks a Unity
 * container for its type on every read. The container is fetched lazily from the common service
 * locator and cached in a static field. A static constructor runs once, before the first property
 * read. It prepares the container by running two setup helpers and mapping the
 * navigation-parameter transform interface. Because that constructor itself reads the container,
 * the service locator must already be configured when any member of this class is first touched.
 */
using CommonServiceLocator;
using Unity;

using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentGrouping;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LinkSpare;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel
{
    /// <summary>
    /// Holds no state besides the cached container, and every property below shares that one
    /// container.
    /// </summary>
    public static class ViewModelLocator
    {
        /// <summary>
        /// Starts null and is filled on the first read of Container; after that, every property
        /// reuses the same container for the life of the application domain.
        /// </summary>
        private static IUnityContainer _container = null;

        /// <summary>
        /// The first call resolves IUnityContainer from ServiceLocator.Current and stores it; later
        /// calls return the stored value without touching the locator again. If this throws while
        /// the static constructor is running, the runtime wraps it in a TypeInitializationException
        /// and every later use of this class fails the same way.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        /// <summary>
        /// Runs once per application domain, before the first access to any static property, so the
        /// setup below happens exactly once however many view models are resolved.
        /// </summary>
        static ViewModelLocator()
        {
            // Both setup calls run before the type mapping below and before any view model is
            // resolved through this class.
            RichTextBoxHelper.LoadWithoutMEF();
            ServiceRegistry.RegisterDesignTimeServices();
            // Maps the transform interface for a Task of PMSNavigationParameter to
            // ParameterTransform, so any type resolved through this container that takes that
            // interface as a dependency receives a ParameterTransform.
            Container.RegisterType<ITransform<System.Threading.Tasks.Task<PMSNavigationParameter>>, ParameterTransform>();
        }

        /// <summary>
        /// Each getter calls Resolve anew and caches nothing itself, so whether a read returns a
        /// fresh instance or a shared one depends on how the type is registered in the container.
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();
        public static JobResourceViewModel JobResource => Container.Resolve<JobResourceViewModel>();

        public static WorkBasketViewModel WorkBasket => Container.Resolve<WorkBasketViewModel>();
        public static ReportWorkDoneWizardViewModel ReportWorkDoneWizard => Container.Resolve<ReportWorkDoneWizardViewModel>();
        public static LinkSpareViewModel LinkSpare => Container.Resolve<LinkSpareViewModel>();
        public static JobsViewModel Jobs => Container.Resolve<JobsViewModel>();
        public static ComponentRotationListingViewModel ComponentRotation => Container.Resolve<ComponentRotationListingViewModel>();
        public static VesselOrdersViewModel VesselOrders => Container.Resolve<VesselOrdersViewModel>();
        public static VesselViewOrderDetailsViewModel ViewVesselOrder => Container.Resolve<VesselViewOrderDetailsViewModel>();
        public static ComponentGroupingViewModel ComponentGrouping=>Container.Resolve<ComponentGroupingViewModel>();

        public static SparesViewModel Spares => Container.Resolve<SparesViewModel>();
        public static InventoryUpdateLocationViewModel UpdateInventorybyLocation => Container.Resolve<InventoryUpdateLocationViewModel>();
        public static AddSparesDialogViewModel AddSparesDialog => Container.Resolve<AddSparesDialogViewModel>();
        public static UpdateWorkOrderDescriptionViewModel UpdateDescription => Container.Resolve<UpdateWorkOrderDescriptionViewModel>();
        public static SparesAddEditViewModel SparesAddEdit => Container.Resolve<SparesAddEditViewModel>();

        public static WorkOrderViewModel WorkOrder => Container.Resolve<WorkOrderViewModel>();

        public static MapJobWizardViewModel MapJob => Container.Resolve<MapJobWizardViewModel>();
        public static CopyDescriptionViewModel CopyDescription => Container.Resolve<CopyDescriptionViewModel>();
        public static SystemAreaTreeViewModel SystemAreaTree => Container.Resolve<SystemAreaTreeViewModel>();
        public static MapComponentViewModel MapComponent => Container.Resolve<MapComponentViewModel>();
        public static CloneResourceViewModel CloneResource => Container.Resolve<CloneResourceViewModel>();
        public static ReopenWorkOrderNavigationViewModel ReopenWorkOrder => Container.Resolve<ReopenWorkOrderNavigationViewModel>();
        public static AdjustStockViewModel AdjustStock => Container.Resolve<AdjustStockViewModel>();
        public static AddFuelParameterNavigationViewModel AddFuelParamter => Container.Resolve<AddFuelParameterNavigationViewModel>();
        public static EditCbmStandardsViewModel EditCbmStandards => Container.Resolve<EditCbmStandardsViewModel>();
        public static ReopenRescheduleDialogViewModel ReopenReschedule => Container.Resolve<ReopenRescheduleDialogViewModel>();
        public static DuplicateSpareViewModel DuplicateSpare => Container.Resolve<DuplicateSpareViewModel>();
        public static CreateRequisitionWizardViewModel CreateRequisition => Container.Resolve<CreateRequisitionWizardViewModel>();
        public static AddGoodsReceiptWizardViewModel AddGoodsReceipt => Container.Resolve<AddGoodsReceiptWizardViewModel>();
        public static WorkHistoryViewModel WorkHistory => Container.Resolve<WorkHistoryViewModel>();
        public static WorkHistoryDetailsViewModel WorkHistoryDetail => Container.Resolve<WorkHistoryDetailsViewModel>();
        public static InventoryUpdateByComponentViewModel InventoryUpdateByCondition => Container.Resolve<InventoryUpdateByComponentViewModel>();

        public static ManageLocationViewModel ManageLocationView => Container.Resolve<ManageLocationViewModel>();
        public static MapInventoryLocationViewModel MapInventoryLocationView => Container.Resolve<MapInventoryLocationViewModel>();
        public static SpareForecastStartViewModel SpareForecast => Container.Resolve<SpareForecastStartViewModel>();

        /// <summary>
        /// Resolves the concrete transform type directly, the same class mapped to the interface in
        /// the static constructor.
        /// </summary>
        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();
        /// <summary>
        /// Like the others, this property relies on the static constructor having run, which C#
        /// guarantees before its first read.
        /// </summary>
        public static LubeOilConsumptionDashboardViewModel LubeOilConsumptionDashboard => Container.Resolve<LubeOilConsumptionDashboardViewModel>();

    }
}
