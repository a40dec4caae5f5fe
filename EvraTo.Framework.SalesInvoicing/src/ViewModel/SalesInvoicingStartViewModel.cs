/*
 * View model for the Sales Invoicing start screen. Three lazily created RelayCommands each route
 * to a navigation call on VMService.ModuleNavigationService.SalesInvoicing. The base constructor
 * receives the screen text and an icon. Only the schedule command passes the current
 * NavigationContext along.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    public class SalesInvoicingStartViewModel : BaseNavigationViewModel
    {
        private RelayCommand _administrativeToolsCommand;
        private RelayCommand _invoiceOperationsCommand;
        private RelayCommand _manageSchedulesCommand;

        #region " Commands "

        public RelayCommand AdministrativeToolsCommand
        {
            get
            {
                // On first read, the null-coalescing assignment creates the command; later reads
                // return that same cached instance, so every binding shares one object.
                return _administrativeToolsCommand ??
                       (_administrativeToolsCommand = new RelayCommand(NavigateAdministrativeTools));
            }
        }

        public RelayCommand InvoiceOperationsCommand
        {
            get
            {
                return _invoiceOperationsCommand ??
                       (_invoiceOperationsCommand = new RelayCommand(NavigateInvoiceOperations));
            }
        }

        public RelayCommand ManageSchedulesCommand
        {
            get
            {
                return _manageSchedulesCommand ??
                       (_manageSchedulesCommand = new RelayCommand(NavigateManageSchedules));
            }
        }

        #endregion

        #region " Constructor "

        /// <summary>
        /// Passes the same text twice, plus a ResourceIcon built from the key
        /// "SalesInvoicingGeometry", to BaseNavigationViewModel.
        /// </summary>
        public SalesInvoicingStartViewModel() : base("Sales Invoicing", "Sales Invoicing",
            new ResourceIcon("SalesInvoicingGeometry"))
        {
        }

        #endregion

        #region " Other "

        private void NavigateAdministrativeTools()
        {
            VMService.ModuleNavigationService.SalesInvoicing.CreateAdministrativeTools();
        }

        private void NavigateInvoiceOperations()
        {
            VMService.ModuleNavigationService.SalesInvoicing.CreateInvoiceOperations();
        }

        private void NavigateManageSchedules()
        {
            // Unlike the other two navigation calls, this one hands over the NavigationContext
            // inherited from the base class.
            VMService.ModuleNavigationService.SalesInvoicing.ManageScheduleDialog(NavigationContext);
        }

        public override void Cleanup()
        {
            // Drops the cached administrative-tools and invoice-operations commands so that a
            // later getter read builds new ones, then runs the base cleanup.
            _administrativeToolsCommand = null;
            _invoiceOperationsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
