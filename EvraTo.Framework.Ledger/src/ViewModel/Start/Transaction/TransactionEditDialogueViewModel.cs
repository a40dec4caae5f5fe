/*
 * Backs a dialog that shows one general ledger transaction and, when allowed, lets the user edit
 * and save it. Refresh takes a dictionary from the caller, loads company settings, the transaction
 * and its auxiliary descriptions from the accounts service, and works out whether the text and
 * auxiliary fields are editable. Edits raised by the wrapped transaction set a shared change flag
 * that enables SaveCommand. Save validates, trims the free-text fields, sends the entity back and
 * then runs the caller's callback and closes. Refresh must finish before Save, because Save relies
 * on the company type and wrapper that Refresh sets.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    public class TransactionEditDialogueViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set true by OnEntityContentsChanged and reset at the end of Refresh; CanSave returns it,
        /// so Save stays disabled until the loaded transaction is changed.
        /// </summary>
        private bool _isChanged = false;
        /// <summary>
        /// Read with .Value in IsTextEditable, Refresh and elsewhere, so it must hold a value; the
        /// constructor sets false and Refresh copies it from the caller's "canEdit" entry.
        /// </summary>
        private bool? _canEdit;

        private TransactionViewModelWrapper _transactionVM;
        private string _baseCurrency;
        private string _localCurrency;
        private bool _isExceptionalCostChecked;

        private List<AuxiliaryCodeDetail> _auxiliaryCodes;
        private InvoicePaymentTypeEnum? _paymentType;
        private AccountsPaymentMethod? _paymentMethod;
        private AuxiliariesReadOnlyViewModel _auxiliaryReadOnly;
        private Action _saveExecuted;
        /// <summary>
        /// Chooses which security key IsTextEditable checks, gates IsAuxEditable and is passed to
        /// the auxiliary view models and validation rules.
        /// </summary>
        private AccountingCompanyType? _coyType;
        private bool? _isJournalType;
        private AccCompanyDetail _accountingCompanyDetails;
        /// <summary>
        /// Filled by GetCoyAdditionalInfo; only transactions dated strictly after it can have their
        /// auxiliaries edited.
        /// </summary>
        private DateTime? _cutoffDate;
        /// <summary>
        /// Upper bound derived from the cutoff plus a threshold, capped at 18 months from today;
        /// set by GetCoyAdditionalInfo.
        /// </summary>
        private DateTime? _allowedDate;

        #region Accessors

        public bool? CanEdit
        {
            get { return _canEdit; }
            set
            {
                Set(() => CanEdit, ref _canEdit, value);
            }
        }
        public TransactionViewModelWrapper TransactionVM
        {
            get { return _transactionVM; }
            set
            {
                Set(() => TransactionVM, ref _transactionVM, value);
            }
        }

        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set
            {
                Set(() => BaseCurrency, ref _baseCurrency, value);
            }
        }

        public string LocalCurrency
        {
            get { return _localCurrency; }
            set
            {
                Set(() => LocalCurrency, ref _localCurrency, value);
            }
        }

        /// <summary>
        /// The flag is derived from the entity, not from the assigned value: a non-empty
        /// GltExcptCost gives true, an empty or null one gives false.
        /// </summary>
        public bool IsExceptionalCostChecked
        {
            get { return _isExceptionalCostChecked; }
            set
            {
                // TransactionVM must be set before this setter runs, since it reads the wrapped
                // entity.
                if (string.IsNullOrEmpty(TransactionVM.Entity.GltExcptCost))
                {
                    Set(() => IsExceptionalCostChecked, ref _isExceptionalCostChecked, false);
                }
                else
                {
                    Set(() => IsExceptionalCostChecked, ref _isExceptionalCostChecked, true);
                }
            }
        }

        public List<AuxiliaryCodeDetail> AuxiliaryCodes
        {
            get { return _auxiliaryCodes; }
            private set
            {
                Set(ref _auxiliaryCodes, value, "AuxiliaryCodes");
            }
        }

        public InvoicePaymentTypeEnum? PaymentType
        {
            get
            {
                return _paymentType;
            }
            set
            {
                Set(() => PaymentType, ref _paymentType, value);
            }
        }

        public AccountsPaymentMethod? PaymentMethod
        {
            get
            {
                return _paymentMethod;
            }
            set
            {
                Set(() => PaymentMethod, ref _paymentMethod, value);
            }
        }

        public AuxiliariesReadOnlyViewModel AuxiliaryReadOnly
        {
            get { return _auxiliaryReadOnly; }
            set
            {
                Set(ref _auxiliaryReadOnly, value, "AuxiliaryReadOnly");
            }
        }

        public bool? IsJournalType
        {
            get { return _isJournalType; }
            set
            {
                Set(() => IsJournalType, ref _isJournalType, value);
            }
        }

        /// <summary>
        /// Not raised by any setter, so Refresh notifies it explicitly once company details and
        /// CanEdit are loaded.
        /// </summary>
        public bool IsTextEditable
        {
            get
            {
                // A Management company is checked against one Ledger security key and every other
                // company type against a second key.
                var result = ((_coyType == AccountingCompanyType.Management) ? 
                    VMService.ModuleService.GetSecurityKey("Ledger", "8808013E-4769-44D7-97EF-4A1F61015E8C").Permission :
                    VMService.ModuleService.GetSecurityKey("Ledger", "EB73BA2D-5CCC-416F-BFAF-28FB237AED87").Permission);
                // Text is editable only when that permission is granted, CanEdit is true, company
                // details are present and the company's CoyInactive byte converts to false (zero).
                return (result && CanEdit.Value && _accountingCompanyDetails != null && !Convert.ToBoolean(_accountingCompanyDetails.CoyInactive));
            }
        }
        public bool IsAuxEditable
        {
            get
            {
                // Auxiliaries can be edited only for Management companies that also hold a
                // separate Ledger permission.
                var result = (_coyType == AccountingCompanyType.Management && VMService.ModuleService.GetSecurityKey("Ledger", "2A42B163-7DD2-4452-9C79-0B4D4E77D3C3").Permission);
                // The transaction date must be strictly later than the cutoff: with a cutoff on
                // the 9th, a transaction on the 10th qualifies and one on the 9th does not. It is
                // also false while no auxiliaries are available or no cutoff is known.
                return (result && AuxiliaryReadOnly != null && AuxiliaryReadOnly.IsAnyAuxiliaryAvailable && _cutoffDate.HasValue && TransactionVM != null && TransactionVM.GltDateTran > _cutoffDate.Value);
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// Created lazily on first read of SaveCommand, so it can be null until the view binds to
        /// it.
        /// </summary>
        GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Save runs only while CanSave reports pending changes.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }

        #endregion

        /// <summary>
        /// Empty strings are passed to the base constructor; the real title is set later in
        /// Refresh.
        /// </summary>
        public TransactionEditDialogueViewModel()
            : base(string.Empty, string.Empty)
        {
            // CanEdit is given a value here so that IsTextEditable and Refresh can read
            // CanEdit.Value before the caller's value arrives.
            CanEdit = false;

            // The designer gets a fixed sample transaction and currencies so bindings show data;
            // none of this runs at run time.
            if (IsInDesignMode)
            {
                CanEdit = false;
                GeneralLedgerTransactionDetail transaction = new GeneralLedgerTransactionDetail();

                BaseCurrency = "EUR";
                LocalCurrency = "EUR";
                transaction.CoyId = "SONA";
                transaction.GltVoucher = "160001GL";
                transaction.AccId = "310100";
                transaction.GltContra = "No Contra";
                transaction.GltDateTran = DateTime.Parse("2016/04/19");
                transaction.GltDateEntered = DateTime.Parse("2016/04/19");

                transaction.GltAmountOrig = 120000.5m;
                transaction.CurId = "USD";
                transaction.GltAmountBase = 118500.25m;

                transaction.GltAmountLocal = 118500.25m;

                transaction.GltAmountBaseUsd = 120000.5m;

                transaction.GltAmountBaseEuro = 118500.25m;
                transaction.GltRef = "Testing the reference Text";

                transaction.GltText = "Testing the ledger Text";

                transaction.GltOrder = "Testing the drill down Text";
                transaction.Company = new AccountCompanyDetail();
                transaction.Company.CmpName = "New British Purchasing Company";

                transaction.GltPaymethod = "C";

                transaction.GltPayType = "T";

                transaction.GltPayrunno = "120021";

                transaction.GltPayNoteNum = "New British  1251014";
                transaction.GltDateCleared = DateTime.Parse("2016/04/21");
                transaction.JournalType = new JournalTypeDetail();
                transaction.JournalType.JrnDesc = "Purchase";
                TransactionVM = new TransactionViewModelWrapper(transaction, this.NavigationContext);
                // The backing field is set directly because the setter would derive the flag from
                // the sample's empty GltExcptCost; the change is then announced by hand.
                _isExceptionalCostChecked = false;
                IsJournalType = true;
                RaisePropertyChanged(() => IsExceptionalCostChecked);
            }
        }

        /// <summary>
        /// Loading runs in this order: caller's values, company settings, wrapper, auxiliary
        /// descriptions, a fresh copy of the transaction, payment enums, editability and finally
        /// auxiliary lookups. A null parameter leaves the dialog unchanged.
        /// </summary>
        protected override async void Refresh(Object parameter)
        {
            if (parameter != null)
            {
                GeneralLedgerTransactionDetail transaction = null;

                if (parameter is Dictionary<string, object>)
                {
                    // The dictionary must hold all six keys read below, because the indexer throws
                    // on a missing key; a value of the wrong type becomes null through "as".
                    var inputParameter = parameter as Dictionary<string, object>;

                    transaction = inputParameter["transaction"] as GeneralLedgerTransactionDetail;
                    _saveExecuted = inputParameter["saveExecutedAction"] as Action;
                    CanEdit = inputParameter["canEdit"] as bool?;
                    _coyType = inputParameter["coyType"] as AccountingCompanyType?;
                    IsJournalType = inputParameter["isJournalType"] as bool?;
                    _accountingCompanyDetails = inputParameter["AccountingCompanyDetails"] as AccCompanyDetail;
                    if (_accountingCompanyDetails != null)
                    {
                        // Awaited before the currencies are copied and before editability is
                        // computed, because it sets the cutoff date and refreshes the company's
                        // inactive flag that IsTextEditable reads.
                        await GetCoyAdditionalInfo();                      
                    }
                    BaseCurrency = _accountingCompanyDetails.CoyCurr;
                    LocalCurrency = _accountingCompanyDetails.CoyLocalCurr;
                }
                // With CanEdit true the title is "Edit Transaction Details", otherwise "View
                // Transaction Details".
                Title = CanEdit.Value ? "Edit Transaction Details" : "View Transaction Details";
                TransactionVM = new TransactionViewModelWrapper(transaction, this.NavigationContext);
                // Cleared without notification; the real value is set after the transaction is
                // reloaded below.
                _isExceptionalCostChecked = false;

                // Built from the transaction passed in by the caller, before the fresh copy is
                // fetched, so descriptions are looked up by that GltId.
                AuxiliaryReadOnly = new AuxiliariesReadOnlyViewModel(TransactionVM.Entity.GltId, base.NavigationContext, null, _coyType.Value);
                // Any earlier pending load is released before a new token is made for this one;
                // the busy marker added next is removed after the auxiliary lookups finish.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                this.AddIsBusy();

                try
                {
                    // Loads AuxiliaryDetailsResult and availability, which IsAuxEditable and the
                    // lookup editor below depend on; a cancelled load is ignored and loading
                    // continues.
                    await AuxiliaryReadOnly.GetDescriptions();
                }
                catch (OperationCanceledException) { }

                GeneralLedgerTransactionDetail newEntity = null;
                try
                {
                    // Fetches the stored copy of the transaction by id; cancellation leaves
                    // newEntity null.
                    newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerTransactionDetailById(TransactionVM.Entity.GltId, token);
                }
                catch (OperationCanceledException) { }

                if (newEntity != null)
                {
                    // The stored payment type key is mapped to an InvoicePaymentTypeEnum member
                    // name and parsed. An empty key or one with no matching member leaves
                    // PaymentType as it was.
                    if (!string.IsNullOrEmpty(newEntity.GltPayType))
                    {
                        string payTypeEnumValue = EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoicePaymentTypeEnum), newEntity.GltPayType);
                        if (!string.IsNullOrEmpty(payTypeEnumValue))
                        {
                            PaymentType = (InvoicePaymentTypeEnum)Enum.Parse(typeof(InvoicePaymentTypeEnum), payTypeEnumValue);
                        }
                    }

                    if (!string.IsNullOrEmpty(newEntity.GltPaymethod))
                    {
                        // Same mapping for the payment method: a key with no matching
                        // AccountsPaymentMethod member leaves PaymentMethod unchanged.
                        string payMethodEnumValue = EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountsPaymentMethod), newEntity.GltPaymethod);
                        if (!string.IsNullOrEmpty(payMethodEnumValue))
                        {
                            PaymentMethod = (AccountsPaymentMethod)Enum.Parse(typeof(AccountsPaymentMethod), payMethodEnumValue);
                        }
                    }
                }

                if (TransactionVM != null)
                {
                    // The wrapper is replaced with the freshly loaded entity. If that load was
                    // cancelled, newEntity is null and the current wrapper is kept.
                    if (newEntity != null)
                        TransactionVM = new TransactionViewModelWrapper(newEntity, this.NavigationContext);

                    // Goes through the setter, which recomputes the flag from the reloaded
                    // entity's GltExcptCost and notifies the view.
                    IsExceptionalCostChecked = !string.IsNullOrEmpty(TransactionVM.Entity.GltExcptCost);
                    // Subscribed only after the wrapper is final, so edits to this wrapper mark
                    // the dialog as changed.
                    TransactionVM.PropertyChanged += this.OnEntityContentsChanged;
                }

                // Both editability flags are announced here because they depend on values loaded
                // above.
                RaisePropertyChanged(() => IsTextEditable);
                RaisePropertyChanged(() => IsAuxEditable);
                // Re-evaluated against the reloaded transaction date and the loaded auxiliary
                // availability.
                if (IsAuxEditable)
                {
                    // The lookup editor is seeded with the company id, the transaction's account
                    // and a copy of every auxiliary id and short code shown read-only, together
                    // with the read-only flags and the wrapper's AuxChanged callback.
                    TransactionVM.AuxiliaryEditable = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, new GeneralLedgerVoucherAccount() { AccountId = TransactionVM.AccId, Auxiliary = new AuxiliaryDetail() {
                                                                                                                                                                    General1Id = AuxiliaryReadOnly.AuxiliaryDetailsResult.General1Id,
                                                                                                                                                                    General3Id = AuxiliaryReadOnly.AuxiliaryDetailsResult.General3Id,
                                                                                                                                                                    ClaimsId = AuxiliaryReadOnly.AuxiliaryDetailsResult.ClaimsId,
                                                                                                                                                                    NationalityId = AuxiliaryReadOnly.AuxiliaryDetailsResult.NationalityId,
                                                                                                                                                                    CrewRankId = AuxiliaryReadOnly.AuxiliaryDetailsResult.CrewRankId,
                                                                                                                                                                    SeasonalId = AuxiliaryReadOnly.AuxiliaryDetailsResult.SeasonalId,
                                                                                                                                                                    VesselManagementId = AuxiliaryReadOnly.AuxiliaryDetailsResult.VesselManagementId,
                                                                                                                                                                    EntityVesselId = AuxiliaryReadOnly.AuxiliaryDetailsResult.EntityVesselId,
                                                                                                                                                                    DepartmentId = AuxiliaryReadOnly.AuxiliaryDetailsResult.DepartmentId,
                                                                                                                                                                    EmployeeId = AuxiliaryReadOnly.AuxiliaryDetailsResult.EmployeeId,
                                                                                                                                                                    ProjectId = AuxiliaryReadOnly.AuxiliaryDetailsResult.ProjectId,
                                                                                                                                                                    GroupId = AuxiliaryReadOnly.AuxiliaryDetailsResult.GroupId,
                                                                                                                                                                    ExpenseId = AuxiliaryReadOnly.AuxiliaryDetailsResult.ExpenseId,
                                                                                                                                                                    Hfmc1ShortCode = AuxiliaryReadOnly.AuxiliaryDetailsResult.Hfmc1ShortCode,
                                                                                                                                                                    Hfmc3ShortCode = AuxiliaryReadOnly.AuxiliaryDetailsResult.Hfmc3ShortCode,
                                                                                                                                                                    Aux7Id = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux7Id,
                                                                                                                                                                    Aux8Id = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux8Id,
                                                                                                                                                                    Aux9Id = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux9Id
                                                                                                                                                                } }, 
                                                                                                                                                AuxiliaryReadOnly.Flags, base.NavigationContext, TransactionVM.AuxChanged, null);
                    // Validation rules for the company type are added before the lookups load, so
                    // Save can check them through CheckAuxiliaryValid.
                    TransactionVM.AddAuxiliaryValidationRules(_coyType.Value);
                    try
                    {
                        // Blank auxiliaries are removed before the lookup values are fetched; a
                        // cancelled fetch leaves the editor as seeded.
                        TransactionVM.RemoveBlankAuxiliaries();
                        await TransactionVM.AuxiliaryEditable.GetAuxiliaries();
                    }
                    catch (OperationCanceledException) { }
                }
                this.RemoveIsBusy();
                // Runs after all loading, and _isChanged is reset right after, so property changes
                // raised while loading do not enable Save.
                TransactionVM.SetStartMarkDirty();
                _isChanged = false;
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Also refreshes SaveCommand's enabled state when the command has been created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Any property change on the wrapped transaction counts as a user edit and re-queries
        /// CanSave.
        /// </summary>
        private void OnEntityContentsChanged(object sender, EventArgs e)
        {
            _isChanged = true;
            RaiseCommandChanges();
        }
        
        /// <summary>
        /// Saves only when the transaction validates and, where auxiliaries are editable, they pass
        /// the company-type check; otherwise nothing is sent.
        /// </summary>
        protected async void Save()
        {
            bool isAuxValid = (!IsAuxEditable || TransactionVM.CheckAuxiliaryValid(_coyType.Value)) ? true : false ;
            if (TransactionVM.Validate() && isAuxValid) 
            {
                // Reference, text and order are trimmed before sending; null values are left null.
                if (TransactionVM.GltRef != null)
                    TransactionVM.GltRef = TransactionVM.GltRef.Trim();
                if (TransactionVM.GltText != null)
                    TransactionVM.GltText = TransactionVM.GltText.Trim();
                if (TransactionVM.GltOrder != null)
                    TransactionVM.GltOrder = TransactionVM.GltOrder.Trim();

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                this.AddIsBusy();
                UpdateResponse<bool> result = null;
                // The service takes a list, so the single edited entity is wrapped in one.
                List<GeneralLedgerTransactionDetail> listOfTransactionEntity = new List<GeneralLedgerTransactionDetail>() { TransactionVM.Entity };

                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.UpdateGLTransactions(new List<GeneralLedgerTransactionDetail>(listOfTransactionEntity), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy marker is removed whether the call succeeds, fails or is cancelled.
                    this.RemoveIsBusy();
                }

                // A cancelled call leaves result null, so the dialog stays open and the caller is
                // not told.
                if (result != null)
                {
                    // The success message and callback are shown only when the caller supplied a
                    // callback; the dialog closes either way.
                    if (_saveExecuted != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Transaction details saved successfully.");
                        _saveExecuted.Invoke();
                    }
                    this.CloseAfterSave();
                }
            }
            else if (IsAuxEditable && !TransactionVM.CheckAuxiliaryValid(_coyType.Value))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.ImproperAuxiliaryDetails);
            }
        }

        protected bool CanSave()
        {
            return this._isChanged;
        }

        /// <summary>
        /// Loads extra company settings and from them derives the cutoff date, the allowed date and
        /// the company's inactive flag. A cancelled load leaves all three unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task GetCoyAdditionalInfo()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AccountingCompanyDetail newEntity = null;
            this.AddIsBusy();
            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(_accountingCompanyDetails.CoyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (newEntity != null)
            {
                // Without a ledger cutoff, a Management company uses the day before its management
                // start, so a start on the 10th gives a cutoff on the 9th; no start date leaves
                // the cutoff null.
                if (newEntity.GeneralLedgerCutOffDate == null && _accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Management )
                {
                    _cutoffDate = (newEntity.ManagementStartDate == null) ? newEntity.ManagementStartDate : newEntity.ManagementStartDate.GetValueOrDefault().AddDays(-1);
                }
                else if(newEntity.GeneralLedgerCutOffDate == null && _accountingCompanyDetails.CoyCoyType != AccountingCompanyType.Management)
                {
                    // Other company types without a ledger cutoff use the day before the earliest
                    // WelnerenManageStart among their vessel management rows; with no rows or no
                    // start dates the cutoff stays null.
                    if( _accountingCompanyDetails.VesselManagementDetail != null && _accountingCompanyDetails.VesselManagementDetail.Any() &&
                        _accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) != null)
                        _cutoffDate = _accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart).GetValueOrDefault().AddDays(-1);
                    else
                        _cutoffDate = newEntity.GeneralLedgerCutOffDate;
                }
                else
                {
                    // When a ledger cutoff exists it is used as is, with the time of day dropped.
                    _cutoffDate = newEntity.GeneralLedgerCutOffDate.GetValueOrDefault().Date;
                }

                // Runs after the cutoff is computed, so the minimum read above still sees the old
                // start dates; only the first row is overwritten.
                if(_accountingCompanyDetails.VesselManagementDetail != null && _accountingCompanyDetails.VesselManagementDetail.Any())
                {
                    _accountingCompanyDetails.VesselManagementDetail[0].WelnerenManageStart = newEntity.ManagementStartDate;
                }
                // Non-Management companies add the vessel threshold days setting, Management
                // companies the entity threshold; with no cutoff the result stays null.
                var allowedThresholdDaysDate = _cutoffDate.HasValue ? _cutoffDate.Value.AddDays((_accountingCompanyDetails.CoyCoyType != AccountingCompanyType.Management) ? VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays : VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays) : _cutoffDate;                

                // An allowed date is kept only when the service returned a ledger cutoff. Example:
                // cutoff 20 days ago plus a 30-day threshold gives 10 days from today, which is
                // earlier than today plus 18 months and so is used.
                if (_cutoffDate.HasValue && allowedThresholdDaysDate.HasValue && newEntity.GeneralLedgerCutOffDate != null)
                {
                    DateTime dateFor18Months = DateTime.Now.Date.AddMonths(18);
                    _allowedDate = (dateFor18Months < allowedThresholdDaysDate) ? dateFor18Months : allowedThresholdDaysDate;
                }
                else
                {
                    _allowedDate = null;
                }
                
                // IsTextEditable later reads this byte through Convert.ToBoolean, so any non-zero
                // value makes the text read-only.
                _accountingCompanyDetails.CoyInactive = Convert.ToByte(newEntity.IsInactive);
            }
        }

        /// <summary>
        /// Releases the wrapper through its own Cleanup, empties the auxiliary code list and drops
        /// the company details before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (TransactionVM != null)
            {
                TransactionVM.Cleanup();
                TransactionVM = null;
            }            
            if (AuxiliaryCodes != null)
            {
                this.AuxiliaryCodes.Clear();
                this.AuxiliaryCodes = null;
            }
            if (_accountingCompanyDetails != null)
            {
                _accountingCompanyDetails = null;
            }
            base.Cleanup();
        }
    }
}
