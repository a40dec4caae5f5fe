/*
 * Shows a bank voucher in four tabs (data entry, attachments and notes, memo, audit) and decides
 * which approval, reject, submit and draft actions the user gets. Refresh is the entry point: it
 * turns a navigation parameter into a LedgerCustomEntity, loads the accounting company and
 * approval limits, sets flags from the calling grid view, then builds the action menu. The
 * data-entry tab calls back through delegates to report busy state, saves, visibility changes and
 * command requery. The approval limits, the user's maximum level and the visibility flags are
 * shared fields that CanApprove and CanReject read later, so Refresh must finish before those
 * commands can enable.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.BankVoucher
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.DataServices.WebApiServices;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Ledger.Model;
    using EvraTo.Framework.Ledger.ViewModel.Data;
    using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
    using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
    using EvraTo.Framework.Ledger.ViewModel.Start.Memo;
    using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
    public class CreateBankVoucherDetailViewModel : DetailViewModel
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// True when the company settings require approval of bank vouchers; set near the end of
        /// Refresh and used by CanApprove to decide whether amount-based level checks apply.
        /// </summary>
        private bool _isRequireApproval;
        private EntityDataEntryTabViewModel _dataEntryTabViewModel;
        private AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;
        private MemoTabViewModel _memoTabViewModel;
        private AuditTabViewModel _auditTabViewModel;
        /// <summary>
        /// Set only for vouchers opened from the pending-approval list; gates the Approve and
        /// Reject menu items and both commands' CanExecute.
        /// </summary>
        private bool _isApproveAndRejectVisible;
        private LedgerViewModel _lastSelected;
        private SpecialisedObservableCollection<MenuItem> _actions;
        private bool _isSaveAsDraftPermission;
        /// <summary>
        /// Copied from the company preview in Refresh; an inactive company disables both Approve
        /// and Reject.
        /// </summary>
        private bool _isCoyInactive;
        /// <summary>
        /// Highest approval level the user holds for bank voucher workflow; compared against the
        /// level CanApprove derives from the journal amount, so it stays zero until the lookup in
        /// Refresh completes.
        /// </summary>
        private int _userMaxAuthLimit;
        /// <summary>
        /// Company journal limits AceJournalLimit1 to AceJournalLimit6; while null, CanApprove
        /// cannot derive a level and so refuses approval whenever approval is required.
        /// </summary>
        private AcccompanyextraInfoResponse _authLimitsForCoy;
        #endregion PRIVATE FIELDS

        #region PUBLIC PROPERTIES

        public LedgerViewModel LastSelected
        {
            get
            {
                return this._lastSelected;
            }
            set
            {
                this.Set(ref this._lastSelected, value);
            }
        }

        /// <summary>Gets or sets the actions.</summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                return _actions;
            }
            set
            {
                Set(() => Actions, ref _actions, value);
            }
        }

        /// <summary>
        /// Approve command
        /// </summary>
        private RelayCommand _approveCommand;

        /// <summary>
        /// Reject command
        /// </summary>
        private RelayCommand _rejectCommand;

        /// <summary>
        /// Approve command
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                // Created on first access; CanApprove is re-evaluated when RaiseCommandChanges
                // fires.
                return this._approveCommand ?? (this._approveCommand = new RelayCommand(async () => await Approve(), () => this.CanApprove()));
            }
        }

        /// <summary>
        /// Reject command
        /// </summary>
        public RelayCommand RejectCommand
        {
            get
            {
                // Created on first access; CanReject depends only on the visibility flag and the
                // inactive-company flag.
                return this._rejectCommand ?? (this._rejectCommand = new RelayCommand(async () => await Reject(), () => this.CanReject()));
            }
        }

        #endregion PUBLIC PROPERTIES

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateBankVoucherDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        public CreateBankVoucherDetailViewModel(INavigationContext context)
            : base(context)
        {
            this.Initialise();
        }
        #endregion CONSTRUCTOR

        #region PUBLIC METHODS
        /// <summary>
        /// Builds the tabs in display order and hands the data-entry tab callbacks for busy state,
        /// command requery, post-save refresh and tab visibility, so events in that tab flow back
        /// into this view model.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            this._dataEntryTabViewModel = new EntityDataEntryTabViewModel(this.NavigationContext, this.IsBusyStatusChanged, this.RaiseCommandChanges, this.RefreshAfterSave, this.CheckVisibility);
            this._attachmentsAndNotesTabViewModel = new AttachmentsAndNotesTabViewModel(this.NavigationContext, this.IsBusyStatusChanged, this.RefreshAfterSave);
            this._memoTabViewModel = new MemoTabViewModel(this.NavigationContext, this.RefreshAfterSave);
            this._auditTabViewModel = new AuditTabViewModel(this.NavigationContext);
            return new TabCollectionViewModel(this.NavigationContext, this._dataEntryTabViewModel, this._attachmentsAndNotesTabViewModel, this._memoTabViewModel, this._auditTabViewModel);
        }

        /// <summary>
        /// Refreshes the specified object instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public async override void Refresh(object parameter)
        {
            // Normalises the parameter to an entity: a dictionary or any other non-entity value
            // goes through GetRequiredData, and an entity that already has AccCompPreview is used
            // as is.
            LedgerCustomEntity parameterPassed = null;
            if (parameter is LedgerCustomEntity)
            {
                parameterPassed = parameter as LedgerCustomEntity;
                if (parameterPassed != null && parameterPassed.AccCompPreview == null)
                {
                    // An entity without a company preview still needs its accounting company
                    // loaded before the company id below is available.
                    parameterPassed = await this.GetRequiredData(parameterPassed);
                }
            }
            else
            {
                // A value that is not a dictionary becomes null here, so GetRequiredData returns
                // null and the rest of Refresh is skipped; RefreshAfterSave relies on this when it
                // passes null.
                parameterPassed = await this.GetRequiredData(parameter as Dictionary<string, object>);
            }

            if (parameterPassed != null)
            {
                this._isCoyInactive = parameterPassed.AccCompPreview != null && parameterPassed.AccCompPreview.IsInactive;
                // Permission behind the "save as draft" button, read once per refresh and applied
                // in the calling-view branches below.
                this._isSaveAsDraftPermission = this.VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;
                this.LastSelected = new LedgerViewModel(parameterPassed, this.NavigationContext);
                // VoucherType gets the description of the entry type, or null when no type is set.
                this.LastSelected.VoucherType = parameterPassed.EntryType.HasValue ? parameterPassed.EntryType.Value.GetDescription() : null;
                if (parameterPassed.AccCompPreview != null && !string.IsNullOrWhiteSpace(parameterPassed.AccCompPreview.AccountingCompanyId))
                {
                    // Cancels any earlier in-flight request before a new token is issued, so an
                    // older refresh cannot overwrite these results.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    this.AddIsBusy();
                    try
                    {
                        // Company limits and the user's maximum level are independent lookups, so
                        // they run concurrently; both must finish before the data-entry tab
                        // validates approval.
                        await Task.WhenAll(this.GetEntityAuthorisationDetails(parameterPassed.AccCompPreview.AccountingCompanyId, token),
                              this.GetUsersMaxAuthLimitForJournal(token));
                    }
                    catch (OperationCanceledException)
                    {
                        // Continue
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (this._authLimitsForCoy != null)
                    {
                        this._dataEntryTabViewModel.IsEntityApproveValid(this._authLimitsForCoy,this._userMaxAuthLimit);
                    }
                }

                // A wrapper without an entity is replaced by an empty one so the data-entry tab
                // still gets something to bind to.
                if (this.LastSelected.Entity == null)
                {
                    this.LastSelected = new LedgerViewModel(new LedgerCustomEntity(), this.NavigationContext);
                }
                else
                {
                    this.LastSelected.VoucherNumber = this.LastSelected.Entity.VoucherNo;
                    // The calling grid view decides the mode: only the pending-approval view shows
                    // Approve/Reject, and the draft button is hidden for pending, rejected and
                    // edit views whatever the permission, and follows the permission for draft,
                    // copy and new bank entry.
                    if (this.LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers)
                    {
                        this._isApproveAndRejectVisible = true;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission ? false : false;
                    }
                    else if (this.LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher)
                    {
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission ? false : false;
                    }
                    else if (this.LastSelected.Entity.CallingView == MainGridMenu.RetrieveDraftVouchers)
                    {
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission;
                    }
                    else if (this.LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                    {
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission ? false : false;
                    }
                    else if (this.LastSelected.Entity.CallingView == MainGridMenu.CopyVoucher)
                    {
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission;
                    }
                    else if (this.LastSelected.Entity.CallingView == MainGridMenu.CreateBankEntry)
                    {
                        // A new bank entry may carry imported lines; the flag and the Excel
                        // request are copied so the data-entry tab can load them.
                        if (parameterPassed.HasImportLines)
                        {
                            this.LastSelected.HasImportLines = true;
                            this.LastSelected.ExcelRequest = parameterPassed.ExcelRequest;
                        }
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission;
                    }

                    // Checked apart from the chain above, so an undo-journal view always ends with
                    // Approve/Reject hidden and the draft button following the permission.
                    if (this.LastSelected.Entity.CallingView == MainGridMenu.UndoJournalEntry)
                    {
                        this._isApproveAndRejectVisible = false;
                        this._dataEntryTabViewModel.IsSaveAsDraftVisible = this._isSaveAsDraftPermission;
                    }

                    // Vouchers linked to an invoice hide the audit tab; CheckVisibility applies
                    // the same rule when it runs later.
                    if (this.LastSelected.Entity.HasInvoice)
                    {
                        this._auditTabViewModel.IsVisible = false;
                    }

                    // Awaited after the limit lookups above; GetIsApprovalRequired releases the
                    // current token and creates its own, so this order keeps it from cancelling
                    // those lookups.
                    this._isRequireApproval = await this.GetIsApprovalRequired();
                    // The save button reads "Approve and Post" when the voucher is already pending
                    // approval or posted, when the company does not require approval, or in the
                    // edit view; a copied voucher is the exception and always reads "Submit".
                    // Example: company requires approval, status draft, opened from the draft
                    // list, so the else branch gives "Submit".
                    if ((this.LastSelected != null && (this.LastSelected.VoucherStatus == GLVoucherStatus.PendingApproval || this.LastSelected.VoucherStatus == GLVoucherStatus.Posted)) || !this._isRequireApproval || (this.LastSelected.Entity.CallingView == MainGridMenu.EditVoucher))
                    {
                        if (this.LastSelected.Entity.CallingView == MainGridMenu.CopyVoucher)
                        {
                            this._dataEntryTabViewModel.SaveCommandContent = "Submit";
                            this._dataEntryTabViewModel.IsApproveAndPostVisible = false;
                        }
                        else
                        {
                            this._dataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                            this._dataEntryTabViewModel.IsApproveAndPostVisible = true;
                        }
                    }
                    else
                    {
                        // IsApproveAndPostVisible is left untouched on this path, so it keeps any
                        // value set by an earlier refresh.
                        this._dataEntryTabViewModel.SaveCommandContent = "Submit";
                    }
                }

                // Must run after the flags above are set, since the menu items depend on
                // _isApproveAndRejectVisible.
                this.GetActions();

                base.Refresh(this.LastSelected);
            }
        }

        /// <summary>
        /// Get entity Authorisation for voucher
        /// </summary>
        /// <param name="coyId">Coy Id</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns>Task</returns>
        private async Task GetEntityAuthorisationDetails(string coyId, System.Threading.CancellationToken token)
        {
            // Result may be null; CanApprove and Refresh both treat a null result as no limits
            // known.
            this._authLimitsForCoy = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
        }

        /// <summary>
        /// Get users max auth limt
        /// </summary>
        /// <param name="token">Cancellation Token</param>
        /// <returns>Task</returns>
        private async Task GetUsersMaxAuthLimitForJournal(System.Threading.CancellationToken token)
        {
            // Asks for the user's highest approval level in the Accounts bank voucher approval
            // workflow.
            ISSSharedAPI sharedApi = this.VMService.DataService.SSSharedAPI;
            GetMaxAuthLevelOfUserByWorkRequest request = new GetMaxAuthLevelOfUserByWorkRequest();
            request.Module = ModuleEnum.Accounts;
            request.Functionality = WorkFlowFunctionalityEnum.BankVoucherApproval;
            this._userMaxAuthLimit = await sharedApi.GetMaxAuthLevelOfUserByWorkFlow(request, token);
        }

        /// <summary>
        /// Get Account Company Additional Info
        /// </summary>
        /// <param name="parameter">Ledger View Model</param>
        /// <returns>Nothing</returns>
        public async Task GetAccountCompanyAdditionalInfo(LedgerViewModel parameter)
        {
            // Null parameter is ignored; otherwise the view model loads its own company info.
            if (parameter != null)
            {
                await parameter.GetAccountCompanyAdditionalInfo(true);
            }
        }

        /// <summary>
        /// Loads the company settings for the selected voucher, hands them to the data-entry tab,
        /// and returns the CoyReqApprovalBankVoucher flag. A cancelled or failed lookup that yields
        /// null, or a flag with no value, returns false, so the voucher is treated as not needing
        /// approval.
        /// </summary>
        private async Task<bool> GetIsApprovalRequired()
        {
            AccCompanyDetail result = null;
            this.AddIsBusy();
            try
            {
                // Releasing here cancels whatever request still holds the current token before
                // this settings call starts.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(this.LastSelected.AccountingCompanyID, token);
            }
            catch (OperationCanceledException)
            {
                // Continue
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (this._dataEntryTabViewModel != null && result != null)
            {
                this._dataEntryTabViewModel.AcccompanyEntity = result;
            }

            return result == null || !result.CoyReqApprovalBankVoucher.HasValue ? false : result.CoyReqApprovalBankVoucher.Value;
        }

        /// <summary>
        /// Builds the entity for Refresh from either a navigation dictionary or an existing entity,
        /// then loads the accounting company and derives AccCompPreview from it. Returns null for
        /// any other input. The busy marker added at the start is removed on both return paths.
        /// </summary>
        public async Task<LedgerCustomEntity> GetRequiredData(object para)
        {
            string coyId = null;
            this.AddIsBusy();
            LedgerCustomEntity ledgerDetail = null;
            // Matches only the exact Dictionary<string, object> type; the keys voucherId,
            // accountingCompanyId and voucherType must be present, as the indexer throws
            // KeyNotFoundException otherwise, while PayRunNumber is optional.
            if (para != null && para.GetType().Equals(typeof(Dictionary<string, object>)))
            {
                var keyValuePairs = para as Dictionary<string, object>;
                ledgerDetail = new LedgerCustomEntity();
                ledgerDetail.VoucherNo = keyValuePairs["voucherId"].ToString();
                // Dictionary input comes from a voucher search, so the calling view is fixed to
                // SearchForVoucher and none of Refresh's mode branches match it.
                ledgerDetail.CallingView = MainGridMenu.SearchForVoucher;
                coyId = keyValuePairs["accountingCompanyId"].ToString();
                // A voucherType that is not a valid JournalType id falls back to BankEntry, e.g.
                // an unknown id yields a bank entry rather than an error.
                ledgerDetail.EntryType = keyValuePairs["voucherType"].ToString().HasValidEnumById<JournalType>() ? keyValuePairs["voucherType"].ToString().GetEnumById<JournalType>() : JournalType.BankEntry;
                if (keyValuePairs.ContainsKey("PayRunNumber"))
                {
                    ledgerDetail.PayRunNumber = Convert.ToString(keyValuePairs["PayRunNumber"]);
                }
            }
            else if (para != null && para is LedgerCustomEntity)
            {
                ledgerDetail = para as LedgerCustomEntity;
                // Entity input must already have AccoutingCompanyDetails set, since its CoyId is
                // read to reload the company.
                coyId = (para as LedgerCustomEntity).AccoutingCompanyDetails.CoyId;
            }

            if (ledgerDetail == null)
            {
                this.RemoveIsBusy();
                return null;
            }

            // A new token is created without releasing the previous one.
            System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();
            try
            {
                ledgerDetail.AccoutingCompanyDetails = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The preview is built from the loaded company and holds the id Refresh uses to fetch
            // approval limits.
            if (ledgerDetail.AccoutingCompanyDetails != null)
            {
                ledgerDetail.AccCompPreview = new AccountingCompanyPreview
                {
                    AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                    AccountingCompanyName = ledgerDetail.AccoutingCompanyDetails.CoyCmpName,
                    BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                    ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId
                };
            }

            return ledgerDetail;
        }

        /// <summary>
        /// Rebuilds the action menu from scratch on each refresh. An existing collection is cleared
        /// rather than replaced so bound menus keep the same instance.
        /// </summary>
        private void GetActions()
        {
            if (this.Actions == null)
            {
                this.Actions = new SpecialisedObservableCollection<MenuItem>();
            }
            else
            {
                this.Actions.Clear();
            }

            // Approve and Reject are shown only in pending-approval mode and only with the
            // approval security permission; otherwise the menu stays empty.
            if (this._isApproveAndRejectVisible && this.VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission)
            {
                this.Actions.Add(new MenuItem { Command = this.ApproveCommand, Label = "Approve", Icon = "AuthorisedGeometry", DisplaySize = DisplaySize.All });
                this.Actions.Add(new MenuItem { Command = this.RejectCommand, Label = "Reject", Icon = "CloseGeometry", DisplaySize = DisplaySize.All });
            }
        }

        /// <summary>
        /// Passed to the data-entry tab as a callback. An unsaved voucher (empty number or "New")
        /// hides attachments, memo and audit, because they need an existing voucher. A saved one
        /// shows them, except that audit stays hidden for invoice-linked vouchers. Null checks
        /// allow calls after Cleanup has cleared the tabs.
        /// </summary>
        private void CheckVisibility()
        {
            if (this.LastSelected != null && (string.IsNullOrEmpty(this.LastSelected.VoucherNumber) || this.LastSelected.VoucherNumber == "New"))
            {
                if (this._attachmentsAndNotesTabViewModel != null)
                {
                    this._attachmentsAndNotesTabViewModel.IsVisible = false;
                }

                if (this._memoTabViewModel != null)
                {
                    this._memoTabViewModel.IsVisible = false;
                }

                if (this._auditTabViewModel != null)
                {
                    this._auditTabViewModel.IsVisible = false;
                }
            }
            else
            {
                if (this._attachmentsAndNotesTabViewModel != null)
                {
                    this._attachmentsAndNotesTabViewModel.IsVisible = true;
                }

                if (this._memoTabViewModel != null)
                {
                    this._memoTabViewModel.IsVisible = true;
                }

                if (this._auditTabViewModel != null)
                {
                    if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.HasInvoice)
                    {
                        this._auditTabViewModel.IsVisible = false;
                    }
                    else
                    {
                        this._auditTabViewModel.IsVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the tabs after a save. When this view has a parameter, the saved entity is fed
        /// back into Refresh so modes and limits are recalculated; otherwise Refresh(null) does
        /// nothing.
        /// </summary>
        private void RefreshAfterSave(LedgerCustomEntity savedData)
        {
            if (this.Parameter != null)
            {
                LedgerViewModel parameter = this.Parameter as LedgerViewModel;
                var parameters = savedData;

                this.Refresh(parameters);
            }
            else
            {
                this.Refresh(null);
            }
        }

        /// <summary>
        /// Called by the data-entry tab when its data changes, so Approve and Reject re-evaluate
        /// CanExecute; commands not yet created are skipped because their first CanExecute query
        /// reads current state anyway.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._approveCommand != null)
            {
                this._approveCommand.RaiseCanExecuteChanged();
            }

            if (this._rejectCommand != null)
            {
                this._rejectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Data-entry tab callback: copies the voucher status onto the current parameter, which the
        /// save-button label check in Refresh reads, then adds a busy marker when the flag is true
        /// and removes one when it is false.
        /// </summary>
        private void IsBusyStatusChanged(GeneralLedgerVoucherHeaderViewModel voucher, bool isBusyStatus)
        {
            if (voucher != null)
            {
                (this.Parameter as LedgerViewModel).VoucherStatus = voucher.Status;
            }

            if (isBusyStatus)
            {
                this.AddIsBusy();
            }
            else
            {
                this.RemoveIsBusy();
            }
        }
        #endregion
        #region private methods

        /// <summary>Approves this instance.</summary>
        private async Task Approve()
        {
            // Delegates to the data-entry tab, which holds the voucher being approved.
            await this._dataEntryTabViewModel.Approve();
        }

        /// <summary>Rejects this instance.</summary>
        private async Task Reject()
        {
            // Delegates to the data-entry tab, which holds the voucher being rejected.
            await this._dataEntryTabViewModel.Reject();
        }

        /// <summary>
        /// Validation the reject method
        /// </summary>
        /// <returns>bool</returns>
        private bool CanReject()
        {
            // Reject needs no amount check, only pending-approval mode and an active company.
            return this._isApproveAndRejectVisible && !this._isCoyInactive;
        }

        /// <summary>
        /// Validation the approve
        /// </summary>
        /// <returns>bool</returns>
        private bool CanApprove()
        {
            // When approval is required, the journal amount is mapped to a required level using
            // the company limits, and the user's maximum level must reach it.
            if (this._isRequireApproval)
            {
                int? authLevelForUser = null;
                if (this._authLimitsForCoy != null && this._dataEntryTabViewModel != null && this._dataEntryTabViewModel.DataEntry != null && this._dataEntryTabViewModel.DataEntry.Summary != null)
                {
                    // Journal amount is the sum of AmountUSD over rows that have a debit account
                    // with a non-empty id; credit-only rows do not count.
                    var journalAmount = this._dataEntryTabViewModel.DataEntry.Where(x => x.DebitAccount != null && (!string.IsNullOrEmpty(x.DebitAccount.AccountId))).Sum(x => x.AmountUSD);
                    // Level 6 needs non-zero limits 5 and 6 and an amount above limit 5.
                    if (this._authLimitsForCoy.AceJournalLimit6 != null && this._authLimitsForCoy.AceJournalLimit6 != decimal.Zero && this._authLimitsForCoy.AceJournalLimit5 != null && this._authLimitsForCoy.AceJournalLimit5 != decimal.Zero && journalAmount > this._authLimitsForCoy.AceJournalLimit5)
                    {
                        authLevelForUser = 6;
                    }
                    else if ((this._authLimitsForCoy.AceJournalLimit5 != null && this._authLimitsForCoy.AceJournalLimit5 != decimal.Zero && this._authLimitsForCoy.AceJournalLimit4 != null && this._authLimitsForCoy.AceJournalLimit4 != decimal.Zero && ((journalAmount > this._authLimitsForCoy.AceJournalLimit4 && journalAmount <= this._authLimitsForCoy.AceJournalLimit5) || (journalAmount > this._authLimitsForCoy.AceJournalLimit5 && (this._authLimitsForCoy.AceJournalLimit6 == null || (this._authLimitsForCoy.AceJournalLimit6 != null && this._authLimitsForCoy.AceJournalLimit6 == decimal.Zero))))))
                    {
                        authLevelForUser = 5;
                    }
                    else if ((this._authLimitsForCoy.AceJournalLimit4 != null && this._authLimitsForCoy.AceJournalLimit4 != decimal.Zero && this._authLimitsForCoy.AceJournalLimit3 != null && this._authLimitsForCoy.AceJournalLimit3 != decimal.Zero && ((journalAmount > this._authLimitsForCoy.AceJournalLimit3 && journalAmount <= this._authLimitsForCoy.AceJournalLimit4) || (journalAmount > this._authLimitsForCoy.AceJournalLimit4 && (this._authLimitsForCoy.AceJournalLimit5 == null || (this._authLimitsForCoy.AceJournalLimit5 != null && this._authLimitsForCoy.AceJournalLimit5 == decimal.Zero))))))
                    {
                        authLevelForUser = 4;
                    }
                    else if ((this._authLimitsForCoy.AceJournalLimit3 != null && this._authLimitsForCoy.AceJournalLimit3 != decimal.Zero && this._authLimitsForCoy.AceJournalLimit2 != null && this._authLimitsForCoy.AceJournalLimit2 != decimal.Zero && ((journalAmount > this._authLimitsForCoy.AceJournalLimit2 && journalAmount <= this._authLimitsForCoy.AceJournalLimit3) || (journalAmount > this._authLimitsForCoy.AceJournalLimit3 && (this._authLimitsForCoy.AceJournalLimit4 == null || (this._authLimitsForCoy.AceJournalLimit4 != null && this._authLimitsForCoy.AceJournalLimit4 == decimal.Zero))))))
                    {
                        authLevelForUser = 3;
                    }
                    else if ((this._authLimitsForCoy.AceJournalLimit2 != null && this._authLimitsForCoy.AceJournalLimit2 != decimal.Zero && this._authLimitsForCoy.AceJournalLimit1 != null && this._authLimitsForCoy.AceJournalLimit1 != decimal.Zero && ((journalAmount > this._authLimitsForCoy.AceJournalLimit1 && journalAmount <= this._authLimitsForCoy.AceJournalLimit2) || (journalAmount > this._authLimitsForCoy.AceJournalLimit2 && (this._authLimitsForCoy.AceJournalLimit3 == null || (this._authLimitsForCoy.AceJournalLimit3 != null && this._authLimitsForCoy.AceJournalLimit3 == decimal.Zero))))))
                    {
                        authLevelForUser = 2;
                    }
                    else if ((this._authLimitsForCoy.AceJournalLimit1 != null && this._authLimitsForCoy.AceJournalLimit1 != decimal.Zero && ((journalAmount <= this._authLimitsForCoy.AceJournalLimit1) || (journalAmount > this._authLimitsForCoy.AceJournalLimit1 && (this._authLimitsForCoy.AceJournalLimit2 == null || (this._authLimitsForCoy.AceJournalLimit2 != null && this._authLimitsForCoy.AceJournalLimit2 == decimal.Zero))))))
                    {
                        authLevelForUser = 1;
                    }
                }

                // A null level always refuses approval; e.g. a required level 3 with a user
                // maximum of 2 refuses, and a maximum of 3 or more allows it in pending-approval
                // mode for an active company.
                return authLevelForUser != null && (this._userMaxAuthLimit >= authLevelForUser) && this._isApproveAndRejectVisible && !this._isCoyInactive;
            }
            else
            {
                // Without required approval, no limit check is made.
                return this._isApproveAndRejectVisible && !this._isCoyInactive;
            }
        }
        #endregion

        /// <summary>
        /// When the object instance is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // Each tab is cleaned up and its reference cleared, so callbacks that run afterwards
            // see null and skip those tabs.
            if (this._dataEntryTabViewModel != null)
            {
                this._dataEntryTabViewModel.Cleanup();
                this._dataEntryTabViewModel = null;
            }

            if (this._authLimitsForCoy != null)
            {
                this._authLimitsForCoy = null;
            }

            if (this._attachmentsAndNotesTabViewModel != null)
            {
                this._attachmentsAndNotesTabViewModel.Cleanup();
                this._attachmentsAndNotesTabViewModel = null;
            }

            if (this._memoTabViewModel != null)
            {
                this._memoTabViewModel.Cleanup();
                this._memoTabViewModel = null;
            }

            if (this._auditTabViewModel != null)
            {
                this._auditTabViewModel.Cleanup();
                this._auditTabViewModel = null;
            }

            if (this._lastSelected != null)
            {
                this._lastSelected.Cleanup();
                this._lastSelected = null;
            }

            // Clearing the commands means a later access to ApproveCommand or RejectCommand would
            // create new instances.
            this._approveCommand = null;
            this._rejectCommand = null;
            this._actions = null;
            base.Cleanup();
        }
    }
}
