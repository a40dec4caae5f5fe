using System.Threading.Tasks;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;

namespace EvraTo.Framework.HazOcs.ViewModel
{
    /// <summary>
    /// Entry point for the module's start view model and parameter transform, resolved from the shared Unity container.
    /// </summary>
    public static class ViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            get
            {
                // Resolved on first use and then cached; the service locator must be set up by then.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        static ViewModelLocator()
        {
            // Consumers that ask for the transform interface get the module's transform.
            Container.RegisterType<ITransform<Task<HazOcsParameter>>, ParameterTransform>();
        }

        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();

        public static Start.StartViewModel Start => Container.Resolve<Start.StartViewModel>();
    }
}
