/*
 * Extends the invoice comparator detail view model with display strings derived from its
 * InvoiceComparatorDetail entity, and with a command that loads supplier contact details on
 * demand. GetSupplierCommand runs GetSupplierDetail, which cleans up any earlier supplier detail,
 * replaces the current cancellation token and queries the maintainer service. It publishes a
 * CompanyEntityDetailsViewModel only when the result has at least one contact field. Cleanup
 * releases that detail before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Used to enhance InvoiceComparatorDetailViewModel and add properties and methods related only to the
    /// view model(s) where this wrapper is used. Simply add in this wrapper class everything you need to 
    /// add/implement and use it as normal InvoiceComparatorDetailViewModel in the view(s). 
    /// </summary>
    public class InvoiceComparatorDetailWrapper : InvoiceComparatorDetailViewModel
    {
        private CompanyEntityDetailsViewModel _supplierDetail;
        private RelayCommand<string> _getSupplierDetailCommand;
        /// <summary>
        /// Gives 0 when there is no entity or the credit days are null or not positive; for
        /// example, -5 gives 0.
        /// </summary>
        public int SupplierCreditDays => Entity?.SupplierCreditDays != null && Entity.SupplierCreditDays > 0 ? Entity.SupplierCreditDays.Value : 0;
        public string IsFinalInvoiceBoolToString => Entity != null ? (Entity.IsFinalInvoice ? "Yes" : "No") : null;
        public CompanyEntityDetailsViewModel SupplierDetail { get { return _supplierDetail; } set { Set(() => SupplierDetail, ref _supplierDetail, value); } }
        /// <summary>
        /// Null unless an order number exists; otherwise the company id and order number are joined
        /// by " - ".
        /// </summary>
        public string AccountingCompanyOrderNumber => Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber) ? Entity.AccountingCompanyId  + " - " + Entity.OrderNumber : null;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public RelayCommand<string> GetSupplierCommand => _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
        /// <summary>
        /// "No" when IsProforma is null or false; "Yes" otherwise.
        /// </summary>
        public string IsProforma => Entity != null && (Entity.IsProforma == null || Entity.IsProforma == false) ? "No" : "Yes";
        /// <summary>
        /// Falls back to "Undefined" when there is no entity or the user name is blank or
        /// whitespace.
        /// </summary>
        public string AllocatedUserOrUndefined => Entity != null && !string.IsNullOrWhiteSpace(Entity.AllocatedUserName) ? Entity.AllocatedUserName : "Undefined";

        public InvoiceComparatorDetailWrapper(Common.Services.INavigationContext navigationContext,
               DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail entity) : base(entity, navigationContext)
        {
        }
        public InvoiceComparatorDetailWrapper()
        {
        }
        /// <summary>
        /// A null supplier id does nothing. Every exception from the service call is caught below,
        /// so this async void handler does not rethrow.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                // Replaces the current cancellation token with a fresh one, which is then passed
                // to the service call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                Framework.Common.Model.Accounts.CompanyEntityDetails result = null;
                this.AddIsBusy();
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }
                finally
                {
                    // Runs after cancellation and after any other error, keeping AddIsBusy and
                    // RemoveIsBusy paired.
                    this.RemoveIsBusy();
                }
                // On failure or cancellation the result stays null, and SupplierDetail is not
                // reassigned.
                if (result != null)
                {
                    // All nine contact fields empty means there is nothing to show, so no detail
                    // view model is published.
                    if (string.IsNullOrEmpty(result.CmpAddr) &&
                       string.IsNullOrEmpty(result.CmpTown) &&
                       string.IsNullOrEmpty(result.CmpState) &&
                       string.IsNullOrEmpty(result.CmpPostCode) &&
                       string.IsNullOrEmpty(result.CmpTelephone) &&
                       string.IsNullOrEmpty(result.CmpMobile) &&
                       string.IsNullOrEmpty(result.CmpFax) &&
                       string.IsNullOrEmpty(result.CmpEmail) &&
                       string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }

        }

        public override void Cleanup()
        {
            // The supplier detail is cleaned up and dropped before the base cleanup.
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            base.Cleanup();
        }
    }
}
