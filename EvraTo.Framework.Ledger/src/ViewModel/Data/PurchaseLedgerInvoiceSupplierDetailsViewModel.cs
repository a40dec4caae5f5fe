/*
 * Wraps one purchase ledger invoice entity for display and adds derived values: overdue and
 * aged-days KPIs with their texts, display strings, and commands that load or navigate to related
 * data. The derived getters read Entity and today's local date on every access and keep no state
 * of their own. The loaders fetch through VMService data services into child view models: account
 * lines through the AccountDetails callout, the matched invoice header and the supplier contact
 * details. DisplayMatchedInvoice and GetSupplierDetail share the base class's current cancellation
 * token and busy counter. Cleanup releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerInvoiceSupplierDetailsViewModel : EntPurchaseLedgerInvoiceDetailResponseViewModel
    {
        /// <summary>
        /// Callout whose loader is GetLineDetailsList; only the entity constructor creates it, so
        /// it stays null after the parameterless one.
        /// </summary>
        private CalloutViewModel<PurchaseLedgerInvoiceSupplierDetailsViewModel, List<Lookup>> _accountDetails;
        private CompanyEntityDetailsViewModel _supplierDetail;
        private AccountsPayableInvoiceViewModel _matchedInvoiceHeaderInfo;

        public CalloutViewModel<PurchaseLedgerInvoiceSupplierDetailsViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set { Set(() => AccountDetails, ref _accountDetails, value); }
        }

        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set { Set(() => SupplierDetail, ref _supplierDetail, value); }
        }

        /// <summary>
        /// Traffic-light due-date flag. Paid invoices and invoices with no due date give Zero. A
        /// due date before today gives Red. A due date from today up to
        /// AccountPayableOverdueThreshold days ahead gives Yellow, and later dates give Zero.
        /// Example with a threshold of 7: due in 5 days gives Yellow, due yesterday gives Red, due
        /// in 10 days gives Zero.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DateInvoiceDue.HasValue)
                {
                    // Reconciled invoice will return zero value as status not to be highlighted.
                    if (Entity.DatePaidLedger.HasValue)
                    {
                        return KPI.Zero;
                    }

                    // Check Overdue range based on settings.
                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Red;
                    }

                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.Yellow;
                    }
                }

                return KPI.Zero;
            }
        }

        /// <summary>
        /// Text for OverDueStatus, and null when the status is Zero; Entity.DateInvoiceDue.Value is
        /// read only in the Red and Yellow cases, which already require a due date.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                if (OverDueStatus == KPI.Red)
                {
                    // Passes today minus the due date, so an invoice due three days ago gives 3.
                    return String.Format(Ledger.Model.Messages.AlreadyOverDueMessage((DateTime.Now.Date - Entity.DateInvoiceDue.Value.Date).Days));
                }
                else if (OverDueStatus == KPI.Yellow)
                {
                    // Passes the same today-minus-due difference, which here is zero or negative
                    // because the due date is not in the past.
                    return String.Format(Ledger.Model.Messages.InOverDueRangeMessage((DateTime.Now.Date - Entity.DateInvoiceDue.Value.Date).Days));
                }

                return null;
            }
        }

        /// <summary>
        /// Bands InvoiceAge: under 30 gives Green, 30 to 60 gives AmberLight, 61 to 90 gives
        /// Yellow, and anything above 90 gives Red. For example, 45 days gives AmberLight and 91
        /// gives Red.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                if (InvoiceAge < 30)
                {
                    return KPI.Green;
                }
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return KPI.AmberLight;
                }
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return KPI.Yellow;
                }

                return KPI.Red;
            }
        }

        /// <summary>
        /// These fixed strings repeat the band bounds of AgedDaysStatus and have to change together
        /// with them.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.Green)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.AmberLight)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Yellow)
                {
                    return "Aged days is in range 61 - 90 days.";
                }

                return "Aged days > 90 days.";
            }
        }

        /// <summary>
        /// Age in whole days: a paid invoice counts from its invoice date to its paid-ledger date,
        /// and an unpaid one from its invoice date to today. For example, invoiced on the 1st and
        /// paid on the 20th gives 19. A missing entity or invoice date gives 0, and a negative span
        /// is clamped to 0, so the getter never returns null despite its int? type.
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                int days = 0;
                if (Entity != null && Entity.DateInvoice.HasValue && Entity.DatePaidLedger.HasValue)
                {
                    days = (Entity.DatePaidLedger.Value.Date - Entity.DateInvoice.Value.Date).Days;
                }
                else if (Entity != null && Entity.DateInvoice.HasValue)
                {
                    days = (DateTime.Now.Date - Entity.DateInvoice.Value.Date).Days;
                }

                return days >= 0 ? days : 0;
            }
        }

        /// <summary>
        /// Returns 0 when the entity's credit days are missing, zero or negative.
        /// </summary>
        public int SupplierCreditDays
        {
            get
            {
                if (Entity != null && Entity.SupplierCreditDays.HasValue && Entity.SupplierCreditDays.Value > 0)
                {
                    return Entity.SupplierCreditDays.Value;
                }

                return 0;
            }
        }

        /// <summary>
        /// Only DisplayMatchedInvoice assigns this, through the private setter.
        /// </summary>
        public AccountsPayableInvoiceViewModel MatchedInvoiceHeaderInfo
        {
            get { return _matchedInvoiceHeaderInfo; }
            private set { Set(() => MatchedInvoiceHeaderInfo, ref _matchedInvoiceHeaderInfo, value); }
        }

        /// <summary>
        /// Null for null, empty or whitespace-only InvoiceText; otherwise the trimmed text.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(InvoiceText))
                {
                    return InvoiceText.Trim();
                }

                return null;
            }
        }

        /// <summary>
        /// DetailsCount and MaxAccountNumber come from the base. One detail line shows that single
        /// account number, zero lines give null, and any other count shows the literal
        /// "&lt;Multiple&gt;".
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (DetailsCount == 1)
                {
                    return MaxAccountNumber;
                }
                else if (DetailsCount == 0)
                {
                    return null;
                }

                return "<Multiple>";
            }
        }

        public string AccountingCompanyOrderNumber
        {
            // Joins the company ID and the order number with " - ", so "C01" and "PO77" give "C01
            // - PO77"; the result is null when there is no order number.
            get { return Entity != null && !String.IsNullOrEmpty(Entity.InvoiceOrderNumber) ? Entity.AccountingCompanyID + " - " + Entity.InvoiceOrderNumber : null; }
        }

        private string _supplierTypeDescription;
        public string SupplierTypeDescription
        {
            get { return _supplierTypeDescription; }
            set { Set(() => SupplierTypeDescription, ref _supplierTypeDescription, value); }
        }

        private string _supplierTypeKey;
        public string SupplierTypeKey
        {
            get { return _supplierTypeKey; }
            set { Set(() => SupplierTypeKey, ref _supplierTypeKey, value); }
        }

        public string MemoText
        {
            get
            {
                // Gives the flag "M" when a memo exists and an empty string otherwise.
                if (Entity != null && Entity.MemoExists)
                {
                    return "M";
                }

                return String.Empty;
            }
        }
        /// <summary>
        /// DocId and IsDocumentAvailable test the same DocumentId condition and return "Yes"/"No"
        /// and "Y"/"" respectively.
        /// </summary>
        public string DocId
        {
            get
            {
                if (Entity != null && !String.IsNullOrEmpty(Entity.DocumentId))
                {
                    return "Yes";
                }

                return "No";
            }
        }

        public string IsDocumentAvailable
        {
            get
            {
                if (Entity != null && !String.IsNullOrEmpty(Entity.DocumentId))
                {
                    return "Y";
                }

                return "";
            }
        }

        #region Command

        /// <summary>
        /// Each command is built on its first read and cached in its field; Cleanup clears three of
        /// these fields, so a read after Cleanup builds a new command.
        /// </summary>
        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get { return _navigateToAccountTransactionCommand ?? (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction)); }
        }

        private RelayCommand _displayMatchedInvoiceCommand;
        public RelayCommand DisplayMatchedInvoiceCommand
        {
            get { return _displayMatchedInvoiceCommand ?? (_displayMatchedInvoiceCommand = new RelayCommand(DisplayMatchedInvoice)); }
        }

        private RelayCommand<string> _getSupplierDetailCommand;
        public RelayCommand<string> GetSupplierCommand
        {
            get { return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail)); }
        }

        private RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel> _navigateToInvoiceOrderCommand;
        public RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel> NavigateToInvoiceOrderCommand
        {
            get { return _navigateToInvoiceOrderCommand ?? (_navigateToInvoiceOrderCommand = new RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel>(NavigateInvoiceOrder)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The base takes the entity first and the context second; the callout is wired to
        /// GetLineDetailsList as its loader.
        /// </summary>
        public PurchaseLedgerInvoiceSupplierDetailsViewModel(INavigationContext navigationContext, EvraTo.Contracts.Custom.Accounts.EntPurchaseLedgerInvoiceDetailResponse entity) : base(entity, navigationContext)
        {
            AccountDetails = new CalloutViewModel<PurchaseLedgerInvoiceSupplierDetailsViewModel, List<Lookup>>(NavigationContext, GetLineDetailsList);
        }

        /// <summary>
        /// Leaves AccountDetails null; the getters then fall back on their own Entity null checks.
        /// </summary>
        public PurchaseLedgerInvoiceSupplierDetailsViewModel()
        {

        }

        #endregion

        #region Operations

        /// <summary>
        /// Callout loader that returns null without any call unless param's entity has both a
        /// company ID and a voucher number. It fetches the account lookups for the voucher, then
        /// writes the voucher number into each lookup's LongDescription so
        /// NavigateToAccountsTransaction can pass it on as "VoucherNumber".
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(PurchaseLedgerInvoiceSupplierDetailsViewModel param, CancellationToken token)
        {
            List<Lookup> result = null;

            if (param != null && !String.IsNullOrEmpty(param.Entity.AccountingCompanyID) && !String.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyID, param.Entity.VoucherNumber, token);
                result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
            }

            return result;
        }

        /// <summary>
        /// Does nothing when the lookup or its Identifier is null or empty. The Identifier is sent
        /// as the account number, together with the lookup's description and voucher. The company
        /// ID and the posted date come from this item's Entity, and IsFromAP is always true.
        /// </summary>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !String.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                Dictionary<string, object> eventArgs = new Dictionary<string, object>{ { "AccountNumber", selectedInvoiceDetails.Identifier }, { "CoyId", Entity.AccountingCompanyID }, { "VoucherNumber", selectedInvoiceDetails.LongDescription }, { "IsFromAP", true }, { "Description", selectedInvoiceDetails.Description }, { "PostedDate", Entity.DatePostedLedger } };
                VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(eventArgs);
            }
        }

        /// <summary>
        /// Works on the view model passed in as the command parameter rather than on this instance,
        /// and needs both its order number and its company ID.
        /// </summary>
        private void NavigateInvoiceOrder(PurchaseLedgerInvoiceSupplierDetailsViewModel selectedInvoiceOrderDetails)
        {
            if (selectedInvoiceOrderDetails != null && selectedInvoiceOrderDetails.Entity != null && !String.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber) && !String.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.AccountingCompanyID))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber, selectedInvoiceOrderDetails.Entity.AccountingCompanyID);
            }

        }

        /// <summary>
        /// Loads the header of the invoice named by MatchingInvoiceId; a blank id does nothing.
        /// </summary>
        private async void DisplayMatchedInvoice()
        {
            if (Entity != null && !String.IsNullOrWhiteSpace(Entity.MatchingInvoiceId))
            {
                // Releases the current token before it creates a new one; GetSupplierDetail uses
                // the same pair, so both loads share one current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Cleared before the await so the previous match is not shown while the new one
                // loads.
                MatchedInvoiceHeaderInfo = null;
                DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice info = null;

                try
                {
                    // AddIsBusy is paired with RemoveIsBusy in finally, so the busy counter drops
                    // even when the call is cancelled.
                    AddIsBusy();
                    info = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(Entity.MatchingInvoiceId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves info null, so the header stays empty.
                if (info != null)
                {
                    MatchedInvoiceHeaderInfo = new AccountsPayableInvoiceViewModel(info, NavigationContext);
                }
                else
                {
                    MatchedInvoiceHeaderInfo = null;
                }
            }
        }

        /// <summary>
        /// A null supplier id does nothing.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // Clean current supplier details.
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                CompanyEntityDetails details = null;

                AddIsBusy();

                try
                {
                    // Every exception here is swallowed, cancellation included, which leaves
                    // details null so nothing below runs.
                    details = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Inside a finally block, the busy counter is lowered even when the call
                    // throws.
                    RemoveIsBusy();
                }

                // When all nine contact fields are empty, SupplierDetail becomes null instead of a
                // details object with no contact data.
                if (details != null)
                {
                    // check there has any supplier detail that need to display.
                    if (String.IsNullOrEmpty(details.CmpAddr)
                        && String.IsNullOrEmpty(details.CmpTown)
                        && String.IsNullOrEmpty(details.CmpState)
                        && String.IsNullOrEmpty(details.CmpPostCode)
                        && String.IsNullOrEmpty(details.CmpTelephone)
                        && String.IsNullOrEmpty(details.CmpMobile)
                        && String.IsNullOrEmpty(details.CmpFax)
                        && String.IsNullOrEmpty(details.CmpEmail)
                        && String.IsNullOrEmpty(details.CmpWww))
                    {
                        SupplierDetail = null;
                        return;
                    }

                    SupplierDetail = new CompanyEntityDetailsViewModel(details, NavigationContext);
                }
            }
        }

        #endregion

        /// <summary>
        /// Cleans up and nulls each child view model, then clears three cached commands before the
        /// base cleanup. The fields are written directly and not through Set, so no change
        /// notification is raised for AccountDetails, SupplierDetail or MatchedInvoiceHeaderInfo.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }

            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            if (_matchedInvoiceHeaderInfo != null)
            {
                _matchedInvoiceHeaderInfo.Cleanup();
                _matchedInvoiceHeaderInfo = null;
            }
            _getSupplierDetailCommand = null;
            _displayMatchedInvoiceCommand = null;
            _navigateToAccountTransactionCommand = null;
            base.Cleanup();
        }
    }
}
