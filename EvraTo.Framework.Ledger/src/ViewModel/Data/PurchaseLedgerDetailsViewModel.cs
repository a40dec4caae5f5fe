/*
 * Wraps one purchase ledger invoice detail row for display, turning the underlying Entity's dates,
 * flags and document IDs into status values, labels and markers for the grid. The constructor sets
 * the supplier type either from the entity's own description or from its supplier type enum,
 * depending on the isForEntity flag, and that flag also changes invoice age, link visibility and
 * the ledger each navigation goes to. Lazily created commands start async loads that share one
 * cancellation token slot from the base class, so a new matched-invoice or supplier request
 * cancels the previous one. The account callout loads voucher lines whose LongDescription then
 * carries the voucher number into transaction navigation. Cleanup releases child view models, the
 * document list and cached commands before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel;
using EvraTo.Framework.Resource.DataTemplates;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerDetailsViewModel : PurchaseLedgerInvoiceDetailViewModel, ICellLinkTemplate
    {
        #region Private Members

         /// <summary>
         /// Callout whose loader is GetLineDetailsList; it is created in the constructor and
         /// released in Cleanup.
         /// </summary>
         private CalloutViewModel<PurchaseLedgerDetailsViewModel, List<Lookup>> _accountDetails;
         /// <summary>
         /// Set once in the constructor; true switches InvoiceAge to the paid date, hides
         /// CanShowLink and routes account navigation to the entity ledger instead of the vessel
         /// ledger.
         /// </summary>
         private bool _isForEntity;
         private CompanyEntityDetailsViewModel _supplierDetail;
         private AccountsPayableInvoiceViewModel _matchedInvoiceHeaderInfo;
         private string _supplierTypeDescription;
         private string _supplierTypeKey;
         private List<CashAccountHeaderDocumentRes> _vcaDocEtt;
        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
        private RelayCommand _displayMatchedInvoiceCommand;
        private RelayCommand<string> _getSupplierDetailCommand;
        private RelayCommand<PurchaseLedgerDetailsViewModel> _navigateToInvoiceOrderCommand;
        private Action _selectionChanged;
        #endregion

        #region Public Properties

        /// <summary>
        /// Short marker for a memo column: "M" when the entity has a memo, otherwise an empty
        /// string, including when there is no entity.
        /// </summary>
        public string MemoText
        {
            get
            {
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

        public CalloutViewModel<PurchaseLedgerDetailsViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set
            {
                Set(() => AccountDetails, ref _accountDetails, value);
                
            }
        }

        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set { Set(() => SupplierDetail, ref _supplierDetail, value); }
        }

        /// <summary>
        /// Only unpaid invoices with a due date get a status: a due date before today is Over, and
        /// one from today up to the configured threshold days ahead is Warning. With a threshold of
        /// 7, an invoice due in 5 days is Warning and one due in 10 days is None.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DateInvoiceDue.HasValue)
                {
                    if (Entity.DatePaidLedger.HasValue)
                    {
                        return KPI.None;
                    }
                    // Comparing whole dates ignores the time of day, so an invoice due today gives
                    // 0 days and is not Over.
                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Over;
                    }
                    else if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold
                        && Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.Warning;
                    }
                }
                return KPI.None;
            }
        }

        /// <summary>
        /// Tooltip text for OverDueStatus; null when the status is None, so a binding shows
        /// nothing.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                // Reading OverDueStatus first ensures Entity and its due date are present before
                // the Value access below.
                if (OverDueStatus == KPI.Over)
                {
                    return string.Format(Messages.AlreadyOverDueMessage((DateTime.Now.Date - Entity.DateInvoiceDue.Value.Date)
                           .Days));
                }
                else if (OverDueStatus == KPI.Warning)
                {
                    return string.Format(Messages.InOverDueRangeMessage((DateTime.Now.Date - Entity.DateInvoiceDue.Value.Date)
                           .Days));
                }
                return null;
            }
        }
        /// <summary>
        /// Buckets InvoiceAge into four bands: below 30 is Info, 30 to 60 Success, 61 to 90
        /// Warning, above 90 Over. For example an age of 45 gives Success and 91 gives Over.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                if (InvoiceAge < 30)
                {
                    return KPI.Info;
                }

                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return KPI.Success;
                }
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return KPI.Warning;
                }
                return KPI.Over;
            }
        }
        /// <summary>
        /// Text for each AgedDaysStatus band, kept in step with the bands it tests.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.Info)
                {
                    return "Aged days < 30 days.";
                }

                else if (AgedDaysStatus == KPI.Success)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Warning)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                return "Aged days > 90 days.";
            }
        }


        /// <summary>
        /// For an entity row that has been paid, the age is the days from invoice date to paid
        /// date; in every other case with an invoice date it is the days from invoice date to
        /// today, and without an invoice date it is 0.
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                int ageOfInvoice = _isForEntity && Entity != null && Entity.DateInvoice.HasValue && Entity.DatePaidLedger.HasValue
                                       ? (Entity.DatePaidLedger.Value.Date - Entity.DateInvoice.Value.Date).Days
                                       : Entity != null && Entity.DateInvoice.HasValue
                                             ? (DateTime.Now.Date - Entity.DateInvoice.Value.Date).Days
                                             :0;
                // Negative ages, such as an invoice dated after today or paid before its invoice
                // date, are clamped to 0.
                return ageOfInvoice >= 0 ? ageOfInvoice : 0;
            }
        }

        /// <summary>
        /// Missing, zero or negative credit days all give 0, so callers always get a non-negative
        /// number.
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
        /// Filled by DisplayMatchedInvoice; the setter is private so only that load can replace it.
        /// </summary>
        public AccountsPayableInvoiceViewModel MatchedInvoiceHeaderInfo
        {
            get { return _matchedInvoiceHeaderInfo; }
            private set { Set(() => MatchedInvoiceHeaderInfo, ref _matchedInvoiceHeaderInfo, value); }
        }

        /// <summary>
        /// Trimmed invoice text, or null when the text is null, empty or whitespace only.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InvoiceText))
                {
                    return InvoiceText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Shortens a multi-line description to its first line plus "...". It keeps the first
        /// wrapIndex minus one characters, so "Line one\r\nmore" has its newline at index 9 and
        /// becomes "Line one...". A newline at index 0 or 1 leaves the whole description unchanged.
        /// </summary>
        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InvoiceDescription))
                {
                    string input = null;
                    int wrapIndex = InvoiceDescription.IndexOf('\n');
                    if (wrapIndex > 1)
                    {
                        input = InvoiceDescription.Substring(0, (wrapIndex - 1)) + "...";
                    }
                    return input ?? InvoiceDescription;
                }
                return null;
            }
        }

        /// <summary>
        /// One detail line shows its account number, none shows null, and any other count shows the
        /// literal "&lt;Multiple&gt;".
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

        /// <summary>
        /// Company ID and order number joined by " - ", only when an order number exists.
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get
            {
                return Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber)
                        ? Entity.AccountingCompanyID + " - " + Entity.InvoiceOrderNumber
                        : null;
            }
        }

        
        /// <summary>
        /// A link is shown only for vessel rows (not isForEntity) whose source type key is Receipt
        /// or Payment, or whose origin is "P".
        /// </summary>
        public bool CanShowLink
        {
            get
            {
                return !_isForEntity && Entity != null && ((Entity.AstId == EnumsHelper.GetKeyValue<AccountsSourceType>(AccountsSourceType.Receipt) ||
                        Entity.AstId == EnumsHelper.GetKeyValue<AccountsSourceType>(AccountsSourceType.Payment)) || Entity.InhOrigin =="P");
            }
        }

        public string SupplierTypeDescription
        {
            get { return _supplierTypeDescription; }
            set { Set(() => SupplierTypeDescription, ref _supplierTypeDescription, value); }
        }

        public string SupplierTypeKey
        {
            get { return _supplierTypeKey; }
            set { Set(() => SupplierTypeKey, ref _supplierTypeKey, value); }
        }
        /// <summary>
        /// DocId, IsDocumentAvailable and DocumentVisibility all derive from Entity.DocumentId and
        /// return null when there is no entity; RaiseReadOnlyProperty refreshes the last two
        /// together with VesselDocumentId.
        /// </summary>
        public string DocId
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.DocumentId))
                    {
                        return "Yes";
                    }
                    else
                    {
                        return "No";
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// An absent document ID becomes an empty string here, while the null result stays for the
        /// case of no entity.
        /// </summary>
        public string VesselDocumentId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.DocumentId ?? "";
                }
                return null;
            }
        }

        public string IsDocumentAvailable
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.DocumentId))
                    {
                        return "Y";
                    }
                    else
                    {
                        return "";
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Unlike DocId, a whitespace-only document ID counts as absent here and gives "No".
        /// </summary>
        public string DocumentVisibility
        {
            get
            {
                if (Entity != null)
                {
                    if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                    {
                        return "No";
                    }
                    else
                    {
                        return "Yes";
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// "Y" marker when a remittance advice document ID exists, empty string when it does not.
        /// </summary>
        public string IsRemittanceDocumentAvailable
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.RemittanceAdviceDocumentId))
                    {
                        return "Y";
                    }
                    else
                    {
                        return "";
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Maps the nullable flag to text: a flag that is null or false gives "No".
        /// </summary>
        public string IsProformaInv
        {
            get
            {
                if (Entity != null && (Entity.IsProformaInv == null || Entity.IsProformaInv == false))
                {
                    return "No";
                }
                return "Yes";
            }
        }

        /// <summary>
        /// Rebuilds the approval date with year, month and day only, dropping the time of day so
        /// filtering by date matches on the calendar day.
        /// </summary>
        public DateTime? ApprovedOnFilterdDate
        {
            get
            {
                if (Entity != null && Entity.ApprovedOn != null)
                {
                    return new DateTime(Entity.ApprovedOn.Value.Year, Entity.ApprovedOn.Value.Month, Entity.ApprovedOn.Value.Day);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True only when the document list has been set and holds at least one item.
        /// </summary>
        public bool IsVcaDocumentAvailable
        {
            get
            {
                if (VcaDocEtt != null && VcaDocEtt.Any())
                {
                    return true;
                }
                return false;
            }
        }

        public List<CashAccountHeaderDocumentRes> VcaDocEtt
        {
            get { return _vcaDocEtt; }
            set { Set(() => VcaDocEtt, ref _vcaDocEtt, value); }
        }

        /// <summary>
        /// Each command is built on first read and cached in its field; Cleanup clears three of
        /// those fields so a later read builds a new command.
        /// </summary>
        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get
            {
                return _navigateToAccountTransactionCommand ?? (_navigateToAccountTransactionCommand =
                    new RelayCommand<Lookup>(NavigateToAccountsTransaction));
            }
        }

        public RelayCommand DisplayMatchedInvoiceCommand
        {
            get
            {
                return _displayMatchedInvoiceCommand ?? (_displayMatchedInvoiceCommand =
                    new RelayCommand(DisplayMatchedInvoice));
            }
        }

        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand =
                    new RelayCommand<string>(GetSupplierDetail));
            }
        }

        public RelayCommand<PurchaseLedgerDetailsViewModel> NavigateToInvoiceOrderCommand
        {
            get
            {
                return _navigateToInvoiceOrderCommand ?? (_navigateToInvoiceOrderCommand =
                                                          new RelayCommand<PurchaseLedgerDetailsViewModel>(NavigateInvoiceOrder));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The entity is handed to the base constructor, which exposes it as Entity for every
        /// property here.
        /// </summary>
        public PurchaseLedgerDetailsViewModel(INavigationContext navigationContext, DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceDetail entity , bool isForEntity)
            : base ( entity,navigationContext)
        {
            if (entity !=null)
            {
                // Entity rows already carry a supplier type description, so the key is found by
                // reverse lookup; SupplierTypeDescription must be set first because
                // GetSupplierTypeKey reads it.
                if (isForEntity)
                {
                    SupplierTypeDescription = entity.SupplierTypeDescription;
                    SupplierTypeKey = GetSupplierTypeKey();
                }
                else
                {
                    // Vessel rows instead take both the description and the key from the entity's
                    // SupplierType enum value.
                    SupplierTypeDescription = EnumsHelper.GetDescription<CompanyTypePriorityEnum>(entity.SupplierType);
                    SupplierTypeKey = EnumsHelper.GetKeyValue<CompanyTypePriorityEnum>(entity.SupplierType);
                }
            }
            _isForEntity = isForEntity;
            // The callout calls GetLineDetailsList with this row when it needs to load the account
            // lines.
            AccountDetails = new CalloutViewModel<PurchaseLedgerDetailsViewModel, List<Lookup>>(NavigationContext, GetLineDetailsList);
        }

        // Design Time Constructor
        public PurchaseLedgerDetailsViewModel()
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the account lines for this row's voucher, only when both the accounting company ID
        /// and the voucher number are set; otherwise it returns null.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(PurchaseLedgerDetailsViewModel param, CancellationToken token)
        {
            List<Lookup> result = null;
            if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyID) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyID,
                    param.Entity.VoucherNumber, token);
				// Each returned line's LongDescription is overwritten with the voucher number,
				// which NavigateToAccountsTransaction later sends as its VoucherNumber parameter.
				result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
			}
            return result;
        }

        /// <summary>
        /// Opens the account transaction ledger for a callout line; the line's Identifier is
        /// treated as the account number and must be non-empty.
        /// </summary>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // Parameters mix values from the selected line (account number, voucher number,
                // description) with this row's company and posted date, and IsFromAP marks the
                // request as coming from accounts payable.
                Dictionary<string, object> Parameters = new Dictionary<string, object> { { "AccountNumber", selectedInvoiceDetails.Identifier },
                   { "CoyId", Entity.AccountingCompanyID} ,
                   {"VoucherNumber",selectedInvoiceDetails.LongDescription}, { "IsFromAP", true },{"Description",selectedInvoiceDetails.Description},{"PostedDate",Entity.DatePostedLedger} };
                if (!_isForEntity)
                {
                    VMService.ModuleNavigationService.Ledger.TransactionVesselAccountLedgerNavigation(Parameters);
                }
                else
                {
                    VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(Parameters);
                }
            }
        }

        /// <summary>
        /// Opens the purchasing order item only when both the order number and the accounting
        /// company ID are set; otherwise it does nothing.
        /// </summary>
        private void NavigateInvoiceOrder(PurchaseLedgerDetailsViewModel selectedInvoiceOrderDetails)
        {
            if (selectedInvoiceOrderDetails != null && selectedInvoiceOrderDetails.Entity != null && !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber))
            {
                if (!String.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.AccountingCompanyID))
                {
                    VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber, selectedInvoiceOrderDetails.Entity.AccountingCompanyID);
                }
            }
        }

        /// <summary>
        /// Loads the header of the invoice this row is matched to, doing nothing when there is no
        /// matching invoice ID.
        /// </summary>
        private async void DisplayMatchedInvoice()
        {
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.MatchingInvoiceId))
            {
                // Releasing the current token before creating a new one means that only the latest
                // request stays active.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Clearing the header before the request stops the previous invoice from showing
                // while the new one loads.
                MatchedInvoiceHeaderInfo = null;

                DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice info = null;
                try
                {
                    AddIsBusy();
                    info = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(Entity.MatchingInvoiceId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    // The busy count is lowered in finally, so it is restored even when the
                    // request is cancelled or throws.
                    RemoveIsBusy();
                }

                // A cancelled request leaves info null, so the header ends up null rather than
                // partly loaded.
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
        /// Loads contact details for the given supplier ID into SupplierDetail; a null ID does
        /// nothing.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    // The previous detail view model is cleaned up before the new request starts.
                    _supplierDetail.Cleanup();
                }

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                CompanyEntityDetails companyEntityDetail = null;

                AddIsBusy();
                try
                {
                    companyEntityDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                catch (Exception)
                {
                    // ignored
                }
                // Every exception is caught above, so the busy count is always lowered here.
                RemoveIsBusy();

                // When the lookup fails or returns nothing, SupplierDetail is left as it was.
                if (companyEntityDetail != null)
                {
                    // A supplier whose nine address, phone, email and web fields are all empty
                    // gets a null SupplierDetail, so there is nothing to show.
                    if (String.IsNullOrEmpty(companyEntityDetail.CmpAddr) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpTown) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpState) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpPostCode) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpTelephone) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpMobile) && 
                       string.IsNullOrEmpty(companyEntityDetail.CmpFax) &&
                       string.IsNullOrEmpty(companyEntityDetail.CmpEmail) && 
                       string.IsNullOrEmpty(companyEntityDetail.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(companyEntityDetail, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Reverse lookup from SupplierTypeDescription to its key over six CompanyTypePriorityEnum
        /// members, tested in order; any other description, including null, gives null.
        /// </summary>
        private string GetSupplierTypeKey()
        {
            if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.Entity))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.Entity);
            }
            else if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.Person))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.Person);
            }
            else if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.Company))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.Company);
            }
            else if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.Vessel))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.Vessel);
            }
            else if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.Staff))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.Staff);
            }
            else if (SupplierTypeDescription == EnumsHelper.GetDescription(CompanyTypePriorityEnum.VesselAccount))
            {
                return EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.VesselAccount);
            }
            return null;
        }



        /// <summary>
        /// Raises change notifications for the three document properties derived from
        /// Entity.DocumentId, which have no setters of their own to raise them.
        /// </summary>
        public void RaiseReadOnlyProperty()
        {
            RaisePropertyChanged(() => VesselDocumentId);
            RaisePropertyChanged(() => IsDocumentAvailable);
            RaisePropertyChanged(() => DocumentVisibility);
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// Cleans up each child view model it owns and clears the document list before dropping the
        /// references, so nothing from this row stays reachable.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }
            if ( _supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            if (_matchedInvoiceHeaderInfo != null)
            {
                _matchedInvoiceHeaderInfo.Cleanup();
                _matchedInvoiceHeaderInfo = null;
            }
            if (_vcaDocEtt != null)
            {
                _vcaDocEtt.Clear();
                _vcaDocEtt = null;
            }
            // Clearing the cached commands makes their getters build new ones if the row is read
            // again after cleanup.
            _getSupplierDetailCommand = null;
            _displayMatchedInvoiceCommand = null;
            _navigateToAccountTransactionCommand = null;
            // Base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
        #endregion

    }
}
