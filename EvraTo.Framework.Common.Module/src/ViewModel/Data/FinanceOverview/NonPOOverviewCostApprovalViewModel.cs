/*
 * Presents one non-PO invoice awaiting approval as a bindable row. It adds overdue and ageing KPI
 * colours, display text and an approval-authority summary on top of the
 * InvoiceForApprovalViewModel base. The constructor builds three callouts, whose loader methods
 * query the accounts and maintainer services on demand, and then starts InitializeInvoice.
 * InitializeInvoice fills the done-by and required-by role strings, fetches the last approver from
 * the audit log where needed, picks the authorisation limits, and derives RequiredAuthLevel and
 * RequiredAuthLevelDone. GetAuthoriserName and GetBeneficiaryDetail share the base class's current
 * cancellation token and busy counter, and Cleanup tears down the callouts and beneficiary details
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Model.Randomisers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.DataTemplates;
using static EvraTo.Framework.Resource.Messages.Finance.Messages;

using static EvraTo.Framework.Common.Module.Messages;
namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public partial class NonPOOverviewCostApprovalViewModel : InvoiceForApprovalViewModel, ICellLinkTemplate
    {
        #region properties

        private decimal _totalAmountUSD;
        /// <summary>
        /// Limits row chosen in InitializeInvoice, exposed through Authlimits and dropped in
        /// Cleanup.
        /// </summary>
        private EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselManagementDetailEntity _authLimits;
        private bool _isInitiallyApproved;
        /// <summary>
        /// When true, CanShowLink returns false whatever the journal type.
        /// </summary>
        private bool _isForEntity;
        /// <summary>
        /// Holds the last loaded beneficiary view model; it is cleaned up before each new load and
        /// in Cleanup.
        /// </summary>
        private CrewAllotmentBankDetailsViewModel _beneficaiaryDetails;
        /// <summary>
        /// Created lazily by GetBeneficiaryDetailCommand and reset to null in Cleanup.
        /// </summary>
        private RelayCommand<string> _getBeneficiaryDetailCommand;

        /// <summary>
        /// Wraps a loaded non-PO invoice; the supplier, matched invoice and dispute callouts load
        /// their details when opened.
        /// </summary>
        public NonPOOverviewCostApprovalViewModel(InvoiceForApproval entity, EvraTo.Framework.Common.Services.INavigationContext context, Action onSelectionChanged,
            List<EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselManagementDetailEntity> vesManagementDetailsList, bool isForEntity = false)
            : base(entity, context, onSelectionChanged)
        {
            _isForEntity = isForEntity;
            // Each callout is given a loader delegate; the loaders are not called here but only
            // when the callout asks for its data.
            SupplierDetail = new CalloutViewModel<string, EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails>(context, GetSupplierDetails);
            MatchedInvoiceDetail = new CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>>(context, GetMatchedInvoiceDetails);
            DisputeDetail = new CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel>(context, GetDisputeDetails);
            // InitializeInvoice is async void, so the constructor returns at its first incomplete
            // await. For invoices at level 2 or above, the limits and RequiredAuthLevel are
            // therefore set only after the audit log call finishes.
            InitializeInvoice(vesManagementDetailsList);
        }

        public CalloutViewModel<string, EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> SupplierDetail { get; private set; }

        public CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>> MatchedInvoiceDetail { get; private set; }

        public CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel> DisputeDetail { get; private set; }

        private Task<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> GetSupplierDetails(string supplierId, CancellationToken token)
        {
            // Passes the callout's token straight through to the maintainer service call.
            return VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(supplierId, token);
        }

        public bool IsInvoiceCreatedInInvoiceApproval
        {
            get
            {
                // Attribute value 4 is the only value that gives true.
                if (this.Attribute == 4)
                {
                    return true;
                }
                return false;
            }
        }

        public KPI OverDueStatus
        {
            get
            {
                if (this.Entity != null)
                {
                    // Compares calendar dates only, as due date minus today. With an overdue
                    // threshold of 5, a due date two days ago gives -2 and red, one in three days
                    // gives 3 and orange, and one in ten days falls through to green.
                    if (this.InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.RED_7;
                    }
                    else if (this.InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold
                        && this.InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.ORANGE_6;
                    }
                }
                // A null entity, or a due date beyond the threshold, yields green.
                return KPI.GREEN_0;
            }
        }

        public string OverDueStatusDescription
        {
            get
            {
                // The day count here is today minus the due date, the opposite sign to
                // OverDueStatus. It is positive for overdue invoices and zero or negative inside
                // the warning range, and is handed to the message builders as is.
                if (this.OverDueStatus == KPI.RED_7)
                {
                    return string.Format(AlreadyOverDueMessage(DateTime.Now.Date.Subtract(this.InvoiceDueDate.Date).Days));
                }
                else if (this.OverDueStatus == KPI.ORANGE_6)
                {
                    return string.Format(InOverDueRangeMessage(DateTime.Now.Date.Subtract(this.InvoiceDueDate.Date).Days));
                }
                // Green status has no description.
                return null;
            }
        }

        public KPI AgedDaysStatus
        {
            get
            {
                // Buckets by InvoiceAgedDays into 0-29, 30-60, 61-90 and above 90; for example 45
                // days is yellow and 91 is red.
                if (this.InvoiceAgedDays < 30)
                {
                    return KPI.AGUAMARINE_1;
                }
                else if (this.InvoiceAgedDays >= 30 && this.InvoiceAgedDays <= 60)
                {
                    return KPI.YELLOW_5;
                }
                else if (this.InvoiceAgedDays >= 61 && this.InvoiceAgedDays <= 90)
                {
                    return KPI.ORANGE_6;
                }
                else
                {
                    return KPI.RED_7;
                }
            }
        }

        public string AgedDaysDescription
        {
            get
            {
                // These texts mirror the buckets of AgedDaysStatus, so the two must change
                // together.
                if (this.AgedDaysStatus == KPI.AGUAMARINE_1)
                {
                    return "Aged days < 30 days.";
                }
                else if (this.AgedDaysStatus == KPI.YELLOW_5)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (this.AgedDaysStatus == KPI.ORANGE_6)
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
                // One detail line shows its own account number and zero shows nothing; any other
                // count shows the fixed text <Multiple>.
                if (this.DetailsCount == 1)
                {
                    return this.MaxAccountNumber;
                }
                else if (this.DetailsCount == 0)
                {
                    return null;
                }
                return "<Multiple>";
            }
        }

        public KPI ApprovalStatusDisputed
        {
            get
            {
                // Only the Disputed status is flagged; every other status shows green.
                if (this.ApprovalStatus == InvoiceApprovalStatus.Disputed)
                {
                    return KPI.ORANGE_6;
                }
                return KPI.GREEN_0;
            }
        }

        public bool IsDisputedInvoice
        {
            get
            {
                return this.ApprovalStatus == InvoiceApprovalStatus.Disputed;
            }
        }

        /// <summary>
        /// Journal type description
        /// </summary>
        public string JournalTypeDescription
        {
            get
            {
                if (this.JournalType != null)
                {
                    // JournalType holds a stored key; EnumsHelper maps it back to the enum member
                    // name, which is parsed and then asked for its description text.
                    return ((JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), this.JournalType))).GetDescription();
                }
                return null;
            }
        }

        public int InvoiceAgedDays
        {
            get
            {
                // A future date or today's date gives 0 rather than a negative age; an invoice
                // dated ten days ago gives 10.
                if (this.InvoiceDate != null)
                {
                    if (this.InvoiceDate.Date < DateTime.Now.Date)
                    {
                        return DateTime.Now.Date.Subtract(this.InvoiceDate.Date).Days;
                    }
                    else
                    {
                        return 0;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Get auth level done crossed by
        /// </summary>
        public int? AuthLevelDone
        {
            get
            {
                // Level minus one, floored at 0: a null level, level 0 or level 1 gives 0, and
                // level 3 gives 2. InitializeInvoice and GetAuthoriserName both index by this
                // value.
                if (this.InvoiceAuthorisationLevel != null && this.InvoiceAuthorisationLevel > 0)
                {
                    return this.InvoiceAuthorisationLevel - 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the invoice description
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.InvoiceText))
                {
                    // Whitespace-only or null text gives null, which the trim wrapper below relies
                    // on.
                    return this.InvoiceText.Trim();
                }

                return null;
            }
        }

        /// <summary>
        /// Gets invoice description with trimmed text
        /// </summary>
        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.InvoiceDescription))
                {
                    string inv = null;
                    // Only the text before the first newline is kept for the short form.
                    int pos = this.InvoiceDescription.IndexOf('\n');
                    // A newline at index 0 or 1 is not shortened, so the full description is
                    // returned.
                    if (pos > 1)
                    {
                        // Substring ends at pos - 1, so the character just before the newline is
                        // also dropped: for "Fuel\nrest" (newline at index 4) the result is
                        // "Fue...".
                        inv = this.InvoiceDescription.Substring(0, pos - 1) + "...";
                    }

                    return inv ?? this.InvoiceDescription;
                }
                return null;
            }
        }

        public bool CanShowLink
        {
            get
            {
                // Entity mode and a missing entity never show the link. Otherwise the link is
                // limited to the non-PO and bunker fuel cost accrual journal types, compared by
                // their stored key values.
                if (!_isForEntity && Entity != null)
                {
                    return Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.NonPOCostAccrualJournal)
                        || Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.BunkerFuelCostAccrualJournal);
                }
                else
                {
                    return false;
                }
            }
        }

        private async Task<InvoiceAuditLogDetailViewModel> GetDisputeDetails(InvoiceApprovalStatus approvalStatus, CancellationToken token)
        {
            // Dispute history is looked up by this invoice's accounting company and voucher
            // number.
            var disputeDetail = await VMService.DataService.AccountsServiceCoreAPI.GetDisputeDetailsFromLogs(new GetDisputeDetailsFromLogsRequest()
            {
                AccountingCompanyId = this.AccountingCompanyId,
                VoucherNumber = this.InvoiceVoucherNumber
            }, token);

            // A null response leaves the callout with no detail view model.
            if (disputeDetail != null)
            {
                return new InvoiceAuditLogDetailViewModel(disputeDetail, this.NavigationContext);
            }
            return null;
        }

        protected override void OnEntityChanged()
        {
            // Runs when the entity is set; with no entity there is no text to normalise.
            if (this.Entity == null)
            {
                return;
            }
            if (InvoiceText != null)
            {
                // Stores the trimmed text back on the invoice, so later reads of InvoiceText see
                // it without surrounding whitespace.
                InvoiceText = InvoiceText.Trim();
            }
        }

        protected override void AfterInitialised()
        {
            // Refreshes bindings to the computed description, which has no setter of its own to
            // raise the change.
            this.RaisePropertyChanged(() => this.InvoiceDescription);
        }

        private async Task<List<AccountsPayableInvoiceViewModel>> GetMatchedInvoiceDetails(InvoiceForApprovalViewModel invoiceHeaderId, CancellationToken token)
        {
            // The invoice being viewed is treated as a credit note: its voucher number is sent as
            // the credit note voucher to find the invoices linked to it.
            var linkedInvoiceRequest = new LinkedInvoiceRequest
            {
                AccountingCompanyId = invoiceHeaderId.Entity.AccountingCompanyId,
                CreditNoteVoucher = invoiceHeaderId.Entity.InvoiceVoucherNumber
            };

            var invoice = await VMService.DataService.AccountsServiceCoreAPI.GetLinkedInvoicesForCreditNote(linkedInvoiceRequest, token);
            if (invoice != null)
            {
                // Each returned invoice is wrapped in its own view model that shares this row's
                // navigation context; a null response yields null rather than an empty list.
                return new List<AccountsPayableInvoiceViewModel>(invoice.Select(inv => new AccountsPayableInvoiceViewModel(inv, this.NavigationContext)));
            }

            return null;
        }

        /// <summary>
        /// method set the dafult values for the invoice
        /// </summary>
        private async void InitializeInvoice(List<EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselManagementDetailEntity> vesManagementDetailsList)
        {
            // Roles are looked up per authorisation level, and this one table feeds both the
            // done-by and required-by strings below.
            var roles = Randomiser.GetAuthRoles();

            // At levels 0 and 1 AuthLevelDone is 0, so no done-by role is shown.
            if (InvoiceAuthorisationLevel != null && (InvoiceAuthorisationLevel.Value == 1 || InvoiceAuthorisationLevel.Value == 0))
            {
                AuthDoneByRole = null;
            }
            else if (InvoiceAuthorisationLevel != null)
            {
                AuthDoneByRole = "";
                // Joins the roles for AuthLevelDone with "/" and then strips the trailing slash.
                // At level 3, with roles R1 and R2 listed for level 2, the result is "R1/R2".
                foreach (var s in roles[AuthLevelDone])
                {
                    AuthDoneByRole += (s + "/");
                }
                AuthDoneByRole = AuthDoneByRole.Substring(0, AuthDoneByRole.Length - 1);

                // The last approver's name is fetched only for level 2 and above, and the rest of
                // this method waits for it.
                await this.GetAuthoriserName();
            }
            RaisePropertyChanged(() => AuthDoneByRole);

            // A null level or level 0 uses the roles of level 1, and any other level uses its own
            // roles; level 2 with a single role R3 gives "R3".
            if (InvoiceAuthorisationLevel != null)
            {
                AuthRequiredByRole = "";
                if (InvoiceAuthorisationLevel.Value == 0)
                {
                    foreach (var s in roles[InvoiceAuthorisationLevel + 1])
                    {
                        AuthRequiredByRole += (s + "/");
                    }
                }
                else
                {
                    foreach (var s in roles[InvoiceAuthorisationLevel])
                    {
                        AuthRequiredByRole += (s + "/");
                    }
                }
            }
            else
            {
                AuthRequiredByRole = "";
                foreach (var s in roles[1])
                {
                    AuthRequiredByRole += (s + "/");
                }
            }
            if (AuthRequiredByRole != null)
            {
                // Removes the trailing "/" left by the join loops.
                AuthRequiredByRole = AuthRequiredByRole.Substring(0, AuthRequiredByRole.Length - 1);
                RaisePropertyChanged(() => AuthRequiredByRole);
            }

            // A single limits row is used as is. With several rows, the one whose WelnerenAuxcode
            // equals InvoiceVessel is chosen; no match leaves Authlimits null and the five limits
            // unset.
            if (vesManagementDetailsList != null)
            {
                Authlimits = vesManagementDetailsList.FirstOrDefault();
                if (vesManagementDetailsList.Count > 1)
                {
                    Authlimits = vesManagementDetailsList.Where(x => x.WelnerenAuxcode == InvoiceVessel).FirstOrDefault();
                }
                if (Authlimits != null)
                {
                    VesselLimit = Authlimits.WelnerenAuthVesselLimit;
                    AuthLimit1 = Authlimits.WelnerenAuthLevel1;
                    AuthLimit2 = Authlimits.WelnerenAuthLevel2;
                    AuthLimit3 = Authlimits.WelnerenAuthLevel3;
                    OfficeLimit = Authlimits.WelnerenAuthOfficeLimit;
                }
            }
            else
            {
                // With no list supplied, the limits come from this invoice's own Welneren fields.
                VesselLimit = this.WelnerenAuthVesselLimit;
                AuthLimit1 = this.WelnerenAuthLevel1;
                AuthLimit2 = this.WelnerenAuthLevel2;
                AuthLimit3 = this.WelnerenAuthLevel3;
                OfficeLimit = this.WelnerenAuthOfficeLimit;
            }
            // Reads the five limits assigned above, so it must run after them.
            GetRequiredAuthLevelForInvoice();

            // True when the invoice has an authorisation level above 0.
            this.IsInitiallyApproved = ((InvoiceAuthorisationLevel != null && InvoiceAuthorisationLevel.Value > 0) ? 1 : 0) != 0;

            if (!string.IsNullOrWhiteSpace(RequiredAuthLevel))
            {
                // Shows completed against required levels: level 3 (AuthLevelDone 2) needing level
                // 4 gives "(2/4)", and with no required level the text is "0".
                RequiredAuthLevelDone = "(" + AuthLevelDone.ToString() + "/" + RequiredAuthLevel + ")";
            }
            else
            {
                RequiredAuthLevelDone = "0";
            }
        }

        private async Task GetAuthoriserName()
        {
            List<InvoiceAuditLogDetail> auditLogDetail = null;
            // Releases whatever token is current before creating a new one. GetBeneficiaryDetail
            // uses the same slot, so the two calls share one current token.
            this.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Each path below calls RemoveIsBusy once, which keeps the busy counter balanced.
                this.AddIsBusy();
                var data = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAuditLog(new GetInvoiceAuditLogRequest
                {
                    AccountingCompanyId = this.AccountingCompanyId,
                    VoucherNumber = this.InvoiceVoucherNumber,
                    FetchVesInvAuditLogs = false
                }, token);
                if (data != null)
                {
                    auditLogDetail = data.ToList();
                }

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
                // A failure, cancellation included, leaves auditLogDetail null, and AuthoriserName
                // then keeps its previous value.
                RemoveIsBusy();
            }
            catch (Exception)
            {
                RemoveIsBusy();
            }

            if (auditLogDetail != null && auditLogDetail.Any())
            {
                // AuthLevelDone 1 to 3 select the level 1 to 3 approve events, matched by their
                // description text; any other value clears the name.
                switch (AuthLevelDone)
                {
                    case 1:
                        // When several matching events are logged, ordering by LogDate descending
                        // makes the latest one's UpdatedBy win; no match gives null.
                        AuthoriserName = auditLogDetail.OrderByDescending(x => x.LogDate)
                                .Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.VN_Invoice_Approve_Level1)).Select(x => x.UpdatedBy).FirstOrDefault();
                        RaisePropertyChanged(() => AuthoriserName);
                        break;
                    case 2:
                        AuthoriserName = auditLogDetail.OrderByDescending(x => x.LogDate)
                                .Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.VN_Invoice_Approve_Level2)).Select(x => x.UpdatedBy).FirstOrDefault();
                        RaisePropertyChanged(() => AuthoriserName);
                        break;
                    case 3:
                        AuthoriserName = auditLogDetail.OrderByDescending(x => x.LogDate)
                                .Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.VN_Invoice_Approve_Level3)).Select(x => x.UpdatedBy).FirstOrDefault();
                        RaisePropertyChanged(() => AuthoriserName);
                        break;
                    default:
                        AuthoriserName = null;
                        RaisePropertyChanged(() => AuthoriserName);
                        break;
                }
            }
        }

        private void GetRequiredAuthLevelForInvoice()
        {
            decimal? authLimit = null;
            // Levels are assessed only when an office or vessel limit is set and non-zero;
            // otherwise no level is required.
            if ((this.OfficeLimit != null && this.OfficeLimit != 0) || (this.VesselLimit != null && this.VesselLimit != 0))
            {
                // The vessel limit is taken whenever it is non-null, falling back to the office
                // limit.
                authLimit = ((this.VesselLimit != null) ? this.VesselLimit : this.OfficeLimit);
                // Checks the highest threshold first, on the absolute USD amount so that negative
                // amounts rank by size. Example: AuthLimit1 to AuthLimit3 of 10,000, 50,000 and
                // 100,000 with a base limit of 5,000; an amount of -12,000 gives "2", and 3,000
                // gives null.
                if (AuthLimit3 != null && Math.Abs(this.InvoiceAmountUSD) >= AuthLimit3)
                {
                    this.RequiredAuthLevel = "4";
                }
                else if (AuthLimit2 != null && Math.Abs(this.InvoiceAmountUSD) >= AuthLimit2)
                {
                    this.RequiredAuthLevel = "3";
                }
                else if (AuthLimit1 != null && Math.Abs(this.InvoiceAmountUSD) >= AuthLimit1)
                {
                    this.RequiredAuthLevel = "2";
                }
                else if (Math.Abs(this.InvoiceAmountUSD) >= authLimit)
                {
                    this.RequiredAuthLevel = "1";
                }
                else
                {
                    this.RequiredAuthLevel = null;
                }
            }
            else
            {
                this.RequiredAuthLevel = null;
            }

            RaisePropertyChanged(() => RequiredAuthLevel);
        }

        public RelayCommand<string> GetBeneficiaryDetailCommand
        {
            get
            {
                // Created on first access; once Cleanup has set the field to null, a later access
                // creates a new command.
                return _getBeneficiaryDetailCommand ?? (_getBeneficiaryDetailCommand = new RelayCommand<string>(GetBeneficiaryDetail));
            }
        }

        private async void GetBeneficiaryDetail(string ptaId)
        {
            // Blank ids are ignored without touching the busy state.
            if (!string.IsNullOrWhiteSpace(ptaId))
            {
                AddIsBusy();

                if (_beneficaiaryDetails != null)
                {
                    // The previous details view model is cleaned up before the new load starts.
                    _beneficaiaryDetails.Cleanup();
                }

                // Shares the current-token slot with GetAuthoriserName.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                CrewAllotmentBankDetails result = null;
                try
                {
                    // Cancellation is swallowed, so execution still reaches RemoveIsBusy below.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(ptaId, token);
                }
                catch (OperationCanceledException)
                {
                    //Cancelaed the operation, do nothing here bcz this should be only called due to closing of the view, so does not require any nofication
                }

                RemoveIsBusy();

                // Only a non-null result replaces BeneficaiaryDetails, whose setter raises the
                // change for binding.
                if (result != null)
                {
                    BeneficaiaryDetails = new CrewAllotmentBankDetailsViewModel(result, NavigationContext, false);
                }
            }
        }
        #endregion

        #region cleanup
        public override void Cleanup()
        {
            if (_authLimits != null)
            {
                _authLimits = null;
            }

            // The callouts and beneficiary details are cleaned up before the base cleanup, which
            // runs last.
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

            if (_beneficaiaryDetails != null)
            {
                _beneficaiaryDetails.Cleanup();
                _beneficaiaryDetails = null;
            }

            // With the field nulled, GetBeneficiaryDetailCommand would build a fresh command if it
            // were read again.
            _getBeneficiaryDetailCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Set in InitializeInvoice from InvoiceAuthorisationLevel; the setter raises the change on
        /// every assignment.
        /// </summary>
        public bool IsInitiallyApproved
        {
            get { return _isInitiallyApproved; }
            set
            {
                _isInitiallyApproved = value;
                RaisePropertyChanged(() => IsInitiallyApproved);
            }
        }

        /// <summary>
        /// Assigned by GetBeneficiaryDetail when a bank detail record is returned.
        /// </summary>
        public CrewAllotmentBankDetailsViewModel BeneficaiaryDetails
        {
            get { return _beneficaiaryDetails; }
            set
            {
                _beneficaiaryDetails = value;
                RaisePropertyChanged(() => BeneficaiaryDetails);
            }
        }

        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselManagementDetailEntity Authlimits
        {
            get { return _authLimits; }
            set
            {
                _authLimits = value;
                RaisePropertyChanged(() => Authlimits);
            }
        }

        private string _authDoneByRole;

        /// <summary>
        /// Roles of the last completed level joined with "/", or null at levels 0 and 1.
        /// </summary>
        public string AuthDoneByRole
        {
            get { return _authDoneByRole; }
            set
            {
                _authDoneByRole = value;
                RaisePropertyChanged(() => AuthDoneByRole);
            }
        }

        private string _authRequiredByRole;

        /// <summary>
        /// Roles joined with "/": those of level 1 when the level is 0 or null, otherwise those of
        /// the invoice's current level.
        /// </summary>
        public string AuthRequiredByRole
        {
            get { return _authRequiredByRole; }
            set
            {
                _authRequiredByRole = value;
                RaisePropertyChanged(() => AuthRequiredByRole);
            }
        }

        private string _authoriserName;

        /// <summary>
        /// Latest recorded approver for the completed level, set by GetAuthoriserName.
        /// </summary>
        public string AuthoriserName
        {
            get { return _authoriserName; }
            set
            {
                _authoriserName = value;
                RaisePropertyChanged(() => AuthoriserName);
            }
        }

        private string _requiredAuthLevel;

        /// <summary>
        /// "1" to "4" as set by GetRequiredAuthLevelForInvoice, or null when no level is required.
        /// </summary>
        public string RequiredAuthLevel
        {
            get { return _requiredAuthLevel; }
            set
            {
                _requiredAuthLevel = value;
                RaisePropertyChanged(() => RequiredAuthLevel);
            }
        }

        private string _requiredAuthLevelDone;

        /// <summary>
        /// Display text such as "(2/4)", or "0" when no level is required.
        /// </summary>
        public string RequiredAuthLevelDone
        {
            get { return _requiredAuthLevelDone; }
            set
            {
                _requiredAuthLevelDone = value;
                RaisePropertyChanged(() => RequiredAuthLevelDone);
            }
        }

        private decimal? _vesselLimit;

        /// <summary>
        /// Together with OfficeLimit, decides whether levels are assessed at all, and gives the
        /// threshold for level 1.
        /// </summary>
        public decimal? VesselLimit
        {
            get { return _vesselLimit; }
            set
            {
                _vesselLimit = value;
                RaisePropertyChanged(() => VesselLimit);
            }
        }

        private decimal? _officeLimit;

        public decimal? OfficeLimit
        {
            get { return _officeLimit; }
            set
            {
                _officeLimit = value;
                RaisePropertyChanged(() => OfficeLimit);
            }
        }

        private decimal? _authLimit1;

        /// <summary>
        /// Amounts at or above this require level 2; AuthLimit2 and AuthLimit3 give levels 3 and 4
        /// in the same way.
        /// </summary>
        public decimal? AuthLimit1
        {
            get { return _authLimit1; }
            set
            {
                _authLimit1 = value;
                RaisePropertyChanged(() => AuthLimit1);
            }
        }

        private decimal? _authLimit2;

        public decimal? AuthLimit2
        {
            get { return _authLimit2; }
            set
            {
                _authLimit2 = value;
                RaisePropertyChanged(() => AuthLimit2);
            }
        }

        private decimal? _authLimit3;

        public decimal? AuthLimit3
        {
            get { return _authLimit3; }
            set
            {
                _authLimit3 = value;
                RaisePropertyChanged(() => AuthLimit3);
            }
        }

    }
}
