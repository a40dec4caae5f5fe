/*
 * Turns one non-PO invoice from the approval list into a grid row, with display values for overdue
 * status, age, account number, dispute state, commitment type and authorisation progress. The
 * constructor creates the lazily loaded callouts, which fetch account lines, linked invoices and
 * dispute details, and then calls InitializeInvoice. InitializeInvoice works out which roles have
 * authorised the invoice and which must authorise next, and picks the authorisation limits for the
 * invoice's vessel. From those limits and the invoice amount it derives the authorisation level
 * the invoice needs. The commands open the supplier details or go to the vessel or entity account
 * ledger, chosen by the isForEntity flag given at construction. Cleanup tears down every callout
 * and command this row created and then calls the base Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Resource.DataTemplates;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO
{
    public class NonPOInvoiceForApprovalViewModel : InvoiceForApprovalViewModel, ICellLinkTemplate
    {
        #region Properties     
        /// <summary>
        /// Callout for the invoice's account lines, which are fetched by GetLineDetailsList only
        /// when it is opened; each returned Lookup carries the voucher number in LongDescription
        /// for ledger navigation.
        /// </summary>
        private CalloutViewModel<NonPOInvoiceForApprovalViewModel, List<Lookup>> _accountDetails;
        public CalloutViewModel<NonPOInvoiceForApprovalViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set { Set(() => AccountDetails, ref _accountDetails, value); ; }
        }

        /// <summary>
        /// Callout for the crew sub-tab, filled by GetLineDetailsForCrewSubTabList from a different
        /// finance service; its rows are turned into Lookups only when one is clicked.
        /// </summary>
        private CalloutViewModel<NonPOInvoiceForApprovalViewModel, AccountDetailByVoucherCollectionViewModel> _accountDetailsForCrewSubTab;
        public CalloutViewModel<NonPOInvoiceForApprovalViewModel, AccountDetailByVoucherCollectionViewModel> AccountDetailsForCrewSubTab
        {
            get { return _accountDetailsForCrewSubTab; }
            set { Set(() => AccountDetailsForCrewSubTab, ref _accountDetailsForCrewSubTab, value); }
        }
        #region QEC Invoice Created in Invoice Approval 
        /// <summary>
        /// Check if Accounts Source Type is equal to Non-PO Invoice Created in Invoice Approval
        /// </summary>
        public bool IsInvoiceCreatedInInvoiceApproval
        {
            get
            {
                // True only when the base Attribute equals 4; every other value, including 0,
                // gives false.
                if (base.Attribute == 4)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// The Yes/No text form of IsInvoiceCreatedInInvoiceApproval, for grid display and
        /// filtering.
        /// </summary>
        public string IsInvoiceCreatedInInvoiceApprovalBoolToString
        {
            get
            {
                return IsInvoiceCreatedInInvoiceApproval ? "Yes" : "No";
            }
        }
        #endregion
        #region KPI
        /// <summary>
        /// Gets Overdue Status depending on the Threshold days and Due Date compared with System Date
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (this.Entity is not null)
                {
                    // Days until due is the due date minus today, both cut to the date. With a
                    // threshold of 5: due yesterday gives -1, so ErrorLevel; due in 3 days gives
                    // WarnLevel; due in 10 days falls through to NoLevel. When there is no entity
                    // the result is always NoLevel.
                    if (InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.ErrorLevel;
                    }
                    // If the number of days reminding before due date is less than or equal to Threshold days, highlight Red, the overdue status after due date also highlight in Red as well 
                    if (InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && InvoiceDueDate.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.WarnLevel;
                    }
                }
                return KPI.NoLevel;
            }
        }

        /// <summary>
        /// The description visbile in the grid for Overdue Status
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                // If OverDueStatus is Error Level, it already passed the due date
                if (this.OverDueStatus == KPI.ErrorLevel)
                {
                    // For ErrorLevel, today minus the due date is a positive count, e.g. 4 when
                    // the due date was four days ago.
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(this.InvoiceDueDate.Date).Days));
                } // Else if the number of days reminding before due date is less than or equal to Threshold days, highlight Red, the overdue status after due date also highlight in Red as well 
                else if (this.OverDueStatus == KPI.WarnLevel)
                {
                    // The same subtraction is used here, so for WarnLevel the count passed is zero
                    // or negative, e.g. -3 for an invoice due in three days.
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(this.InvoiceDueDate.Date).Days));
                }
                return null;
            }
        }

        /// <summary>
        /// Gets Aged Days Status depending on the Invoice Day and Days compared with System Date
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                // InvoiceAgedDays is never negative, so the bands cover every value: 0 to 29 is
                // favourable, 30 to 60 is WarnLevel1, 61 to 90 is WarnLevel and 91 or more is
                // ErrorLevel. For example, 45 days gives WarnLevel1.
                if (this.InvoiceAgedDays < 30)
                {
                    return KPI.FavorableLevel;
                }
                else if (this.InvoiceAgedDays >= 30 && this.InvoiceAgedDays <= 60)
                {
                    return KPI.WarnLevel1;
                }
                else if (this.InvoiceAgedDays >= 61 && this.InvoiceAgedDays <= 90)
                {
                    return KPI.WarnLevel;
                }
                else
                {
                    return KPI.ErrorLevel;
                }
            }
        }

        /// <summary>
        /// The description visbile in the grid for Aged Days Status
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                // If AgedDaysStatus is Favourable Level, it does not pass the 30 days
                if (this.AgedDaysStatus == KPI.FavorableLevel)
                {
                    return "Aged days < 30 days.";
                } // Else if AgedDaysStatus is Warning 1 Level, it is in between 30 - 60 days range
                else if (this.AgedDaysStatus == KPI.WarnLevel1)
                {
                    return "Aged days is in range 30 - 60 days.";
                } // Else if AgedDaysStatus is Warning Level, it is in between 61 - 90 days range
                else if (this.AgedDaysStatus == KPI.WarnLevel)
                {
                    return "Aged days is in range 61 - 90 days.";
                } // Else If AgedDaysStatus is Error Level, it passed the 90 days already
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }
        #endregion

        #region Account Number
        /// <summary>
        /// If the number of count is zero, return null, if the number of count is greater than zero, return the last account number used.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                // With one detail line the row shows MaxAccountNumber and with none it shows null;
                // any other count, including a negative one, shows the "<Multiple>" marker.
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

        #endregion

        /// <summary>
        /// If the Revision Detail is Disputed, it is conditions to return true
        /// </summary>
        public KPI ApprovalStatusDisputed
        {
            get
            {
                // Returns a KPI rather than a bool so the grid can colour the cell; only the
                // Disputed status gives WarnLevel.
                if (this.ApprovalStatus == InvoiceApprovalStatus.Disputed)
                {
                    return KPI.WarnLevel;
                }
                return KPI.NoLevel;
            }

        }


        /// <summary>
        /// The plain boolean form of the same Disputed check, for bindings that need true/false.
        /// </summary>
        public bool IsDisputedInvoice
        {
            get { return this.ApprovalStatus == InvoiceApprovalStatus.Disputed; }
        }
        public string CommitmentType
        {
            get
            {
                // An invoice with an AstId shows its source sub-type. Without one, InhOrigin is
                // looked up as an OriginType key and shown as that enum member's description. An
                // unknown origin key or no origin at all gives an empty string.
                if (!string.IsNullOrWhiteSpace(this.AstId))
                {
                    return this.AccountsSourceSubType;
                }
                else if (!string.IsNullOrWhiteSpace(this.InhOrigin))
                {
                    var originType = EnumsHelper.GetEnumItemFromKeyValue(typeof(OriginType), this.InhOrigin);
                    if (originType is not null)
                    {
                        // The key is looked up a second time here and the member name is parsed
                        // back into OriginType, so that the description attribute can be read.
                        var originDescription = EnumsHelper.GetDescription((OriginType)Enum.Parse(typeof(OriginType), EnumsHelper.GetEnumItemFromKeyValue(typeof(OriginType), this.InhOrigin)));
                        return originDescription;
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

        public string JournalTypeDescription
        {
            get
            {
                // JournalType holds the enum key, which is turned into a JournalType member and
                // then into its description; with no journal type the result is null.
                if (this.JournalType != null)
                { 
                    return EnumsHelper.GetDescription((JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), this.JournalType)));
                }
                return null;
            }
        }
        /// <summary>
        /// Set only by GetRequiredAuthLevelForInvoice as "1" to "4", or null when no level is
        /// needed or no limits apply.
        /// </summary>
        public string RequiredAuthLevel { get; set; }
        public int InvoiceAgedDays
        {
            get
            {
                // An invoice dated today or in the future counts as 0 days old instead of a
                // negative number.
                if (this.InvoiceDate.Date < DateTime.Now.Date)
                {
                    return DateTime.Now.Date.Subtract(this.InvoiceDate.Date).Days;
                }
                return 0;
            }
        }
        /// <summary>
        /// The vessel management row whose limits apply to this invoice, picked in
        /// InitializeInvoice; Cleanup drops it.
        /// </summary>
        private AccountVesselManagementDetail _authLimits;
        public AccountVesselManagementDetail Authlimits
        {
            get { return _authLimits; }
            set { Set(() => Authlimits, ref _authLimits, value); ; }
        }
        /// <summary>
        /// The five limits are copied either from Authlimits or from the invoice's own Welneren
        /// values, and GetRequiredAuthLevelForInvoice compares the amount against them.
        /// </summary>
        public decimal? VesselLimit { get; set; }
        public decimal? AuthLimit1 { get; set; }
        public decimal? AuthLimit2 { get; set; }
        public decimal? AuthLimit3 { get; set; }
        public decimal? OfficeLimit { get; set; }
        /// <summary>
        /// Set in InitializeInvoice to true whenever the authorisation level is above 0, meaning at
        /// least one authorisation step has been recorded.
        /// </summary>
        private bool _isInitiallyApproved;
        public bool IsInitiallyApproved
        {
            get { return _isInitiallyApproved; }
            set
            {
                Set(() => IsInitiallyApproved, ref _isInitiallyApproved, value);
            }
        }

        public string IsInitiallyApprovedBoolToString
        {
            get
            {
                return IsInitiallyApproved ? "Yes" : "No";
            }
        }
        /// <summary>
        /// Both role strings are built in InitializeInvoice by joining the role names for one level
        /// with "/", for example "Master/Superintendent".
        /// </summary>
        public string AuthDoneByRole { get; set; }
        public string AuthRequiredByRole { get; set; }
        public int? AuthLevelDone
        {
            get
            {
                // The stored level counts one past the steps done, so a level of 3 gives 2 steps
                // done; a missing level, 0 or a negative level gives 0.
                if (this.InvoiceAuthorisationLevel.HasValue && this.InvoiceAuthorisationLevel.Value > 0)
                {
                    return this.InvoiceAuthorisationLevel - 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Holds the tooltip text "(done/required)", e.g. "(2/4)", or an empty string when no level
        /// is required.
        /// </summary>
        public string RequiredAuthLevelDone { get; set; }
        /// <summary>
        /// Filled asynchronously by GetAuthoriserName, from the newest audit log entry for the last
        /// completed level.
        /// </summary>
        public string AuthoriserName { get; set; }
        public string InvoiceDescription
        {
            get
            {
                // Leading and trailing whitespace is removed, and text that is blank or only
                // whitespace becomes null so the grid cell stays empty.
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
                    string sNew = null;
                    // When the first newline sits at index 2 or later, the text is cut one
                    // character before it and "..." is added: "Line one\r\nmore" has '\n' at 9, so
                    // it becomes "Line one...". A newline at index 0 or 1, or no newline, leaves
                    // the text unchanged.
                    int nNewIndex_1 = InvoiceDescription.IndexOf('\n');
                    if (nNewIndex_1 > 1)
                    {
                        sNew = InvoiceDescription.Substring(0, nNewIndex_1 - 1) + "...";
                    }
                    return sNew != null ? sNew : InvoiceDescription;
                }
                return null;
            }
        }
        /// <summary>
        /// Has a private setter and is only released in Cleanup; the supplier lookup itself goes
        /// through GetSupplierDetailCommand into SupplierCompanyDetail.
        /// </summary>
        public CalloutViewModel<string, CompanyEntityDetails> SupplierDetail { get; private set; }

        /// <summary>
        /// Lists the invoices linked to this row when the row is a credit note;
        /// GetMatchedInvoiceDetails loads them using the row's company and voucher.
        /// </summary>
        public CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>> MatchedInvoiceDetail { get; private set; }
        /// <summary>
        /// Loads the dispute entry from the audit log for this row's company and voucher.
        /// </summary>
        public CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel> DisputeDetail { get; private set; }

        /// <summary>
        /// Set once in the constructor; it chooses entity-ledger navigation over vessel-ledger
        /// navigation and turns off CanShowLink.
        /// </summary>
        private bool _isForEntity;
        public bool CanShowLink
        {
            get
            {
                // For vessel rows a link is shown for the VSP supplied-parts credit and
                // prior-period source types, or for an origin code of "P"; entity rows never show
                // one.
                if (!_isForEntity)
                    return (this.Entity.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.VSPSuppliedPartsCredit)
                              || this.Entity.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.PriorPeriod)) ||
                           (this.Entity.InhOrigin == "P");
                else
                    return false;
            }
        }

        //common method to check whether to navigate to Vessel GeneralLedger.
        private bool _isNavigateToVesselGeneralLedger;
        public bool IsNavigateToVesselGeneralLedger
        {
            get { return _isNavigateToVesselGeneralLedger; }
            set
            {
                Set(() => IsNavigateToVesselGeneralLedger, ref _isNavigateToVesselGeneralLedger, value);
            }
        }
        public string IsDocumentId
        {
            get
            {
                // Gives an empty string only when an entity exists and its DocumentId is empty;
                // with no entity loaded it gives "Y".
                if (this.Entity is not null && string.IsNullOrEmpty(this.Entity.DocumentId))
                {
                    return string.Empty;
                }
                else
                {
                    return "Y";
                }
            }
        }
        public string IsDocumentIdVisible
        {
            get
            {
                // Same test as IsDocumentId, given as Yes/No text for display and filtering.
                if (this.Entity is not null && string.IsNullOrEmpty(this.Entity.DocumentId))
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }

        public DateTime? DtCreatedOn
        {
            // Drops the time of day so that rows created on the same day group and filter
            // together; null when CreatedOn is null.
            get => CreatedOn?.Date;
        }
        public string GroupCurrency
        {
            get
            {
                // Uses the configured group currency when global settings exist and hold a
                // non-blank value, otherwise the default group currency key;
                // GetRequiredAuthLevelForInvoice uses it to choose which amount to compare.
                var currencyDefaultString = EnumsHelper.GetKeyValue(CurrencyConstants.GroupCurrency);
                return VMService.ModuleService.GlobalSettings != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)
                    ? VMService.ModuleService.GlobalSettings.GroupCurrency
                    : currencyDefaultString;
            }
        }
        /// <summary>
        /// Set by GetSupplierDetail; it stays null when the supplier has no address or contact
        /// field at all.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierCompanyDetail;
        public CompanyEntityDetailsViewModel SupplierCompanyDetail
        {
            get { return _supplierCompanyDetail; }
            set { Set(() => SupplierCompanyDetail, ref _supplierCompanyDetail, value); ; }
        }


        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;

        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get
            {
                // Created on first access and then reused; Cleanup clears the field, so a later
                // access would build a new command.
                return _navigateToAccountTransactionCommand ??
                    (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction));
            }
        }

        private RelayCommand<AccountDetailByVoucher> _navigateToAccountTransactionForCrewSubTabCommand;

        public RelayCommand<AccountDetailByVoucher> NavigateToAccountTransactionForCrewSubTabCommand
        {
            get
            {
                // Lazily built like the command above; it maps the crew-tab row to a Lookup before
                // navigating.
                return _navigateToAccountTransactionForCrewSubTabCommand ??
                    (_navigateToAccountTransactionForCrewSubTabCommand = new RelayCommand<AccountDetailByVoucher>(NavigateToAccountsTransactionForCrewSubTab));
            }
        }


        private RelayCommand<string> _getSupplierDetailCommand;

        public RelayCommand<string> GetSupplierDetailCommand
        {
            get
            {
                // Lazily built; its parameter is the supplier id handed to GetSupplierDetail.
                return _getSupplierDetailCommand ??
                    (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty invoice row, used where only the type of the row is needed (messages).
        /// </summary>
        public NonPOInvoiceForApprovalViewModel()
            : base(null, false)
        {
        }

        /// <summary>
        /// Wraps a loaded invoice without authorisation limits or roles.
        /// </summary>
        public NonPOInvoiceForApprovalViewModel(InvoiceForApproval entity, INavigationContext context, Action onSelectionChanged)
            : this(entity, context, onSelectionChanged, null, false, null)
        {
        }

        /// <summary>
        /// Wraps a loaded invoice. The limits come from the vessel management rows (the invoice's
        /// own limits without them), and the roles that did and must authorise it from the roles per
        /// authorisation level. The account lines, matched invoice and dispute callouts load their
        /// details when opened.
        /// </summary>
        public NonPOInvoiceForApprovalViewModel(InvoiceForApproval entity, INavigationContext context, Action onSelectionChanged, List<AccountVesselManagementDetail> vesManagementDetails, bool isForEntity, Dictionary<int?, List<string>> authRoles = null)
            : base(entity, context, onSelectionChanged)
        {
            // Must be set before any navigation or CanShowLink call, since both read it.
            _isForEntity = isForEntity;
            // The callouts are created before InitializeInvoice runs, so every one exists even
            // while that async method is still waiting.
            AccountDetails = new CalloutViewModel<NonPOInvoiceForApprovalViewModel, List<Lookup>>(context, GetLineDetailsList);
            AccountDetailsForCrewSubTab = new CalloutViewModel<NonPOInvoiceForApprovalViewModel, AccountDetailByVoucherCollectionViewModel>(context, GetLineDetailsForCrewSubTabList);
            MatchedInvoiceDetail = new CalloutViewModel<InvoiceForApprovalViewModel, List<AccountsPayableInvoiceViewModel>>(context, GetMatchedInvoiceDetails);
            DisputeDetail = new CalloutViewModel<InvoiceApprovalStatus, InvoiceAuditLogDetailViewModel>(context, GetDisputeDetails);
            // InitializeInvoice is async void and is not awaited. For levels 0 or 1 or no level it
            // finishes inside the constructor; for higher levels, everything after the audit log
            // call finishes later, when that call returns.
            InitializeInvoice(vesManagementDetails, authRoles);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Queries by this row's accounting company and voucher number and wraps the result for the
        /// callout; gives null when the service returns nothing.
        /// </summary>
        async Task<InvoiceAuditLogDetailViewModel> GetDisputeDetails(InvoiceApprovalStatus approvalStatus, CancellationToken token)
        {
            var disputeDetail =
                await
                VMService.DataService.AccountsServiceCoreAPI.GetDisputeDetailsFromLogs(
                new GetDisputeDetailsFromLogsRequest() { AccountingCompanyId = AccountingCompanyId, VoucherNumber = InvoiceVoucherNumber }, token);
            if (disputeDetail != null)
            {
                return new InvoiceAuditLogDetailViewModel(disputeDetail, NavigationContext);
            }

            return null;
        }


        /// <summary>
        /// Trims InvoiceText in place each time the entity is replaced; nothing happens when the
        /// entity is null.
        /// </summary>
        protected override void OnEntityChanged()
        {
            if (this.Entity is null)
                return;
            if (InvoiceText is not null)
            {
                this.InvoiceText = this.InvoiceText.Trim();
            }
        }

        /// <summary>
        /// Raises the change for InvoiceDescription once the base finishes initialising, so that
        /// text trimmed in OnEntityChanged reaches the view.
        /// </summary>
        protected override void AfterInitialised()
        {
            this.RaisePropertyChanged(() => InvoiceDescription);
        }
        /// <summary>
        /// Gives null when the row has no company or voucher number. Otherwise it gives the account
        /// lines for that voucher.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(NonPOInvoiceForApprovalViewModel param, CancellationToken token)
        {
            List<Lookup> result = null;
            if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(param.Entity.InvoiceVoucherNumber))
            {
                result = await
                    this.VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyId,
                        param.Entity.InvoiceVoucherNumber, token);

                // The voucher number is stored in LongDescription because
                // NavigateToAccountsTransaction reads it from there as the VoucherNumber
                // parameter.
                result.ForEach(x => x.LongDescription = param.Entity.InvoiceVoucherNumber);
            }
            return result;
        }
        /// <summary>
        /// Always gives a collection object, which is empty when there is no company or voucher
        /// number or when the service gives no rows, so the callout never binds to null.
        /// </summary>
        private async Task<AccountDetailByVoucherCollectionViewModel> GetLineDetailsForCrewSubTabList(NonPOInvoiceForApprovalViewModel param, CancellationToken token)
        {
            List<AccountDetailByVoucher> result = null;
            AccountDetailByVoucherCollectionViewModel data = new AccountDetailByVoucherCollectionViewModel();
            if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(param.Entity.InvoiceVoucherNumber))
            {
                AccInfoByVoucherRequest request = new AccInfoByVoucherRequest();
                request.coyId = param.Entity.AccountingCompanyId.ToString();
                request.voucherNumber = param.Entity.InvoiceVoucherNumber.ToString();
                result = await this.VMService.DataService.SSFinanceAPI.GetAccountInfoByVoucher(request, token);

            }
            // Only currency, base amount, account, description and text are copied into new rows.
            // The collection's Currency is overwritten on each pass, so it ends up as the last
            // row's currency.
            if (result != null && result.Any())
            {
                foreach (var item in result)
                {
                    var accountDetailsForCrewData = new AccountDetailByVoucher();
                    accountDetailsForCrewData.CurrencyId = item.CurrencyId;
                    accountDetailsForCrewData.BaseAmount = item.BaseAmount;
                    accountDetailsForCrewData.AccountId = item.AccountId;
                    accountDetailsForCrewData.Description = item.Description;
                    accountDetailsForCrewData.Text = item.Text;
                    data.Add(accountDetailsForCrewData);
                    data.Currency = accountDetailsForCrewData.CurrencyId;

                }
            }

            return data;
        }
        /// <summary>
        /// Does nothing for a null row or one without an account id.
        /// </summary>
        private void NavigateToAccountsTransactionForCrewSubTab(AccountDetailByVoucher selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails is not null && !string.IsNullOrWhiteSpace(selectedInvoiceDetails.AccountId))
            {
                // Builds the same Lookup shape the main account callout produces: account id as
                // Identifier, and the entity's voucher number, or an empty string, as
                // LongDescription.
                var lookup = new Lookup
                {
                    Identifier = selectedInvoiceDetails.AccountId,
                    Description = selectedInvoiceDetails.Description,
                    LongDescription = this.Entity is not null && !string.IsNullOrWhiteSpace(this.Entity.InvoiceVoucherNumber) ? this.Entity.InvoiceVoucherNumber : string.Empty
                };


                NavigateToAccountsTransaction(lookup);
            }

        }
        /// <summary>
        /// Rows with a null or empty Identifier are ignored, so no navigation happens for them.
        /// </summary>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails is not null && selectedInvoiceDetails.Identifier is not null &&
                !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // The ledger screen receives the account, this invoice's company, the voucher
                // taken from LongDescription, the IsFromAP flag set to true, and the line
                // description.
                var param = new Dictionary<string, object>()
                {
                    { "AccountNumber", selectedInvoiceDetails.Identifier },
                    { "CoyId", this.Entity.AccountingCompanyId },
                    { "VoucherNumber", selectedInvoiceDetails.LongDescription },
                    { "IsFromAP", true },
                    { "Description", selectedInvoiceDetails.Description }
                };
                // The isForEntity flag from the constructor picks the vessel account ledger or the
                // entity account ledger.
                if (!_isForEntity)
                {
                    VMService.ModuleNavigationService.Ledger.TransactionVesselAccountLedgerNavigation(param);
                }
                else
                {
                    VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(param);
                }
            }

        }
        /// <summary>
        /// Treats the given invoice's voucher as a credit note voucher and asks for the invoices
        /// linked to it. Each result is wrapped for display; when there are no matches the method
        /// gives null rather than an empty list.
        /// </summary>
        async Task<List<AccountsPayableInvoiceViewModel>> GetMatchedInvoiceDetails(InvoiceForApprovalViewModel invoiceHeaderId, CancellationToken token)
        {

            var linkedInvoiceRequest = new LinkedInvoiceRequest()
            {
                AccountingCompanyId = invoiceHeaderId.Entity.AccountingCompanyId,
                CreditNoteVoucher = invoiceHeaderId.Entity.InvoiceVoucherNumber
            };
            var invoice = await VMService.DataService.AccountsServiceCoreAPI.GetLinkedInvoicesForCreditNote(linkedInvoiceRequest, token);
            if (invoice != null && invoice.Any())
            {
                return
                    new List<AccountsPayableInvoiceViewModel>(
                        invoice.Select(inv => new AccountsPayableInvoiceViewModel(inv, this.NavigationContext)));
            }
            return null;
        }
        /// <summary>
        /// Runs once from the constructor. It first sets the role that has authorised the invoice,
        /// then the role still required, then the limits, and finally the required level, the
        /// approval flag and the progress tooltip.
        /// </summary>
        private async void InitializeInvoice(List<AccountVesselManagementDetail> vesManagementDetailsList, Dictionary<int?, List<string>> roles)
        {
            //Approved Invoices 
            if (this.InvoiceAuthorisationLevel.HasValue && (this.InvoiceAuthorisationLevel.Value == 1 || this.InvoiceAuthorisationLevel.Value == 0))
            {
                // Level 0 or 1 means no authorisation step is done yet, so no done-by role is
                // shown and the audit log is not queried.
                AuthDoneByRole = null;
            }
            else if (this.InvoiceAuthorisationLevel.HasValue)
            {
                // Starts from an empty string so the roles can be appended with "/" and the final
                // separator removed afterwards.
                AuthDoneByRole = "";
                if (roles != null && roles.Any())
                {
                    // The dictionary indexer needs a key equal to AuthLevelDone; for level 3 that
                    // key is 2. If that key is missing while roles is non-empty, the indexer
                    // throws.
                    foreach (var role in roles[AuthLevelDone])
                    {
                        AuthDoneByRole = AuthDoneByRole + role + "/";
                    }
                }
                if (!string.IsNullOrWhiteSpace(AuthDoneByRole))
                {
                    // Removes the trailing "/" so that "Master/Chief/" becomes "Master/Chief".
                    AuthDoneByRole = AuthDoneByRole.Substring(0, AuthDoneByRole.Length - 1);
                }
                // Awaited here, so when the level is above 1 the rest of this method runs only
                // after the audit log call has returned.
                await GetAuthoriserName();
            }
            this.RaisePropertyChanged(() => AuthDoneByRole);

            //Waiting Invoices
            AuthRequiredByRole = "";
            // The next role comes from the key for level 1 when the level is 0 or missing, and
            // from the key equal to the level for any other level.
            if (roles != null && roles.Any())
            {
                if (this.InvoiceAuthorisationLevel.HasValue)
                {
                    if (this.InvoiceAuthorisationLevel.Value == 0)
                    {
                        foreach (var role in roles[this.InvoiceAuthorisationLevel.Value + 1])
                        {
                            AuthRequiredByRole = AuthRequiredByRole + role + "/";
                        }
                    }
                    else
                    {
                        foreach (var role in roles[this.InvoiceAuthorisationLevel.Value])
                        {
                            AuthRequiredByRole = AuthRequiredByRole + role + "/";
                        }
                    }
                }
                else
                {
                    foreach (var role in roles[1])
                    {
                        AuthRequiredByRole = AuthRequiredByRole + role + "/";
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(AuthRequiredByRole))
            {
                // The change notice is raised only when at least one role was found; an empty
                // result is left in place without a notification.
                AuthRequiredByRole = AuthRequiredByRole.Substring(0, AuthRequiredByRole.Length - 1);
                this.RaisePropertyChanged(() => AuthRequiredByRole);
            }


            if (vesManagementDetailsList != null && vesManagementDetailsList.Any())
            {
                // The first row is used by default. When several rows are passed in, the row whose
                // Auxcode equals InvoiceVessel is used instead, and Authlimits is null when no row
                // matches.
                Authlimits = vesManagementDetailsList.FirstOrDefault();

                if (vesManagementDetailsList.Count > 1)
                {
                    // If no row matches the vessel, Authlimits is null and the limits are not
                    // copied, so they keep whatever values they already had.
                    Authlimits = vesManagementDetailsList.Where(x => x.WelnerenAuxcode == InvoiceVessel).FirstOrDefault();
                }
                if (Authlimits is not null)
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
                // With no vessel management rows, the limits come from the invoice's own Welneren
                // fields.
                VesselLimit = this.WelnerenAuthVesselLimit;
                AuthLimit1 = this.WelnerenAuthLevel1;
                AuthLimit2 = this.WelnerenAuthLevel2;
                AuthLimit3 = this.WelnerenAuthLevel3;
                OfficeLimit = this.WelnerenAuthOfficeLimit;
            }

            // Needs the limits set above, because it reads them all.
            GetRequiredAuthLevelForInvoice();
            // Does not depend on the audit log call, so this flag is set even while AuthoriserName
            // is still loading.
            IsInitiallyApproved = this.InvoiceAuthorisationLevel.HasValue &&
                                  this.InvoiceAuthorisationLevel.Value > 0;
            //RequiredAuthLevelDone tooltip to show both count of authorisation done,and the required authlevel
            if (!string.IsNullOrWhiteSpace(RequiredAuthLevel))
            {
                // Joins the steps done and the required level, e.g. level 3 with required "4"
                // gives "(2/4)".
                RequiredAuthLevelDone = "(" + this.AuthLevelDone + "/" + this.RequiredAuthLevel + ")";
            }
            else
            {
                RequiredAuthLevelDone = string.Empty;
            }
        }
        /// <summary>
        /// Reads the invoice audit log and sets AuthoriserName to the user who made the newest
        /// entry for the last completed level.
        /// </summary>
        private async Task GetAuthoriserName()
        {
            //get users info who has done authoristion
            List<InvoiceAuditLogDetail> auditLogDetail = null;
            // Uses the same base release and create token pair as GetSupplierDetail, then takes a
            // new token for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();
                var data = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAuditLog(
                    new GetInvoiceAuditLogRequest
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        VoucherNumber = InvoiceVoucherNumber,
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
                RemoveIsBusy();
            }
            catch (Exception)
            {
                // A failed call also removes busy and leaves the audit list null.
                RemoveIsBusy();
            }
            // A failed, cancelled or empty call leaves AuthoriserName untouched and raises no
            // change notice.
            if (auditLogDetail != null && auditLogDetail.Any())
            {
                // Done steps 1, 2 and 3 each match their own audit event; the newest entry by
                // LogDate wins, and any other count sets the name to null.
                switch (AuthLevelDone)
                {
                    case 1:
                        {
                            AuthoriserName = auditLogDetail.Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.AuthorisationLevel1)).OrderByDescending(x => x.LogDate).Select(x => x.UpdatedBy).FirstOrDefault();
                            RaisePropertyChanged(() => AuthoriserName);
                            break;
                        }

                    case 2:
                        {
                            AuthoriserName = auditLogDetail.Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.AuthorisationLevel2)).OrderByDescending(x => x.LogDate).Select(x => x.UpdatedBy).FirstOrDefault();
                            RaisePropertyChanged(() => AuthoriserName);
                            break;
                        }

                    case 3:
                        {
                            AuthoriserName = auditLogDetail.Where(x => x.Event == EnumsHelper.GetDescription(InvoiceAuditLogEventType.AuthorisationLevel3)).OrderByDescending(x => x.LogDate).Select(x => x.UpdatedBy).FirstOrDefault();
                            RaisePropertyChanged(() => AuthoriserName);
                            break;
                        }

                    default:
                        {
                            AuthoriserName = null;
                            RaisePropertyChanged(() => AuthoriserName);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Sets RequiredAuthLevel by comparing the absolute invoice amount against the limits,
        /// starting from the highest band.
        /// </summary>
        private void GetRequiredAuthLevelForInvoice()
        {
            decimal? loweriLimit = null;
            // When GroupCurrency, in upper case, equals the default group currency key, the USD
            // amount is used; otherwise the group-currency amount is used.
            decimal invoiceAmount = this.GroupCurrency.ToUpper() == EnumsHelper.GetKeyValue(CurrencyConstants.GroupCurrency)
                                                ? InvoiceAmountUSD
                                                : InvoiceAmountGrpCurr;
            // No level is required unless the office or vessel limit is set to a non-zero value,
            // or when IsLevel0GroupInvoice is true.
            if ((OfficeLimit != null && OfficeLimit != 0 || VesselLimit != null && VesselLimit != 0) &&
                            !IsLevel0GroupInvoice)
            {
                // The lowest band starts at the vessel limit when that limit is positive;
                // otherwise it starts at the office limit.
                loweriLimit = (VesselLimit != null && VesselLimit > 0) ? VesselLimit : OfficeLimit;
                // Comparisons with a null limit are false, so a missing band is skipped. Example:
                // limits 5000/20000/50000 and vessel limit 1000 with an amount of -7500: the
                // absolute value 7500 is at least 5000, so the level is "2".
                if (Math.Abs(invoiceAmount) >= AuthLimit3)
                {
                    RequiredAuthLevel = "4";
                }
                else if (Math.Abs(invoiceAmount) >= AuthLimit2)
                {
                    RequiredAuthLevel = "3";
                }
                else if (Math.Abs(invoiceAmount) >= AuthLimit1)
                {
                    RequiredAuthLevel = "2";
                }
                else if (Math.Abs(invoiceAmount) >= loweriLimit)
                {
                    RequiredAuthLevel = "1";
                }
                else
                {
                    RequiredAuthLevel = null;
                }
            }
            else
            {
                RequiredAuthLevel = null;
            }

            // Raised on every run, including when the level is set to null, so the grid always
            // refreshes this column.
            this.RaisePropertyChanged(() => RequiredAuthLevel);
        }
        /// <summary>
        /// Runs from GetSupplierDetailCommand; a null supplier id does nothing.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // The earlier supplier view model is cleaned up before a new lookup, but the
                // property keeps its old value until a result arrives.
                if (_supplierCompanyDetail != null)
                {
                    _supplierCompanyDetail.Cleanup();
                }

                // Shares the base cancellation token pair with GetAuthoriserName.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                CompanyEntityDetails supplierDetails = null;

                this.AddIsBusy();
                try
                {
                    supplierDetails =
                        await
                        this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId,
                            token);
                }
                catch (OperationCanceledException)
                {
                    // dont need to do anything.

                }
                catch (Exception)
                {
                    // A failed lookup leaves the supplier details null.
                }
                finally
                {
                    // Busy is removed in finally, so it runs on success, cancel and failure.
                    this.RemoveIsBusy();
                }

                // get the detials.
                if (supplierDetails != null)
                {
                    // A supplier with every address and contact field empty gives null, so the
                    // callout can show that there are no details instead of a blank card.
                    if (string.IsNullOrEmpty(supplierDetails.CmpAddr) && string.IsNullOrEmpty(supplierDetails.CmpTown) &&
                        string.IsNullOrEmpty(supplierDetails.CmpState) && string.IsNullOrEmpty(supplierDetails.CmpPostCode) &&
                        string.IsNullOrEmpty(supplierDetails.CmpTelephone) && string.IsNullOrEmpty(supplierDetails.CmpMobile) &&
                        string.IsNullOrEmpty(supplierDetails.CmpFax) && string.IsNullOrEmpty(supplierDetails.CmpEmail) &&
                        string.IsNullOrEmpty(supplierDetails.CmpWww))
                    {
                        SupplierCompanyDetail = null;
                    }
                    else
                    {
                        SupplierCompanyDetail = new CompanyEntityDetailsViewModel(supplierDetails, this.NavigationContext);
                    }
                }
            }
        }
        /// <summary>
        /// Cleans up and clears each callout, the supplier view model and the limits, then drops
        /// the lazily built commands, and finally calls the base Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_authLimits is not null)
            {
                _authLimits = null;
            }
            if (_accountDetails is not null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }
            if (_accountDetailsForCrewSubTab is not null)
            {
                _accountDetailsForCrewSubTab.Cleanup();
                _accountDetailsForCrewSubTab = null;
            }

            if (SupplierDetail != null)
            {
                SupplierDetail.Cleanup();
                SupplierDetail = null;
            }
            if (this.MatchedInvoiceDetail is not null)
            {
                MatchedInvoiceDetail.Cleanup();
                MatchedInvoiceDetail = null;
            }

            if (DisputeDetail is not null)
            {
                DisputeDetail.Cleanup();
                DisputeDetail = null;
            }
            if (_supplierCompanyDetail is not null)
            {
                _supplierCompanyDetail.Cleanup();
                _supplierCompanyDetail = null;
            }
            // Clearing these fields lets the lazy getters rebuild the commands if the row is bound
            // again.
            _getSupplierDetailCommand = null;
            _navigateToAccountTransactionCommand = null;
            _navigateToAccountTransactionForCrewSubTabCommand = null; 
            // Called last, so this class's own fields are released before the base class clears
            // its state.
            base.Cleanup();
        }
        #endregion
    }
}
