/*
 * Static entry point that bindings use to obtain invoicing view models from the Unity container.
 * The container is fetched from the common service locator on first use and then cached. Each
 * property resolves again on every read, so the container's registration decides whether callers
 * share an instance. The static constructor registers design-time services before any property is
 * read.
 */
using CommonServiceLocator;
using Unity;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;

namespace EvraTo.Framework.Invoicing.ViewModel
{
  public static class InvoicingViewModelLocator
  {
    private static IUnityContainer _container;
    private static IUnityContainer Container
    {
      get
      {
        // ServiceLocator.Current must already have a provider set up when a property is first
        // read, because the container is fetched here on first use.
        return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
      }
    }

    static InvoicingViewModelLocator()
    {
      // Runs once, before the first property of the class is read.
      ServiceRegistry.RegisterDesignTimeServices();
    }

    public static InvoicingMainViewModel InvoicingMainViewModel
    {
      get
      {
        // Resolve is called on every read, so two reads return separate instances unless the
        // container registration makes them shared.
        return Container.Resolve<InvoicingMainViewModel>();
      }
    }

    public static InvoiceComparatorMainViewModel InvoiceComparatorMain
    {
      get
      {
        return Container.Resolve<InvoiceComparatorMainViewModel>();
      }
    }

    public static InvoiceSearchListViewModel InvoiceSearchList
    {
      get
      {
        return Container.Resolve<InvoiceSearchListViewModel>();
      }
    }

    public static VesselInvoiceManagementMainViewModel InvoiceManagementMain
    {
      get
      {
        return Container.Resolve<VesselInvoiceManagementMainViewModel>();
      }
    }

    public static EntityInvoiceManagementMainViewModel EntityInvoiceManagementMain
    {
      get
      {
        return Container.Resolve<EntityInvoiceManagementMainViewModel>();
      }
    }
  }
}
