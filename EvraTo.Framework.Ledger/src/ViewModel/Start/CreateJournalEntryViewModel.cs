/*
 * Runs the screen for creating, editing, copying, reversing, undoing and approving a
 * general-ledger journal voucher. It shows one of three data-entry tabs (entity, intercompany or
 * plain) beside attachments, memo and audit tabs. Refresh accepts a LedgerCustomEntity, an
 * AwaitingApprovalJournalParameterDetails or a dictionary of voucher keys and completes the
 * accounting company through GetRequiredData. It then sets save-as-draft visibility, the save
 * label, approval state and the Approve/Reject actions from the calling view and security keys.
 * The tabs call back through IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave and
 * CheckVisibility, and Approve and Reject forward to the data-entry tab that was built.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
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
using EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public sealed class CreateJournalEntryViewModel : DetailViewModel
    {
        /// <summary>
        /// Only the pending-approval branch of Refresh sets this to true. GetActions, CanReject,
        /// CanApprove and IsEntityApproveValid all read it.
        /// </summary>
        private bool _isApproveAndRejectVisible;
        public bool IsApproveAndRejectVisible
        {
            get
            {
                return _isApproveAndRejectVisible;
            }
            set
            {
                Set(() => IsApproveAndRejectVisible, ref _isApproveAndRejectVisible, value);
            }
        }

        /// <summary>
        /// Holds the result of GetIsApprovalRequired for the current voucher. It decides whether an
        /// edit gets the 'Approve and Post' label, and whether CanApprove demands the
        /// authorisation-limit check for an active entity company.
        /// </summary>
        private bool _isRequireApproval;

        /// <summary>
        /// The voucher and accounting company behind the screen, rebuilt on every Refresh and null
        /// until a parameter resolves. IsEntity dereferences it without a null check, so it must be
        /// set before IsEntity is called.
        /// </summary>
        private LedgerCustomEntity _parameterPassed;

        private LedgerViewModel _lastSelected;

        /// <summary>
        /// Refresh assigns a new instance each time. The approval, command and visibility logic
        /// reads its Entity, VoucherType, VoucherNumber and VoucherStatus.
        /// </summary>
        public LedgerViewModel LastSelected
        {
            get
            {
                return _lastSelected;
            }
            set
            {
                Set(ref _lastSelected, value, "LastSelected");
            }
        }

        private SpecialisedObservableCollection<MenuItem> _actions;

        /// <summary>
        /// Toolbar items that GetActions fills with Approve and Reject, or leaves empty.
        /// </summary>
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
        /// Reads the company type from LastSelected rather than _parameterPassed, so it is false
        /// until Refresh assigns LastSelected. GetActions and GetIsApprovalRequired use it.
        /// </summary>
        public bool IsEntityAccountingCompany
        {
            get
            {
                return LastSelected != null
                    && LastSelected.Entity.AccoutingCompanyDetails != null
                    && LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
            }
        }

        /// <summary>
        /// To Create an entry for entity Journalentry
        /// </summary>
        /// <param name="context"></param>
        public CreateJournalEntryViewModel(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// Used for design time
        /// </summary>
        public CreateJournalEntryViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // Gives the designer a placeholder LedgerViewModel; at run time this branch is
            // skipped.
            if (IsInDesignMode)
            {
                this.Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));
            }

        }
        /// <summary>
        /// Each InitialiseItems call creates one of these three data-entry tabs, depending on
        /// company type and entry type. Later code repeats the same IsEntity and EntryType tests to
        /// reach the one that was built.
        /// </summary>
        private EntityDataEntryTabViewModel _entityDataEntryTabViewModel;
        private DataEntryTabViewModel _dataEntryTabViewModel;
        private CreateInterCompanyJournalEntryViewModel _dataEntryInterCompanyTabViewModel;
        private AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;
        private MemoTabViewModel _memoTabViewModel;
        private AuditTabViewModel _auditTabViewModel;

        /// <summary>
        /// Only RefreshAfterSave clears this, so the refresh that follows a save skips Initialise.
        /// Once false it never becomes true again for this instance.
        /// </summary>
        private bool _needInitialise = true;
        /// <summary>
        /// The plain data-entry tab receives this same instance in InitialiseItems. Refresh later
        /// calls setAccCompany on it and loads rates for AccountsPetty entries, so both sides see
        /// the loaded rates.
        /// </summary>
        private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper = new AccCompanyCurrencyRateHelper(null);

        /// <summary>
        /// Returns null while no parameter has been resolved. Otherwise it returns one data-entry
        /// tab followed by attachments, memo and audit tabs. The data-entry tab is the entity tab
        /// for entity companies, or else the intercompany or plain tab chosen by entry type, and it
        /// receives the busy, command-refresh, post-save and visibility callbacks of this class.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (_parameterPassed != null)
            {
                // The attachments tab reports busy state and triggers RefreshAfterSave, the memo
                // tab only triggers RefreshAfterSave, and the audit tab takes no callbacks.
                _attachmentsAndNotesTabViewModel = new AttachmentsAndNotesTabViewModel(NavigationContext, IsBusyStatusChanged, RefreshAfterSave);

                _memoTabViewModel = new MemoTabViewModel(NavigationContext, RefreshAfterSave);
                _auditTabViewModel = new AuditTabViewModel(NavigationContext);

                if (IsEntity())
                {
                    _entityDataEntryTabViewModel = new EntityDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave,CheckVisibility);

                    return new TabCollectionViewModel(NavigationContext, _entityDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                }
                else
                {               
                    // Intercompany types get their own tab unless the voucher was opened from
                    // SearchForVoucher with the title 'Edit Voucher'. For example, an
                    // InterCompanyJournalToVessel voucher from SearchForVoucher titled 'Edit
                    // Voucher' fails the second clause and gets the plain tab, while the same
                    // voucher from RetrieveDraftVouchers gets the intercompany tab.
                    if (( _parameterPassed.EntryType == JournalType.InterCompanyJournalToEntity || _parameterPassed.EntryType == JournalType.InterCompanyJournalToVessel)  && (_parameterPassed.TitleName != "Edit Voucher" || _parameterPassed.CallingView != MainGridMenu.SearchForVoucher))
                    {
                        _dataEntryInterCompanyTabViewModel = new CreateInterCompanyJournalEntryViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave,CheckVisibility);

                        return new TabCollectionViewModel(NavigationContext, _dataEntryInterCompanyTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                    }
                    else
                    {
                        // Only the plain tab is given the shared currency-rate helper.
                        _dataEntryTabViewModel = new DataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave,CheckVisibility, _accCompanyCurrencyRateHelper);

                        return new TabCollectionViewModel(NavigationContext, _dataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                    }                    
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the parameter, then in order: tab creation, save-as-draft permission,
        /// authorisation limits, per-calling-view visibility, the approval requirement and save
        /// label, actions, and petty currency rates, before passing LastSelected to the base
        /// refresh. Because it is async void, its exceptions do not reach the caller, and a second
        /// Refresh can start while an earlier one is still awaiting.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Cleared first, so an unrecognised or unresolvable parameter leaves no voucher and
            // the null check below skips all further work.
            _parameterPassed = null;
            if (parameter is LedgerCustomEntity)
            {
                _parameterPassed = parameter as LedgerCustomEntity;
                // An entity that already has a company preview is used as it is. One without is
                // completed by GetRequiredData, which looks the company up by
                // AccoutingCompanyDetails.CoyId and fills in this same object.
                if (_parameterPassed != null && _parameterPassed.AccCompPreview == null)
                {
                    _parameterPassed = await GetRequiredData(_parameterPassed);
                }
            }
            else if (parameter is AwaitingApprovalJournalParameterDetails)
            {
                var parameterPassed = parameter as AwaitingApprovalJournalParameterDetails;
                // A pending-approval parameter already carries company details and preview, so no
                // lookup is made. CallingView is set to RetrievePendingApprovalVouchers, which
                // later makes Approve and Reject visible, and editing is enabled only outside view
                // mode.
                _parameterPassed = new LedgerCustomEntity
                {
                    AccCompPreview = parameterPassed.AccCompPreview,
                    AccoutingCompanyDetails = parameterPassed.AccoutingCompanyDetails,
                    VoucherNo = parameterPassed.VoucherNo,
                    VoucherCreatorId = parameterPassed.VoucherCreatorId,
                    IsConsolidatedGLView = parameterPassed.IsConsolidatedGLView,
                    EntryType = parameterPassed.EntryType,
                    CallingView = MainGridMenu.RetrievePendingApprovalVouchers,
                    IsView = parameterPassed.IsViewMode,
                    EnableEdit = !parameterPassed.IsViewMode
                };
            }
            else
            {
                // Any other parameter is treated as a dictionary of voucher keys. A null or
                // non-dictionary value makes GetRequiredData return null, so the refresh ends
                // after this line, as it does for the Refresh(null) call in RefreshAfterSave.
                _parameterPassed = await GetRequiredData(parameter as Dictionary<string, object>);
            }
          
            if (_parameterPassed != null)
            {
                // Skipped once RefreshAfterSave has cleared _needInitialise, so a post-save
                // refresh keeps the tab fields it already has.
                if (_needInitialise)
                {
                    Initialise();
                }

                // A missing preview counts as active. An inactive company blocks both CanApprove
                // and CanReject.
                _isCoyInactive = _parameterPassed.AccCompPreview != null && _parameterPassed.AccCompPreview.IsInactive;
                
                // The permission comes from one of three security keys: the consolidated-GL key,
                // or else the entity or non-entity key by company type. Without company details
                // the field keeps its previous value, which is false on the first load.
                if (_parameterPassed.AccoutingCompanyDetails != null)
                {
                    if (_parameterPassed.IsConsolidatedGLView)
                    {
                        _isSaveAsDraftPermission = VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
                    }
                    else 
                    {

                        _isSaveAsDraftPermission = _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity
                    ? VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission;


                    }

                }

                // VoucherType holds the description text of the entry type, or null when there is
                // none. GetIsApprovalRequired compares this text with the AccountsPAO and
                // AccountsPayrollAllotment descriptions.
                LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);

                LastSelected.VoucherType = !_parameterPassed.EntryType.HasValue ? null : EnumsHelper.GetDescription(_parameterPassed.EntryType.Value);

                // Raised only for dictionary parameters, whose company type GetRequiredData has
                // just read from the service.
                if (parameter != null && parameter is Dictionary<string, object>)
                {
                    RaisePropertyChanged(() => IsEntityAccountingCompany);
                }
               
              
                // Awaited, so LastSelected's company information is requested before any of the
                // approval checks below run.
                await GetAccountCompanyAdditionalInfo(LastSelected);

                // AccoutingCompanyDetails and AccCompPreview can be null if the company lookup was
                // cancelled. Only entity companies load authorisation limits.
                if (_parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccCompPreview != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId))
                {
                    // Cancels any request still running under the previous token and creates a
                    // fresh one for both limit lookups.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();

                    try
                    {
                        // Both lookups run in parallel and write their results into
                        // _authLimitsForCoy and _userMaxAuthLimit instead of returning them. A
                        // cancellation is swallowed, and the fields keep whatever values they
                        // already held.
                        await Task.WhenAll(GetEntityAuthorisationDetails(_parameterPassed.AccCompPreview.AccountingCompanyId, token),
                                           GetUsersMaxAuthLimitForJournal(token));
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (_authLimitsForCoy != null)
                    {
                        // The entity tab gets the same limits and user level for its own approval
                        // check. This block only runs for entity companies, for which
                        // InitialiseItems builds the entity tab.
                        _entityDataEntryTabViewModel.IsEntityApproveValid(_authLimitsForCoy, this._userMaxAuthLimit);
                    }
                }

                // A LedgerViewModel without an entity is replaced by an empty one, and the
                // calling-view, audit and save-label settings in the else branch are skipped.
                if (LastSelected.Entity == null)
                {
                    LastSelected = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext);
                }
                else
                {
                    LastSelected.VoucherNumber = LastSelected.Entity.VoucherNo;

                    // Pending approval shows Approve/Reject and hides save-as-draft. Rejected and
                    // edited vouchers hide save-as-draft. Drafts, copies, new entries, reversals
                    // and undos follow _isSaveAsDraftPermission. A calling view that no branch
                    // matches, such as SearchForVoucher, leaves IsApproveAndRejectVisible and
                    // save-as-draft as they were.
                    if (LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers)
                    {
                        IsApproveAndRejectVisible = true;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        }
                        else
                        {
                            // Every non-entity branch in this chain chooses between the
                            // intercompany and plain tabs by entry type alone, except the edit
                            // branch, which adds the title condition used in InitialiseItems.
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = false;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
                            }
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible =false;
                        }
                        else
                        {
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = false;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
                            }
                        }

                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.RetrieveDraftVouchers)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                        }
                }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        }
                        else
                        {
                            if ((LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel) &&
                                (_parameterPassed.TitleName != "Edit Voucher" || _parameterPassed.CallingView != MainGridMenu.SearchForVoucher))
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible =  false;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
                            }
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.CopyVoucher)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            // For a non-entity company, Copy updates the tab that matches the
                            // entry type.
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.CreateJournalEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;

                            // Imported lines carry over to LastSelected. The entity tab uses
                            // ExcelRequest, while both non-entity tabs use
                            // VesselVoucherLineExcelRequest.
                            if (_parameterPassed.HasImportLines)
                            {
                                LastSelected.HasImportLines = true;
                                LastSelected.ExcelRequest = _parameterPassed.ExcelRequest;
                            }
                    }
                    else
                    {
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;

                                if (_parameterPassed.HasImportLines)
                                {
                                    LastSelected.HasImportLines = true;
                                    LastSelected.VesselVoucherLineExcelRequest = _parameterPassed.VesselVoucherLineExcelRequest;
                                }
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;

                                if (_parameterPassed.HasImportLines)
                                {
                                    LastSelected.HasImportLines = true;
                                    LastSelected.VesselVoucherLineExcelRequest = _parameterPassed.VesselVoucherLineExcelRequest;
                                }
                            }
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.CreateReversingEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                            {
                                _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                            else
                            {
                                _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                            }
                        }
                    }
                    // This is a plain if, not part of the chain above; because CallingView holds
                    // one value, at most one of these branches runs.
                    if (LastSelected.Entity.CallingView == MainGridMenu.UndoJournalEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                        {
                            _dataEntryInterCompanyTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                    }

                 // Vouchers linked to an invoice never show the audit tab, and CheckVisibility
                 // applies the same rule when the tabs are toggled later.
                 if (  LastSelected.Entity.HasInvoice)
                    {
                        _auditTabViewModel.IsVisible = false;
                    }

                    // Awaited after the calling-view settings because the save label below depends
                    // on it.
                    _isRequireApproval = await GetIsApprovalRequired();

                    // 'Approve and Post' replaces 'Submit' for rejected or deleted vouchers, and
                    // for edits when approval is required. For example, editing a non-rejected
                    // voucher on a company whose approval is off gets 'Submit'. Only the entity
                    // tab also shows its approve-and-post button.
                    if (LastSelected != null && (LastSelected.VoucherStatus == GLVoucherStatus.Rejected || LastSelected.VoucherStatus == GLVoucherStatus.Deleted
                     || ((_isRequireApproval && LastSelected.Entity.CallingView == MainGridMenu.EditVoucher))))
                     {                      
                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                            _entityDataEntryTabViewModel.IsApproveAndPostVisible = true;
                    }
                        else
                        {
                            if ((LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel) &&
                                (_parameterPassed.TitleName != "Edit Voucher" || _parameterPassed.CallingView != MainGridMenu.SearchForVoucher))
                            {
                                _dataEntryInterCompanyTabViewModel.SaveCommandContent = "Approve and Post";
                            }
                            else
                            {
                                _dataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                            }
                        }
                    }
                    else
                    {
                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.SaveCommandContent = "Submit";
                        }
                        else
                        {
                            if ((LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel) &&
                                (_parameterPassed.TitleName != "Edit Voucher" || _parameterPassed.CallingView != MainGridMenu.SearchForVoucher))
                            {
                                _dataEntryInterCompanyTabViewModel.SaveCommandContent = "Submit";
                            }
                            else
                            {
                                _dataEntryTabViewModel.SaveCommandContent = "Submit";
                            }
                        }
                    }                   
                }

                // Runs after IsApproveAndRejectVisible is settled, so the Approve and Reject items
                // match it.
                GetActions();

                // AccountsPetty entries on non-entity companies load the company's currency rates
                // for its base currency into the helper shared with the plain tab, using the
                // current cancellation token.
                if (_parameterPassed.AccCompPreview != null
                          && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId)
                          && !IsEntity()
                          && _parameterPassed.EntryType == JournalType.AccountsPetty)
                {
                    _accCompanyCurrencyRateHelper.setAccCompany(_parameterPassed.AccCompPreview.AccountingCompanyId);
                    await _accCompanyCurrencyRateHelper.GetAccCompanyRatesIfApplicable(_parameterPassed.AccCompPreview.BaseCurrency, GetCurrentCancellationToken());
                }

                // Passes the LedgerViewModel to the base refresh. IsBusyStatusChanged and
                // RefreshAfterSave later read Parameter as a LedgerViewModel.
                base.Refresh(LastSelected);
            }
        }

        /// <summary>
        /// Does nothing for a null view model; otherwise asks it to load its company information,
        /// passing true.
        /// </summary>
        public async Task GetAccountCompanyAdditionalInfo(LedgerViewModel parameter)
        {
            if (parameter != null)
                await parameter.GetAccountCompanyAdditionalInfo(true);
        }

        /// <summary>
        /// Fetches the company settings, copies them onto the built data-entry tabs and decides
        /// whether the voucher needs approval. It returns false when the fetch is cancelled or
        /// returns nothing. A copied voucher on an entity company always needs approval. Otherwise
        /// the type must be neither AccountsPAO nor AccountsPayrollAllotment, the global approval
        /// switch for the company type must be on, and CoyReqApproval must be true.
        /// </summary>
        private async Task<bool> GetIsApprovalRequired()
        {
            Contracts.Custom.Accounts.AccCompanyDetail result = null;

            AddIsBusy();
            try
            {
                // Cancels the previous request token and creates the one this lookup uses.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(LastSelected.AccountingCompanyID, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // A missing CoyPostFixtureDataLoy counts as false, and only the plain tab receives
                // this flag.
                if (_dataEntryTabViewModel != null)
                {
                    _dataEntryTabViewModel.IsPFDataLoy = result.CoyPostFixtureDataLoy.HasValue ? result.CoyPostFixtureDataLoy.Value : false;
                }
            }

            if (result != null && LastSelected != null)
            {
                // The settings go to the entity and plain tabs; the intercompany tab is not given
                // them.
                if (_entityDataEntryTabViewModel != null)
                {
                    _entityDataEntryTabViewModel.AcccompanyEntity = result;
                }
                if (_dataEntryTabViewModel != null)
                {
                    _dataEntryTabViewModel.AcccompanyEntity = result;
                }

                if (_parameterPassed.CallingView == MainGridMenu.CopyVoucher && IsEntityAccountingCompany)
                {
                    return true;
                }

                // Example: an AccountsPetty voucher on a non-entity company needs approval only
                // when IsVesselLedgerApprovalAvailable is on and CoyReqApproval is true. An
                // AccountsPAO voucher does not need approval unless it is a copy on an entity
                // company.
                return LastSelected.VoucherType != EnumsHelper.GetDescription(JournalType.AccountsPAO)
                    && LastSelected.VoucherType != EnumsHelper.GetDescription(JournalType.AccountsPayrollAllotment)
                    && (LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity
                         ? VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable
                         : VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable)
                    && result.CoyReqApproval.HasValue
                    && result.CoyReqApproval.Value;            
            }

            return false;
        }

        /// <summary>
        /// Builds a LedgerCustomEntity from a dictionary parameter, or fills in the one passed,
        /// with its accounting company; any other input returns null. Busy is added once on entry
        /// and removed once on every path. After a cancelled lookup the entity is still returned:
        /// from a dictionary it has null AccoutingCompanyDetails and AccCompPreview, while a passed
        /// entity keeps its earlier details.
        /// </summary>
        public async Task<LedgerCustomEntity> GetRequiredData(object para)
        {
            string coyId = null;
            AddIsBusy();
            LedgerCustomEntity ledgerDetail = null;

            // Only the exact Dictionary<string, object> type matches. The keys voucherId,
            // accountingCompanyId and voucherType must exist or the indexer throws, while
            // PayRunNumber is optional. These vouchers are marked as coming from SearchForVoucher.
            if (para != null && para.GetType().Equals(typeof(Dictionary<string, object>)))
            {
                var parameterPassed = para as Dictionary<string, object>;

                ledgerDetail = new LedgerCustomEntity();
                ledgerDetail.VoucherNo = parameterPassed["voucherId"].ToString();
                ledgerDetail.CallingView = MainGridMenu.SearchForVoucher;
                coyId = parameterPassed["accountingCompanyId"].ToString();

                // An unrecognised voucherType id falls back to AccountsPetty.
                ledgerDetail.EntryType = EnumsHelper.HasValidEnumById<JournalType>(parameterPassed["voucherType"].ToString())
                                            ? EnumsHelper.GetEnumById<JournalType>(parameterPassed["voucherType"].ToString())
                                            : JournalType.AccountsPetty;

                if (parameterPassed.ContainsKey("PayRunNumber"))
                {
                    ledgerDetail.PayRunNumber = Convert.ToString(parameterPassed["PayRunNumber"]);
                }
            }
            else if (para != null && para is LedgerCustomEntity)
            {
                ledgerDetail = para as LedgerCustomEntity;

                // The company id comes from the entity's existing details, so a passed entity must
                // have AccoutingCompanyDetails set.
                coyId = (para as LedgerCustomEntity).AccoutingCompanyDetails.CoyId;
            }

            if (ledgerDetail == null)
            {
                RemoveIsBusy();
                return null;
            }

            // A cancelled lookup is swallowed, and the entity is still returned below.
            var token = CreateCurrentCancelationToken();
            try
            {
                ledgerDetail.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (ledgerDetail.AccoutingCompanyDetails != null)
            {
                // An entity company's preview holds only id, name, base currency and chart header.
                // Other companies also carry status, vessel management records and a vessel name.
                if (ledgerDetail.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    ledgerDetail.AccCompPreview = new AccountingCompanyPreview()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        AccountingCompanyName = ledgerDetail.AccoutingCompanyDetails.CoyCmpName,
                        BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                        ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId
                    };
                }
                else
                {

                    // Creates one VesManagementDetail per vessel management record, each tagged
                    // with the company id.
                    var vesManagementList = ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.Select(x => new VesManagementDetail
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        ManagementId = x.WelnerenId,
                        ManagementTypeDescription = x.VesselManagementOfficeType.VmoDesc,
                    }).ToList();

                    // A CoyMultiVessel value of exactly 1 marks a multi-vessel company named
                    // 'Multi'. Any other value takes the vessel name of the first management
                    // record.
                    ledgerDetail.AccCompPreview = new AccountingCompanyPreview()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        AccountingCompanyStatusId = ledgerDetail.AccoutingCompanyDetails.AbsId,
                        AccountingCompanyStatusDescription = ledgerDetail.AccoutingCompanyDetails.AccountingCompanyStatusCode.AscDesc,
                        BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                        ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId,
                        IsMultiVesselCompany = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? true : false,
                        VesselManagements = vesManagementList,
                        VesselName = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? "Multi" : ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenVesselName
                    };
                }
            }

            return ledgerDetail;
        }

        /// <summary>
        /// Both commands are created on first access, with CanApprove and CanReject as their
        /// can-execute checks. RaiseCommandChanges re-queries them, and Cleanup drops them so they
        /// are rebuilt on next access.
        /// </summary>
        RelayCommand _approveCommand;
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(async () => await Approve(), CanApprove));
            }
        }

        RelayCommand _rejectCommand;
        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(async () => await Reject(), CanReject));
            }
        }

        /// <summary>
        /// Reuses and clears Actions when it exists. Approve and Reject are added together, or not
        /// at all, when IsApproveAndRejectVisible is true and the user holds the matching security
        /// key. The consolidated GL view has its own key; otherwise the key depends on
        /// IsEntityAccountingCompany.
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

            if (IsApproveAndRejectVisible)
            {
                // Items are collected in a separate collection and added to Actions with one
                // AddRange call.
                var menu = new SpecialisedObservableCollection<MenuItem>();

                if (_parameterPassed != null && _parameterPassed.IsConsolidatedGLView)
                {
                    if (VMService.ModuleService.GetSecurityKey("Ledger", "78C7D0F9-DCE4-4794-9FC6-2FDD9F23D1F9").Permission)
                    {

                        menu.Add(new MenuItem()
                        {
                            Command = ApproveCommand,
                            Label = "Approve",
                            Icon = "AuthorisedGeometry",
                            DisplaySize = DisplaySize.TextAndIcon
                        });

                        menu.Add(new MenuItem()
                        {
                            Command = RejectCommand,
                            Label = "Reject",
                            Icon = "CloseGeometry",
                            DisplaySize = DisplaySize.TextAndIcon
                        });
                    }
                }
                else
                {
                    if (IsEntityAccountingCompany
                          ? VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission
                          : VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission)
                    {

                        menu.Add(new MenuItem()
                        {
                            Command = ApproveCommand,
                            Label = "Approve",
                            Icon = "AuthorisedGeometry",
                            DisplaySize = DisplaySize.TextAndIcon
                        });

                        menu.Add(new MenuItem()
                        {
                            Command = RejectCommand,
                            Label = "Reject",
                            Icon = "CloseGeometry",
                            DisplaySize = DisplaySize.TextAndIcon
                        });
                    }
                }

                Actions.AddRange(menu);
            }
        }

        private bool _isSaveAsDraftPermission;
        private bool _isCoyInactive;

        private int _userMaxAuthLimit;
        private AcccompanyextraInfoResponse _authLimitsForCoy;

        /// <summary>
        /// Stores the company's limits in _authLimitsForCoy for IsEntityApproveValid and for the
        /// entity tab.
        /// </summary>
        private async Task GetEntityAuthorisationDetails(string coyId, CancellationToken token)
        {
            _authLimitsForCoy = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
        }

        /// <summary>
        /// Stores the level returned for the financial module's journal workflow in
        /// _userMaxAuthLimit. IsEntityApproveValid compares it with the level the voucher total
        /// requires.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForJournal(CancellationToken token)
        {
            _userMaxAuthLimit = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest()
            {
                Module = ModuleEnum.Financial,
                Functionality = WorkFlowFunctionalityEnum.JournalFunctionalityIdentifier
            }, token);
        }

        /// <summary>
        /// Called by the data-entry tabs. A voucher with no number, or the number 'New', hides the
        /// attachments, memo and audit tabs. Once it has a number they show, except the audit tab
        /// for invoice-linked vouchers. Tabs that were never created are skipped.
        /// </summary>
        private void CheckVisibility()
        {
            if (LastSelected != null && (string.IsNullOrEmpty(LastSelected.VoucherNumber) || LastSelected.VoucherNumber == "New"))
            {
                if (_attachmentsAndNotesTabViewModel != null)
                    _attachmentsAndNotesTabViewModel.IsVisible = false;

                if (_memoTabViewModel != null)
                    _memoTabViewModel.IsVisible = false;

                if (_auditTabViewModel != null)
                    _auditTabViewModel.IsVisible = false;

            }
            else
            {
                if (_attachmentsAndNotesTabViewModel != null)
                    _attachmentsAndNotesTabViewModel.IsVisible = true;

                if (_memoTabViewModel != null)
                    _memoTabViewModel.IsVisible = true;

                if (_auditTabViewModel != null)
                {
                    if (   LastSelected != null && LastSelected.Entity != null && LastSelected.Entity.HasInvoice)
                    {
                        _auditTabViewModel.IsVisible = false;
                    }
                    else
                        _auditTabViewModel.IsVisible = true;
                }

            }
        }

        /// <summary>
        /// Called by tabs after a save. With a current Parameter it refreshes with the saved
        /// voucher and skips Initialise; without one, Refresh(null) only clears _parameterPassed.
        /// </summary>
        private void RefreshAfterSave(LedgerCustomEntity savedData)
        {
            if (Parameter != null)
            {
                var parameter = Parameter as LedgerViewModel;
                var customEntity = savedData;
                _needInitialise = false;
                // If the saved entity has no company preview, Refresh looks the company up again
                // through GetRequiredData.
                this.Refresh(customEntity);
            }
            else
            {
                this.Refresh(null);
            }
        }

        /// <summary>
        /// Passed to the data-entry tabs so that changes in their state make Approve and Reject
        /// re-evaluate CanApprove and CanReject.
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

        /// <summary>
        /// Busy reports from the tabs go through AddIsBusy and RemoveIsBusy, so each true report
        /// must be matched by a false one. Parameter must hold a LedgerViewModel whenever a voucher
        /// is passed.
        /// </summary>
        private void IsBusyStatusChanged(GeneralLedgerVoucherHeaderViewModel voucher, bool isBusyStatus)
        {
            // Voucher status needs to be set, else Approve/Reject will not appear whilst user is not in Save state
            if (voucher != null)
                (Parameter as LedgerViewModel).VoucherStatus = voucher.Status;

            if (isBusyStatus)
            {
                AddIsBusy();
            }
            else
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// CanApprove is checked again before forwarding to the built data-entry tab.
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
                    if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                    {
                        await _dataEntryInterCompanyTabViewModel.Approve();
                    }
                    else
                    {
                        await _dataEntryTabViewModel.Approve();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the built data-entry tab; only the entity path also checks that the tab
        /// exists and is not busy.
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
                if (LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToEntity || LastSelected.Entity.EntryType == JournalType.InterCompanyJournalToVessel)
                {
                    await _dataEntryInterCompanyTabViewModel.Reject();
                }
                else
                {
                    await _dataEntryTabViewModel.Reject();
                }
            }
        }

        /// <summary>
        /// Needs visible Approve/Reject buttons and an active company; authorisation limits are not
        /// consulted.
        /// </summary>
        private bool CanReject()
        {
            return IsApproveAndRejectVisible && !_isCoyInactive;
        }

        /// <summary>
        /// Approval limits are checked only for an active entity company that requires approval.
        /// For an active non-entity company, approval depends only on whether the Approve/Reject
        /// buttons are visible; an inactive company cannot approve, as it cannot reject.
        /// </summary>
        private bool CanApprove()
        {
            // True only for an active entity company. For such a company without required
            // approval, the result ignores IsApproveAndRejectVisible and depends only on the
            // entity tab existing and not being busy.
            if (!(_isCoyInactive || !IsEntity()))
            {
                if (_isRequireApproval)
                {
                    return IsEntityApproveValid() && _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
                }
                else
                {
                    return _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
                }
            }
            else
            {
                return IsApproveAndRejectVisible && !_isCoyInactive;
            }
        }

        /// <summary>
        /// Works out the authorisation level the voucher total requires from up to six company
        /// limits, and passes only when the user's level reaches it. The total is the sum of
        /// AmountUSD over lines that have a debit account id. Level n from 2 to 5 applies when
        /// limits n and n-1 are set and non-zero and the total is above limit n-1 but not above
        /// limit n, or above limit n with limit n+1 unset or zero. Level 6 needs limits 5 and 6
        /// non-zero and a total above limit 5.
        /// </summary>
        private bool IsEntityApproveValid()
        {
            int? userMaxAuthLevel = null;

            // Without limits, the entity tab, its lines or its summary, no level is set and the
            // check fails.
            if (_authLimitsForCoy != null && _entityDataEntryTabViewModel != null && _entityDataEntryTabViewModel.DataEntry != null && _entityDataEntryTabViewModel.DataEntry.Summary != null)
            {
                // Example: limits 1000, 5000 and 20000 for levels 1 to 3, with the rest unset. A
                // total of 3000 fails levels 6 to 3 and lies above 1000 but not above 5000, so
                // level 2 is required. A total of 25000 exceeds limit 3 with limit 4 unset, so it
                // needs level 3.
                var clientPartialTotal = _entityDataEntryTabViewModel.DataEntry.Where(x => x.DebitAccount != null && !string.IsNullOrEmpty(x.DebitAccount.AccountId)).Sum(x => x.AmountUSD);

                if (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value != Decimal.Zero
                    && _authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != Decimal.Zero
                    && clientPartialTotal > _authLimitsForCoy.AceJournalLimit5.Value)
                {
                    userMaxAuthLevel = 6;
                }
                else if (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != Decimal.Zero
                    && _authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != Decimal.Zero
                    && ((clientPartialTotal > _authLimitsForCoy.AceJournalLimit4.Value && clientPartialTotal <= _authLimitsForCoy.AceJournalLimit5.Value)
                        || (clientPartialTotal > _authLimitsForCoy.AceJournalLimit5.Value && (!_authLimitsForCoy.AceJournalLimit6.HasValue
                                                                                              || (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value == Decimal.Zero)))))
                {
                    userMaxAuthLevel = 5;
                }
                else if (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != Decimal.Zero
                   && _authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != Decimal.Zero
                   && ((clientPartialTotal > _authLimitsForCoy.AceJournalLimit3.Value && clientPartialTotal <= _authLimitsForCoy.AceJournalLimit4.Value)
                        || (clientPartialTotal > _authLimitsForCoy.AceJournalLimit4.Value && (!_authLimitsForCoy.AceJournalLimit5.HasValue
                                                                                              || (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value == Decimal.Zero)))))
                {
                    userMaxAuthLevel = 4;
                }
                else if (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != Decimal.Zero
                   && _authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != Decimal.Zero
                   && ((clientPartialTotal > _authLimitsForCoy.AceJournalLimit2.Value && clientPartialTotal <= _authLimitsForCoy.AceJournalLimit3.Value)
                        || (clientPartialTotal > _authLimitsForCoy.AceJournalLimit3.Value && (!_authLimitsForCoy.AceJournalLimit4.HasValue
                                                                                              || (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value == Decimal.Zero)))))
                {
                    userMaxAuthLevel = 3;
                }
                else if (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != Decimal.Zero
                   && _authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != Decimal.Zero
                   && ((clientPartialTotal > _authLimitsForCoy.AceJournalLimit1.Value && clientPartialTotal <= _authLimitsForCoy.AceJournalLimit2.Value)
                        || (clientPartialTotal > _authLimitsForCoy.AceJournalLimit2.Value && (!_authLimitsForCoy.AceJournalLimit3.HasValue
                                                                                              || (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value == Decimal.Zero)))))
                {
                    userMaxAuthLevel = 2;
                }
                else if (_authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != Decimal.Zero
                   && (clientPartialTotal <= _authLimitsForCoy.AceJournalLimit1.Value || (clientPartialTotal > _authLimitsForCoy.AceJournalLimit1.Value &&
                                    (!_authLimitsForCoy.AceJournalLimit2.HasValue || (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value == Decimal.Zero)))))
                {
                    // Level 1 covers totals up to limit 1, and larger totals when limit 2 is unset
                    // or zero. If no level matches, for instance when every limit is zero, the
                    // check fails.
                    userMaxAuthLevel = 1;
                }
            }

            // The user's level must reach the required one, and the buttons must be visible on an
            // active company.
            return userMaxAuthLevel != null && this._userMaxAuthLimit >= userMaxAuthLevel.Value
                   && IsApproveAndRejectVisible
                   && !_isCoyInactive;
        }

        /// <summary>
        /// Missing company details, as after a cancelled lookup, count as non-entity and lead to
        /// the intercompany or plain tab. Valid only once _parameterPassed is set.
        /// </summary>
        private bool IsEntity()
        {
            return _parameterPassed.AccoutingCompanyDetails != null &&
                   _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
        }

        /// <summary>
        /// Releases the commands, cached limits, every tab view model, the ledger objects and the
        /// currency-rate helper, then calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            _approveCommand = null;
            _rejectCommand = null;

            // Cleared through the property, so bindings are notified.
            LastSelected = null;

            if (_authLimitsForCoy != null)
            {
                _authLimitsForCoy = null;                
            }

            if (_dataEntryTabViewModel != null)
            {
                _dataEntryTabViewModel.Cleanup();
                _dataEntryTabViewModel = null;
            }

            if (_attachmentsAndNotesTabViewModel != null)
            {
                _attachmentsAndNotesTabViewModel.Cleanup();
                _attachmentsAndNotesTabViewModel = null;
            }

            if (_memoTabViewModel != null)
            {
                _memoTabViewModel.Cleanup();
                _memoTabViewModel = null;
            }

            if (_auditTabViewModel != null)
            {
                _auditTabViewModel.Cleanup();
                _auditTabViewModel = null;
            }

            if (_lastSelected != null)
            {
                _lastSelected.Cleanup();
                _lastSelected = null;
            }

            if (_parameterPassed != null)
            {
                _parameterPassed.Cleanup();
                _parameterPassed = null;
            }

            if (_entityDataEntryTabViewModel != null)
            {
                _entityDataEntryTabViewModel.Cleanup();
                _entityDataEntryTabViewModel = null;
            }

            if (_dataEntryInterCompanyTabViewModel != null)
            {
                _dataEntryInterCompanyTabViewModel.Cleanup();
                _dataEntryInterCompanyTabViewModel = null;
            }

            if (this._accCompanyCurrencyRateHelper != null)
            {
                this._accCompanyCurrencyRateHelper.Cleanup();
                this._accCompanyCurrencyRateHelper = null;
            }


            _actions = null;

            base.Cleanup();
        }
    }
}
