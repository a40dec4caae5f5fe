using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks;

namespace EvraTo.Framework.PortPlanning.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public static class ViewModelLocator
    {
	    /// <summary>
	    /// The container is resolved lazily on first use, so the service locator must already be
	    /// set before any member of this class is touched.
	    /// </summary>
	    private static IUnityContainer _container;

	    private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

	    public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();

        /// <summary>
        /// Initializes the <see cref="ViewModelLocator"/> class.
        /// </summary>
        static ViewModelLocator()
	    {
		    // Design-time services are registered before the transform mapping so that the static
		    // constructor always leaves the container ready for the view model properties below.
		    ServiceRegistry.RegisterDesignTimeServices();
		    Container.RegisterType<ITransform<Dictionary<string,object>>,ParameterTransform>(); 
	    }

	    /// <summary>
	    /// Each access resolves from the container, so a binding may receive a new instance every
	    /// time unless the type is registered as a singleton.
	    /// </summary>
	    public static PortPlanningStartViewModel Start => Container.Resolve<PortPlanningStartViewModel>();

		public static PortPlanningOverviewViewModel Overview => Container.Resolve<PortPlanningOverviewViewModel>();

		public static PortPlanningTaskBoardStartViewModel TaskBoard => Container.Resolve<PortPlanningTaskBoardStartViewModel>();
	}
}
