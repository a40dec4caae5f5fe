/*
 * Top-level view model of the invoice details dialog. Refresh expects a dictionary carrying the
 * company id, voucher number and post-fixture flag. From it, Refresh builds an invoice header and
 * adds the company to the title. It then awaits the company's additional info, creates a fresh
 * detail view model and refreshes that model with the header. Cleanup cleans up the detail view
 * model before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class PFARInvoiceMainDialogViewModel : BaseNavigationViewModel
    {
        private PFARInvoiceDialogDetailViewModel _invoiceDetailVM;
        /// <summary>
        /// Replaced on every refresh that carries a dictionary. The setter raises a change
        /// notification, so the view rebinds to the new tabs.
        /// </summary>
        public PFARInvoiceDialogDetailViewModel InvoiceDetailVM
        {
            get
            {                
                return _invoiceDetailVM;
            }
            set
            {
                Set(() => InvoiceDetailVM, ref _invoiceDetailVM, value);
            }
        }
        /// <summary>
        /// The design-time call passes an InvoiceHeader rather than a dictionary. It fails the type
        /// check in Refresh, so only base.Refresh runs and no detail view model is created.
        /// </summary>
        public PFARInvoiceMainDialogViewModel() : base("Invoice Details", "Invoice Details", new ResourceIcon("CommonGeometry"))
        {
            if (IsInDesignMode)
            {
                Refresh(new InvoiceHeader
                {
                    AccountingCompanyID = "TQAH",
                    VoucherNumber = "2854768545"
                });
            }
        }
        protected override async void Refresh(object parameter)
        {
            // The keys "AccountingCompanyId", "VoucherNo" and "IsPostFixture" must all be present.
            // A missing key throws KeyNotFoundException, and a value of the wrong type throws
            // InvalidCastException from the casts.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
              
                var data = parameter as Dictionary<string, object>;
                var invoiceheader = new InvoiceHeader();
                invoiceheader.AccountingCompanyID = (string)data["AccountingCompanyId"];
                invoiceheader.VoucherNumber = (string)data["VoucherNo"];
                var isforPayment = (bool)data["IsPostFixture"];

                // The company is appended to the current Title, so each refresh adds a suffix.
                // With company "TQAH", "Invoice Details" becomes "Invoice Details - TQAH", and a
                // second refresh gives "Invoice Details - TQAH - TQAH".
                Title = $"{Title} - {invoiceheader.AccountingCompanyID}";
                // The dialog awaits this call before it creates the detail view model, so the tabs
                // appear only after the call completes.
                var accountInfo = await GetAccountCompanyAdditionalInfo(invoiceheader.AccountingCompanyID);

                // The post-fixture flag from the dictionary becomes isForPayment, which reaches
                // both tabs.
                InvoiceDetailVM = new PFARInvoiceDialogDetailViewModel(NavigationContext, isforPayment);
                if (!IsInDesignMode)
                {
                    InvoiceDetailVM.Refresh(invoiceheader);                    

                }

            }
            // Called on every path. When a dictionary was passed, it runs only after the awaits
            // above.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Gets the additional information of the accounting company
        /// </summary>
        public async Task<AccountingCompanyDetail> GetAccountCompanyAdditionalInfo(string accountingCompanyId)
        {
            // The previous token is released before the current one is fetched, so this call runs
            // under a token that replaces any earlier one.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            AccountingCompanyDetail newEntity = null;

            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(accountingCompanyId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
             RemoveIsBusy();
            }
            // Returns null when the call was cancelled. Other exceptions pass to the caller after
            // RemoveIsBusy has run.
            return newEntity;
        }

        #region Cleanup
        public override void Cleanup()
        {
            // The child is cleaned up before the reference is dropped, so its tabs clear their own
            // state first.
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
