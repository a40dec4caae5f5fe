/*
 * Backs a dialog that shows one entity general-ledger transaction and, when permitted, lets the
 * user edit its texts and auxiliary codes and save it back. Refresh takes a settings dictionary
 * from the caller and loads the company's additional info, the read-only auxiliary descriptions
 * and the transaction itself, mapping stored pay type, pay method and journal codes to enums.
 * Several editability properties combine security keys, the CanEdit flag, the company's inactive
 * flag and a cut-off date, and are re-raised once loading ends. Save validates, trims the free
 * texts, copies auxiliaries into the entity when the auxiliary editor is not in use, calls the
 * save service and closes the dialog. Each service call runs between AddIsBusy and RemoveIsBusy
 * under a cancellation token that is released and recreated before use.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    #region namespace

    using GalaSoft.MvvmLight.Command;

    using System;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Ledger.Model;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;

    #endregion namespace

    /// <summary>
    /// The base constructor receives two empty strings and null; NavigationContext, VMService,
    /// Title and the busy and cancellation helpers used below are not declared here and so come
    /// from BaseNavigationViewModel.
    /// </summary>
    public class EntityTransactionEditDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Nullable, but Refresh and IsTextEditable read CanEdit.Value, so the caller must pass a
        /// bool under the canEdit key.
        /// </summary>
        private bool? _canEdit;
        private GeneralLedgerTransactionResponseViewModel _transactionVM;
        private string _baseCurrency;
        private string _localCurrency;
        private bool _isExceptionalCostChecked;
        private List<AuxiliaryCodeDetail> _auxiliaryCodes;
        private InvoicePaymentTypeEnum? _paymentType;
        private AccountsPaymentMethod? _paymentMethod;
        private AuxiliariesReadOnlyViewModel _auxiliaryReadOnly;
        private JournalType? _journalType;

        /// <summary>
        /// Callback from the caller's dictionary; it runs only after a successful save, and its
        /// presence also decides whether the success alert is shown.
        /// </summary>
        private Action _saveExecuted;

        //Accounting Company Details
        private string _coyId;

        //Ledger Trans Id
        private string _gltId;

        private bool? _isJournalType;

        private AccCompanyDetail _accountingCompanyDetails;

        /// <summary>
        /// Set by GetCoyAdditionalInfo; auxiliaries can be edited only for transactions dated
        /// strictly after this day, and a null value disables auxiliary editing.
        /// </summary>
        private DateTime? _cutoffDate;

        /// <summary>
        /// The earlier of today plus 18 months and the cut-off date plus the configured threshold
        /// days; null when the company has no explicit general-ledger cut-off date.
        /// </summary>
        private DateTime? _allowedDate;

        private RelayCommand _saveCommand;

        #endregion Fields

        #region Public Properties

        public bool? CanEdit
        {
            get { return _canEdit; }
            set { Set(() => CanEdit, ref _canEdit, value); }
        }

        public GeneralLedgerTransactionResponseViewModel TransactionVM
        {
            get
            {
                return _transactionVM;
            }
            set
            {
                Set(() => TransactionVM, ref _transactionVM, value);
            }
        }

        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set { Set<string>(() => BaseCurrency, ref _baseCurrency, value); }
        }

        public string LocalCurrency
        {
            get { return _localCurrency; }
            set { Set<string>(() => LocalCurrency, ref _localCurrency, value); }
        }

        /// <summary>
        /// The assigned value is ignored: the field becomes false only when the loaded entity has
        /// an empty GltExcptCost, and true otherwise, including when no transaction is loaded yet.
        /// The constructor and Refresh write the field directly when they need false without this
        /// check.
        /// </summary>
        public bool IsExceptionalCostChecked
        {
            get { return _isExceptionalCostChecked; }
            set
            {
                //Condition added  to check exceptional cost check box for journal type
                if (TransactionVM != null && TransactionVM.Entity != null && string.IsNullOrEmpty(TransactionVM.Entity.GltExcptCost))
                    Set(() => IsExceptionalCostChecked, ref _isExceptionalCostChecked, false);
                else
                    Set(() => IsExceptionalCostChecked, ref _isExceptionalCostChecked, true);
            }
        }

        public List<AuxiliaryCodeDetail> AuxiliaryCodes
        {
            get
            {
                return _auxiliaryCodes;
            }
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
            set { Set(ref _auxiliaryReadOnly, value, "AuxiliaryReadOnly"); }
        }

        public JournalType? JournalType
        {
            get { return _journalType; }
            set { Set(() => JournalType, ref _journalType, value); }
        }

        public bool? IsJournalType
        {
            get { return _isJournalType; }
            set { Set(() => IsJournalType, ref _isJournalType, value); }
        }

        /// <summary>
        /// True only when the user holds this Ledger security key, CanEdit is true, company details
        /// were passed in, and CoyInactive converts to false; a CoyInactive of 1 makes every text
        /// read-only.
        /// </summary>
        public bool IsTextEditable
        {
            get { return (VMService.ModuleService.GetSecurityKey("Ledger", "8808013E-4769-44D7-97EF-4A1F61015E8C").Permission && (CanEdit.Value && _accountingCompanyDetails != null && !Convert.ToBoolean(_accountingCompanyDetails.CoyInactive))); }
        }

        /// <summary>
        /// Adds to IsTextEditable a lock for FromRev and ToRev journals; a null JournalType passes,
        /// so an unmapped journal code keeps the drill-down text editable.
        /// </summary>
        public bool IsDrillDownTextEditable
        {
            get { return (IsTextEditable && (JournalType != EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.FromRev && JournalType != EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.ToRev)); }
        }

        /// <summary>
        /// Uses a different security key from IsTextEditable and checks CanEdit.HasValue before
        /// reading it. It also needs an available auxiliary, a known cut-off date and a transaction
        /// date strictly later than it: a transaction on the cut-off day itself is not editable,
        /// one dated the next day is.
        /// </summary>
        public bool IsAuxEditable
        {
            get
            {
                return CanEdit.HasValue && CanEdit.Value && VMService.ModuleService.GetSecurityKey("Ledger", "2A42B163-7DD2-4452-9C79-0B4D4E77D3C3").Permission
                    && (AuxiliaryReadOnly != null ? AuxiliaryReadOnly.IsAnyAuxiliaryAvailable : false)
                    && _cutoffDate.HasValue && TransactionVM != null
                    && TransactionVM.GltDateTran > _cutoffDate.Value;
            }
        }

        /// <summary>
        /// Created on first access; CanSave gates execution, and RaiseCommandChanges re-evaluates
        /// it only once it exists.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Starts with CanEdit false; in design mode it fills a sample transaction and currencies
        /// so the view shows populated fields without any service call.
        /// </summary>
        public EntityTransactionEditDialogViewModel()
            : base("", "", null)
        {
            CanEdit = false;
            if (IsInDesignMode)
            {
                CanEdit = false;
                var currentEntity = new Contracts.Custom.Accounts.GeneralLedgerTransactionResponse();
                BaseCurrency = "EUR";
                LocalCurrency = "EUR";
                currentEntity.CoyId = "SONA";
                currentEntity.VoucherNo = "160001GL";
                currentEntity.AccId = "310100";
                currentEntity.GltContra = "No Contra";
                currentEntity.GltDateTran = DateTime.Parse("2016/04/19");
                currentEntity.GltDateEntered = DateTime.Parse("2016/04/19");
                currentEntity.GltCreatedBy = "DEMOUSR";
                currentEntity.GltUpdatedOn = DateTime.Parse("2016/04/19");
                currentEntity.GltUpdatedBy = "DEMOUSR";
                currentEntity.GltAmountOrig = 120000.5m;
                currentEntity.CurId = "USD";
                currentEntity.GltOrigCurr = "USD";
                currentEntity.GltAmountBase = 118500.25m;
                currentEntity.GltAmountLocal = 118500.25m;
                currentEntity.GltAmountBaseUsd = 120000.5m;
                currentEntity.GltAmountBaseEuro = 118500.25m;
                currentEntity.GltRef = "Testing the reference Text";
                currentEntity.GltText = "Testing the ledger Text";
                currentEntity.GltOrder = "Testing the drill down Text";
                currentEntity.CmpName = "Example Trading Ltd";
                currentEntity.GltPaymethod = "C";
                currentEntity.GltPayType = "T";
                currentEntity.GltPayrunno = "120021";
                currentEntity.GltPayNoteNum = "Example Trading  1251014";
                currentEntity.GltDateCleared = DateTime.Parse("2016/04/21");
                TransactionVM = new GeneralLedgerTransactionResponseViewModel(currentEntity, NavigationContext, false);
                // Written directly because the setter would derive the value from the sample's
                // GltExcptCost; the change is then raised by hand.
                _isExceptionalCostChecked = false;
                IsJournalType = true;
                RaisePropertyChanged(() => IsExceptionalCostChecked);

            }
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Does nothing for a null parameter. A parameter that is not a dictionary skips the
        /// settings block but still runs the loads below, using the id and flags left by earlier
        /// calls.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> items = parameter as Dictionary<string, object>;
                    // The dictionary indexer throws when a key is missing, so the caller must
                    // supply all five keys; values of the wrong type become null through the as
                    // casts.
                    _saveExecuted = items["saveExecutedAction"] as Action;
                    CanEdit = items["canEdit"] as bool?;
                    _gltId = items["GltId"] as string;
                    IsJournalType = items["isJournalType"] as bool?;
                    _accountingCompanyDetails = items["AccountingCompanyDetails"] as AccCompanyDetail;
                    if (_accountingCompanyDetails != null)
                    {
                        // Awaited before the editability checks below, because it sets _cutoffDate
                        // for IsAuxEditable and refreshes CoyInactive for IsTextEditable.
                        await GetCoyAdditionalInfo();
                        BaseCurrency = _accountingCompanyDetails.CoyCurr;
                        LocalCurrency = _accountingCompanyDetails.CoyLocalCurr;
                    }
                }
                Title = CanEdit.Value ? "Edit Transaction Details" : "View Transaction Details";
                _isExceptionalCostChecked = false;
                // Rebuilt on every refresh for the current transaction id, so descriptions from an
                // earlier transaction are not reused.
                AuxiliaryReadOnly = new AuxiliariesReadOnlyViewModel(_gltId, NavigationContext, null, AccountingCompanyType.Entity);

                // One token covers both loads below; a cancellation is swallowed so the method
                // still reaches RemoveIsBusy and the property updates with whatever was loaded.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    await AuxiliaryReadOnly.GetDescriptions();
                }
                catch (OperationCanceledException)
                {
                }

                GeneralLedgerTransactionResponse data = null;
                try
                {
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityLedgerTransactionDetailById(_gltId, token);
                    if (data != null)
                    {
                        if (!string.IsNullOrEmpty(data.GltPayType))
                        {
                            // Each stored code is translated to an enum member name by EnumsHelper
                            // and then parsed; an empty code or a code with no matching member
                            // leaves the previous PaymentType, PaymentMethod or JournalType in
                            // place.
                            string payType = EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoicePaymentTypeEnum), data.GltPayType);
                            if (!string.IsNullOrEmpty(payType))
                            {
                                PaymentType = (InvoicePaymentTypeEnum)Enum.Parse(typeof(InvoicePaymentTypeEnum), payType);
                            }
                        }
                        if (!string.IsNullOrEmpty(data.GltPaymethod))
                        {
                            string payMethod = EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountsPaymentMethod), data.GltPaymethod);
                            if (!string.IsNullOrEmpty(payMethod))
                            {
                                PaymentMethod = (AccountsPaymentMethod)Enum.Parse(typeof(AccountsPaymentMethod), payMethod);
                            }
                        }
                        if (!string.IsNullOrEmpty(data.JrnType))
                        {
                            string journalType = EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), data.JrnType);
                            if (!string.IsNullOrEmpty(journalType))
                            {
                                JournalType = (JournalType)Enum.Parse(typeof(JournalType), journalType);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // When nothing was loaded, because of cancellation or a null result, TransactionVM
                // keeps its previous value.
                if (data != null)
                {
                    TransactionVM = new GeneralLedgerTransactionResponseViewModel(data, NavigationContext, false);
                    // The setter derives its value from GltExcptCost anyway, so this expression
                    // and the setter agree.
                    IsExceptionalCostChecked = string.IsNullOrEmpty(TransactionVM.Entity.GltExcptCost) ? false : true;

                    // Any property change on the loaded transaction re-evaluates SaveCommand
                    // through OnEntityContentsChanged.
                    TransactionVM.PropertyChanged += OnEntityContentsChanged;
                }

                // These getters have no backing fields, so the view learns of new values only
                // through these explicit notifications, after company info and transaction data
                // are in place.
                RaisePropertyChanged(() => IsTextEditable);
                RaisePropertyChanged(() => IsAuxEditable);
                RaisePropertyChanged(() => IsDrillDownTextEditable);

                // The editable auxiliary lookups are built only when IsAuxEditable holds, seeded
                // with the values currently shown read-only and wired to TransactionVM.AuxChanged.
                if (IsAuxEditable)
                {
                    var auxAccountDetail = new DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount()
                    {
                        AccountId = TransactionVM.AccId,
                        Auxiliary = new DataServices.Shared.Contracts.Accounts.AuxiliaryDetail()
                        {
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
                        }
                    };
                    TransactionVM.AuxiliaryEditable = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, auxAccountDetail, AuxiliaryReadOnly.Flags, NavigationContext, TransactionVM.AuxChanged, null, true);
                    // Validation rules are added after AuxiliaryEditable is assigned so they can
                    // refer to the new editor.
                    TransactionVM.AddAuxiliaryValidationRules();

                    try
                    {
                        await TransactionVM.AuxiliaryEditable.GetAuxiliaries();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }

                // Runs after every load step has set values on TransactionVM.
                if (TransactionVM != null)
                    TransactionVM.SetStartMarkDirty();

                // Balances the AddIsBusy before the loads; RaiseCommandChanges then re-evaluates
                // Save now that TransactionVM may be set.
                RemoveIsBusy();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Refreshes this dialog's save command before the base class raises its own command
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Subscribed to TransactionVM.PropertyChanged in Refresh, so every edit re-checks whether
        /// Save can run.
        /// </summary>
        private void OnEntityContentsChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Auxiliary validity counts only when the auxiliary editor is in use; otherwise isAuxValid
        /// is true and only TransactionVM.Validate decides.
        /// </summary>
        protected async void Save()
        {
            bool isAuxValid = !IsAuxEditable || TransactionVM.CheckAuxiliaryValid();

            if (TransactionVM.Validate() && isAuxValid)
            {

                // Reference, ledger text and drill-down text are trimmed before saving; null
                // values are left as they are.
                if (TransactionVM.GltRef != null)
                {
                    TransactionVM.GltRef = TransactionVM.GltRef.Trim();
                }
                if (TransactionVM.GltText != null)
                {
                    TransactionVM.GltText = TransactionVM.GltText.Trim();
                }
                if (TransactionVM.GltOrder != null)
                {
                    TransactionVM.GltOrder = TransactionVM.GltOrder.Trim();
                }
                // When the editor is not in use, the read-only auxiliary values are copied into
                // the entity's auxiliary fields so the saved record carries them, for example
                // GroupId into GltAuxVessel and ExpenseId into GltSeasonal.
                if (!IsAuxEditable && TransactionVM != null && TransactionVM.Entity != null && AuxiliaryReadOnly != null && AuxiliaryReadOnly.AuxiliaryDetailsResult != null)
                {
                    TransactionVM.Entity.GltClaims = AuxiliaryReadOnly.AuxiliaryDetailsResult.ClaimsId;
                    TransactionVM.Entity.GltAuxGen1 = AuxiliaryReadOnly.AuxiliaryDetailsResult.DepartmentId;
                    TransactionVM.Entity.GltAuxgen2 = AuxiliaryReadOnly.AuxiliaryDetailsResult.EmployeeId;
                    TransactionVM.Entity.GltAuxgen3 = AuxiliaryReadOnly.AuxiliaryDetailsResult.ProjectId;
                    TransactionVM.Entity.GltAuxVessel = AuxiliaryReadOnly.AuxiliaryDetailsResult.GroupId;
                    TransactionVM.Entity.GltSeasonal = AuxiliaryReadOnly.AuxiliaryDetailsResult.ExpenseId;
                    TransactionVM.Entity.GltNationality = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux7Id;
                    TransactionVM.Entity.GltRank = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux8Id;
                    TransactionVM.Entity.AuoShortCode = AuxiliaryReadOnly.AuxiliaryDetailsResult.Aux9Id;
                    TransactionVM.Entity.GltVessel = AuxiliaryReadOnly.AuxiliaryDetailsResult.EntityVesselId;
                    TransactionVM.Entity.GltHfmc1 = AuxiliaryReadOnly.AuxiliaryDetailsResult.Hfmc1ShortCode;
                    TransactionVM.Entity.GltHfmc3 = AuxiliaryReadOnly.AuxiliaryDetailsResult.Hfmc3ShortCode;
                }

                // A fresh token for the save call; a cancellation leaves result null.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                DataServices.Shared.Contracts.UpdateResponse<bool> result = null;

                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.SaveEntityGLTransaction(TransactionVM.Entity, token);
                }

                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A failed or cancelled save leaves the dialog open and shows no message.
                if (result != null && result.OperationSuccess)
                {
                    // The confirmation alert and the callback run only when the caller passed a
                    // callback; the dialog closes after any successful save.
                    if (_saveExecuted != null)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Confirmation, "Transaction details saved successfully.");
                        _saveExecuted();
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                // Only invalid auxiliary details produce an alert here; other validation failures
                // show none from this method.
                if (IsAuxEditable && !TransactionVM.CheckAuxiliaryValid())
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, Messages.ImproperAuxiliaryDetails);
                }
            }
        }

        /// <summary>
        /// Save needs a navigation context, a loaded transaction and a dirty navigation state;
        /// without a context it is never enabled.
        /// </summary>
        protected bool CanSave()
        {
            if (NavigationContext != null)
            {
                return TransactionVM != null && NavigationContext.IsDirty;
            }
            return false;
        }

        /// <summary>
        /// Fetches the company's additional info and derives the cut-off date, allowed date and
        /// inactive flag from it; Refresh awaits it before reading currencies.
        /// </summary>
        private async System.Threading.Tasks.Task GetCoyAdditionalInfo()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            Contracts.Custom.Accounts.AccountingCompanyDetail newEntity = null;
            AddIsBusy();
            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(_accountingCompanyDetails.CoyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (newEntity != null)
            {
                // Prefers the explicit general-ledger cut-off date with its time removed; without
                // one, the day before management start is used; with neither, the cut-off stays
                // null.
                _cutoffDate = newEntity.GeneralLedgerCutOffDate?.Date ?? newEntity.ManagementStartDate?.AddDays(-1);
                if (_accountingCompanyDetails.VesselManagementDetail != null && _accountingCompanyDetails.VesselManagementDetail.Any())
                    _accountingCompanyDetails.VesselManagementDetail[0].WelnerenManageStart = newEntity.ManagementStartDate;

                // Cut-off date plus the threshold days from global settings; null when the cut-off
                // is null.
                var allowedThresholdDaysDate = _cutoffDate?.AddDays(VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);

                // The allowed date is set only for an explicit cut-off date; a cut-off derived
                // from management start leaves it null.
                if (_cutoffDate != null && allowedThresholdDaysDate != null && newEntity.GeneralLedgerCutOffDate != null)
                {
                    var dateFor18Months = DateTime.Now.Date.AddMonths(18);

                    // Whichever is earlier wins: if the cut-off plus threshold days falls after
                    // today plus 18 months, the 18-month date is used.
                    _allowedDate = (dateFor18Months < allowedThresholdDaysDate) ? dateFor18Months : allowedThresholdDaysDate;
                }
                else
                {
                    _allowedDate = default(DateTime?);
                }

                // The refreshed inactive flag is stored as a byte on the shared company details
                // and read by IsTextEditable.
                _accountingCompanyDetails.CoyInactive = Convert.ToByte(newEntity.IsInactive);
            }
        }

        /// <summary>
        /// Cleans up the transaction view model before dropping it, clears the auxiliary code list
        /// and releases the company details, then lets the base class clean up last.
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
                AuxiliaryCodes.Clear();
                AuxiliaryCodes = null;
            }
            if (_accountingCompanyDetails != null)
            {
                _accountingCompanyDetails = null;
            }
            base.Cleanup();
        }

        #endregion Private Methods
    }
}
