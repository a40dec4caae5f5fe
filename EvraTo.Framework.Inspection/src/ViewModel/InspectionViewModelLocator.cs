/*
 * Exposes inspection view models and the parameter transform as static properties resolved from a
 * Unity container, which is fetched lazily through the common service locator. A static
 * constructor registers the transform implementation before any property is read.
 */
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Inspection.ViewModel.Start;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent;
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Inspection.ViewModel
{
    public class InspectionViewModelLocator
    {
        #region Data

        private static IUnityContainer _container;
        #endregion

        #region Constructor
        static InspectionViewModelLocator()
        {
            // Runs once before the first property access, so resolving the ITransform for the
            // start-parameter task yields ParameterTransform; reading Container here also triggers
            // the service locator lookup.
            Container.RegisterType<ITransform<System.Threading.Tasks.Task<EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters>>, ParameterTransform>();
        }
        #endregion
        
        #region Inspection View Model.

        public static DashboardViewModel DashboardViewModels => Container.Resolve<DashboardViewModel>();

        /// <summary>
        /// This property and the next both resolve StartViewModel; whether they share an instance
        /// depends on how the container registers that type.
        /// </summary>
        public static StartViewModel InspectionItemViewModel => Container.Resolve<StartViewModel>();

        public static StartViewModel InspectionSartViewModel => Container.Resolve<StartViewModel>();

        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();

        public static InspectionComponentStartViewModel InspectionComponentStartViewModel => Container.Resolve<InspectionComponentStartViewModel>();
        #endregion

        /// <summary>
        /// Cached after the first lookup, so the service locator must already be configured before
        /// any member of this class is touched.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
    }
}
