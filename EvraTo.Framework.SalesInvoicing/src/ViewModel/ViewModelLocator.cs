/*
 * Exposes the module's view models as static properties so views can bind to them by name. Each
 * property resolves its type from a Unity container on every read. The container is fetched from
 * the common service locator on first access and cached in _container. After that, the
 * registrations in that container decide whether a property hands back a shared instance or a new
 * one.
 */
using Unity;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary.CopyQuote;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvAuto;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.SalesInvoiceTemplate;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    public static class ViewModelLocator
    {

        private static Unity.IUnityContainer _container;
        /// <summary>
        /// Resolved lazily, so the service locator only has to be set up before the first property
        /// read, not when the class is loaded.
        /// </summary>
        private static Unity.IUnityContainer Container => _container ?? (_container = CommonServiceLocator.ServiceLocator.Current.GetInstance<Unity.IUnityContainer>());

        /// <summary>
        /// Resolve runs on every get. For a concrete type with Unity's default transient
        /// registration, each read builds a new instance unless a lifetime manager was registered
        /// for it.
        /// </summary>
        public static SalesInvoicingStartViewModel Start => Container.Resolve<SalesInvoicingStartViewModel>();

        /// <summary>
        /// Names starting with Start. are relative to the enclosing namespace, reaching its nested
        /// AdministrativeTools, InvoiceOperations and VesselSalesInvoicing namespaces.
        /// </summary>
        public static Start.AdministrativeTools.AdministrativeToolsNavigationViewModel AdministrativeToolsStart => Container.Resolve<Start.AdministrativeTools.AdministrativeToolsNavigationViewModel>();




        public static Start.InvoiceOperations.InvoiceOperationsNavigationViewModel InvoiceOperationsStart => Container.Resolve<Start.InvoiceOperations.InvoiceOperationsNavigationViewModel>();
        /// <summary>
        /// Resolving this runs its constructor, which registers a messenger listener. Each new
        /// instance therefore holds its own registration until its Cleanup is called.
        /// </summary>
        public static Start.VesselSalesInvoicing.VesselInvoiceOperationNavigationViewModel VesselInvoiceOperationsStart => Container.Resolve<Start.VesselSalesInvoicing.VesselInvoiceOperationNavigationViewModel>();




        public static SalesInvoiceTemplateStartViewModel SalesInvoiceTemplateStart => Container.Resolve<SalesInvoiceTemplateStartViewModel>();


        public static VesselSalesInvoiceTemplateStartViewModel VesselSalesInvoiceTemplateStart => Container.Resolve<VesselSalesInvoiceTemplateStartViewModel>();

        /// <summary>
        /// The wizard properties resolve the same way, so two bindings to one property can hold
        /// separate wizard instances unless the container registers a shared lifetime.
        /// </summary>
        public static CreateSalesInvoiceWizardMainViewModel CreateSalesInvoiceStart => Container.Resolve<CreateSalesInvoiceWizardMainViewModel>();
        public static CreateMasterInvoiceWizardMainViewModel CreateMasterInvoice => Container.Resolve<CreateMasterInvoiceWizardMainViewModel>();
        public static CopyEditInvoiceNavigationViewModel CopyEditInvoiceTab => Container.Resolve<CopyEditInvoiceNavigationViewModel>();

        public static MasterInvAutoMainViewModel MasterInvAutoMainView => Container.Resolve<MasterInvAutoMainViewModel>();
        public static BillingInputMainViewModel BillingInputMainView => Container.Resolve<BillingInputMainViewModel>();
        public static AutoConfigsNavigationViewModel AutoConfigsStart => Container.Resolve<AutoConfigsNavigationViewModel>();
        public static SalesOrderCopyQuoteViewModel SalesOrderCopyQuoteView => Container.Resolve<SalesOrderCopyQuoteViewModel>();

        public static EntProjectCodeAnalysisViewModel EntProjectCodeAnalysisView => Container.Resolve<EntProjectCodeAnalysisViewModel>();
    }
}
