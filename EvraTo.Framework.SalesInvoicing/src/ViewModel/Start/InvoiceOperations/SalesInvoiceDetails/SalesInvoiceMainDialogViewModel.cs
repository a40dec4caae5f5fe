/*
 * Hosts the sales invoice detail tabs in a dialog. Refresh reads a dictionary and builds a
 * SalesInvoiceMainDialogDetailViewModel child in one of two ways. One uses a ready search entry
 * stored under "SelectedInvoices". The other uses raw ids, from which it composes a pending vessel
 * entry. Either way it appends the company id to the title and refreshes the child. Cleanup cleans
 * up and drops the child.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.Collections.Generic;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// This ViewModel is used to show the sales invoice detail tabs in a dialog
    /// </summary>
    /// <seealso cref="BaseNavigationViewModel" />
    public class SalesInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private SalesInvoiceMainDialogDetailViewModel _invoiceDetailVM;

        public SalesInvoiceMainDialogDetailViewModel InvoiceDetailVM
        {
            get { return _invoiceDetailVM; }
            set { Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value); }
        }

        public SalesInvoiceMainDialogViewModel()
            : base("Invoice Summary", "Invoice Summary", new ResourceIcon("SalesInvoicingGeometry"))
        {
            // The design-time parameter is not a dictionary, so the cast in Refresh yields null
            // and no child is built. Only the base Refresh runs.
            if (IsInDesignMode)
            {
                Refresh(new SalesInvoiceSearchDetailViewModel
                {
                    AccountingCompanyId = "CAT"
                });
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Stays false when the key is missing or its value is not a bool.
                bool IsConsolidated = false;
                var dict = parameter as Dictionary<string, object>;

                if (dict != null && dict.ContainsKey("IsConsolidated") && dict["IsConsolidated"] is bool)
                {
                    IsConsolidated = (bool)dict["IsConsolidated"];
                }

                // If the dictionary also carries CoyId and InvoiceId, the branch below runs as
                // well. It replaces this child and appends a second company id to Title.
                if (dict != null && dict.ContainsKey("SelectedInvoices") && dict["SelectedInvoices"] is SalesInvoiceSearchDetailViewModel)
                {
                    var selectedSalesInvoice = dict["SelectedInvoices"] as SalesInvoiceSearchDetailViewModel;
                    var searchDetailViewModel = new SalesInvoiceSearchDetailViewModel();
                    // Appends to the current title, so "Invoice Summary" with company "CAT"
                    // becomes "Invoice Summary - CAT", and every later Refresh appends again.
                    Title = string.Format("{0} - {1}", Title, selectedSalesInvoice.AccountingCompanyId);
                    InvoiceDetailVM = new SalesInvoiceMainDialogDetailViewModel(NavigationContext, selectedSalesInvoice.IsVessel, selectedSalesInvoice.IsMasterInvoice, IsConsolidated);

                    // In design mode the child is built but not loaded.
                    if (!IsInDesignMode)
                    {
                        InvoiceDetailVM.Refresh(selectedSalesInvoice);
                    }
                }

                // Requires both CoyId and InvoiceId, but also reads CurId and CoyCurr. The child
                // is always created as a vessel, non-master invoice.
                if (dict != null && dict.ContainsKey("CoyId") && dict.ContainsKey("InvoiceId"))
                {
                    var coyId = (string)dict["CoyId"];
                    var invoiceId = (string)dict["InvoiceId"];
                    var curId = (string)dict["CurId"];
                    var coyCurr = (string)dict["CoyCurr"];

                    Title = string.Format("{0} - {1}", Title, coyId);
                    InvoiceDetailVM = new SalesInvoiceMainDialogDetailViewModel(NavigationContext, true, false, IsConsolidated);

                    // Builds a minimal search entry that is flagged as vessel, carries the Pending
                    // status description and holds the invoice and functional currencies.
                    var searchDetailViewModel = new SalesInvoiceSearchDetailViewModel
                    {
                        Entity = new SalesInvoiceDetail
                        {
                            InvoiceId = invoiceId,
                            CurrencyId = curId
                        },
                        AccountingCompanyId = coyId,
                        InvoiceStatusDescription = SalesInvoiceStatus.Pending.GetDescription(),
                        FunctionalCurrency = coyCurr,
                        IsVessel = true
                    };

                    InvoiceDetailVM.Refresh(searchDetailViewModel);
                }
            }

            // Runs for every parameter, including null and non-dictionary values.
            base.Refresh(parameter);
        }

        /// <summary>
        /// This method will do the cleanup action for the ViewModel
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned up before the reference is cleared, so its own subscriptions
            // and data are released.
            if (InvoiceDetailVM != null)
            {
                InvoiceDetailVM.Cleanup();
                InvoiceDetailVM = null;
            }

            base.Cleanup();
        }
    }
}
