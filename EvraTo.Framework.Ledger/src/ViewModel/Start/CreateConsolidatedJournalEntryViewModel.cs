/*
 * Loads one ledger journal voucher, sets up either an entity or a consolidated data-entry tab for
 * it, and decides which approval, rejection and save actions the user gets. Refresh takes either a
 * voucher entity or a navigation dictionary. GetRequiredData turns that input into an entity,
 * fetches its accounting company and builds a company preview. The first refresh builds the tabs
 * through InitialiseItems. Refresh then applies per-view visibility rules, works out whether
 * approval is required, fills the Actions menu and hands LastSelected to the base class. For
 * entity companies it also loads journal limit tiers and the user's authorisation level, which
 * IsEntityApproveValid compares against the summed USD debit amount to enable Approve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Start.Memo;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    /// <summary>
    /// Tabs talk back to this view model only through the delegates passed in InitialiseItems: busy
    /// changes, command re-evaluation, refresh after save and tab visibility.
    /// </summary>
    public sealed class CreateConsolidatedJournalEntryViewModel : DetailViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set by GetIsApprovalRequired on each refresh that has an entity. It picks between
        /// "Approve and Post" and "Submit", and it decides whether CanApprove applies the
        /// amount-limit check.
        /// </summary>
        bool _isRequireApproval;
        /// <summary>
        /// The resolved voucher for the current refresh. InitialiseItems builds nothing while it is
        /// null, and IsEntity dereferences it, so it must be set before IsEntity runs.
        /// </summary>
        LedgerCustomEntity _parameterPassed;

        /// <summary>
        /// InitialiseItems creates only one of these two data-entry tabs, chosen by IsEntity. Code
        /// that touches a tab branches on IsEntity so it uses the one that exists.
        /// </summary>
        EntityDataEntryTabViewModel _entityDataEntryTabViewModel;
        ConsolidatedDataEntryTabViewModel _dataEntryTabViewModel;
        AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;// Attachment And Notes
        MemoTabViewModel _memoTabViewModel;//Memo 
        AuditTabViewModel _auditTabViewModel;
        /// <summary>
        /// Drives GetActions, CanReject and the non-entity path of CanApprove.
        /// </summary>
        bool _isApproveAndRejectVisible;
        LedgerViewModel lastSelected;
        SpecialisedObservableCollection<MenuItem> actions;
        /// <summary>
        /// Comes from a security key chosen by view type and company type. The draft, copy, create,
        /// reversing and undo views copy it into the tab's IsSaveAsDraftVisible.
        /// </summary>
        bool _isSaveAsDraftPermission;
        /// <summary>
        /// True only when the company preview exists and is marked inactive. While true, Reject is
        /// always disabled and Approve is disabled on the non-entity path.
        /// </summary>
        bool _isCoyInactive;
        /// <summary>
        /// The user's highest workflow authorisation level for entity journal creation. It stays 0
        /// until fetched, and 0 fails every level check in IsEntityApproveValid.
        /// </summary>
        int _userMaxAuthLimit;
        /// <summary>
        /// Journal limit tiers for an entity company. While this is null, IsEntityApproveValid
        /// finds no required level and returns false.
        /// </summary>
        AcccompanyextraInfoResponse _authLimitsForCoy;
        /// <summary>
        /// Both commands are created lazily by their getters. RaiseCommandChanges skips a command
        /// that has not been created yet.
        /// </summary>
        private RelayCommand _approveCommand;
        private RelayCommand _rejectCommand;
        #endregion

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

        public LedgerViewModel LastSelected
        {
            get
            {
                return lastSelected;
            }
            set
            {
                Set(ref lastSelected, value);
            }
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                return actions;
            }
            set
            {
                Set(() => Actions, ref actions, value);
            }
        }

        /// <summary>
        /// No backing field, so bindings only re-read it when a change is raised for it. It is true
        /// only when LastSelected, its entity's company details and an Entity company type are all
        /// present.
        /// </summary>
        public bool IsEntityAccountingCompany
        {
            get
            {
                return !(LastSelected == null || LastSelected.Entity.AccoutingCompanyDetails == null || LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity);
            }
        }

        /// <summary>
        /// Builds the tab set with the data-entry tab first, then attachments and notes, memo and
        /// audit. Returns null when no voucher has been resolved. The shared tabs are recreated on
        /// every call, and only the data-entry tab type depends on the company type.
        /// </summary>
        protected override Common.Module.Patterns.INavigationChildCollection InitialiseItems()
        {
            if (_parameterPassed != null)
            {
                _attachmentsAndNotesTabViewModel = new AttachmentsAndNotesTabViewModel(NavigationContext, IsBusyStatusChanged, RefreshAfterSave);
                _memoTabViewModel = new MemoTabViewModel(NavigationContext, RefreshAfterSave);
                _auditTabViewModel = new AuditTabViewModel(NavigationContext);

                // Safe to call here because _parameterPassed was checked just above.
                if (IsEntity())
                {
                    _entityDataEntryTabViewModel = new EntityDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave, CheckVisibility);
                    return new TabCollectionViewModel(NavigationContext, _entityDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                }
                else
                {
                    _dataEntryTabViewModel = new ConsolidatedDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave, CheckVisibility);
                    return new TabCollectionViewModel(NavigationContext, _dataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
                }


            }
            return null;
        }

        /// <summary>
        /// Cleared only by RefreshAfterSave. Once false, it stays false for this instance, so later
        /// refreshes keep the existing tabs.
        /// </summary>
        bool _needInitialise = true;

        public CreateConsolidatedJournalEntryViewModel(INavigationContext context)
            : base(context)
        {
        }


        /// <summary>
        /// Parameterless constructor with a design context. Only in design mode does it refresh
        /// with an empty entity so the designer has data to show.
        /// </summary>
        public CreateConsolidatedJournalEntryViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await completion. Steps, in order: resolve the
        /// voucher; initialise the tabs once; read the inactive flag and save-as-draft permission;
        /// build LastSelected; load company extras and entity limits; apply the rules for each
        /// calling view; compute the approval requirement and save button text; rebuild Actions;
        /// pass LastSelected to the base class.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Cleared first, so null or an unsupported parameter type leaves it null and the whole
            // body below is skipped.
            _parameterPassed = null;

            if (parameter is LedgerCustomEntity)
            {
                _parameterPassed = parameter as LedgerCustomEntity;

                // An entity that already has a company preview, such as saved data coming back
                // from a tab, is used as is. One without a preview is enriched with a service
                // call.
                if (_parameterPassed != null && _parameterPassed.AccCompPreview == null)
                {
                    _parameterPassed = await GetRequiredData(_parameterPassed);
                }
            }
            else
            {
                // Any parameter that is not an entity goes through the dictionary cast. A
                // non-dictionary value becomes null, and GetRequiredData returns null for it.
                _parameterPassed = await GetRequiredData(parameter as Dictionary<string, object>);
            }

            if (_parameterPassed != null)
            {
                if (_needInitialise)
                {
                    Initialise();
                }

                // A missing preview counts as active.
                _isCoyInactive = _parameterPassed.AccCompPreview != null && _parameterPassed.AccCompPreview.IsInactive;

                // Without company details the permission keeps whatever value an earlier refresh
                // left in it.
                if (_parameterPassed.AccoutingCompanyDetails != null)
                {
                    // The consolidated GL view uses its own security key. Other views use one key
                    // for non-entity companies and another for entity companies.
                    if (_parameterPassed.IsConsolidatedGLView)
                    {
                        _isSaveAsDraftPermission = VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
                    }
                    else
                    {
                        _isSaveAsDraftPermission = _parameterPassed.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;
                    }
                }

                LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);
                // VoucherType holds the description text of the journal type, not the enum value.
                // GetIsApprovalRequired compares it with EnumsHelper descriptions, so both sides
                // must come from the same helper.
                LastSelected.VoucherType = _parameterPassed.EntryType.HasValue ? EnumsHelper.GetDescription<JournalType>(_parameterPassed.EntryType.Value) : null;


                // Raised only for dictionary input, so bindings re-read the computed entity flag
                // for the newly resolved company.
                if (parameter != null && parameter is Dictionary<string,object>)
                {
                    this.RaisePropertyChanged(() => IsEntityAccountingCompany);
                }

                // Awaited before any later check so the extra company info is loaded into
                // LastSelected first.
                await GetAccountCompanyAdditionalInfo(LastSelected);

               

                // Only entity companies with a non-blank preview id fetch authorisation data. The
                // preview here comes from GetRequiredData or from the entity that was passed in.
                if (_parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId))
                { 
                        // Both fetches below share one fresh token, so a single cancellation stops
                        // both of them.
                        ReleaseCurrentCancelationToken();
                        CancellationToken cancellationtoken = CreateCurrentCancelationToken();
                        AddIsBusy();
                        try
                        {
                            // The two requests run concurrently, and each writes its own field. A
                            // cancellation is swallowed, which leaves the fields with their
                            // previous values.
                            await Task.WhenAll(GetEntityAuthorisationDetails(_parameterPassed.AccCompPreview.AccountingCompanyId, cancellationtoken), GetUsersMaxAuthLimitForJournal(cancellationtoken));
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                    // The entity tab receives the limits together with the user level, and only
                    // when the limits were loaded.
                    if (_authLimitsForCoy != null)
                    {
                        // send data to entity entry class
                        _entityDataEntryTabViewModel.IsEntityApproveValid(_authLimitsForCoy, _userMaxAuthLimit);
                    }
                }

                // With no entity the view falls back to an empty voucher and skips every
                // visibility, approval and button rule below.
                if (LastSelected.Entity == null)
                {
                    LastSelected = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext);
                }
                else
                {
                    LastSelected.VoucherNumber = LastSelected.Entity.VoucherNo;

                    // In this chain, pending approval shows Approve/Reject and hides Save as
                    // Draft. Rejected and edit views hide both. Draft, copy, create and reversing
                    // views hide Approve/Reject and show Save as Draft per permission.
                    if (LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers)
                    {
                        IsApproveAndRejectVisible = true;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        }
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        }                           
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
                        }
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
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
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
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
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = false;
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
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                    }
                    else if (LastSelected.Entity.CallingView == MainGridMenu.CreateJournalEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;

                            // Imported lines are carried over with a request type that matches the
                            // tab: ExcelRequest for entity companies,
                            // VesselVoucherLineExcelRequest for the rest.
                            if (_parameterPassed.HasImportLines)
                            {
                                LastSelected.HasImportLines = true;
                                LastSelected.ExcelRequest = _parameterPassed.ExcelRequest;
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
                    else if (LastSelected.Entity.CallingView == MainGridMenu.CreateReversingEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }                           
                    }

                    // Checked as a separate if after the chain and treated like the
                    // draft-permission cases. A calling view that matches no case leaves both
                    // flags at their earlier values.
                    if(LastSelected.Entity.CallingView == MainGridMenu.UndoJournalEntry)
                    {
                        IsApproveAndRejectVisible = false;

                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                        else
                        {
                            _dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
                        }
                    }

                    // CheckVisibility applies the same invoice rule when tab visibility is
                    // recomputed.
                    if (LastSelected.Entity.HasInvoice)
                    {
                        _auditTabViewModel.IsVisible = false;
                    }

                   

                    // Must run after LastSelected is final, because it reads the company id and
                    // the VoucherType text.
                    _isRequireApproval = await GetIsApprovalRequired();

                   
                    // "Approve and Post" applies when the voucher is draft or rejected, when no
                    // approval is required, or in the edit view. Otherwise the text is "Submit".
                    // Example: a pending voucher in a company that requires approval, opened
                    // outside the edit view, gets "Submit". Only the entity tab has
                    // IsApproveAndPostVisible, and it is set true here but never set false.
                    if ((LastSelected != null && (LastSelected.VoucherStatus == GLVoucherStatus.Draft || LastSelected.VoucherStatus == GLVoucherStatus.Rejected)) || !_isRequireApproval || LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                    {
                        if (IsEntity())
                        {
                            _entityDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
                            _entityDataEntryTabViewModel.IsApproveAndPostVisible = true;
                        }
                        else
                        {
                            _dataEntryTabViewModel.SaveCommandContent = "Approve and Post";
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
                            _dataEntryTabViewModel.SaveCommandContent = "Submit";
                        }
                    }                   
                }

                // Runs after IsApproveAndRejectVisible is settled, because GetActions adds menu
                // items only when that flag is true.
                GetActions();

                base.Refresh(LastSelected);
            }
        }

        /// <summary>
        /// A null view model does nothing. Otherwise the info load is delegated to the view model
        /// with true.
        /// </summary>
        public async Task GetAccountCompanyAdditionalInfo(LedgerViewModel parameter)
        {
            if (parameter != null)
            {
                await parameter.GetAccountCompanyAdditionalInfo(true);
            }
        }

        /// <summary>
        /// Fetches the company settings and, as side effects, pushes IsPFDataLoy to the
        /// consolidated tab and the settings to the entity tab. Returns false when the fetch is
        /// cancelled or returns nothing.
        /// </summary>
        private async Task<bool> GetIsApprovalRequired()
        {
            AccCompanyDetail _accCompanyDetail = null;

            AddIsBusy();
            try
            {
                // A new token replaces the current one for this call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                _accCompanyDetail = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(LastSelected.AccountingCompanyID, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            if (_accCompanyDetail != null)
            {
                if (_dataEntryTabViewModel != null)
                {
                    // A missing CoyPostFixtureDataLoy value counts as false.
                    _dataEntryTabViewModel.IsPFDataLoy = _accCompanyDetail.CoyPostFixtureDataLoy.HasValue ? _accCompanyDetail.CoyPostFixtureDataLoy.Value : false;
                }
            }

            if (_accCompanyDetail != null && LastSelected != null)
            {
                if (_entityDataEntryTabViewModel != null)
                {
                    _entityDataEntryTabViewModel.AcccompanyEntity = _accCompanyDetail;
                }

                // Approval is required only when all three hold: the voucher type text is neither
                // the DA offset nor the rebilling description; the global setting for this company
                // type (vessel or entity) is on; and CoyReqApproval is true. Example: an
                // entity-company voucher of type Entity with entity approval on globally and
                // CoyReqApproval true returns true. A null CoyReqApproval returns false.
                return LastSelected.VoucherType != EnumsHelper.GetDescription<JournalType>(JournalType.DAOffsetEntry) && LastSelected.VoucherType != EnumsHelper.GetDescription<JournalType>(JournalType.RebillingEntry)
                       && ((LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable)
                       && _accCompanyDetail.CoyReqApproval.HasValue && _accCompanyDetail.CoyReqApproval.Value);
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Returns null for null or unsupported input. A dictionary is turned into a new entity for
        /// the search view. An entity is enriched in place. Either way the accounting company is
        /// fetched and a preview is built from it. Dictionary input needs the keys voucherId,
        /// accountingCompanyId and voucherType, because the indexer throws KeyNotFoundException for
        /// a missing key. PayRunNumber is optional.
        /// </summary>
        public async Task<LedgerCustomEntity> GetRequiredData(object para)
        {
            string coyId = null;
            AddIsBusy();
            LedgerCustomEntity ledgerDetail = null;
            // Compares exact runtime types, so a subclass of Dictionary is not accepted here.
            if (para != null && para.GetType().Equals(typeof(Dictionary<string, object>)))
            {
                Dictionary<string, object> dictionary = para as Dictionary<string, object>;
                ledgerDetail = new LedgerCustomEntity();
                ledgerDetail.VoucherNo = dictionary["voucherId"].ToString();
                ledgerDetail.CallingView = MainGridMenu.SearchForVoucher;
                coyId = dictionary["accountingCompanyId"].ToString();
                // A voucherType id that does not map to a JournalType falls back to
                // JournalType.Entity.
                ledgerDetail.EntryType = (dictionary["voucherType"].ToString().HasValidEnumById<JournalType>() ? dictionary["voucherType"].ToString().GetEnumById<JournalType>() : JournalType.Entity);

                if (dictionary.ContainsKey("PayRunNumber"))
                {
                    ledgerDetail.PayRunNumber = Convert.ToString(dictionary["PayRunNumber"]);
                }
            }
            else if (para != null && para is LedgerCustomEntity)
            {
                ledgerDetail = para as LedgerCustomEntity;
                // Entity input must already carry AccoutingCompanyDetails, because its CoyId is
                // read here.
                coyId = (para as LedgerCustomEntity).AccoutingCompanyDetails.CoyId;
            }

            // Removes the busy mark added above so the busy count stays balanced on the early
            // return.
            if (ledgerDetail == null)
            {
                RemoveIsBusy();
                return null;
            }

            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // On cancellation the assignment is skipped. Dictionary input then has no company
                // details, and entity input keeps its existing ones.
                ledgerDetail.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Without company details the entity is returned with no preview. Refresh still
            // proceeds, but it skips the permission and entity-limit steps.
            if (ledgerDetail.AccoutingCompanyDetails != null)
            {
                // An entity company preview carries only the id, name, base currency and chart
                // header.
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
                    // Builds one management entry per vessel management detail, each tagged with
                    // the company id.
                    List<VesManagementDetail> vesManagementList = ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.Select(x => new VesManagementDetail()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        ManagementId = x.WelnerenId,
                        ManagementTypeDescription = x.VesselManagementOfficeType.VmoDesc
                    }).ToList();

                    // A company with CoyMultiVessel equal to 1 shows "Multi" as its vessel name.
                    // Any other value takes the first management detail's vessel name, so those
                    // companies need at least one detail.
                    ledgerDetail.AccCompPreview = new AccountingCompanyPreview()
                    {
                        AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
                        AccountingCompanyStatusId = ledgerDetail.AccoutingCompanyDetails.AbsId,
                        AccountingCompanyStatusDescription = ledgerDetail.AccoutingCompanyDetails.AccountingCompanyStatusCode.AscDesc,
                        BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
                        ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId,
                        IsMultiVesselCompany = (ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? true : false),
                        VesselManagements = vesManagementList,
                        VesselName = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? "Multi" : ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenVesselName,
                    };
                }
            }
            return ledgerDetail;
        }

        /// <summary>
        /// Reuses the existing collection by clearing it, so bound menus keep the same instance.
        /// Approve and Reject are added together behind a single permission check, and only while
        /// IsApproveAndRejectVisible is true.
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
                // Items are collected first and then added with one AddRange into Actions.
                SpecialisedObservableCollection<MenuItem> bockedMenu = new SpecialisedObservableCollection<MenuItem>();

                // The consolidated GL view has its own permission key. Other views pick the key by
                // whether the company is an entity company.
                if (_parameterPassed != null && _parameterPassed.IsConsolidatedGLView)
                {
                    if (VMService.ModuleService.GetSecurityKey("Ledger", "78C7D0F9-DCE4-4794-9FC6-2FDD9F23D1F9").Permission)
                    {
                        bockedMenu.Add(new MenuItem()
                        {
                            Command = ApproveCommand,
                            Label = "Approve",
                            Icon = "AuthorisedGeometry",
                            DisplaySize = DisplaySize.Large
                        });

                        bockedMenu.Add(new MenuItem()
                        {
                            Command = RejectCommand,
                            Label = "Reject",
                            Icon = "CloseGeometry",
                            DisplaySize = DisplaySize.Large
                        });
                    }
                }
                else
                {
                    if ((!IsEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission) ||
                        (IsEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission)
                        )
                    {
                        bockedMenu.Add(new MenuItem()
                        {
                            Command = ApproveCommand,
                            Label = "Approve",
                            Icon = "AuthorisedGeometry",
                            DisplaySize = DisplaySize.Large
                        });

                        bockedMenu.Add(new MenuItem()
                        {
                            Command = RejectCommand,
                            Label = "Reject",
                            Icon = "CloseGeometry",
                            DisplaySize = DisplaySize.Large
                        });
                    }
                }    
                Actions.AddRange(bockedMenu);
            }
        }

        /// <summary>
        /// Stores the result in _authLimitsForCoy, which Refresh and IsEntityApproveValid both
        /// read.
        /// </summary>
        private async Task GetEntityAuthorisationDetails(string coyId, CancellationToken token)
        {
            _authLimitsForCoy = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
        }

        /// <summary>
        /// Asks for the user's highest level in the Ledger module's entity journal creation
        /// workflow. The result is stored in _userMaxAuthLimit.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForJournal(CancellationToken token)
        {
            _userMaxAuthLimit = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(
                new Common.Model.SharedAPI.GetMaxAuthLevelOfUserByWorkRequest()
                {
                    Module = EvraTo.DataServices.Shared.Enumerations.Common.ModuleEnum.Ledger,
                    Functionality = EvraTo.DataServices.Shared.Enumerations.Common.WorkFlowFunctionalityEnum.Entity_CreateJournalEntry
                }, token);
        }

        /// <summary>
        /// The data-entry tabs call this as a callback. An unsaved voucher, with an empty number or
        /// "New", hides the attachments, memo and audit tabs. A saved voucher shows them, except
        /// that the audit tab stays hidden for vouchers with an invoice. Tabs that were never
        /// created are skipped.
        /// </summary>
        private void CheckVisibility()
        {
            if (LastSelected != null && (string.IsNullOrEmpty(LastSelected.VoucherNumber) || LastSelected.VoucherNumber == "New"))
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
                    if (LastSelected != null && LastSelected.Entity != null && LastSelected.Entity.HasInvoice)
                    {
                        _auditTabViewModel.IsVisible = false;
                    }
                    else
                    {
                        _auditTabViewModel.IsVisible = true;
                    }

                }
            }
        }

        /// <summary>
        /// When Parameter is set, later refreshes skip re-initialisation and Refresh runs with the
        /// saved entity, keeping the existing tabs. Otherwise Refresh(null) resolves nothing,
        /// clears _parameterPassed and changes nothing else.
        /// </summary>
        private void RefreshAfterSave(LedgerCustomEntity savedData)
        {
            if (Parameter != null)
            {
                _needInitialise = false;
                this.Refresh(savedData);
            }
            else
            {
                this.Refresh(null);
            }
        }

        /// <summary>
        /// The data-entry tabs call this so Approve and Reject re-query CanApprove and CanReject.
        /// For example, when line amounts change, the required entity approval level can change
        /// too.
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
        /// Copies the tab voucher's status onto the Parameter view model, then moves the busy
        /// count. Each true call must be matched by a false call, or the view stays busy.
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

        /// <summary>
        /// Created on first access. CanApprove serves as the predicate for CanExecute.
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(async () => await Approve(), () => CanApprove()));
            }
        }

        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(async () => await Reject(), () => CanReject()));
            }
        }

        /// <summary>
        /// Re-checks CanApprove, because Execute can be called without a prior CanExecute. The
        /// actual approval is routed to whichever data-entry tab exists.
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
                    _dataEntryTabViewModel.Approve();
                }
            }
        }

        /// <summary>
        /// On the entity path nothing happens while the tab is missing or busy. The consolidated
        /// path calls the tab directly.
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
                _dataEntryTabViewModel.Reject();
            }
        }

        /// <summary>
        /// Reject needs the actions to be shown and the company to be active.
        /// </summary>
        private bool CanReject()
        {
           return IsApproveAndRejectVisible && !_isCoyInactive;
        }

        private bool CanApprove()
        {
            // Entity companies check busy state and, when approval is required, the amount limits.
            // All other companies only check whether the Approve and Reject actions are shown. An
            // inactive company never gets the entity path, and Approve stays disabled for it.
            if (!_isCoyInactive && IsEntity())
            {
                if (_isRequireApproval)
                {
                    return IsEntityApproveValid() && _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
                }
                else
                {
                    // Without an approval requirement, this path checks only the tab's busy state,
                    // not IsApproveAndRejectVisible.
                    return _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
                }
            }
            else
            {
                return IsApproveAndRejectVisible && !_isCoyInactive;
            }            
        }

        /// <summary>
        /// Sums AmountUSD over lines that have a debit account id and maps the total to a required
        /// level from 1 to 6. A limit that is missing or 0 counts as unset. Level n is chosen when
        /// the total lies in (Limit n-1, Limit n], or is above Limit n while Limit n+1 is unset.
        /// Level 6 is chosen above Limit5 when Limit6 is set. Example: with limits 1000, 5000 and
        /// 20000 for levels 1 to 3 and Limit4 unset, totals of 7500 and 25000 both need level 3. A
        /// user at level 2 cannot approve either.
        /// </summary>
        private bool IsEntityApproveValid()
        {
            int? _approveLevel = null;

            // Without limits, lines or a summary, no level is chosen and the method returns false.
            if (_authLimitsForCoy != null &&
                _entityDataEntryTabViewModel != null && _entityDataEntryTabViewModel.DataEntry != null && _entityDataEntryTabViewModel.DataEntry.Summary != null)
            {
                var summaryAmounts = _entityDataEntryTabViewModel.DataEntry.Where(x => x.DebitAccount != null && !string.IsNullOrEmpty(x.DebitAccount.AccountId)).Sum(x => x.AmountUSD);

                // Levels are tested from highest to lowest, and the first match wins.
                if (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value != 0.0M && _authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0.0M && summaryAmounts > _authLimitsForCoy.AceJournalLimit5.Value)
                {
                    _approveLevel = 6;
                }
                else if ((_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0.0M && _authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0.0M &&
                              ((summaryAmounts > _authLimitsForCoy.AceJournalLimit4.Value && summaryAmounts <= _authLimitsForCoy.AceJournalLimit5.Value) ||
                              (summaryAmounts > _authLimitsForCoy.AceJournalLimit5.Value && (!_authLimitsForCoy.AceJournalLimit6.HasValue ||
                                (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value == 0.0M))))))
                {
                    _approveLevel = 5;
                }
                else if ((_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0.0M && _authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0.0M &&
                    ((summaryAmounts > _authLimitsForCoy.AceJournalLimit3.Value && summaryAmounts <= _authLimitsForCoy.AceJournalLimit4.Value) ||
                    (summaryAmounts > _authLimitsForCoy.AceJournalLimit4.Value && (!_authLimitsForCoy.AceJournalLimit5.HasValue ||
                    (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value == 0.0M))))))
                {
                    _approveLevel = 4;
                }
                else if ((_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0.0M && _authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0.0M &&
                    ((summaryAmounts > _authLimitsForCoy.AceJournalLimit2.Value && summaryAmounts <= _authLimitsForCoy.AceJournalLimit3.Value) ||
                    (summaryAmounts > _authLimitsForCoy.AceJournalLimit3.Value && (!_authLimitsForCoy.AceJournalLimit4.HasValue ||
                    (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value == 0.0M))))))
                {
                    _approveLevel = 3;
                }
                else if ((_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0.0M && _authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0.0M &&
                    ((summaryAmounts > _authLimitsForCoy.AceJournalLimit1.Value && summaryAmounts <= _authLimitsForCoy.AceJournalLimit2.Value) ||
                    (summaryAmounts > _authLimitsForCoy.AceJournalLimit2.Value && (!_authLimitsForCoy.AceJournalLimit3.HasValue ||
                    (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value == 0.0M))))))
                {
                    _approveLevel = 2;
                }
                else if (_authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0.0M &&
                    ((summaryAmounts <= _authLimitsForCoy.AceJournalLimit1.Value) ||
                    (summaryAmounts > _authLimitsForCoy.AceJournalLimit1.Value && (!_authLimitsForCoy.AceJournalLimit2.HasValue ||
                    (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value == 0.0M)))))
                {
                    _approveLevel = 1;
                }
            }

            // The user's level must be at least the required level. The actions must also be shown
            // and the company active.
            return _approveLevel.HasValue && _userMaxAuthLimit >= _approveLevel.Value && IsApproveAndRejectVisible && !_isCoyInactive;
        }

        /// <summary>
        /// Requires _parameterPassed to be non-null. Missing company details count as non-entity.
        /// </summary>
        bool IsEntity()
        {
            return _parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
        }

        /// <summary>
        /// Cleans up and drops each child tab, the selected voucher and the resolved parameter,
        /// then calls the base cleanup last. Because the commands are nulled, the getters would
        /// build fresh ones on next access.
        /// </summary>
        public override void Cleanup()
        {
            _approveCommand = null;
            _rejectCommand = null;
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

            if (lastSelected != null)
            {
                lastSelected.Cleanup();
                lastSelected = null;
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
            
            actions = null;

            base.Cleanup();
        }
    }
}
