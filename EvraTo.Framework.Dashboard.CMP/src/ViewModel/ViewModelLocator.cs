/*
 * Supplies the dashboard start view model by resolving it from a Unity container taken lazily from
 * the service locator.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.CMP.ViewModel
{
  public static class ViewModelLocator
  {
    private static IUnityContainer _container;

    /// <summary>
    /// Fetched once, then cached; the static constructor has already registered design-time
    /// services by then.
    /// </summary>
    private static IUnityContainer Container => _container ?? ( _container = ServiceLocator.Current.GetInstance<IUnityContainer>( ) );

    static ViewModelLocator( ) { ServiceRegistry.RegisterDesignTimeServices( ); }

    public static CMPDashboardStartViewModel Start => Container.Resolve<CMPDashboardStartViewModel>( );
  }
}
