/*
 * Gives views a static Start property that resolves StartViewModel from the Unity container; the
 * container is fetched from the common service locator on first use and kept in a static field.
 */
using CommonServiceLocator;
using Unity;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class ViewModelLocator
    {
        #region Fields
        private static IUnityContainer _container;
        private static IUnityContainer Container
        {
            get
            {
                return (_container) ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        public static StartViewModel Start
        {
            get
            {
                return Container.Resolve<StartViewModel>();
            }
        }
        #endregion
    }
}
