/*
 * Exposes static properties that resolve the gross payroll start, maintainer and report view
 * models from a Unity container. The container is taken from ServiceLocator.Current on first
 * access and cached in a static field. ServiceLocator must therefore be configured before any
 * property is read. Each getter calls Resolve, so whether callers share an instance depends on how
 * the type is registered.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports;

namespace EvraTo.Framework.GrossPayroll.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Shared across the process; it is filled lazily and never refreshed, so a later change to
        /// ServiceLocator.Current is not seen here.
        /// </summary>
        private static IUnityContainer _container;
        private static IUnityContainer Container
        {
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }

        /// <summary>
        /// The getter resolves on every read, so binding to it twice may yield two instances under
        /// a transient registration.
        /// </summary>
        public static GrossPayrollStartViewModel GrossPayrollStartViewModel
        {
            get { return Container.Resolve<GrossPayrollStartViewModel>(); }
        }

        public static ClientSetupMaintainerStartViewModel ClientSetupMaintainer
        {
            get { return Container.Resolve<ClientSetupMaintainerStartViewModel>(); }
        }

        public static PayCenterMaintainerStartViewModel PayCenterMaintainer
        {
            get { return Container.Resolve<PayCenterMaintainerStartViewModel>(); }
        }

        public static PayrollStartViewModel PayrollStartViewModel
        {
            get { return Container.Resolve<PayrollStartViewModel>(); }
        }

        public static SummaryOfEarningsDrillDownStartViewModel SummaryOfEarningsDrillDownHome
        {
            get { return Container.Resolve<SummaryOfEarningsDrillDownStartViewModel>(); }
        }

        public static SummaryOfAccountsStartViewModel SummaryOfAccountsHome
        {
            get { return Container.Resolve<SummaryOfAccountsStartViewModel>(); }
        }

        /// <summary>
        /// The fully qualified type name avoids adding a using for the AllowanceMaintainer
        /// namespace.
        /// </summary>
        public static EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer.AllowanceMaintainerStartViewModel AllowanceMaintainerStartView
        {
            get { return Container.Resolve<EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer.AllowanceMaintainerStartViewModel>(); }
        }
    }
}
