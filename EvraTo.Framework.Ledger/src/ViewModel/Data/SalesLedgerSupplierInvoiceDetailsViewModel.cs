/*
 * Wraps one supplier invoice response from the sales ledger in a row view model, and works out
 * display text and status indicators from its entity by comparing the invoice, due and promised
 * dates with today's date. Row selection is reported through a callback given to the constructor,
 * and a flag set before filtering can keep a row selected. Commands are built on first access.
 * They open account transactions or a purchasing order, load a supplier details callout, and
 * download the invoice document. The account callout loads voucher lines through
 * GetLineDetailsList. GetSupplierDetail and GetInvoiceDocument share the base class's current
 * cancellation token and busy counter, and Cleanup releases both callouts before the base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SalesLedgerSupplierInvoiceDetailsViewModel : SalesLedgerInvoiceWithOtherDetailResponseViewModel
    {
        /// <summary>
        /// Created only by the parameterised constructor with GetLineDetailsList as its loader, so
        /// it stays null when the parameterless constructor is used.
        /// </summary>
        private CalloutViewModel<SalesLedgerSupplierInvoiceDetailsViewModel, System.Collections.Generic.List<Lookup>> _accountDetails;
        /// <summary>
        /// Account Details Callout View Model Collection.
        /// </summary>
        public CalloutViewModel<SalesLedgerSupplierInvoiceDetailsViewModel, System.Collections.Generic.List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set { Set(() => AccountDetails, ref _accountDetails, value); }
        }
        /// <summary>
        /// Replaced on each GetSupplierDetail call, and set to null when the lookup returns no
        /// contact fields at all.
        /// </summary>
        private CompanyEntityDetailsViewModel _customerDetail;
        /// <summary>
        /// Customer Details Callout ViewModel
        /// </summary>
        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            set { Set(() => CustomerDetail, ref _customerDetail, value); }
        }
        /// <summary>
        /// Trimmed Description start
        /// </summary>
        public string Description
        {
            get
            {
                // A null or empty description gives null rather than an empty string, while a
                // whitespace-only description trims down to an empty string.
                if (Entity != null && !string.IsNullOrEmpty(Entity.Description))
                    return Entity.Description.Trim();
                else
                    return null;
            }
        }

        private bool _isSelected;
        /// <summary>
        /// We need to preserve selection event if item is filtered out from source.
        /// </summary>
        public bool SelectionBeforeFilter { get; set; }

        /// <summary>
        /// Flags to selection of row
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Merges in the pre-filter selection, so an assignment of false while
                // SelectionBeforeFilter is true still leaves the row selected.
                value = value || SelectionBeforeFilter;
                // The flag is cleared on every assignment, so it overrides only one incoming value
                // and a later deselect goes through.
                SelectionBeforeFilter = false;
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The callback runs only when Set reports that the stored value actually
                    // changed, so assigning the same value again raises nothing.
                    OnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Calculates Invoice Age
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                int InvoiceAge;
                double Diff;
                // A missing entity or invoice date gives age 0, which AgedDaysStatus then reports
                // as Good.
                if (Entity == null || !Entity.InvoiceDate.HasValue)
                    InvoiceAge = 0;
                else
                {
                    // Subtracts dates only, so the time of day is ignored. For example, an invoice
                    // dated ten days before today gives 10.
                    Diff = DateTime.Now.Date.Subtract(Entity.InvoiceDate.Value.Date).Days;
                    // A future-dated invoice gives a negative difference, which is clamped to 0.
                    // Floor leaves the whole-day count unchanged.
                    InvoiceAge = Diff >= 0 ? (int)Math.Floor(Diff) : 0;
                }
                return InvoiceAge;
            }
        }
        /// <summary>
        /// Retrieve the Due Date calculation status. Requirement: 1) If Invoice Paid Date exists, Due Date is OK. 2) If Invoice Due Date is before today, Due Date is Overdue. 3) If Invoice Due Date is due within the overdue threshold, Due Date is Pending. 4) Else, Due Date is OK.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DueDate.HasValue)
                {
                    // A paid date wins over any due date, however late it is.
                    if (Entity.PaidDate.HasValue)
                        return EvraTo.Framework.Common.Model.KPI.OK;
                    // A negative day count means the due date is already in the past.
                    if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return EvraTo.Framework.Common.Model.KPI.Overdue;
                    }
                    else if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        // Reached when the invoice is due today or within
                        // GlobalSettings.AccountPayableOverdueThreshold days. With a threshold of
                        // 5, a due date 3 days ahead gives Pending and 6 days ahead falls through
                        // to OK.
                        return EvraTo.Framework.Common.Model.KPI.Pending;
                    }
                }
                // Also covers an invoice with no entity or no due date, and one due beyond the
                // threshold.
                return EvraTo.Framework.Common.Model.KPI.OK;
            }
        }

        /// <summary>
        /// Retrieve Invoice Promised Date calculation status.  Requirement: 1) If Invoice Promised Date exists, 2) If Invoice Promised Date is before today, return Overdue, If Invoice Promised Date is due within 4 days, return Pending, else return OK
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI InvoicePromisedDateStatus
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.InvoicePromisedDate.HasValue)
                    {
                        // Compares calendar dates, so a promise dated earlier today is not yet
                        // Overdue.
                        if (Entity.InvoicePromisedDate.Value.Date < DateTime.Now.Date)
                        {
                            return EvraTo.Framework.Common.Model.KPI.Overdue;
                        }
                        else if (Entity.InvoicePromisedDate.Value.Date.Subtract(DateTime.Now.Date).Days < 5)
                        {
                            // Because the test is Days < 5, Pending covers today through four days
                            // ahead. A promise 4 days out gives Pending and one 5 days out gives
                            // OK.
                            return EvraTo.Framework.Common.Model.KPI.Pending;
                        }
                        else
                        {
                            return EvraTo.Framework.Common.Model.KPI.OK;
                        }
                    }
                }
                // An entity without a promised date, or a missing entity, counts as OK.
                return EvraTo.Framework.Common.Model.KPI.OK;
            }
        }

        /// <summary>
        /// It returns the notification message for the ar status based on
        /// the ar overdue status.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                // DueDate.Value exists in both branches because OverDueStatus returns Overdue or
                // Pending only when DueDate has a value. Each comparison reads the status getter
                // again.
                if (this.OverDueStatus == EvraTo.Framework.Common.Model.KPI.Overdue)
                {
                    // Passes the number of days since the due date. For example, a due date 7 days
                    // ago passes 7.
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(this.Entity.DueDate.Value.Date).Days));
                }
                else if (this.OverDueStatus == EvraTo.Framework.Common.Model.KPI.Pending)
                {
                    // Here the due date is today or later, so the same subtraction yields zero or
                    // a negative count. For example, a due date 3 days ahead passes -3.
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(this.Entity.DueDate.Value.Date).Days));
                }
                else
                {
                    // An OK status, including a paid invoice, shows no message.
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieve Aged Days calculation status
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AgedDaysStatus
        {
            get
            {
                // InvoiceAge is never null from its getter. The bands are 0 to 29 Good, 30 to 60
                // Info, 61 to 90 Pending, and above 90 Overdue, so an age of 75 gives Pending.
                if (InvoiceAge < 30)
                    return EvraTo.Framework.Common.Model.KPI.Good;
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                    return EvraTo.Framework.Common.Model.KPI.Info;
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                    return EvraTo.Framework.Common.Model.KPI.Pending;
                else
                    return EvraTo.Framework.Common.Model.KPI.Overdue;
            }
        }

        /// <summary>
        /// It returns the notification message for the AgedDaysStatus.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                // These texts mirror the bands in AgedDaysStatus, so changing a threshold there
                // also means updating the text here.
                if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.Good)
                    return "Aged days < 30 days.";
                else if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.Info)
                    return "Aged days is in range 30 - 60 days.";
                else if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.Pending)
                    return "Aged days is in range 61 - 90 days.";
                else
                    return "Aged days > 90 days.";
            }
        }

        /// <summary>
        /// Description text with trimmed start and end first.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                // Description is already trimmed or null, so this mainly turns a whitespace-only
                // description, which is empty after trimming, into null.
                if (!string.IsNullOrWhiteSpace(Description))
                {
                    return Description.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A full wording for an abbreviated customer type
        /// </summary>
        public string CustomerTypeDescription
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerType))
                {
                    // Maps the stored key value to an enum member name through EnumsHelper, parses
                    // it as CustomerTypes, and returns that member's description.
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription((CustomerTypes)Enum.Parse(typeof(CustomerTypes), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(CustomerTypes), Entity.CustomerType)));
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the account number.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (Entity != null)
                {
                    // A single detail line shows its account directly, and zero lines show
                    // nothing.
                    if (Entity.DetailsCount == 1)
                    {
                        return Entity.MaxAccountNumber;
                    }
                    else if (Entity.DetailsCount == 0)
                    {
                        return null;
                    }
                }
                // Any other detail count, and also a missing entity, falls through to the
                // placeholder.
                return "<Multiple>";
            }
        }


        /// <summary>
        /// Combination of Accounting Company and PO Number
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get
            {
                // Needs only the order number. The company id is prefixed even when it is empty,
                // for example "- PO123".
                if (Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber))
                {
                    return Entity.AccountingCompanyId + " - " + Entity.InvoiceOrderNumber;
                }
                else
                    return null;
            }
        }

        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
        /// <summary>
        /// Gets the Command to Navigate to Account Transaction screen.
        /// </summary>
        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get
            {
                // Built once and cached. Cleanup clears this field, so a later access builds a new
                // command.
                return _navigateToAccountTransactionCommand ?? (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction));
            }
        }

        private RelayCommand<string> _getCustomerDetailCommand;
        /// <summary>
        /// Gets the Command to Get Supplier Detail.
        /// </summary>
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get
            {
                // The command parameter is passed to GetSupplierDetail as the supplier id.
                return _getCustomerDetailCommand ?? (_getCustomerDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        public bool IsNotPiPc
        {
            get
            {
                // True when the journal type key matches either the accounts payable invoice key
                // or the accounts payable credit notes key.
                return Entity != null && (Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.AccountPayableInvoice) || Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.AccountPayableCreditNotes)) ? true : false;
            }
        }

        /// <summary>
        /// Memo Text
        /// </summary>
        public string MemoText
        {
            get
            {
                // A single "M" marks rows with a memo, and the empty string keeps other cells
                // blank.
                if (Entity != null && Entity.MemoExists)
                {
                    return "M";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Document Id
        /// </summary>
        public string DocId
        {
            get
            {
                // DocId and IsDocumentAvailable test the same DocumentId condition but return
                // different texts: "Yes" or "No" here, and "Y" or an empty string below.
                if (Entity != null && !string.IsNullOrEmpty(Entity.DocumentId))
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        /// <summary>
        /// IsDocumentAvailable
        /// </summary>
        public string IsDocumentAvailable
        {
            get
            {
                if (Entity != null && !string.IsNullOrEmpty(Entity.DocumentId))
                {
                    return "Y";
                }
                else
                {
                    return "";
                }
            }
        }

        private RelayCommand<SalesLedgerSupplierInvoiceDetailsViewModel> _navigateToInvoiceOrderCommand;
        /// <summary>
        /// Gets the Command to Navigate to Invoice Order screen.
        /// </summary>
        public RelayCommand<SalesLedgerSupplierInvoiceDetailsViewModel> NavigateToInvoiceOrderCommand
        {
            get
            {
                // The command receives a row view model as its parameter and acts on that row's
                // entity rather than on this one.
                return _navigateToInvoiceOrderCommand ?? (_navigateToInvoiceOrderCommand = new RelayCommand<SalesLedgerSupplierInvoiceDetailsViewModel>(NavigateInvoiceOrder));
            }
        }

        /// <summary>
        /// Stored from the constructor and called by OnSelectionChanged whenever IsSelected
        /// changes.
        /// </summary>
        private Action _selectionChanged;

        private RelayCommand<SalesLedgerInvoiceWithOtherDetailResponse> _downloadInvoiceDocumentCommand;
        /// <summary>
        /// Gets the Command to Download Document pdf.
        /// </summary>
        public RelayCommand<SalesLedgerInvoiceWithOtherDetailResponse> DownloadInvoiceDocumentCommand
        {
            get
            {
                // Unlike the order command, this one takes the raw response entity as its
                // parameter.
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<SalesLedgerInvoiceWithOtherDetailResponse>(DownloadInvoiceDocument));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="entity"></param>
        /// <param name="SelectionChanged"></param>
        public SalesLedgerSupplierInvoiceDetailsViewModel(INavigationContext navigationContext, SalesLedgerInvoiceWithOtherDetailResponse entity, Action SelectionChanged)
            : base(entity, navigationContext)
        {
            _selectionChanged = SelectionChanged;
            // GetLineDetailsList is passed to the callout as its loader, which matches the
            // callout's parameter type of this view model plus a cancellation token.
            AccountDetails = new CalloutViewModel<SalesLedgerSupplierInvoiceDetailsViewModel, System.Collections.Generic.List<Lookup>>(NavigationContext, GetLineDetailsList);
        }


        /// <summary>
        /// constructor
        /// </summary>
        public SalesLedgerSupplierInvoiceDetailsViewModel()
        {

        }
        /// <summary>
        /// This method returns the detailed Account Information for a voucher number.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task<System.Collections.Generic.List<Lookup>> GetLineDetailsList(SalesLedgerSupplierInvoiceDetailsViewModel param, CancellationToken token)
        {
            System.Collections.Generic.List<Lookup> _result = null;
            // Returns null unless both the accounting company id and the voucher number are
            // present.
            if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                _result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyId, param.Entity.VoucherNumber, token);
                // Copies the voucher number into each line's LongDescription so that
                // NavigateToAccountsTransaction can pass it on as VoucherNumber.
                _result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
            }
            return _result;
        }

        /// <summary>
        /// Call the External Module to Open the Account Information. If multiple exists, then the user has to drill into individual items to see the account information.
        /// </summary>
        /// <param name="selectedInvoiceDetails"></param>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // These key names are what the ledger navigation receives, so renaming any of them
                // changes what it gets.
                System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
                param.Add("AccountNumber", selectedInvoiceDetails.Identifier);
                // The company comes from this row's entity, while the account, voucher and
                // description come from the chosen lookup line.
                param.Add("CoyId", Entity.AccountingCompanyId);
                param.Add("VoucherNumber", selectedInvoiceDetails.LongDescription);
                param.Add("IsFromAP", true);
                param.Add("Description", selectedInvoiceDetails.Description);
                VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(param);
            }
        }

        /// <summary>
        /// Call the External Module to "PURCHASING/ORDER TO SUPPLIER" Screen.
        /// </summary>
        /// <param name="selectedInvoiceOrderDetails"></param>
        private void NavigateInvoiceOrder(SalesLedgerSupplierInvoiceDetailsViewModel selectedInvoiceOrderDetails)
        {
            // Navigation needs both the order number and the customer accounting company id.
            // Otherwise the command does nothing.
            if (selectedInvoiceOrderDetails != null && selectedInvoiceOrderDetails.Entity != null && !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber) && !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.CustomerAccountingCompanyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber, selectedInvoiceOrderDetails.Entity.CustomerAccountingCompanyId);
            }
        }
        /// <summary>
        /// Selection changed
        /// </summary>
        private void OnSelectionChanged()
        {
            // The callback is null for rows built without one, such as through the parameterless
            // constructor.
            if (this._selectionChanged != null)
            {
                _selectionChanged();
            }
        }

        /// <summary>
        /// This method returns the Customer Details.
        /// </summary>
        /// <param name="selectedSupplierId"></param>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // Clears the previous callout before the request, so earlier supplier details are
                // not shown while the new lookup runs.
                if (_customerDetail != null)
                {
                    _customerDetail.Cleanup();
                    CustomerDetail = null;
                }
                // Releases the current token before creating a new one, because the same token
                // slot is also used by GetInvoiceDocument.
                ReleaseCurrentCancelationToken();
                AddIsBusy();
                var _cancelToken = CreateCurrentCancelationToken();
                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails _result = null;
                try
                {

                    // The parameter is already a string, so Convert.ToString passes it through
                    // unchanged.
                    _result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(Convert.ToString(selectedSupplierId), _cancelToken);
                }
                catch (OperationCanceledException) { }
                catch (Exception ex)
                {
                    // Other failures are only written to debug output. The result stays null, so
                    // no callout is shown.
                    Debug.WriteLine(ex);
                }
                // Reached after success and after both caught failure kinds, so the busy count
                // added above is always balanced on those paths.
                RemoveIsBusy();

                if (_result != null)
                {
                    // When every address and contact field is empty, the callout is cleared
                    // instead of showing an empty card.
                    if (string.IsNullOrEmpty(_result.CmpAddr) && string.IsNullOrEmpty(_result.CmpTown) && string.IsNullOrEmpty(_result.CmpState) && string.IsNullOrEmpty(_result.CmpPostCode) && string.IsNullOrEmpty(_result.CmpTelephone) && string.IsNullOrEmpty(_result.CmpMobile) && string.IsNullOrEmpty(_result.CmpFax) && string.IsNullOrEmpty(_result.CmpEmail) && string.IsNullOrEmpty(_result.CmpWww))
                    {
                        CustomerDetail = null;
                    }
                    else
                    {
                        CustomerDetail = new CompanyEntityDetailsViewModel(_result, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to download the invoice document
        /// </summary>
        private void DownloadInvoiceDocument(SalesLedgerInvoiceWithOtherDetailResponse selectedDocument)
        {
            // The task is not awaited, so the command returns at once and GetInvoiceDocument
            // manages its own busy state.
            var result = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// This method is used to download invoice document.
        /// </summary>
        /// <param name="selectedDocument"></param>
        private async Task GetInvoiceDocument(SalesLedgerInvoiceWithOtherDetailResponse selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    System.String exportedFile = string.Empty;

                    // The request is built from the document's entity id, accounting company and
                    // voucher number. The returned string is a file path.
                    exportedFile = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new EvraTo.Framework.Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.AccountingCompanyId,
                        InhVoucher = selectedDocument.VoucherNumber
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(exportedFile))
                    {
                        // A blank result means nothing was exported, so nothing is opened.
                        Process.Start(exportedFile);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // This sits in finally so that a cancelled or failed download still clears the
                    // busy state it added.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Release all resource related to view. ViewModel will not be in usable state after executing this method.
        /// </summary>
        public override void Cleanup()
        {
            // Each child callout is cleaned up before its reference is dropped, and both are
            // released before the base cleanup.
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }

            // Clearing these cached commands makes their getters build new ones on the next
            // access.
            _getCustomerDetailCommand = null;
            _navigateToAccountTransactionCommand = null;
            base.Cleanup();
        }

    }
}
