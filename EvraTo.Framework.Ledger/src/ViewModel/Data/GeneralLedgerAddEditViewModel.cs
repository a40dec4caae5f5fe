/*
 * Holds the editable state of one general-ledger voucher line and raises property-change
 * notifications for the bound view. The state covers the debit and credit accounts with their
 * auxiliary-code panels, the voyage, the link voucher, the split flag, the transaction date and
 * the currency-entry rights. Owners construct it with callbacks for check toggling, amount
 * changes, account-currency checks, link-voucher actions and recovery totals, and the line calls
 * these as its values change. Opening the debit or credit auxiliary panel rebuilds either an
 * editable lookup or a read-only view, chosen by the edit flag fixed at construction. One
 * constructor wraps an existing detail entity and marks its values as loaded from the database,
 * while the other starts a new line and picks a default transaction date from the journal type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.RadWindowInterop;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Resource.Shared;
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {

        #region Variables
        /// <summary>
        /// Signature of the hook called with a line account and its auxiliary settings just before
        /// an editable auxiliary lookup is rebuilt for that account.
        /// </summary>
        public delegate void GetHfmAuxDetails(GeneralLedgerVoucherAccountViewModel selectedItem, EvraTo.Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel item);
        /// <summary>
        /// Optional; when it is null, the auxiliary panels are rebuilt without calling any hook.
        /// </summary>
        public GetHfmAuxDetails SetHfmDetails;
        public Action Cleandirty;
        /// <summary>
        /// Taken from the constructors' optional setRecoveryTotalAmount argument, so it can be
        /// null.
        /// </summary>
        public Action _setRecoveryTotalAmount;
        private bool _showReadOnlyDebitAux = false;
        public bool ShowReadOnlyDebitAux
        {
            get
            {
                return _showReadOnlyDebitAux;
            }
            set
            {
                Set(ref _showReadOnlyDebitAux, value, "ShowReadOnlyDebitAux");
            }
        }
        private bool _showReadOnlyCreditAux = false;
        public bool ShowReadOnlyCreditAux
        {
            get
            {
                return _showReadOnlyCreditAux;
            }
            set
            {
                Set(ref _showReadOnlyCreditAux, value, "ShowReadOnlyCreditAux");
            }
        }
        public bool IsDebitAuxValuesRevert { get; set; }
        public bool IsCreditAuxValuesRevert { get; set; }
        /// <summary>
        /// Set to true only at the start of the existing-entity constructor and cleared together
        /// with the credit flag at the end of that constructor, so it marks the window in which
        /// stored values are being loaded.
        /// </summary>
        private bool _isDebitAuxValuesLoadedFromDB = false;
        private bool _isCreditAuxValuesLoadedFromDB = false;
        /// <summary>
        /// True when the line wraps an existing entity and false for a new line; unlike the two
        /// auxiliary flags above, it stays set after construction.
        /// </summary>
        private bool _isRecordLoadedFromDB = false;

        private ApplicableAccountAuxiliariesViewModel _debitAccountFlag;
        /// <summary>
        /// Assigning a new auxiliary setting also re-runs the debit count check. The Set result is
        /// ignored, so the check runs even when the value did not change.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel DebitAccountFlag
        {
            get { return _debitAccountFlag; }
            set
            {
                Set(() => DebitAccountFlag, ref _debitAccountFlag, value);
                CheckDebitCount();
            }
        }

        private ApplicableAccountAuxiliariesViewModel _creditAccountFlag;
        /// <summary>
        /// Mirrors DebitAccountFlag for the credit side: every assignment re-runs the credit count
        /// check.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel CreditAccountFlag
        {
            get { return _creditAccountFlag; }
            set
            {
                Set(() => CreditAccountFlag, ref _creditAccountFlag, value);
                CheckCreditCount();
            }
        }

        private bool _isValueTraversed;
        public bool IsValueTraversed
        {
            get { return _isValueTraversed; }
            set { Set(() => IsValueTraversed, ref _isValueTraversed, value); }
        }
        private bool _isRateReverted;
        /// <summary>
        /// Set only by the new-line constructor. When true, the default date is the last day of the
        /// current month and DateSelectionMode reports Month.
        /// </summary>
        private bool _isEndOfMonthDateRestriction;
        /// <summary>
        /// Split state is stored in LinkedLineType. Only a value that trims to "S" counts, so " S "
        /// reads as split while "s" does not. Setting false clears LinkedLineType entirely,
        /// including any other code it held.
        /// </summary>
        public bool IsSplitType
        {
            get
            {
                return !string.IsNullOrWhiteSpace(LinkedLineType) && LinkedLineType.Trim() == "S";
            }
            set
            {
                if (value)
                {
                    LinkedLineType = "S";
                }
                else
                {
                    LinkedLineType = null;
                }
                // IsRefDisabled is computed from the split state, so its binding is refreshed here
                // together with IsSplitType.
                RaisePropertyChanged(() => IsSplitType);
                RaisePropertyChanged(() => IsRefDisabled);
            }
        }
        /// <summary>
        /// True only when a company is known, no alternate rate is set, the line currency differs
        /// from the company currency, and the user holds the security key that the company type and
        /// journal type select.
        /// </summary>
        public bool AllowFunctionalCurrencyToBeManuallyEntered
        {
            get
            {
                // Vessel and management companies check a different key depending on the journal
                // type; inter-payment vouchers can qualify only in this branch.
                if (_accountingCompanyDetails != null && (_accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Vessel
                        || _accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Management))
                {
                    return _accountingCompanyDetails != null && !this.AlternateRate.HasValue && ((_voucherType == JournalType.Disbursement && base.VMService.ModuleService.GetSecurityKey("Ledger", "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission) || (_voucherType == JournalType.JournalPurchases && base.VMService.ModuleService.GetSecurityKey("Ledger", "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission) || (_voucherType == JournalType.InterPaymentelse && base.VMService.ModuleService.GetSecurityKey("Ledger", "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission) || (_voucherType == JournalType.AddvancePayment && base.VMService.ModuleService.GetSecurityKey("Ledger", "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission) || (_voucherType == JournalType.Deposit && base.VMService.ModuleService.GetSecurityKey("Ledger", "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission)) && this._accountingCompanyDetails.CoyCurr != this.CurrencyId;
                }
                else
                {
                    // Other company types use one key for every journal type listed, and recurring
                    // purchases can qualify only in this branch. Journal types listed in neither
                    // branch, such as cash advance, always give false.
                    return _accountingCompanyDetails != null && !this.AlternateRate.HasValue && ((_voucherType == JournalType.Disbursement && base.VMService.ModuleService.GetSecurityKey("Ledger", "6F473689-020C-4B71-9928-B9A881CF6833").Permission) || ((_voucherType == JournalType.JournalPurchases || _voucherType == JournalType.RecurringPurchases) && base.VMService.ModuleService.GetSecurityKey("Ledger", "6F473689-020C-4B71-9928-B9A881CF6833").Permission) || (_voucherType == JournalType.AddvancePayment && base.VMService.ModuleService.GetSecurityKey("Ledger", "6F473689-020C-4B71-9928-B9A881CF6833").Permission) || (_voucherType == JournalType.Deposit && base.VMService.ModuleService.GetSecurityKey("Ledger", "6F473689-020C-4B71-9928-B9A881CF6833").Permission)) && this._accountingCompanyDetails.CoyCurr != this.CurrencyId;
                }
            }
        }
        /// <summary>
        /// Reading returns LinkVoucher. Writing clears LinkVoucher first, so a blank or rejected
        /// value leaves the line unlinked.
        /// </summary>
        public string AssociateLinkVoucher
        {
            get { return LinkVoucher; }
            set
            {
                LinkVoucher = null;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    if (!String.IsNullOrWhiteSpace(_voucherNumber))
                    {
                        // The comparison ignores case through ToUpper, so linking "ab12" to
                        // voucher "AB12" is refused with a message. A new line has no voucher
                        // number, so this check is skipped for it.
                        if (value.ToUpper() == _voucherNumber.ToUpper())
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Message, EvraTo.Framework.Ledger.Model.Messages.SameVoucherLinkedMessage);
                            value = null;
                            return;
                        }
                    }
                    // Any other non-blank value goes to ValidateLinkVoucher; this setter itself
                    // never assigns the new value to LinkVoucher.
                    ValidateLinkVoucher(value);
                }
            }
        }
        /// <summary>
        /// Returns "Month" under the end-of-month restriction and "Day" otherwise. The new-line
        /// constructor raises this change right after it stores the flag.
        /// </summary>
        public string DateSelectionMode
        {
            get
            {
                return _isEndOfMonthDateRestriction ? "Month" : "Day";
            }
        }
        #region Currency Rate
        private bool _isEditableCurrency = true;
        /// <summary>
        /// Split lines are never editable, whatever the stored flag holds. Setting true on a split
        /// line still reads back false.
        /// </summary>
        public bool IsEditableCurrency
        {
            get
            {
                return this._isEditableCurrency && !IsSplitType;
            }
            set { Set(() => IsEditableCurrency, ref _isEditableCurrency, value); }
        }
        /// <summary>
        /// Owner callback taking a string and returning a bool. In the new-line constructor its
        /// parameter defaults to null, so it may be absent.
        /// </summary>
        private Func<string, bool> _onAccountCodeChangedCheckCurrency;
        private List<CurrencyHistoryDetail> _currencyRates = null;
        #endregion

        /// <summary>
        /// Passed to each read-only auxiliary view that is built when the debit or credit panel
        /// opens.
        /// </summary>
        private AccountingCompanyType _currentAccountingCompanyType;

        private bool _isDebitAuxiliaryVisible = false;
        public bool IsDebitAuxiliaryVisible
        {
            get
            {
                return _isDebitAuxiliaryVisible;
            }
            set
            {
                Set(ref _isDebitAuxiliaryVisible, value, "IsDebitAuxiliaryVisible");
                // Only opening the panel rebuilds anything; setting false just updates the flag
                // and keeps the last lookup or read-only view.
                if (value)
                {
                    // Editable lines get a fresh lookup bound to the company and the debit account
                    // entity. Other lines get a read-only view keyed by the account GLTId.
                    if (_enableEdit)
                    {
                        if (DebitAuxiliaryLookups != null)
                        {
                            // The previous lookup has Cleanup called on it before it is replaced,
                            // so each opening releases the instance it supersedes.
                            DebitAuxiliaryLookups.Cleanup();
                        }
                        if (SetHfmDetails != null)
                        {
                            // The hook runs first and receives the same account and flag that the
                            // new lookup is then built from.
                            SetHfmDetails(DebitAccount, _debitAccountFlag);
                        }
                        // Needs _accountingCompanyDetails and DebitAccount to be non-null here.
                        // Selection changes in the lookup come back through
                        // OnChangeOfDebitAuxiliarySelectedItem.
                        DebitAuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, DebitAccount.Entity, _debitAccountFlag, base.NavigationContext, OnChangeOfDebitAuxiliarySelectedItem, "Aux Codes");
                        // Deleted company services are excluded from the vessel lookup on every
                        // rebuild, not just the first.
                        DebitAuxiliaryLookups.SetExcludeDeletedCompanyServicesForVesselLookup(true);
                    }
                    else
                    {
                        if (DebitAuxiliaryReadOnly != null)
                        {
                            DebitAuxiliaryReadOnly.Cleanup();
                        }
                        // The read-only view is rebuilt from the current flag and GLTId on each
                        // opening, after the old one has Cleanup called on it.
                        DebitAuxiliaryReadOnly = new AuxiliariesReadOnlyViewModel(_debitAccountFlag, DebitAccount.GLTId, base.NavigationContext, "Aux Codes", _currentAccountingCompanyType);
                    }
                }
            }
        }

        private bool _isCreditAuxiliaryVisible = false;
        /// <summary>
        /// Same rebuild rules as IsDebitAuxiliaryVisible, applied to the credit account, its flag
        /// and OnChangeOfCreditAuxiliarySelectedItem.
        /// </summary>
        public bool IsCreditAuxiliaryVisible
        {
            get
            {
                return _isCreditAuxiliaryVisible;
            }
            set
            {
                Set(ref _isCreditAuxiliaryVisible, value, "IsCreditAuxiliaryVisible");
                if (value)
                {
                    if (_enableEdit)
                    {
                        if (CreditAuxiliaryLookups != null)
                        {
                            CreditAuxiliaryLookups.Cleanup();
                        }
                        if (SetHfmDetails != null)
                        {
                            SetHfmDetails(CreditAccount, _creditAccountFlag);
                        }
                        CreditAuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, CreditAccount.Entity, _creditAccountFlag, base.NavigationContext, OnChangeOfCreditAuxiliarySelectedItem, "Aux Codes");
                        CreditAuxiliaryLookups.SetExcludeDeletedCompanyServicesForVesselLookup(true);
                    }
                    else
                    {
                        if (CreditAuxiliaryReadOnly != null)
                        {
                            CreditAuxiliaryReadOnly.Cleanup();
                        }
                        CreditAuxiliaryReadOnly = new AuxiliariesReadOnlyViewModel(_creditAccountFlag, CreditAccount.GLTId, base.NavigationContext, "Aux Codes", _currentAccountingCompanyType);
                    }
                }
            }
        }

        private bool _isDebitAuxiliaryLoaded;
        public bool IsDebitAuxiliaryLoaded
        {
            get
            {
                return _isDebitAuxiliaryLoaded;
            }
            set
            {
                Set(() => IsDebitAuxiliaryLoaded, ref _isDebitAuxiliaryLoaded, value);
            }
        }

        private bool _isCreditAuxiliaryLoaded;
        public bool IsCreditAuxiliaryLoaded
        {
            get
            {
                return _isCreditAuxiliaryLoaded;
            }
            set
            {
                Set(() => IsCreditAuxiliaryLoaded, ref _isCreditAuxiliaryLoaded, value);
            }
        }
        public string JrnCategory { get; set; }
        public string JrnType { get; set; }

        private string _debitAccountId;
        private string _creditAccountId;
        private string _voyaegId;
        private DateTime? _allowedDate;
        private bool _iscopy;

        private int _creditAuxiliaryCount;
        private bool _isCreditAuxCountUpdateOnAccountChange;
        /// <summary>
        /// Assignments made while _isCreditAuxCountUpdateOnAccountChange is false are silently
        /// dropped, and the getter keeps returning the old count.
        /// </summary>
        public int CreditAuxiliaryCount
        {
            get { return _creditAuxiliaryCount; }
            set
            {
                if (_isCreditAuxCountUpdateOnAccountChange)
                    Set(() => CreditAuxiliaryCount, ref _creditAuxiliaryCount, value);
            }
        }

        private int _debitAuxiliaryCount;
        private bool _isDebitAuxCountUpdateOnAccountChange;
        /// <summary>
        /// Same gate as CreditAuxiliaryCount: writes take effect only while
        /// _isDebitAuxCountUpdateOnAccountChange is true.
        /// </summary>
        public int DebitAuxiliaryCount
        {
            get { return _debitAuxiliaryCount; }
            set
            {
                if (_isDebitAuxCountUpdateOnAccountChange)
                    Set(() => DebitAuxiliaryCount, ref _debitAuxiliaryCount, value);
            }
        }
        private bool _enable;

        private ChartDetailAccountLookupControlViewModel _creditAccountLookup;
        private ChartDetailAccountLookupControlViewModel _debitAccountLookup;
        private PFVoyageLookupControlViewModel _voyageLookUp;
        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                // Set returns true only when the value actually changes, so _onChecked fires once
                // per real toggle and not for a repeated assignment of the same value.
                if (Set(() => Enable, ref _enable, value))
                {
                    if (_onChecked != null)
                    {
                        _onChecked(this);
                    }
                }
            }
        }
        /// <summary>
        /// Receives this line itself, so one owner callback can serve every row.
        /// </summary>
        public Action<GeneralLedgerAddEditViewModel> _onChecked;

        public ChartDetailAccountLookupControlViewModel CreditAccountLookup
        {
            get { return _creditAccountLookup; }
            set
            {
                Set(() => CreditAccountLookup, ref _creditAccountLookup, value);

            }
        }
        public ChartDetailAccountLookupControlViewModel DebitAccountLookup
        {
            get { return _debitAccountLookup; }
            set
            {
                Set(() => DebitAccountLookup, ref _debitAccountLookup, value);

            }
        }
        public PFVoyageLookupControlViewModel VoyageLookUp
        {
            get { return _voyageLookUp; }
            set
            {
                Set(() => VoyageLookUp, ref _voyageLookUp, value);

            }
        }

        /// <summary>
        /// Company the line belongs to. Its currency, type and financial-year start drive defaults
        /// and permissions. The auxiliary panel setters dereference it without a null check, so
        /// those paths require a company.
        /// </summary>
        private AccCompanyDetail _accountingCompanyDetails;
        #endregion

        /// <summary>
        /// Combines dirtiness across the line, both accounts and both accounts' auxiliary records.
        /// Any one dirty part makes it true, and absent parts count as clean.
        /// </summary>
        public bool IsEntityChanged
        {
            get
            {
                return base.IsDirty || (this.DebitAccount != null && this.DebitAccount.IsDirty)
                    || (this.CreditAccount != null && this.CreditAccount.IsDirty) ||
                    (this.DebitAccount != null && this.DebitAccount.Auxiliary != null && this.DebitAccount.Auxiliary.IsDirty) ||
                    (this.CreditAccount != null && this.CreditAccount.Auxiliary != null && this.CreditAccount.Auxiliary.IsDirty);
            }
        }
        private DateTime? _ledgerCutOffDate;
        private DateTime? _coyFinYearStartDate;
        private DateTime? _managementStartDate;
        /// <summary>
        /// A public field, not a property, so changing it raises no notification; IsBeforeCutOff
        /// reads it on each get.
        /// </summary>
        public GLVoucherStatus? VoucherStatus;
        /// <summary>
        /// True only for locked or posted vouchers whose transaction date is on or before the
        /// ledger cut-off. A date equal to the cut-off gives true, and one a day later gives false.
        /// A missing status, date or cut-off gives false. The comparison includes the time of day.
        /// </summary>
        public bool IsBeforeCutOff
        {
            get
            {
                if (VoucherStatus.HasValue && (VoucherStatus.Value == GLVoucherStatus.Locked
                    || VoucherStatus.Value == GLVoucherStatus.Posted)
                    && this.TransactionDate.HasValue
                    && this._ledgerCutOffDate.HasValue)
                {
                    if (DateTime.Compare(this.TransactionDate.Value, this._ledgerCutOffDate.Value) <= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #region Auxiliary

        private AuxiliaryLookupsViewModel _debitAuxiliaryLookups;
        public AuxiliaryLookupsViewModel DebitAuxiliaryLookups
        {
            get { return _debitAuxiliaryLookups; }

            set
            {
                base.Set<AuxiliaryLookupsViewModel>(ref _debitAuxiliaryLookups, value, "DebitAuxiliaryLookups");
            }
        }

        private AuxiliariesReadOnlyViewModel _debitAuxiliaryReadOnly;
        public AuxiliariesReadOnlyViewModel DebitAuxiliaryReadOnly
        {
            get { return _debitAuxiliaryReadOnly; }
            set
            {
                Set(ref _debitAuxiliaryReadOnly, value, "DebitAuxiliaryReadOnly");
            }
        }

        private AuxiliaryLookupsViewModel _creditAuxiliaryLookups;
        public AuxiliaryLookupsViewModel CreditAuxiliaryLookups
        {
            get
            {
                return _creditAuxiliaryLookups;
            }

            set
            {
                base.Set<AuxiliaryLookupsViewModel>(ref _creditAuxiliaryLookups, value, "CreditAuxiliaryLookups");
            }
        }

        private AuxiliariesReadOnlyViewModel _creditAuxiliaryReadOnly;

        public AuxiliariesReadOnlyViewModel CreditAuxiliaryReadOnly
        {
            get { return _creditAuxiliaryReadOnly; }
            set
            {
                Set(ref _creditAuxiliaryReadOnly, value, "CreditAuxiliaryReadOnly");
            }
        }
        #endregion

        /// <summary>
        /// Whole sort orders drop their decimals and fractional ones keep them, so 3.0 gives "3"
        /// and 3.5 gives "3.5"; a null sort order gives null.
        /// </summary>
        public string LineNumber
        {
            get
            {
                return this.SortOrderNumber.HasValue ? this.SortOrderNumber.Value % 1 == 0 ? ((int)this.SortOrderNumber.Value).ToString() : this.SortOrderNumber.Value.ToString() : null;
            }
        }

        private bool _isRechargeEnable;
        private bool _isRecoveryEnable;
        public bool IsRechargeEnable
        {
            get { return _isRechargeEnable; }
            set
            {
                Set(() => IsRechargeEnable, ref _isRechargeEnable, value);
            }
        }
        public bool IsRecoveryEnable
        {
            get { return _isRecoveryEnable; }
            set
            {
                Set(() => IsRecoveryEnable, ref _isRecoveryEnable, value);
            }
        }

        /// <summary>
        /// Optional; only the existing-entity constructor assigns it.
        /// </summary>
        public Action _onLinkVoucher;

        public string DebitAccountId
        {
            get
            {
                return _debitAccountId;
            }
            set
            {
                Set(() => DebitAccountId, ref _debitAccountId, value);

            }
        }

        public string CreditAccountId
        {
            get
            {
                return _creditAccountId;
            }
            set
            {
                Set(() => CreditAccountId, ref _creditAccountId, value);

            }
        }

        public string VoyaegId
        {
            get
            {
                return _voyaegId;
            }
            set
            {
                Set(() => VoyaegId, ref _voyaegId, value);

            }
        }

        /// <summary>
        /// Fixed at construction: always true for a new line, taken from enableEdit for an existing
        /// line outside design mode, and otherwise left false. It chooses between editable and
        /// read-only auxiliary panels.
        /// </summary>
        private readonly bool _enableEdit;

        /// <summary>
        /// True only when the line has recovery lines and the recovery details were checked and
        /// found invalid; an unchecked (null) result counts as valid.
        /// </summary>
        public bool NotValidForRR
        {
            get
            {
                return this.HasRecoveryLines && _validRecoveryDetails != null && !_validRecoveryDetails.Value;
            }
        }
        private string _voucherNumber;
        private JournalType _voucherType;
        /// <summary>
        /// Wraps the entity of an existing detail. Outside design mode it records the voucher
        /// context and callbacks, runs Init, then recomputes both auxiliary counts and the
        /// sort-order state.
        /// </summary>
        public GeneralLedgerAddEditViewModel(INavigationContext context, AccCompanyDetail accountingCompany, string voucherNumber, JournalType journalType, GLVoucherStatus voucherStatus, Action<GeneralLedgerAddEditViewModel> onChecked, Action onAmountChanged, Func<string, bool> checkAccountCurrency, GeneralLedgerVoucherDetailViewModel item, bool enableEdit, Action onLinkVoucher = null, Action setRecoveryTotalAmount = null, AccCompanyCurrencyRateHelper accCompanyCurrencyRateHelper = null, bool isConsolidated = false)
            : base(item.Entity, context)
        {
            if (!this.IsInDesignMode)
            {
                _enableEdit = enableEdit;
                // Both auxiliary flags stay raised through Init and the count recalculation and
                // are cleared only at the end of this constructor.
                _isDebitAuxValuesLoadedFromDB = true;
                _isCreditAuxValuesLoadedFromDB = true;
                _isRecordLoadedFromDB = true;
                _voucherNumber = voucherNumber;
                _voucherType = journalType;
                this.VoucherStatus = voucherStatus;
                _onAccountCodeChangedCheckCurrency = checkAccountCurrency;
                _onLinkVoucher = onLinkVoucher;
                _setRecoveryTotalAmount = setRecoveryTotalAmount;
                _accCompanyCurrencyRateHelper = accCompanyCurrencyRateHelper;
                // Init runs after the voucher number, type, status and callbacks are stored, so
                // anything it triggers already sees them.
                this.Init(accountingCompany, onChecked, onAmountChanged);
                this.SetDebitAccountAuxiliaryCount();
                this.SetCreditAccountAuxiliaryCount();
                this.OnSortOrderNumberChanged();
                // A stored voyage code is copied to VoyaegId. If a voyage lookup exists, the code
                // is also shown as its selected item by wrapping it in a minimal search response.
                if(item.Entity !=null && !string.IsNullOrEmpty(item.Entity.VoyageCode))
                {
                    VoyaegId = item.Entity.VoyageCode;

                    if (this.VoyageLookUp != null && this.Entity != null && !string.IsNullOrEmpty(this.Entity.VoyageCode))
                    {
                        this.VoyageLookUp.SelectedItem = new VoyageSearchResponseViewModel(new VoyageSearchResponse() { ShipVoyageNumber = this.Entity.VoyageCode }, this.NavigationContext);
                    }
                }

            }
            // The consolidation flag, validation rules and currency-permission notification are
            // applied in design mode as well.
            this._isConsolidated = isConsolidated;
            AddValidationRule();
            this.RaisePropertyChanged(() => AllowFunctionalCurrencyToBeManuallyEntered);
           
            // Ends the loading window opened above, so later changes are no longer treated as
            // values coming from the database.
            _isDebitAuxValuesLoadedFromDB = _isCreditAuxValuesLoadedFromDB = false;
            
            var t = GetCurrencyList();


        }

        /// <summary>
        /// Builds a blank, always-editable line with no voucher number. No entity is wrapped, so
        /// _isRecordLoadedFromDB stays false.
        /// </summary>
        public GeneralLedgerAddEditViewModel(INavigationContext context, AccCompanyDetail accountingCompany, string voucherNumber, JournalType journalType, Action<GeneralLedgerAddEditViewModel> onChecked, Action onAmountChanged, Func<string, bool> checkAccountCurrency = null, bool isEndOfMonthDateRestriction = false, Action setRecoveryTotalAmount = null, AccCompanyCurrencyRateHelper accCompanyCurrencyRateHelper = null, bool isConsolidated = false)
            : base(context)
        {
            _enableEdit = true;
            _voucherNumber = null;
            _voucherType = journalType;
            this._isEndOfMonthDateRestriction = isEndOfMonthDateRestriction;
            _setRecoveryTotalAmount = setRecoveryTotalAmount;
            _accCompanyCurrencyRateHelper = accCompanyCurrencyRateHelper;
            // DateSelectionMode and IsRefDisabled are computed from the fields just stored, so
            // their bindings are refreshed before Init runs.
            RaisePropertyChanged(() => this.DateSelectionMode);
            RaisePropertyChanged(() => this.IsRefDisabled);
            _isRecordLoadedFromDB = false;

            this.Init(accountingCompany, onChecked, onAmountChanged);
            this._onAccountCodeChangedCheckCurrency = checkAccountCurrency;
            this.OnSortOrderNumberChanged();
            #region Transaction Date

            // Advance payments and deposits default to the day before the financial year starts; a
            // year starting on the first of a month dates the line to the last day of the previous
            // month. If there is no year start, the date is left unset.
            if (_voucherType == JournalType.AddvancePayment || _voucherType == JournalType.Deposit)
            {
                if (this._accountingCompanyDetails.CoyFinYearStart != null)
                {
                    this.TransactionDate = accountingCompany.CoyFinYearStart.Value.AddDays(-1);
                }
            }
            else
            {
                if (!this._isEndOfMonthDateRestriction)
                {
                    // Disbursements and cash advances start with no date; every other journal type
                    // defaults to the current date and time.
                    if (_voucherType == JournalType.Disbursement || _voucherType == JournalType.CashAdvance)
                    {
                        this.TransactionDate = null;
                    }
                    else
                    {
                        this.TransactionDate = DateTime.Now;
                    }


                }
                else
                {
                    // The last day of the current month is found as the first of this month, plus
                    // one month, minus one day; in a leap-year February this gives the 29th.
                    var date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    this.TransactionDate = date.AddMonths(1).AddDays(-1);
                }
            }
            #endregion
            // A new line takes the company currency when the company has one; otherwise CurrencyId
            // keeps its existing value.
            if (accountingCompany != null && accountingCompany.CoyCurr != null)
            {
                this.CurrencyId = accountingCompany.CoyCurr;
            }
            this._isConsolidated = isConsolidated;
            AddValidationRule();
            this.RaisePropertyChanged(() => AllowFunctionalCurrencyToBeManuallyEntered);
            // Get currency list
            var t = GetCurrencyList();
        }

        public System.Action onAmountChanged;
        private decimal _amountCopy;
        /// <summary>
        /// Parameterless constructor for designers: it uses the design navigation context and only
        /// registers the validation rules.
        /// </summary>
        public GeneralLedgerAddEditViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            AddValidationRule();
        }


        #region Properties for Voyage Validation
        /// <summary>
        /// Null until the recovery details are checked; NotValidForRR treats null the same as
        /// valid.
        /// </summary>
        private bool? _validRecoveryDetails = null;
        private bool _isVoyageEnabled;
        public bool IsVoyageEnabled
        {
            get
            {
                return this._isVoyageEnabled;
            }
            set
            {
                this.Set(() => this.IsVoyageEnabled, ref _isVoyageEnabled, value);
            }
        }

        private bool _isRefDisabled;
        /// <summary>
        /// Computed from the journal type and split state: inter-payment vouchers and split lines
        /// disable the reference. The IsSplitType setter raises this property's change.
        /// </summary>
        public bool IsRefDisabled
        {
            get
            {
                return _voucherType == JournalType.InterPaymentelse || IsSplitType;
            }
        }
        public bool IsInterVesselVoucher
        {
            get
            {
                return _voucherType == JournalType.InterVesselVoucher;
            }
        }

        private bool _isConsolidated;
        public bool IsConsolidated
        {
            get
            {
                return _isConsolidated;
            }
            set
            {
                Set(() => IsConsolidated, ref _isConsolidated, value);
            }
        }
        #endregion
        #region Accounting currency converter
        /// <summary>
        /// Optional helper passed to both main constructors; it may be null when the caller omits
        /// it.
        /// </summary>
        private EvraTo.Framework.Common.Helpers.AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper;
        #endregion

    }
}
