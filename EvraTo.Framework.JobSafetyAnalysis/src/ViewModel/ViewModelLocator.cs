using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis;


namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Provides a global cache for the containers.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Gets the Unity container.
        /// </summary>
        /// <value>The Unity container.</value>
        private static IUnityContainer Container
        {
            get
            {
                // The container is fetched from the service locator on first use and cached; the
                // locator must be set up before any property is read.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        /// <summary>
        /// Initializes static members of the ViewModelLocator class.
        /// </summary>
        static ViewModelLocator()
        {

            // Register the design services
            RichTextBoxHelper.LoadWithoutMEF();
             // Design-time services are registered before the transform so the static setup
             // completes in designer and runtime alike.
             ServiceRegistry.RegisterDesignTimeServices();
            // Maps the generic transform interface to ParameterTransform so navigation code that
            // asks for the interface gets this module's parameter handling.
            Container.RegisterType<ITransform<Task<System.Collections.Generic.Dictionary<string, object>>>, ParameterTransform>();
        }

        /// <summary>
        /// Each read resolves from the container; whether it is a new instance depends on
        /// registration, so bindings should read it once.
        /// </summary>
        public static JobSafetyAnalysisStartViewModel Start
        {
            get { return Container.Resolve<JobSafetyAnalysisStartViewModel>(); }
        }

        /// <summary>
        /// Gets the JobSafetyAnalysisListDetailViewModel view model.
        /// </summary>
        /// <value>
        /// The JobSafetyAnalysisListDetailViewModel view model.
        /// </value>
        public static JobSafetyAnalysisListDetailViewModel ListDetailView
        {
            get { return Container.Resolve<JobSafetyAnalysisListDetailViewModel>(); }
        }

        public static ParameterTransform ParameterTransform
        {
            get { return Container.Resolve<ParameterTransform>(); }
        }
    }
}
