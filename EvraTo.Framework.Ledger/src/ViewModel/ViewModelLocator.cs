/*
 * Gives views one place to get their view models: each static property asks a Unity container for
 * its type, and that container is fetched once from the common service locator and kept in a
 * static field. Creating a locator first registers design-time services through the service
 * registry. The service locator must be able to supply an IUnityContainer before any property is
 * read, because the first read does that lookup.
 */
using CommonServiceLocator;
using Unity;
using System.ComponentModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Ledger.ViewModel.Start.ReverseLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger;

namespace EvraTo.Framework.Ledger.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Cached container shared by every property and every locator instance; it stays null
        /// until the first property read.
        /// </summary>
        static IUnityContainer _container;
        static IUnityContainer Container
        {
            get
            {
                // The null-coalescing assignment does the service-locator lookup only while the
                // field is null, then returns the stored container on each later read.
                return _container ??
                    (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // Runs on each construction, so every locator a view creates makes the design-time
            // registration call again.
            ServiceRegistry.RegisterDesignTimeServices();
        }

        #region "ViewModels"
        /// <summary>
        /// Whether repeated reads return the same view model or a new one depends on how the type
        /// is registered in the container, not on this property.
        /// </summary>
        public static LedgerStartMainViewModel Start
        {
            get
            {
                return Container.Resolve<LedgerStartMainViewModel>();
            }
        }
        public static LedgerTabViewModel TabItem
        {
            get
            {
                // Resolve throws if Unity cannot build the type, for example when one of its
                // constructor dependencies cannot be resolved.
                return Container.Resolve<LedgerTabViewModel>();
            }
        }
        public static ConsolidatedLedgerTabViewModel ConsTabItem
        {
            get
            {
                return Container.Resolve<ConsolidatedLedgerTabViewModel>();

            }
        }

        public static ReverseLedgerTabViewModel ReverseTabView
        {
            get
            {
                return Container.Resolve<ReverseLedgerTabViewModel>();
            }
        }

        public static ConsolidatedReverseLedgerTabViewModel ConsolidatedReverseLedgerTab
        {
            get
            {
                return Container.Resolve<ConsolidatedReverseLedgerTabViewModel>();
            }
        }



        public static LedgerStartViewModel Home
        {
            get
            {
                return Container.Resolve<LedgerStartViewModel>();
            }
        }
        /// <summary>
        /// From here the types are named through sub-namespaces of Start, because no using
        /// directive above imports them.
        /// </summary>
        public static Start.SearchVoucher.LedgerSearchVoucherTransactionNavigationViewModel SearchVoucherTransaction
        {
            get
            {
                return Container.Resolve<Start.SearchVoucher.LedgerSearchVoucherTransactionNavigationViewModel>();
            }
        }

        public static Start.EntitySearchVoucher.EntityLedgerSearchVoucherTransactionNavigationViewModel SearchEntityVoucher
        {
            get
            {
                return Container.Resolve<Start.EntitySearchVoucher.EntityLedgerSearchVoucherTransactionNavigationViewModel>();

            }
        }

        public static Start.PurchaseLedger.Vessel.VesselPurchaseLedgerMainViewModel VesselPurchaseLedger
        {
            get
            {
                return Container.Resolve<Start.PurchaseLedger.Vessel.VesselPurchaseLedgerMainViewModel>();
            }
        }
        public static Start.EntitySalesLedger.SalesLedgerMainViewModel SalesLedger
        {
            get
            {
                return Container.Resolve<Start.EntitySalesLedger.SalesLedgerMainViewModel>();
            }
        }
        public static Start.PurchaseLedger.EntityPurchaseLedgerMainViewModel EntityPurchaseLedger
        {
            get
            {
                return Container.Resolve<Start.PurchaseLedger.EntityPurchaseLedgerMainViewModel>();
            }
        }
        public static Start.EntityGeneralLedger.EntityLedgerStartMainViewModel EntityGeneralLedger
        {
            get
            {
                return Container.Resolve<Start.EntityGeneralLedger.EntityLedgerStartMainViewModel>();
            }
        }
        /// <summary>
        /// The property name differs from the type name, so a view that binds to
        /// InterCompanySettlementHome gets a LedgerInterCompanySettlementStartViewModel.
        /// </summary>
        public static Start.EntityInterCompanySettlement.LedgerInterCompanySettlementStartViewModel InterCompanySettlementHome
        {
            get
            {
                return Container.Resolve<Start.EntityInterCompanySettlement.LedgerInterCompanySettlementStartViewModel>();

            }
        }
        #endregion

    }
}
