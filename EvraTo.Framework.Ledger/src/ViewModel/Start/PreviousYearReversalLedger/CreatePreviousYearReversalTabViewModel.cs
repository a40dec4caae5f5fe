/*
 * Drives a detail view for creating or reviewing a previous-year reversal ledger journal. Refresh
 * takes either a ready LedgerCustomEntity or a dictionary of navigation values that
 * GetRequiredData turns into one by loading the accounting company. On the first pass it builds
 * the tab set through Initialise and InitialiseItems, using an entity data entry tab or a general
 * data entry tab depending on the company type. It then loads approval settings and, for entity
 * companies, the journal authorisation limits, sets captions and visibility on the active tab, and
 * passes LastSelected to base.Refresh. The Approve and Reject commands forward to whichever data
 * entry tab exists, and the child tabs call back through IsBusyStatusChanged, RefreshAfterSave,
 * CheckVisibility and RaiseCommandChanges.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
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

namespace EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearReversalLedger
{
    /// <summary>
    /// Much of the logic branches on IsEntity, which reads _parameterPassed, so that field must be
    /// set before tabs are built or commands are evaluated.
    /// </summary>
    public class CreatePreviousYearReversalTabViewModel : DetailViewModel
    {
        #region Properties

        /// <summary>
        /// Set by GetIsApprovalRequired during Refresh. It chooses the entity save caption and
        /// decides whether CanApprove applies the authorisation level check.
        /// </summary>
        private bool _isRequireApproval;
        /// <summary>
        /// Journal being shown. It is null until Refresh resolves its parameter, and
        /// InitialiseItems returns no tabs while it is null.
        /// </summary>
        private LedgerCustomEntity _parameterPassed;
        /// <summary>
        /// Only one of this field and _dataEntryTabViewModel is created by InitialiseItems,
        /// depending on the company type. The other stays null, which is why callers null-check or
        /// branch on IsEntity first.
        /// </summary>
        private EntityDataEntryTabViewModel _entityDataEntryTabViewModel;
        private DataEntryTabViewModel _dataEntryTabViewModel;
        private AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;
        private MemoTabViewModel _memoTabViewModel;
        private AuditTabViewModel _auditTabViewModel;
        /// <summary>
        /// Wraps _parameterPassed and is the value handed to base.Refresh.
        /// </summary>
        private LedgerViewModel _lastSelected;
        public LedgerViewModel LastSelected { get { return _lastSelected; } set { Set(ref _lastSelected, value); } }
        private SpecialisedObservableCollection<MenuItem> _actions;
        /// <summary>
        /// Passed into the non-entity data entry tab. Refresh loads company rates into it only for
        /// non-entity previous-year reversal journals.
        /// </summary>
        private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper = new AccCompanyCurrencyRateHelper(null);

        //Block actions when journal is from an inactive company 
        private bool _isCoyInactive;

        /// <summary>
        /// Reads LastSelected.Entity rather than _parameterPassed and is false if any link in the
        /// chain is null. GetActions uses it to pick which security key grants Approve and Reject.
        /// </summary>
        public bool IsEntityAccountingCompany { get { return LastSelected != null && LastSelected.Entity.AccoutingCompanyDetails != null && LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity; } }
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
        /// Set in Refresh from the calling view. It gates the Approve and Reject menu items,
        /// CanReject, and the non-entity and inactive branches of CanApprove.
        /// </summary>
        private bool _isApproveAndRejectVisible;
        public bool IsApproveAndRejectVisible
        {
            get { return _isApproveAndRejectVisible; }
            set { Set(() => IsApproveAndRejectVisible, ref _isApproveAndRejectVisible, value); }
        }

        /// <summary>
        /// Set in Refresh from one of two security keys, chosen by whether the company is an
        /// entity.
        /// </summary>
        private bool _isSaveAsDraftPermission;

        //Entity Approve/Post
        private int _userMaxAuthLimit;
        /// <summary>
        /// Per-level journal amount limits for the company. A level whose limit is null or 0 counts
        /// as not configured.
        /// </summary>
        private AcccompanyextraInfoResponse _authLimitsForCoy;

        #endregion Properties

        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand
        {
            get
            {
                // Created lazily on first access. Its CanExecute result is refreshed when the
                // entity tab invokes RaiseCommandChanges.
                return _approveCommand ?? (_approveCommand = new RelayCommand(async () => await Approve(), CanApprove));
            }
        }

        private RelayCommand _rejectCommand;
        public RelayCommand RejectCommand
        {
            get { return _rejectCommand ?? (_rejectCommand = new RelayCommand(async () => await Reject(), CanReject)); }
        }

        /// <summary>
        /// Nothing is loaded here; Refresh must be called with a parameter before the view has tabs
        /// or data.
        /// </summary>
        public CreatePreviousYearReversalTabViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Runs with a design-time navigation context. An empty journal is shown in the designer so
        /// that bindings resolve.
        /// </summary>
        public CreatePreviousYearReversalTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));
            }
        }

        /// <summary>
        /// Builds attachments, memo and audit tabs behind the first data entry tab. Only the entity
        /// tab receives RaiseCommandChanges, while the general tab receives null in that slot plus
        /// the shared currency helper.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (_parameterPassed != null)
            {
                _attachmentsAndNotesTabViewModel = new AttachmentsAndNotesTabViewModel(NavigationContext, IsBusyStatusChanged, RefreshAfterSave);
                _memoTabViewModel = new MemoTabViewModel(NavigationContext, RefreshAfterSave);
                _auditTabViewModel = new AuditTabViewModel(NavigationContext);
                if (IsEntity())
                {
                    _entityDataEntryTabViewModel = new EntityDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, () => RaiseCommandChanges(), RefreshAfterSave, CheckVisibility);

                    return new TabCollectionViewModel(NavigationContext, _entityDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                }
                else
                {
                    _dataEntryTabViewModel = new DataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, null, RefreshAfterSave, CheckVisibility, _accCompanyCurrencyRateHelper);

                    return new TabCollectionViewModel(NavigationContext, _dataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                }
            }
            return null;
        }

        /// <summary>
        /// Cleared by RefreshAfterSave so a save-driven refresh keeps the existing tabs. Nothing in
        /// this class sets it back to true, so later Refresh calls also skip Initialise.
        /// </summary>
        private bool _needInitialise = true;

        /// <summary>
        /// Resolves the journal, builds tabs if needed, loads approval data, sets button state, and
        /// finally refreshes the base view. It is async void, so its awaits return control to the
        /// caller before the view is fully loaded.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Cleared first so that if resolution yields nothing, the checks below stop the
            // refresh.
            _parameterPassed = null;

            if (parameter is LedgerCustomEntity)
            {
                _parameterPassed = parameter as LedgerCustomEntity;
            }
            else
            {
                // Any parameter that is not a LedgerCustomEntity is treated as a dictionary of
                // navigation values, and the company lookup builds the entity from it.
                _parameterPassed = await GetRequiredData(parameter as Dictionary<string, object>);
            }

            // Without company details no tabs are built and base.Refresh is not called.
            if (_parameterPassed != null && _parameterPassed.AccoutingCompanyDetails != null)
            {
                if (_needInitialise)
                {
                    // Must follow the assignment of _parameterPassed, because InitialiseItems
                    // reads it to choose the tab set.
                    Initialise();
                }

                _isSaveAsDraftPermission = 
                    _parameterPassed.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ?
                    VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission :
                    VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;


                // An inactive company blocks both Approve and Reject through CanApprove and
                // CanReject.
                _isCoyInactive = _parameterPassed.AccCompPreview != null && _parameterPassed.AccCompPreview.IsInactive;

                LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);
                // Shows the description of the journal type, or null when no type is set.
                LastSelected.VoucherType = _parameterPassed.EntryType == null ? null : EnumsHelper.GetDescription(_parameterPassed.EntryType.Value);
                if (_parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {                    
                    if (!string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId))
                    {
                        // Cancels any earlier load still in flight before starting a new one, so
                        // stale limits do not overwrite fresh ones.
                        ReleaseCurrentCancelationToken();
                        var cancellationtoken = CreateCurrentCancelationToken();

                        AddIsBusy();

                        try
                        {
                            // Both lookups run concurrently and each writes its own field. If they
                            // are cancelled the exception is swallowed and the fields keep their
                            // previous values.
                            await Task.WhenAll(
                                GetEntityAuthorisationDetails(_parameterPassed.AccCompPreview.AccountingCompanyId, cancellationtoken),
                                GetUsersMaxAuthLimitForJournal(cancellationtoken));
                        }
                        catch (OperationCanceledException ex) //Operation Cancel Exception is deliberately ignored to catch and handle if the user cancels the dialog box during Loading.
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // The entity tab is given the limits and user level only when the company
                        // limits arrived.
                        if (_authLimitsForCoy != null)
                        {
                            _entityDataEntryTabViewModel.IsEntityApproveValid(_authLimitsForCoy, _userMaxAuthLimit);
                        }
                    }
                }

                // Falls back to an empty journal so the rest of the view binds to a non-null
                // entity.
                if (LastSelected.Entity == null)
                {
                    LastSelected = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext);
                }
                else
                {
                    LastSelected.VoucherNumber = LastSelected.Entity.VoucherNo;

                    bool isEntity = IsEntity();

                    // Create-from-period-end hides Approve, Reject and save-as-draft, and the
                    // general tab's save caption becomes "Approve and Post". Pending-approval and
                    // rejected views apply only to entity companies: pending shows Approve and
                    // Reject, while rejected hides them. In both cases save-as-draft is hidden.
                    if (LastSelected.Entity.CallingView == MainGridMenu.CreatePreviousYearReversalEntry)
                    {
                        IsApproveAndRejectVisible = false;
                        if (isEntity)
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
                            _dataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && isEntity)
                    {
                        IsApproveAndRejectVisible = true;
                        _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher && isEntity)
                    {
                        IsApproveAndRejectVisible = false;
                        _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                    }

                    // Must run after LastSelected is assigned, because GetIsApprovalRequired reads
                    // its company id.
                    _isRequireApproval = await GetIsApprovalRequired();

                    if (isEntity)
                    {                            
                        //logic to change button name and visibility
                        if ((LastSelected != null
                            && (LastSelected.VoucherStatus == GLVoucherStatus.Saved || LastSelected.VoucherStatus == GLVoucherStatus.Submit))
                            || !_isRequireApproval
                            || LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                        {
                            _entityDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                            _entityDataEntryTabViewModel.IsApproveAndPostVisible = true;
                        }
                        else
                        {
                            _entityDataEntryTabViewModel.SaveCommandContent = "Submit";
                        }
                    }
                }

                // Runs after IsApproveAndRejectVisible is settled, because GetActions reads it.
                GetActions();

                // Currency rates are loaded only for non-entity previous-year reversal journals
                // that have a company id.
                if (_parameterPassed.AccCompPreview != null 
                    && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId)
                    && !IsEntity()
                    && _parameterPassed.EntryType == JournalType.PreviousYearReversal)
                {
                    _accCompanyCurrencyRateHelper.setAccCompany(_parameterPassed.AccCompPreview.AccountingCompanyId);

                    await _accCompanyCurrencyRateHelper.GetAccCompanyRatesIfApplicable(_parameterPassed.AccCompPreview.BaseCurrency, GetCurrentCancellationToken());
                }

                // Called last so the base view receives a LastSelected whose flags and captions
                // are already set.
                base.Refresh(LastSelected);
            }
        }

        /// <summary>
        /// Loads the company settings, pushes them into whichever data entry tab exists, and
        /// reports whether approval is required. That requires both the global setting for the
        /// company type and the company's own CoyReqApproval flag to be true. For example, with the
        /// global setting on and CoyReqApproval null, the result is false. A cancelled or empty
        /// load also returns false.
        /// </summary>
        private async Task<bool> GetIsApprovalRequired()
        {
            AccCompanyDetail result = null;

            AddIsBusy();
            try
            {
                // Replaces the current token, which cancels any token Refresh created earlier that
                // is still pending.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(LastSelected.AccountingCompanyID, token); //GetAccCompanySettingsById
            }
            catch (OperationCanceledException ex) //Operation Cancel Exception is deliberately ignored to catch and handle if the user cancels the dialog box during Loading.
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            

            if (result != null && LastSelected != null)
            {
                if (_entityDataEntryTabViewModel != null)
                {
                    _entityDataEntryTabViewModel.AcccompanyEntity = result;
                }

                if (_dataEntryTabViewModel != null)
                {
                    // A missing CoyPostFixtureDataLoy value is treated as false.
                    _dataEntryTabViewModel.IsPFDataLoy = result.CoyPostFixtureDataLoy.HasValue ? result.CoyPostFixtureDataLoy.Value : false;
                    _dataEntryTabViewModel.AcccompanyEntity = result;
                }

                // Entity companies use the entity ledger approval setting; all other company types
                // use the vessel ledger setting.
                bool settling = LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable : VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable;
                return (settling && result.CoyReqApproval.HasValue && result.CoyReqApproval.Value);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the action menu. An existing collection is cleared rather than replaced, so the
        /// same instance stays on Actions.
        /// </summary>
        private void GetActions()
        {
            if (Actions == null)
            {
                Actions = new SpecialisedObservableCollection<MenuItem>();
            }
            else
            {
                Actions.Clear();
            }

            #region Entity Approve,Reject

            // Approve and Reject are added together and only when they are visible and the user
            // holds the security key for the company type. Otherwise the menu stays empty.
            if (IsApproveAndRejectVisible)
            {
                var actions = new SpecialisedObservableCollection<MenuItem>();

                if (IsEntityAccountingCompany ?
                    VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission :
                    VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission)
                {
                    actions.Add(new MenuItem()
                    {
                        Command = ApproveCommand,
                        Label = "Approve",
                        Icon = "AuthorisedGeometry",
                        DisplaySize = DisplaySize.LargeOnly
                    });

                    actions.Add(new MenuItem()
                    {
                        Command = RejectCommand,
                        Label = "Reject",
                        Icon = "CloseGeometry",
                        DisplaySize = DisplaySize.LargeOnly
                    });
                }

                Actions.AddRange(actions);
            }
            #endregion
        }

        /// <summary>
        /// Builds a journal from navigation values. "accountingCompanyId" is read in every case,
        /// and "voucherId" is read unless "NavigatedFromPeriodEndProcessOverview" is present, in
        /// which case a new previous-year reversal entry is started instead.
        /// </summary>
        public async Task<LedgerCustomEntity> GetRequiredData(Dictionary<string, object> dictionary)
        {
            LedgerCustomEntity ledgerDetail = new LedgerCustomEntity();

            if (dictionary.ContainsKey("NavigatedFromPeriodEndProcessOverview"))
            {
                ledgerDetail.CallingView = MainGridMenu.CreatePreviousYearReversalEntry;
                ledgerDetail.EntryType = JournalType.PreviousYearReversal;
            }
            else
            {
                ledgerDetail.VoucherNo = dictionary["voucherId"].ToString();
                ledgerDetail.CallingView = MainGridMenu.SearchForVoucher;
            }

            AddIsBusy();
            // The same token is used for the company lookup. If the lookup is cancelled, the
            // company details stay null and Refresh stops at its company check.
            var token = CreateCurrentCancelationToken();
            try
            {
                ledgerDetail.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(dictionary["accountingCompanyId"].ToString(), token);
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The preview is filled only when company details were loaded. Entity companies get
            // id, name, currency and chart; other companies also get status and vessel management
            // data.
            if (ledgerDetail.AccoutingCompanyDetails != null)
            {

                if (ledgerDetail.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    ledgerDetail.AccCompPreview = new DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        AccountingCompanyName = ledgerDetail.AccoutingCompanyDetails.CoyCmpName,
                        BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                        ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId,
                    };
                }
                else
                {
                    // Produces one management entry per vessel management detail of the company.
                    var vesManagementList = ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.Select(x => new DataServices.Shared.Contracts.Accounts.VesManagementDetail()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        ManagementId = x.WelnerenId,
                        ManagementTypeDescription = x.VesselManagementOfficeType.VmoDesc
                    }).ToList();

                    // VesselName is "Multi" when CoyMultiVessel is 1; otherwise it is the first
                    // management detail's vessel name. IsMultiVesselCompany follows the same test.
                    ledgerDetail.AccCompPreview = new DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        AccountingCompanyStatusId = ledgerDetail.AccoutingCompanyDetails.AbsId,
                        AccountingCompanyStatusDescription = ledgerDetail.AccoutingCompanyDetails.AccountingCompanyStatusCode.AscDesc,
                        BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                        ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId,
                        IsMultiVesselCompany = (ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1) ? true : false,
                        VesselManagements = vesManagementList,
                        VesselName = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? "Multi" : ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenVesselName,
                    };
                }

            }
            return ledgerDetail;
        }

        /// <summary>
        /// Called by the data entry tabs. It hides the attachments, memo and audit tabs while the
        /// voucher is unsaved (number empty or "New") and shows them once it has a number. For
        /// example, a voucher numbered "New" hides all three.
        /// </summary>
        private void CheckVisibility()
        {
            if (LastSelected != null
                && (string.IsNullOrEmpty(LastSelected.VoucherNumber) || LastSelected.VoucherNumber == "New"))
            {
                if (_attachmentsAndNotesTabViewModel != null)
                {
                    _attachmentsAndNotesTabViewModel.IsVisible = false;
                }
                if (_memoTabViewModel != null)
                {
                    _memoTabViewModel.IsVisible = false;
                }
                if (_auditTabViewModel != null)
                {
                    _auditTabViewModel.IsVisible = false;
                }
            }
            else
            {
                if (_attachmentsAndNotesTabViewModel != null)
                {
                    _attachmentsAndNotesTabViewModel.IsVisible = true;
                }
                if (_memoTabViewModel != null)
                {
                    _memoTabViewModel.IsVisible = true;
                }
                if (_auditTabViewModel != null)
                {
                    _auditTabViewModel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Called by child tabs after a save. When the view already has a parameter, the saved
        /// journal is reloaded without rebuilding the tabs; otherwise null is passed instead.
        /// </summary>
        private void RefreshAfterSave(LedgerCustomEntity savedData)
        {
            if (Parameter != null)
            {
                _needInitialise = false; //Don't Re-InitiaseItems during RefreshAfterSave.

                Refresh(savedData);
            }
            else
            {
                Refresh(null);
            }
        }

        /// <summary>
        /// Called by child tabs. It copies the voucher's status onto the current parameter and
        /// mirrors the tab's busy flag into this view's busy count.
        /// </summary>
        private void IsBusyStatusChanged(GeneralLedgerVoucherHeaderViewModel voucher, bool isBusyStatus)
        {
            if (voucher != null)
            {
                (Parameter as LedgerViewModel).VoucherStatus = voucher.Status;
            }
            if (isBusyStatus)
            {
                AddIsBusy();
            }
            else
            {
                RemoveIsBusy();
            }
        }

        #region 'Approve' and 'Reject'cases data in Entity LedgerEntry...

        /// <summary>
        /// CanApprove is checked again here, so a stale command state cannot approve when the
        /// limits or busy state no longer allow it.
        /// </summary>
        private async Task Approve()
        {
            if (CanApprove())
            {
                if (IsEntity())
                {
                    await _entityDataEntryTabViewModel.Approve();
                }
                else
                {
                    await _dataEntryTabViewModel.Approve();
                }
            }
        }

        /// <summary>
        /// For entity companies, a reject request while the tab is busy is ignored.
        /// </summary>
        private async Task Reject()
        {
            if (IsEntity())
            {
                if (_entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy)
                {
                    await _entityDataEntryTabViewModel.Reject();
                }
            }
            else
            {
                await _dataEntryTabViewModel.Reject();
            }
        }

        /// <summary>
        /// Reject depends only on visibility and the company being active, with no authorisation
        /// level check.
        /// </summary>
        private bool CanReject()
        {
            return IsApproveAndRejectVisible && !_isCoyInactive;
        }

        private bool CanApprove()
        {
            bool canApprove = false;

            // An inactive company cannot approve. For a non-entity company, approval follows visibility only.
            // The authorisation-level check below applies to active entity companies alone.
            if (_isCoyInactive || !IsEntity())            
                canApprove = IsApproveAndRejectVisible && !_isCoyInactive;                        
            else
            {
                // When approval is required, the journal total must fall in a level the user is
                // authorised for, and the entity tab must exist and be idle.
                if (_isRequireApproval)
                {
                    canApprove = (IsEntityApproveValid() && _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy) ? true : false;
                }
                else
                {
                    canApprove = _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
                }                    
            }

            return canApprove;
        }

        /// <summary>
        /// Sums AmountUSD over lines with a debit account id and maps the total to a level from 1
        /// to 6, testing the highest level first. A total above limit n-1 and at or below limit n
        /// gives level n. A total above limit n gives level n when limit n+1 is not configured. A
        /// total at or below limit 1 gives level 1. For example, with limits 1000, 5000 and 20000
        /// and the rest unset, a total of 7000 gives level 3 and a total of 25000 also gives level
        /// 3. With no level found, or with the user's level below it, the result is false.
        /// </summary>
        private bool IsEntityApproveValid()
        {
            int? entityApproveLevel = null;

            if (_authLimitsForCoy != null)
            {                
                if (_entityDataEntryTabViewModel != null && _entityDataEntryTabViewModel.DataEntry != null && _entityDataEntryTabViewModel.DataEntry.Summary != null)
                {
                    var totalUSD = _entityDataEntryTabViewModel.DataEntry
                    .Where(x => x.DebitAccount != null && !string.IsNullOrEmpty(x.DebitAccount.AccountId))         //Should Not Consider LE to be added for approve Level calculation...
                    .Sum(x => x.AmountUSD);

                    // Level 6 requires both limits 5 and 6 to be configured and the total to
                    // exceed limit 5. Limit 6 itself is not compared with the total.
                    if (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value != 0
                        && _authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0
                        && totalUSD > _authLimitsForCoy.AceJournalLimit5.Value)
                    {
                        entityApproveLevel = 6;
                    }

                    else if (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0
                        && _authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0
                        && ((totalUSD > _authLimitsForCoy.AceJournalLimit4.Value && totalUSD <= _authLimitsForCoy.AceJournalLimit5.Value)
                            || (totalUSD > _authLimitsForCoy.AceJournalLimit5.Value && (!_authLimitsForCoy.AceJournalLimit6.HasValue || (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value == 0))))
                        )
                    {
                        entityApproveLevel = 5;
                    }

                    else if (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0
                        && _authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0
                        && ((totalUSD > _authLimitsForCoy.AceJournalLimit3.Value && totalUSD <= _authLimitsForCoy.AceJournalLimit4.Value)
                            || (totalUSD > _authLimitsForCoy.AceJournalLimit4.Value && (!_authLimitsForCoy.AceJournalLimit5.HasValue || (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value == 0))))
                        )
                    {
                        entityApproveLevel = 4;
                    }

                    else if (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0
                        && _authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0
                        && ((totalUSD > _authLimitsForCoy.AceJournalLimit2.Value && totalUSD <= _authLimitsForCoy.AceJournalLimit3.Value)
                            || (totalUSD > _authLimitsForCoy.AceJournalLimit3.Value && (!_authLimitsForCoy.AceJournalLimit4.HasValue || (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value == 0))))
                        )
                    {
                        entityApproveLevel = 3;
                    }

                    else if (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0
                        && _authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0
                        && ((totalUSD > _authLimitsForCoy.AceJournalLimit1.Value && totalUSD <= _authLimitsForCoy.AceJournalLimit2.Value)
                            || (totalUSD > _authLimitsForCoy.AceJournalLimit2.Value && (!_authLimitsForCoy.AceJournalLimit3.HasValue || (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value == 0))))
                        )
                    {
                        entityApproveLevel = 2;
                    }

                    else if (_authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0
                        && (totalUSD <= _authLimitsForCoy.AceJournalLimit1.Value
                            || (totalUSD > _authLimitsForCoy.AceJournalLimit1.Value && (!_authLimitsForCoy.AceJournalLimit2.HasValue || (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value == 0))))
                        )
                    {
                        entityApproveLevel = 1;
                    }
                }
            }

            return (entityApproveLevel.HasValue && _userMaxAuthLimit >= entityApproveLevel.Value && IsApproveAndRejectVisible && !_isCoyInactive);
        }

        /// <summary>
        /// Writes the company's limits into _authLimitsForCoy. Refresh runs this alongside
        /// GetUsersMaxAuthLimitForJournal.
        /// </summary>
        private async Task GetEntityAuthorisationDetails(string coyId, System.Threading.CancellationToken token)
        {
            _authLimitsForCoy = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
        }

        /// <summary>
        /// Asks for the user's highest authorisation level in the ledger module's workflow and
        /// stores it in _userMaxAuthLimit.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForJournal(System.Threading.CancellationToken token)
        {
            _userMaxAuthLimit = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new Framework.Common.Model.SharedAPI.GetMaxAuthLevelOfUserByWorkRequest()
            {
                Module = DataServices.Shared.Enumerations.Common.ModuleEnum.LDG,
                Functionality = DataServices.Shared.Enumerations.Common.WorkFlowFunctionalityEnum.LDG
            }, token);
        }

        /// <summary>
        /// Makes bound controls re-query CanApprove and CanReject. Commands that were never created
        /// are skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_approveCommand != null)
            {
                _approveCommand.RaiseCanExecuteChanged();
            }

            if (_rejectCommand != null)
            {
                _rejectCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <summary>
        /// Based on _parameterPassed rather than LastSelected, so it is false before Refresh
        /// resolves a journal with company details.
        /// </summary>
        private bool IsEntity()
        {
            return _parameterPassed != null && _parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
        }

        /// <summary>
        /// Cleans up each child tab, the journal, the currency helper and LastSelected, then clears
        /// the fields before the base cleanup. The command fields are nulled, so a later access to
        /// a command getter creates a new command.
        /// </summary>
        public override void Cleanup()
        {
            _approveCommand = null;
            _rejectCommand = null;

            if (_authLimitsForCoy != null) { _authLimitsForCoy = null; }

            if (_dataEntryTabViewModel != null) { _dataEntryTabViewModel.Cleanup(); _dataEntryTabViewModel = null; }
            if (_attachmentsAndNotesTabViewModel != null) { _attachmentsAndNotesTabViewModel.Cleanup(); _attachmentsAndNotesTabViewModel = null; }
            if (_memoTabViewModel != null) { _memoTabViewModel.Cleanup(); _memoTabViewModel = null; }
            if (_auditTabViewModel != null) { _auditTabViewModel.Cleanup(); _auditTabViewModel = null; }
            if (_lastSelected != null) { _lastSelected.Cleanup(); _lastSelected = null; }

            if (_parameterPassed != null) { _parameterPassed.Cleanup(); _parameterPassed = null; }
            if (_entityDataEntryTabViewModel != null) { _entityDataEntryTabViewModel.Cleanup(); _entityDataEntryTabViewModel = null; }
            if (_accCompanyCurrencyRateHelper != null) { _accCompanyCurrencyRateHelper.Cleanup(); _accCompanyCurrencyRateHelper = null; }
            _actions = null;

            base.Cleanup();
        }
    }
}
