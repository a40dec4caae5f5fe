/*
 * Dialog view model that opens a receivable invoice's detail view from a dictionary of navigation
 * parameters. Refresh builds a minimal header from the company, voucher and header id, adds the
 * company to the title, and hands the header to a new EntityARInvoiceDetailViewModel. Cleanup
 * cleans that view model and clears it before the base cleanup.
 */
using Unity;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    public class EntityARInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private EntityARInvoiceDetailViewModel _invoiceDetailVM;
        public EntityARInvoiceDetailViewModel InvoiceDetailVM
        {
            get { return _invoiceDetailVM; }
            set { Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value); }
        }

       
        public EntityARInvoiceMainDialogViewModel()
            : base("Invoice Details", "Invoice Details", new ResourceIcon("CommonGeometry"))
        {
            if (IsInDesignMode)
            {
                // Passes an InvoiceHeader rather than a dictionary, so Refresh skips the detail
                // load and only the base refresh runs.
                Refresh(new InvoiceHeader() { AccountingCompanyID = "TQAH", VoucherNumber = "2854768545" });
            }
        }
        #region Methods

        /// <summary>
        /// Needs the keys AccountingCompanyId, VoucherNo and InvoiceHeaderId, with string or null
        /// values. A missing key throws KeyNotFoundException and any other value type throws
        /// InvalidCastException. All other parameter types go straight to the base refresh.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                EntityInvoiceHeader invoice = new EntityInvoiceHeader();
                invoice.AccountingCompanyID = (string)parameters["AccountingCompanyId"];
                invoice.VoucherNumber = (string)parameters["VoucherNo"];
                invoice.InvoiceHeaderId = (string)parameters["InvoiceHeaderId"];

                // Example: the title "Invoice Details" with company TQAH becomes "Invoice Details
                // - TQAH".
                this.Title = string.Format("{0} - {1}", Title, invoice.AccountingCompanyID);
                InvoiceDetailVM = new EntityARInvoiceDetailViewModel(NavigationContext);
                InvoiceDetailVM.Refresh(invoice);
            }

            base.Refresh(parameter);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (InvoiceDetailVM != null)
            {
                InvoiceDetailVM.Cleanup();
                InvoiceDetailVM = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
