/*
 * Presents one non-PO invoice row awaiting approval and derives its display values from the
 * wrapped cost approval result: overdue and aged-days KPIs with their texts, commitment and
 * journal type descriptions, the authorisation level done and a shortened description. The main
 * constructor wires three callouts that load data through the accounts core API when opened: the
 * voucher's account lines, the invoices linked to a credit note, and dispute details from the
 * audit logs. Account lines are stamped with the invoice voucher number, and the navigation
 * command passes that number to the ledger transaction view with the account and company. Cleanup
 * releases the callouts and the command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.DataTemplates;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public class EntityNonPOInvoiceForApprovalViewModel : EntityCostApprovalDetailsResultViewModel, ICellLinkTemplate
    {
        #region "Data Members"

        /// <summary>
        /// Value that Attribute must equal for the invoice to count as created in invoice approval.
        /// It stays 0 unless the four-argument constructor sets it.
        /// </summary>
        private long _createdInInvoiceApproval;

        private CalloutViewModel<EntityNonPOInvoiceForApprovalViewModel, List<Lookup>> _accountDetails;

        private VesselManagementDetailEntity _authLimits;

        private bool _isInitiallyApproved;
        private bool _isNavigateToVesselGeneralLedger;

        #endregion

        #region "Command Members"

        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;

        #endregion

        #region "Public Properties"

        public CalloutViewModel<EntityNonPOInvoiceForApprovalViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set { Set(() => AccountDetails, ref _accountDetails, value); }
        }

        /// <summary>
        /// Get the flag of whether this invoice is created from the credit Note of the Invoice Approval page.
        /// </summary>
        public bool IsInvoiceCreatedInInvoiceApproval
        {
            get
            {
                // Convert.ToInt32 throws OverflowException if the stored long lies outside the int
                // range.
                if (Attribute == Convert.ToInt32(_createdInInvoiceApproval))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Declared with new, so this hides the base member only when the row is reached through
        /// this type. A reference typed as the base class still gets the base result.
        /// </summary>
        public new KPI OverDueStatus
        {
            get
            {
                if (Entity != null && InvoiceDueDate.HasValue)
                {
                    // Days until due, using dates only. For example, a due date of yesterday gives
                    // -1 and Red. A due date in 3 days with a threshold of 5 gives Yellow. A due
                    // date in 10 days with that threshold gives None.
                    if (InvoiceDueDate.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Red;
                    }
                    else if ((InvoiceDueDate.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold) && (InvoiceDueDate.Value.Date.Subtract(DateTime.Now.Date).Days >= 0))
                    {
                        return KPI.Yellow;
                    }
                }
                return KPI.None;
            }
        }

        public new string OverDueStatusDescription
        {
            get
            {
                if (InvoiceDueDate.HasValue)
                {
                    if (OverDueStatus == KPI.Red)
                    {
                        // For Red the day count is positive, the number of days since the due
                        // date.
                        return string.Format(Messages.AlreadyOverDueMessage((DateTime.Now.Date - InvoiceDueDate.Value.Date).Days));
                    }
                    else if (OverDueStatus == KPI.Yellow)
                    {
                        // Here the count is zero or negative, because the due date is today or
                        // later. For example, a due date in 3 days passes -3 to the message.
                        return string.Format(Messages.InOverDueRangeMessage((DateTime.Now.Date - InvoiceDueDate.Value.Date).Days));
                    }
                    else
                        return null;
                }

                return null;
            }
        }

        public KPI AgedDaysStatus
        {
            get
            {
                //under 30 days
                if (InvoiceAgedDays < 30)
                {
                    return KPI.Green;
                }
                //between 30-60 days 
                else if (InvoiceAgedDays >= 30 && InvoiceAgedDays <= 60)
                {
                    return KPI.Amber;
                }
                //between 61-90 days yellow
                else if (InvoiceAgedDays >= 61 && InvoiceAgedDays <= 90)
                {
                    return KPI.Yellow;
                }
                else // more than 90 days red
                {
                    return KPI.Red;
                }
            }
        }

        public string AgedDaysDescription
        {
            get
            {

                // Each text mirrors one branch of AgedDaysStatus, so any change to those ranges
                // must be made in both places.
                if (AgedDaysStatus == KPI.Green)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.Amber)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Yellow)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }

        public string AccountNumber
        {
            get
            {
                // One detail line shows its account number, zero lines show nothing, and any other
                // count shows the Multiple marker.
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
        /// Get the KPI based on the 'Disputed' status for the queried invoice.
        /// </summary>
        public KPI ApprovalStatusDisputed
        {
            get
            {
                return this.ApprovalStatus == InvoiceApprovalStatus.Disputed ? KPI.Yellow : KPI.None;
            }
        }

        /// <summary>
        /// Determine whether the Invoice is disputed or not.
        /// </summary>
        public bool IsDisputedInvoice
        {
            get
            {
                return this.ApprovalStatus == InvoiceApprovalStatus.Disputed;
            }
        }

        /// <summary>
        /// Get the Commitment type.
        /// </summary>
        /// <remarks>
        /// Expected Output - Account Payable (old associated with ASTID column) else Accounts (new Columns)
        /// </remarks>
        public string CommitmentType
        {
            get
            {
                // A non-blank AstId takes precedence and uses the source subtype text. Otherwise
                // InhOrigin is mapped to an OriginType member name and then to that member's
                // description.
                if (!string.IsNullOrWhiteSpace(AstId))
                {
                    return this.AccountsSourceSubType;
                }
                else if (!string.IsNullOrWhiteSpace(InhOrigin))
                {
                    var description = EnumsHelper.GetEnumItemFromKeyValue(typeof(OriginType), InhOrigin);

                    if (description != null)
                    {
                        // The key value is looked up again and parsed into the enum. Enum.Parse
                        // throws if the name returned is not an OriginType member.
                        var converteddescriptionToEnum = EnumsHelper.GetDescription(((OriginType)Enum.Parse(typeof(OriginType), EnumsHelper.GetEnumItemFromKeyValue(typeof(OriginType), InhOrigin))));

                        return converteddescriptionToEnum;
                    }
                    else
                        return string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Get the description of the journal type.
        /// </summary>
        public string JournalTypeDescription
        {
            get
            {
                if (JournalType != null)
                {
                    // The stored key value is mapped to a JournalType member name, parsed, and
                    // then read for its description. Enum.Parse throws if the mapped name is not a
                    // member.
                    var convertedJournalTypeToDescription = EnumsHelper.GetDescription((JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), JournalType)));
                    return convertedJournalTypeToDescription;
                }
                else
                    return null;
            }
        }

        public string RequiredAuthLevel { get; set; }

        public int InvoiceAgedDays
        {
            get
            {
                // Counts whole days between the invoice date and today. A missing date, today's
                // date or a future date all give 0.
                if (InvoiceDate.HasValue && InvoiceDate.Value.Date < DateTime.Now.Date)
                {
                    return (DateTime.Now.Date - InvoiceDate.Value.Date).Days;
                }
                return 0;
            }
        }

        public DateTime? CreatedOnDate
        {
            get
            {
                if (Entity?.CreatedOn != null)
                {
                    return Entity.CreatedOn.Value.Date;
                }

                return null;
            }
        }

        public VesselManagementDetailEntity Authlimits
        {
            get { return _authLimits; }
            set { Set(() => Authlimits, ref _authLimits, value); }
        }

        public bool IsInitiallyApproved
        {
            get { return _isInitiallyApproved; }
            set { Set(() => IsInitiallyApproved, ref _isInitiallyApproved, value); }
        }

        public string AuthDoneByRole { get; set; }

        public string AuthRequiredByRole { get; set; }

        public int? AuthLevelDone
        {
            get
            {
                // The level done is one less than the stored authorisation level. For example, a
                // stored 3 gives 2, and a null or non-positive level gives 0, so the result is
                // never null.
                if (InvoiceAuthorisationLevel != null && InvoiceAuthorisationLevel.Value > 0)
                {
                    return (InvoiceAuthorisationLevel.Value - 1);
                }
                return 0;
            }
        }

        public string RequiredAuthLevelDone { get; set; }

        public string AuthoriserName { get; set; }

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

        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InvoiceDescription))
                {
                    string trimmedString = null;

                    // Shortens a multi-line description to its first line. For example, "Fuel
                    // costs\r\nMay" has its newline at index 11 and becomes "Fuel costs...". The
                    // character just before the newline is dropped, which here removes the
                    // carriage return.
                    int index = InvoiceDescription.IndexOf('\n');
                    // A newline at index 0 or 1 leaves the text unshortened. Index 0 cannot occur
                    // because InvoiceDescription is already trimmed.
                    if (index > 1)
                    {
                        trimmedString = InvoiceDescription.Substring(0, index - 1) + "...";
                    }

                    return trimmedString ?? InvoiceDescription;
                }
                return null;
            }
        }
        public CalloutViewModel<string, CompanyEntityDetails> SupplierDetail { get; private set; }

        public CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>> MatchedInvoiceDetail { get; private set; }

        public CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel> DisputeDetail { get; private set; }

        public bool IsNavigateToVesselGeneralLedger
        {
            get { return _isNavigateToVesselGeneralLedger; }
            set { Set(() => IsNavigateToVesselGeneralLedger, ref _isNavigateToVesselGeneralLedger, value); }
        }
        public string DocId
        {
            get
            {
                // Shows Yes or No depending on whether a document id is present.
                // IsDocumentAvailable below tests the same condition but returns Y or an empty
                // string.
                if (!string.IsNullOrEmpty(DocumentId))
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }
        public string IsDocumentAvailable
        {
            get
            {
                if (!string.IsNullOrEmpty(DocumentId))
                {
                    return "Y";
                }
                else
                {
                    return "";
                }
            }
        }

        public string IsInvoiceCreatedInInvoiceApprovalBoolToString
        {
            get
            {
                return IsInvoiceCreatedInInvoiceApproval ? "Yes" : "No";
            }
        }
        #endregion

        #region "Command Properties"

        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get
            {
                // Created lazily on first access. Cleanup clears it, so a later access would build
                // a new command.
                return _navigateToAccountTransactionCommand ??
                    (_navigateToAccountTransactionCommand =
                    new RelayCommand<Lookup>(NavigateToAccountsTransaction));
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Parameterless instance with no entity; the callouts are not created here.
        /// </summary>
        public EntityNonPOInvoiceForApprovalViewModel()
            : base(null, false)
        {

        }

        /// <summary>
        /// Wraps a loaded invoice row; the callback is kept for the row's selection changes. The
        /// account lines, matched invoice and dispute callouts load their details when opened.
        /// </summary>
        public EntityNonPOInvoiceForApprovalViewModel(EntityCostApprovalDetailsResult entity, INavigationContext context, Action onSelectionChanged)
            : base(entity, context, onSelectionChanged)
        {
            // Each callout holds its loader method and receives its parameter when it is opened.
            AccountDetails = new CalloutViewModel<EntityNonPOInvoiceForApprovalViewModel, List<Lookup>>(context, GetLineDetailsList);
            MatchedInvoiceDetail = new CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>>(context, GetMatchedInvoiceDetails);
            DisputeDetail = new CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel>(context, GetDisputeDetails);
        }

        /// <summary>
        /// Wraps a loaded invoice row with the attribute value that marks an invoice created in the
        /// invoice approval page.
        /// </summary>
        public EntityNonPOInvoiceForApprovalViewModel(EntityCostApprovalDetailsResult entity, INavigationContext context, Action onSelectionChanged, long createdInInvoiceApproval)
            : this(entity, context, onSelectionChanged)
        {
            // Runs after the three-argument constructor has set up the entity and the callouts.
            _createdInInvoiceApproval = createdInInvoiceApproval;
        }

        #endregion

        #region Access Methods

        #region Protected Methods

        protected override void OnEntityChanged()
        {
            // With no entity the text-derived properties have nothing to normalise.
            if (Entity == null)
                return;

            if (InvoiceText != null)
            {
                // Trims the text once when the entity changes, so the description getters and the
                // shortening see text without surrounding whitespace.
                InvoiceText = InvoiceText.Trim();
            }
        }

        protected override void AfterInitialised()
        {
            // Notifies bindings of the description after initialisation, because it is computed
            // from InvoiceText and has no setter of its own.
            RaisePropertyChanged(() => InvoiceDescription);
        }

        #endregion Protected Methods

        #region Private Methods

        #region "Command Methods"

        private async Task<InvoiceAuditLogDetailViewModel> GetDisputeDetails(InvoiceApprovalStatus approvalStatus, CancellationToken token)
        {
            // Looks the dispute up in the logs by this row's company and invoice voucher number.
            // The status argument passed by the callout is not part of the request.
            var disputeDetail = await VMService.DataService.AccountsServiceCoreAPI.GetDisputeDetailsFromLogs(new GetDisputeDetailsFromLogsRequest()
            {
                AccountingCompanyId = AccountingCompanyId,
                VoucherNumber = InvoiceVoucherNumber
            }, token);

            if (disputeDetail != null)
            {
                // Wraps the log entry for display, and returns null when no entry was found.
                return new InvoiceAuditLogDetailViewModel(disputeDetail, NavigationContext);
            }

            return null;
        }

        private async Task<List<Lookup>> GetLineDetailsList(EntityNonPOInvoiceForApprovalViewModel param, CancellationToken token)
        {
            // Stays null when the guard below fails, so the callout receives no lines.
            List<Lookup> result = null;

            // Both the company id and the voucher number must be non-empty before the service is
            // called.
            if (param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyId)
                && !string.IsNullOrEmpty(param.Entity.InvoiceVoucherNumber))
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(
                    param.Entity.AccountingCompanyId, param.Entity.InvoiceVoucherNumber, token);

                // Stamps each line with the invoice voucher number. NavigateToAccountsTransaction
                // later reads it back as the voucher to open.
                result.ForEach(x => x.LongDescription = param.Entity.InvoiceVoucherNumber);
            }

            return result;
        }

        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            // Navigation happens only for a line that has an account identifier; otherwise the
            // click does nothing.
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // Navigation parameters for the entity account ledger. They combine the selected
                // line's account, description and stamped voucher with this row's company, and
                // mark the request as coming from accounts payable.
                var selectedRow = new Dictionary<string, object>()
                {
                    {"AccountNumber", selectedInvoiceDetails.Identifier},
                    {"CoyId",Entity.AccountingCompanyId},
                    {"VoucherNumber",selectedInvoiceDetails.LongDescription},
                    {"IsFromAP", true},
                    {"Description",selectedInvoiceDetails.Description }
                };
                VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(selectedRow);
            }
        }

        private async Task<List<AccountsPayableInvoiceViewModel>> GetMatchedInvoiceDetails(InvoiceForApprovalViewModel invoiceHeader,
            CancellationToken token)
        {
            // The header's voucher is sent as the credit note voucher, so the result lists the
            // invoices linked to that credit note.
            var linkedInvoiceRequest = new LinkedInvoiceRequest() { AccountingCompanyId = invoiceHeader.Entity.AccountingCompanyId, CreditNoteVoucher = invoiceHeader.Entity.InvoiceVoucherNumber };

            var invoice = await VMService.DataService.AccountsServiceCoreAPI.GetLinkedInvoicesForCreditNote(linkedInvoiceRequest, token);

            // An empty or null result gives null instead of an empty list.
            if (invoice != null && invoice.Any())
            {
                return new List<AccountsPayableInvoiceViewModel>(invoice.Select(inv => new AccountsPayableInvoiceViewModel(inv, NavigationContext)));
            }

            return null;
        }
        #endregion "Command Methods"
        #endregion Private Methods

        #endregion Access Methods

        #region ICellLinkTemplate Implementation
        /// <summary>
        /// Always false, so no link is shown for this row's cells.
        /// </summary>
        public bool CanShowLink
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region IDisposable Implementation

        public override void Cleanup()
        {
            // The auth limits are only dropped here, not cleaned up, since no cleanup call is made
            // on them.
            if (_authLimits != null)
            {
                this._authLimits = null;
            }
            if (_accountDetails != null)
            {
                // Each callout is cleaned up before its reference is cleared. The null checks
                // allow Cleanup to run again, and they cover SupplierDetail when it was never
                // assigned.
                _accountDetails.Cleanup();
                _accountDetails = null;
            }

            if (SupplierDetail != null)
            {
                SupplierDetail.Cleanup();
                SupplierDetail = null;
            }

            if (MatchedInvoiceDetail != null)
            {
                MatchedInvoiceDetail.Cleanup();
                MatchedInvoiceDetail = null;
            }
            if (DisputeDetail != null)
            {
                DisputeDetail.Cleanup();
                DisputeDetail = null;
            }
            _navigateToAccountTransactionCommand = null;
            // Base cleanup runs last, after this class has released its own callouts and command.
            base.Cleanup();
        }

        #endregion IDisposable Implementation

    }
}
