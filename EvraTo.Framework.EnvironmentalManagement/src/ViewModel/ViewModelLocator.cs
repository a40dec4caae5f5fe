/*
 * Exposes the module's view models as static properties so bindings can reach them, with each
 * property asking a Unity container for its type. The container is fetched from the common service
 * locator on first use and then cached. The static constructor runs before any member is first
 * used, so its registrations are in place before any property resolves.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
//ViewModel
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.LogbookSetup;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public static class ViewModelLocator
    {
        /// <summary>
        /// Null until Container is first read, and then holds the instance from the service
        /// locator.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Reads ServiceLocator.Current only once; later reads return the cached field. A locator
        /// without an IUnityContainer makes the first read fail.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        /// <summary>
        /// Gets the landing.
        /// </summary>
        /// <value>The landing.</value>
        public static LandingPageViewModel LandingPage => Container.Resolve<LandingPageViewModel>();

        /// <summary>
        /// Gets the map shape file.
        /// </summary>
        /// <value>The map shape file.</value>
        public static MapShapeFileViewModel MapShapeFile => Container.Resolve<MapShapeFileViewModel>();

        /// <summary>
        /// These getters store nothing, so each binding read calls Resolve again. Whether that
        /// gives a new or a shared instance depends on how the container registers the type.
        /// </summary>
        public static AddEditSewageDischargeViewModel AddEditSewageDischarge => Container.Resolve<AddEditSewageDischargeViewModel>();

        public static AddEditGarbageDischargeViewModel AddEditGarbageDischarge => Container.Resolve<AddEditGarbageDischargeViewModel>();

        public static AddAccidentalOrExceptionalDischargeViewModel AddAccidentalOrExceptionalDischarge => Container.Resolve<AddAccidentalOrExceptionalDischargeViewModel>();

        public static AddEditGarbageBulkDischargesViewModel AddEditGarbageBulkDischarges => Container.Resolve<AddEditGarbageBulkDischargesViewModel>();

        public static InadequacyDialogViewModel InadequacyDialog => Container.Resolve<InadequacyDialogViewModel>();

        public static AddEditInadequacyDialogViewModel AddInadequacyDialog => Container.Resolve<AddEditInadequacyDialogViewModel>();

        public static AddEditInadequacyMarpolDialogViewModel AddEditInadequacyMarpolDialog => Container.Resolve<AddEditInadequacyMarpolDialogViewModel>();

        public static InadequacySummaryViewModel InadequacySummary => Container.Resolve<InadequacySummaryViewModel>();

        /// <summary>
        /// Gets the eumrv start view.
        /// </summary>
        /// <value>The eumrv start view.</value>
        public static EUMRVStartViewModel EUMRVStartView => Container.Resolve<EUMRVStartViewModel>();

        public static LogbookSetupViewModel LogbookSetupView => Container.Resolve<LogbookSetupViewModel>();

        /// The initialize.
        static ViewModelLocator()
        {
            // Runs before the container is read for the first time, so the locator is consulted
            // only after this call.
            ServiceRegistry.RegisterDesignTimeServices();
            // Maps the transform interface to ParameterTransform, so code resolving
            // ITransform<Task<EnvironmentalManagementParameter>> receives this implementation.
            Container.RegisterType<ITransform<Task<EnvironmentalManagementParameter>>, ParameterTransform>();
        }

        /// <summary>
        /// Gets the parameter transform.
        /// </summary>
        /// <value>The parameter transform.</value>
        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();
    }
}
