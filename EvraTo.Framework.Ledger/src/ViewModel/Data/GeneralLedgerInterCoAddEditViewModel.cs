/*
 * Backs one editable row of an inter-company voucher: a debit, a credit and an interco account
 * lookup, a counterpart company picker, the line currency, and amounts converted from it into USD,
 * EUR, the company currency and the local currency. The owner passes the ledger, a currency list
 * and callbacks to the constructor. The row calls back when Enable changes, when an account
 * currency needs approval, when rates are missing and at the end of each amount update.
 * Conversions read only the rate rows held in CurrencyRates. Both full constructors fix the
 * company currencies and the posting window before they register validation and build lookups, and
 * Cleanup releases lookups, lists and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class GeneralLedgerInterCoAddEditViewModel : InterCompanyVoucherTransactionDetailsViewModel
    {
        /// <summary>
        /// Invoked with this row after Enable takes a new value. CopyTransaction takes it over from
        /// the source row, and Cleanup drops it.
        /// </summary>
        public Action<GeneralLedgerInterCoAddEditViewModel> _onChecked;

        /// <summary>
        /// The owner's approval test for an account's currency id, and a false result alerts and
        /// clears the pick. When this field is null, or the picked account has no currency id, the
        /// debit and credit handlers also skip SetCurrencyForTransaction, because that call sits
        /// inside the same check.
        /// </summary>
        public Func<string, bool> _onAccountCodeChangedCheckCurrency;

        /// <summary>
        /// Only the constructor that takes callbacks sets these four public fields. The constructor
        /// that loads an existing item leaves all of them null unless the owner assigns them
        /// afterwards.
        /// </summary>
        public Action _onAmountChanged;

        /// <summary>
        /// Requested when the line has a date and a currency but _currencyRates cannot serve them.
        /// That happens on every date change, on a currency change when no row matches, and on an
        /// amount change when the list is null or empty.
        /// </summary>
        public Action _onCurrencyHistoryChanged;

        /// <summary>
        /// Source of the company details read by the constructors, SetLedgerCutOff, ValidateDate,
        /// the vessel handler and the lookup builders. Cleanup sets it to null.
        /// </summary>
        private LedgerViewModel _ledgerViewModel;

        /// <summary>
        /// Currency choices for the picker. The first constructor stores the owner's list, and when
        /// that list is an empty instance, GetCurrencies replaces it with a fetched one.
        /// </summary>
        private List<Lookup> _currencyList;

        private bool _enable;

        /// <summary>
        /// BindLookControls replaces the debit and credit lookups each time it runs. It creates the
        /// interco lookup only when none exists, and SetInterCoAccountLookup later replaces it once
        /// the counterpart's chart is known.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _creditAccountLookup;

        private ChartDetailAccountLookupControlViewModel _debitAccountLookup;

        private ChartDetailAccountLookupControlViewModel _interCoAccountLookup;

        /// <summary>
        /// Picker for the counterpart company. Its handler fills InterCoCoyId, IntercoCoyName and
        /// DisplayCoy and starts the balancing account fetch.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookup;

        /// <summary>
        /// These three ids mirror the accepted lookup picks and are the values the validation rules
        /// watch. The account handlers write them, and they become null after a pick is cleared or
        /// rejected.
        /// </summary>
        private string _debitAccountId;

        private string _creditAccountId;

        private string _interCoAccountId;

        /// <summary>
        /// Text shown for the chosen counterpart. It is taken from the picker's Display or, for a
        /// loaded line, from AccountingCompanyWithCoy.
        /// </summary>
        private string _displayCoy;

        /// <summary>
        /// A debit pick sets IsCrAccountSelected and clears this flag, and a credit pick does the
        /// reverse. Clearing either pick clears both flags.
        /// </summary>
        private bool _isDrAccountSelected;

        private bool _isCrAccountSelected;

        /// <summary>
        /// Rate rows keyed by CurId, each with a nullable CrhRate. The conversions take the first
        /// row for each currency id, so any later duplicate rows are ignored.
        /// </summary>
        private List<CurrencyHistoryDetail> _currencyRates;

        /// <summary>
        /// Company currency taken from CoyCurr. It is the default CurrencyId, the target of
        /// FuncAmount, and the currency that a CoyLocalCurrency account forces onto the line.
        /// </summary>
        private string _coyCurrency;

        /// <summary>
        /// Local currency taken from CoyLocalCurr, and AmountLocal is converted into it. When it is
        /// blank, neither conversion path recomputes AmountLocal.
        /// </summary>
        private string _coyLocalCurrency;

        /// <summary>
        /// When true, ValidateDate accepts only the last day of a month. The constructor that loads
        /// an item forces it on for cash receipt voucher types.
        /// </summary>
        private bool _isEndOfMonthDateRestriction = false;

        /// <summary>
        /// Latest date allowed for posting. SetLedgerCutOff writes it only when both the cut-off
        /// and the threshold exist; otherwise it keeps whatever it held before.
        /// </summary>
        private DateTime? _allowedDate;

        /// <summary>
        /// Last closed date, and a transaction dated on or before it fails ValidateDate. It is null
        /// when no explicit cut-off, management start or company start is known.
        /// </summary>
        private DateTime? _ledgerCutOffDate;

        /// <summary>
        /// Start of the company's financial year. ValidateDate rejects any transaction dated
        /// earlier.
        /// </summary>
        private DateTime? _coyFinYearStartDate;

        /// <summary>
        /// The earliest vessel management or purchase start that is not after today, worked out
        /// only for non-entity companies. SetLedgerCutOff uses the day before it as the cut-off.
        /// </summary>
        private DateTime? _managementStartDate;

        public LedgerViewModel LedgerViewModel
        {
            get
            {
                return this._ledgerViewModel;
            }
            set
            {
                this.Set(() => LedgerViewModel, ref _ledgerViewModel, value);
            }
        }

        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                this.Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                // _onChecked is raised only when Set returns true, so assigning the current value
                // again does not call the owner.
                if (this.Set(() => Enable, ref _enable, value))
                {
                    if (this._onChecked != null)
                    { this._onChecked(this); }
                }
            }
        }

        public ChartDetailAccountLookupControlViewModel CreditAccountLookup
        {
            get
            {
                return _creditAccountLookup;
            }
            set
            {
                this.Set(() => CreditAccountLookup, ref _creditAccountLookup, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel DebitAccountLookup
        {
            get
            {
                return _debitAccountLookup;
            }
            set
            {
                this.Set(() => DebitAccountLookup, ref _debitAccountLookup, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel InterCoAccountLookup
        {
            get
            {
                return _interCoAccountLookup;
            }
            set
            {
                this.Set(() => InterCoAccountLookup, ref _interCoAccountLookup, value);
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }
            set
            {
                this.Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        public string DebitAccountId
        {
            get
            {
                return _debitAccountId;
            }
            set
            {
                this.Set(() => DebitAccountId, ref _debitAccountId, value);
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
                this.Set(() => CreditAccountId, ref _creditAccountId, value);
            }
        }

        public string InterCoAccountId
        {
            get
            {
                return _interCoAccountId;
            }
            set
            {
                this.Set(() => InterCoAccountId, ref _interCoAccountId, value);
            }
        }

        public string DisplayCoy
        {
            get
            {
                return this._displayCoy;
            }
            set
            {
                this.Set(() => DisplayCoy, ref _displayCoy, value);
            }
        }

        public bool IsDrAccountSelected
        {
            get
            {
                return _isDrAccountSelected;
            }
            set
            {
                this.Set(() => IsDrAccountSelected, ref _isDrAccountSelected, value);
            }
        }

        public bool IsCrAccountSelected
        {
            get
            {
                return _isCrAccountSelected;
            }
            set
            {
                this.Set(() => IsCrAccountSelected, ref _isCrAccountSelected, value);
            }
        }

        /// <summary>
        /// Assigning a new list only stores it and does not recompute amounts. New rates take
        /// effect only after UpdateFunctionalAmount runs.
        /// </summary>
        public List<CurrencyHistoryDetail> CurrencyRates
        {
            get
            {
                return _currencyRates;
            }
            set
            {
                this.Set(() => CurrencyRates, ref _currencyRates, value);
            }
        }

        /// <summary>
        /// Starts true, so a fresh line lets the user choose a currency. SetCurrencyForTransaction
        /// turns it off while a picked account fixes the currency, and back on when neither account
        /// does.
        /// </summary>
        private bool _isEditableCurrency = true;

        public bool IsEditableCurrency
        {
            get
            {
                return _isEditableCurrency;
            }
            set
            {
                this.Set(() => IsEditableCurrency, ref _isEditableCurrency, value);
            }
        }

        /// <summary>
        /// Reports unsaved changes from this row or from any of its three lookups. A null lookup
        /// counts as unchanged, because its null-conditional result is not true.
        /// </summary>
        public bool IsEntityChanged
        {
            get
            {
                return IsDirty || DebitAccountLookup?.IsDirty == true || CreditAccountLookup?.IsDirty == true || InterCoAccountLookup?.IsDirty == true;
            }
        }

        /// <summary>
        /// Parameterless form that uses a design navigation context. It only registers validation,
        /// so no lookups, vessel picker or currency data exist on it; ShallowCopy also creates one
        /// of these.
        /// </summary>
        public GeneralLedgerInterCoAddEditViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            AddValidationRule();
        }

        /// <summary>
        /// Builds a new, empty line. The company currencies and posting window are set first, then
        /// the currency list and callbacks, then the vessel picker, the validation rules and the
        /// account lookups with no preselected accounts.
        /// </summary>
        public GeneralLedgerInterCoAddEditViewModel(INavigationContext context, LedgerViewModel ledgerViewModel, List<Lookup> currencyList, Action<GeneralLedgerInterCoAddEditViewModel> onChecked, Action onAmountChanged, Action onCurrencyHistoryChanged, Func<string, bool> checkAccountCurrency, string mainInterCoAccount, bool isEndOfMonthDateRestriction) : base(context)
        {
            LedgerViewModel = ledgerViewModel;

            // Without company details, no currency, financial year or cut-off is known, and
            // ValidateDate then skips its open-period checks.
            if (LedgerViewModel != null && LedgerViewModel.Entity != null && LedgerViewModel.Entity.AccoutingCompanyDetails != null)
            {
                _coyCurrency = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCurr;

                // Only an empty CurrencyId is defaulted, so a currency already present is kept.
                if (string.IsNullOrEmpty(CurrencyId))
                {
                    CurrencyId = _coyCurrency;
                }

                _coyLocalCurrency = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyLocalCurr;

                _coyFinYearStartDate = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyFinYearStart;

                // For non-entity companies, the earliest management start is used if it is already
                // reached. Otherwise the earliest purchase start is used, and if neither is
                // reached the value stays null. Null Min values compare as false and fall through.
                if (this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity && this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail != null)
                {
                    // Example: manage starts of 1 Mar and 1 Sep, with today 1 Jun, give a Min of 1
                    // Mar, which is not after today, so 1 Mar is taken. If the earliest manage
                    // start were after today, the earliest purchase start would be tested the same
                    // way.
                    _managementStartDate = this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today ?
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart).Value :
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Today ?
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart).Value :
                                          default(DateTime?);
                }

                // Must run after _managementStartDate is set, because non-entity companies derive
                // their cut-off from it.
                SetLedgerCutOff();
            }

            // Stored for the rule that rejects a blank main company interco account.
            MainCompanyAccount = mainInterCoAccount;

            //  Currency List
            CurrencyList = currencyList;
            
            // A null list is left as is. Only an empty list triggers a fetch.
            if (CurrencyList != null && !CurrencyList.Any())
            {
                // Not awaited, so the constructor returns before the list is filled. CurrencyList
                // is replaced when the fetch completes.
                GetCurrencies(CreateCurrentCancelationToken());
            }

            // The callbacks are stored after the company setup above. Any hook reached while
            // CurrencyId was being defaulted therefore found these fields still null and had
            // nothing to invoke.
            _onChecked = onChecked;

            _onAmountChanged = onAmountChanged;

            _onCurrencyHistoryChanged = onCurrencyHistoryChanged;

            this._onAccountCodeChangedCheckCurrency = checkAccountCurrency;

            _isEndOfMonthDateRestriction = isEndOfMonthDateRestriction;

            // The vessel picker is created before BindLookControls runs, and its picks go to
            // VesselLookup_SelectedItemChanged.
            this.VesselLookup = new VesselLookupControlViewModel(this.NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);

            // A new line is not imported, so choosing a counterpart fetches its balancing account
            // unless one is already set.
            IsFromImport = false;
            
            // Validation is registered after the dates it depends on are known.
            AddValidationRule();
            
            // No saved line exists yet, so the account lookups start without selections.
            BindLookControls(null);
        }

        /// <summary>
        /// Loads an existing line for editing. item.Entity is read in the base constructor call, so
        /// item is required.
        /// </summary>
        public GeneralLedgerInterCoAddEditViewModel(INavigationContext context, InterCompanyVoucherTransactionDetailsViewModel item, LedgerViewModel ledgerViewModel, string mainInterCoAccount, bool isEndOfMonthDateRestriction): base(item.Entity, context)
        {
            LedgerViewModel = ledgerViewModel;

            if (LedgerViewModel != null && LedgerViewModel.Entity != null && LedgerViewModel.Entity.AccoutingCompanyDetails != null)
            {
                _coyCurrency = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCurr;

                if (string.IsNullOrEmpty(CurrencyId))
                {
                    CurrencyId = _coyCurrency;
                }

                _coyLocalCurrency = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyLocalCurr;

                _coyFinYearStartDate = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyFinYearStart;

                if (this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity && this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail != null)
                {
                    _managementStartDate = this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today ?
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart).Value :
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Today ?
                                          this.LedgerViewModel.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart).Value :
                                          default(DateTime?);
                }

                SetLedgerCutOff();
            }

            MainCompanyAccount = mainInterCoAccount;

            //  Set properties.
            SetItemProperties(item);

            // Cash receipt vouchers always require an end-of-month date, whatever the caller
            // passes.
            if (LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.CashReceipts) ||
                LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.InterCompanyCashReceipts))
            {
                _isEndOfMonthDateRestriction = true;
            }
            else
            {
                _isEndOfMonthDateRestriction = isEndOfMonthDateRestriction;
            }

            //  Currency List
            if (CurrencyList != null && !CurrencyList.Any())
            {
                GetCurrencies(CreateCurrentCancelationToken());
            }

            // A fresh picker with the same handler as in the other constructor.
            VesselLookup = new VesselLookupControlViewModel(this.NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);

            if (item != null)
            {
                // Seeds the picker from the saved counterpart name and company id, so the line
                // opens with its counterpart shown.
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselName = item.IntercoCoyName, AccountingCompanyId = item.InterCoCoyId })
                };

                // DisplayCoy keeps its value when the wrapper yields no text.
                if (!string.IsNullOrEmpty(VesselLookup.SelectedItem.Entity.AccountingCompanyWithCoy))
                    DisplayCoy = VesselLookup.SelectedItem.Entity.AccountingCompanyWithCoy;

                // Copied straight from the saved line rather than derived from the picker's
                // Display text.
                InterCoCoyId = item.InterCoCoyId;

                IntercoCoyName = item.IntercoCoyName;
            }

            // Rules are registered after the cut-off dates and the end-of-month flag are set.
            AddValidationRule();
            
            // item.Entity is passed so the saved debit, credit and interco accounts appear as the
            // lookup selections.
            BindLookControls(item.Entity);
        }

        /// <summary>
        /// Clears the derived amounts when no conversion is possible. When rates are missing, it
        /// asks the owner for rate history instead of computing; the owner is expected to call
        /// UpdateFunctionalAmount once rates arrive.
        /// </summary>
        protected override void OnAmountValueChanged()
        {
            if (Amount is null)
            {
                FuncAmount = null;
                AmountLocal = DataConstants.GeneralDecimalPlaceValue;
                AmountUsd = DataConstants.GeneralDecimalPlaceValue;
                AmountEuro = DataConstants.GeneralDecimalPlaceValue;
            }

            // Amounts are converted only when there is an amount, a date and a currency. If any of
            // them is missing, the derived values are reset.
            if (
                Amount is not null
                && TransactionDate is not null
                && !string.IsNullOrEmpty(CurrencyId))
            {
                // Only a null or empty list counts as missing rates. A list without a row for this
                // currency still goes to UpdateFunctionalAmount, which alerts and clears
                // CurrencyId.
                if (_currencyRates is null || !_currencyRates.Any())
                {
                    this._onCurrencyHistoryChanged?.Invoke();
                }
                else
                {
                    UpdateFunctionalAmount();
                }
            }
            else
            {
                FuncAmount = null;
                AmountLocal = DataConstants.GeneralDecimalPlaceValue;
                AmountUsd = DataConstants.GeneralDecimalPlaceValue;
                AmountEuro = DataConstants.GeneralDecimalPlaceValue;
            }
        }

        /// <summary>
        /// Only a cleared date has an effect here: it wipes the derived amounts before the change
        /// lands.
        /// </summary>
        protected override void OnTransactionDateValueChanging(DateTime? value)
        {
            if (value.HasValue)
            {
                value = value;
            }
            else
            {
                FuncAmount = null;
                AmountLocal = DataConstants.GeneralDecimalPlaceValue;
                AmountUsd = DataConstants.GeneralDecimalPlaceValue;
                AmountEuro = DataConstants.GeneralDecimalPlaceValue;
            }
        }

        /// <summary>
        /// A new date may need rates for another day, so rate history is always requested again.
        /// </summary>
        protected override void OnTransactionDateValueChanged()
        {
            // With no currency yet, nothing is requested; rates are asked for later, when a
            // currency is chosen and OnCurrencyIdValueChanged runs.
            if (this.TransactionDate.HasValue && !string.IsNullOrEmpty(CurrencyId))
            {
                this._onCurrencyHistoryChanged?.Invoke();
            }
        }

        protected override void OnCurrencyIdValueChanged()
        {
            // Without a date no rate lookup can happen, so a new currency has no effect on the
            // amounts until a date is set.
            if (TransactionDate.HasValue)
            {
                // Rates are refetched when the loaded set has no row for the new currency.
                // Otherwise the amounts are recomputed from the rates already loaded.
                if (_currencyRates is null || !_currencyRates.Any() || _currencyRates is not null && !_currencyRates.Any(x => x.CurId == CurrencyId))
                {
                    this._onCurrencyHistoryChanged?.Invoke();
                }
                else
                {
                    UpdateFunctionalAmount();
                }
            }

            // This check runs after the rate branch, so a blank currency resets the derived
            // amounts even when a date is set.
            if (string.IsNullOrWhiteSpace(CurrencyId))
            {
                FuncAmount = null;
                AmountLocal = DataConstants.GeneralDecimalPlaceValue;
                AmountUsd = DataConstants.GeneralDecimalPlaceValue;
                AmountEuro = DataConstants.GeneralDecimalPlaceValue;
            }
        }

        /// <summary>
        /// Copies row-level state from the saved line: its posting ids and status, the already
        /// converted USD, EUR and local amounts, the import flag, the balancing description, and
        /// the interco chart and currency. The edited line then starts with its saved figures.
        /// </summary>
        private void SetItemProperties(InterCompanyVoucherTransactionDetailsViewModel item)
        {
            this.VoucherJournalType = item.VoucherJournalType;
            this.GeiId = item.GeiId;
            this.GltId = item.GltId;
            this.GltStatus = item.GltStatus;
            this.GltVoucher = item.GltVoucher;
            this.InterCoGltId = item.InterCoGltId;
            this.AmountUsd = item.AmountUsd;
            this.AmountEuro = item.AmountEuro;
            this.AmountLocal = item.AmountLocal;
            this.InterCoChhId = item.InterCoChhId;
            IsFromImport = item.IsFromImport;
            this.BalancingInterCoDesc = item.BalancingInterCoDesc;
            this.InterCoAccountCurrency = item.InterCoAccountCurrency;
        }

        /// <summary>
        /// Works out the last closed date and the furthest date allowed for posting. The cut-off
        /// comes from the explicit ledger cut-off, or else from the day before the vessel
        /// management start (non-entity) or the company management start (entity).
        /// </summary>
        public void SetLedgerCutOff()
        {
            // Reads LedgerViewModel.Entity.AccoutingCompanyDetails without null checks, so callers
            // need company details; both constructors call it only inside their null guard. An
            // explicit cut-off wins and is cut to its date part.
            if (this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate is not null)
            {
                _ledgerCutOffDate = this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.Date;
            }
            else if (this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType is not AccountingCompanyType.Entity)
            {
                // Example: a management start of 1 Apr gives a cut-off of 31 Mar, and a null start
                // gives a null cut-off.
                _ledgerCutOffDate = _managementStartDate == null ? null : _managementStartDate.Value.AddDays(-1);
            }
            else
            {
                // When CoyMgmtStart is null, the true branch returns that null and the cut-off
                // stays null. Otherwise the day before the start is used.
                _ledgerCutOffDate = this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyMgmtStart is null
                                    ? this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyMgmtStart
                                    : this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyMgmtStart.Value.AddDays(-1);
            }

            // The threshold days differ for vessel companies and entities. Example: cutoff 31 Mar
            // plus 60 days gives 30 May.
            var Threshold = _ledgerCutOffDate?.AddDays(
                this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType is not AccountingCompanyType.Entity
                ? base.VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays
                : base.VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);
            
            // _allowedDate is written only here, and only when both values exist.
            if (_ledgerCutOffDate is not null && Threshold is not null)
            {
                // The allowed date never goes beyond 18 months from today, whatever the threshold
                // is.
                var Limit = DateTime.Now.Date.AddMonths(18);
                
                // Example: if today is 10 Jan, the limit is 10 Jul of the next year. A threshold
                // of 30 May this year is earlier, so it becomes _allowedDate.
                _allowedDate = Limit < Threshold ? Limit : Threshold;
            }
        }

        /// <summary>
        /// Registers one rule per watched property. Each rule returns a message when the value is
        /// invalid and null when it passes. Both full constructors and the parameterless one call
        /// this once.
        /// </summary>
        private void AddValidationRule()
        {
            // The date checks live in ValidateDate, which reads the cut-off fields, so those must
            // be set before this rule is evaluated.
            this.AddPropertyValidation(() => TransactionDate, () => ValidateDate());

            this.AddPropertyValidation(() => CurrencyId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.CurrencyId))
                {
                    return Messages.CurrencyIsMandatoryMessage;
                }

                return null;
            });

            this.AddPropertyValidation(() => Amount, () =>
            {
                // Example: null, 0 and -5 all fail, while 0.01 passes.
                if (!this.Amount.HasValue || (this.Amount.HasValue && this.Amount.Value <= 0))
                {
                    return Messages.AmountGreaterThanZeroMessage;
                }

                return null;
            });

            this.AddPropertyValidation(() => Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return Messages.TextIsMandatoryMessage;
                }

                return null;
            });

            // The counterpart company id is required. It comes from the vessel picker or from the
            // saved line.
            this.AddPropertyValidation(() => InterCoCoyId, () =>
            {
                if (string.IsNullOrWhiteSpace(InterCoCoyId))
                {
                    return "Vessel name is missing.";
                }

                return null;
            });

            // Debit and credit share ValidateAccount, so one missing or clashing pair shows the
            // same message on both fields.
            this.AddPropertyValidation(() => DebitAccountId, () => this.ValidateAccount());

            this.AddPropertyValidation(() => CreditAccountId, () => this.ValidateAccount());

            // Interco has its own check because it also compares the account's fixed currency with
            // the line currency.
            this.AddPropertyValidation(() => InterCoAccountId, () => this.ValidateInterCoAccount());

            // The balancing account is filled by GetAutoAccount or already carried on imported
            // lines.
            this.AddPropertyValidation(() => BalancingInterCo, () =>
            {
                if (string.IsNullOrWhiteSpace(BalancingInterCo))
                {
                    return "Balancing interco account code cannot be blank.";
                }

                return null;
            });

            // Comes from the mainInterCoAccount constructor argument.
            this.AddPropertyValidation(() => MainCompanyAccount, () =>
            {
                if (string.IsNullOrWhiteSpace(MainCompanyAccount))
                {
                    return "Main company interco account code cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// Builds the lookups against the current company's chart. Entity and vessel companies use
        /// different security keys to decide whether control accounts are hidden.
        /// </summary>
        private void BindLookControls(InterCompanyVoucherTransactionDetails item)
        {
            // An empty chart id is used when no company details are available.
            var chd_id = string.Empty;
            if (LedgerViewModel != null && LedgerViewModel.Entity is not null && LedgerViewModel.Entity.AccoutingCompanyDetails is not null)
            {
                chd_id = LedgerViewModel.Entity.AccoutingCompanyDetails.ChhId;
            }

            // A new debit lookup replaces any previous one on each call and routes picks to
            // AccountListControlDr_SelectedChanged.
            DebitAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControlDr_SelectedChanged, source: "DEBIT");
            
            if (LedgerViewModel != null && LedgerViewModel.Entity is not null && LedgerViewModel.Entity.AccoutingCompanyDetails is not null && LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
            {
                // Lists detail-posting, active, non-paying accounts of the company's chart, with
                // IsZPDiscarded set. RestrictControlAccounts is true only when the security key
                // exists and its Permission is false, so a missing key leaves control accounts
                // unrestricted.
                DebitAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chd_id,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission),
                };
            }
            else 
            {
                // Non-entity companies read a different security key, but the filter is otherwise
                // the same.
                DebitAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chd_id,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission),
                };
            }

            // The credit lookup follows the same filter rules as the debit one and routes picks to
            // AccountListControlCr_SelectedChanged.
            CreditAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControlCr_SelectedChanged, source: "CREDIT");

            if (LedgerViewModel != null && LedgerViewModel.Entity is not null && LedgerViewModel.Entity.AccoutingCompanyDetails is not null && LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
            {
                CreditAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chd_id,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission),
                };
            }
            else
            {
                CreditAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chd_id,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission),
                };
            }

            // The interco lookup is built only once here, because SetInterCoAccountLookup rebuilds
            // it against the counterpart's chart.
            if (InterCoAccountLookup == null)
            {
                // Routes picks to AccountListControlInterCo_SelectedChanged and uses the same
                // source tag as the credit lookup. Until a counterpart's chart is known, it lists
                // the company's own chart.
                InterCoAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControlInterCo_SelectedChanged, source: "CREDIT");
              
                if (LedgerViewModel != null && LedgerViewModel.Entity is not null && LedgerViewModel.Entity.AccoutingCompanyDetails is not null && LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    InterCoAccountLookup.Filter = new ChartAccountDetailRequest()
                    {
                        ChartHeaderId = chd_id,
                        ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                        IsPayingAccount = false,
                        FetchOnlyActiveAccounts = true,
                        IsZPDiscarded = true,
                        RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") is not null &&
                                                   !base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission),
                    };
                }
                else 
                {
                    InterCoAccountLookup.Filter = new ChartAccountDetailRequest()
                    {
                        ChartHeaderId = chd_id,
                        ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                        IsPayingAccount = false,
                        FetchOnlyActiveAccounts = true,
                        IsZPDiscarded = true,
                        RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") is not null &&
                                                   !base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission),
                    };
                }
            }

            // A saved line seeds the lookups so that its accounts show as selected. Accounts
            // without an id are left empty.
            if (item is not null)
            {
                if (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId))
                {
                    // Only the id and description are carried for debit and credit, so no currency
                    // data is set on these seeded items.
                    this.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = item.DebitAccount.AccountId, ChartDescription = item.DebitAccount.AccountDescription }, base.NavigationContext);
                }

                if (item.CreditAccount != null && !string.IsNullOrEmpty(item.CreditAccount.AccountId))
                {
                    this.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = item.CreditAccount.AccountId, ChartDescription = item.CreditAccount.AccountDescription }, base.NavigationContext);
                }

                if (item.InterCoAccount != null && !string.IsNullOrEmpty(item.InterCoAccount.AccountId))
                {
                    // The interco seed also carries the currency type, parsed from its stored key,
                    // and InterCoAccountCurrency, which SetItemProperties copied from the saved
                    // line.
                    this.InterCoAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = item.InterCoAccount.AccountId,
                        ChartDescription = item.InterCoAccount.AccountDescription,
                        ChartCurrencyType = (string.IsNullOrWhiteSpace(item.InterCoAccount.CurrencyType) ? default(ChartDetailCurrencyType?) : EnumsHelper.GetEnumById<ChartDetailCurrencyType>(item.InterCoAccount.CurrencyType)),
                        ChartCurrencyId = this.InterCoAccountCurrency,
                    }, base.NavigationContext);
                }
            }
        }

        private void AccountListControlDr_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            // The owner can reject an account currency. A rejected pick, or one whose currency
            // clashes with the other side, is cleared and then handled as a cleared selection.
            if (this._onAccountCodeChangedCheckCurrency != null && chartDetail is not null && !string.IsNullOrEmpty(chartDetail.ChartCurrencyId))
            {
                if (this._onAccountCodeChangedCheckCurrency(chartDetail.ChartCurrencyId) == false)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(EvraTo.Framework.Ledger.Model.Messages.InvalidAccountCurrencySelectedMessage, chartDetail.ChartCurrencyId));
                    chartDetail = null;
                    this.DebitAccountLookup.SelectedItemChanged(null);
                }
                else if (SetCurrencyForTransaction() == false)
                {
                    chartDetail = null;
                    this.DebitAccountLookup.SelectedItemChanged(null);
                }
            }

            // Example: picking account 4000 sets DebitAccountId to 4000 and moves the selection
            // flags to the credit side. A null pick, or one with a blank id, falls to the clearing
            // branch.
            if (chartDetail != null && !string.IsNullOrWhiteSpace(chartDetail.AccountId))
            {
                DebitAccountId = chartDetail is not null && !string.IsNullOrWhiteSpace(chartDetail.AccountId) ? chartDetail.AccountId : String.Empty;

                // Picking a debit flags the credit side as the one still to choose.
                IsDrAccountSelected = false;

                IsCrAccountSelected = true;

                // The debit check compares the currency id with "ZP", while the credit and interco
                // handlers compare the account id.
                if (!string.Equals(chartDetail.ChartCurrencyId, "ZP"))
                {
                    // A new account object with an empty Auxiliary replaces the previous debit, so
                    // auxiliary data from an earlier pick is dropped. CurrencyType holds the key
                    // string of the chart's currency type, or null when the chart has none.
                    this.DebitAccount = new GeneralLedgerVoucherAccount()
                    {
                        AccountId = chartDetail.AccountId,
                        AccountType = chartDetail.ChartType,
                        CurrencyType = chartDetail.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(chartDetail.ChartCurrencyType.Value) : null,
                        AccountDescription = chartDetail.ChartDescription,
                        Auxiliary = new AuxiliaryDetail(),
                    };

                    // An account description fills Remarks only when remarks are empty and the
                    // line was not imported.
                    if (!base.IsFromImport)
                    { base.Remarks = !string.IsNullOrEmpty(base.Remarks) ? base.Remarks : chartDetail.ChartDescription; }

                    // The entity is pointed at the same account object as the view model, so the
                    // saved line sees this pick.
                    if (base.Entity != null)
                    {
                        base.Entity.DebitAccount = base.DebitAccount;
                    }
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, EvraTo.Framework.Ledger.Model.Messages.UnAllowedAccountSelected);
                    chartDetail = null;
                    this.DebitAccountLookup.SelectedItemChanged(null); //Reset.
                }
            }
            else
            {
                // A cleared pick keeps the account objects and blanks only their ids, on both the
                // view model and the entity. ValidateAccount then counts the debit as missing.
                DebitAccountId = null;
                IsDrAccountSelected = false;
                IsCrAccountSelected = false;

                if (this.DebitAccount is not null)
                {
                    this.DebitAccount.AccountId = null;
                    // Assumes the entity holds a debit account whenever the view model does.
                    this.Entity.DebitAccount.AccountId = null;
                }
            }

        }

        /// <summary>
        /// Mirrors the debit handler for the credit side: the owner's currency check, currency
        /// agreement with the debit side, a "ZP" test on the account id, and Remarks filled from
        /// the description when empty.
        /// </summary>
        private void AccountListControlCr_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            if (this._onAccountCodeChangedCheckCurrency != null && chartDetail is not null && !string.IsNullOrEmpty(chartDetail.ChartCurrencyId))
            {
                if (this._onAccountCodeChangedCheckCurrency(chartDetail.ChartCurrencyId) == false)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(EvraTo.Framework.Ledger.Model.Messages.InvalidAccountCurrencySelectedMessage, this.CreditAccountLookup.SelectedItem.ChartCurrencyId));
                    chartDetail = null;
                    this.CreditAccountLookup.SelectedItemChanged(null);
                }
                else if (SetCurrencyForTransaction() == false)
                {
                    chartDetail = null;
                    this.CreditAccountLookup.SelectedItemChanged(null);
                }
            }

            if (chartDetail != null && !string.IsNullOrWhiteSpace(chartDetail.AccountId))
            {
                CreditAccountId = chartDetail is not null && !string.IsNullOrWhiteSpace(chartDetail.AccountId) ? chartDetail.AccountId : String.Empty;

                // Picking a credit flags the debit side as the one still to choose.
                IsDrAccountSelected = true;

                IsCrAccountSelected = false;

                if (!string.Equals(chartDetail.AccountId, "ZP"))
                {
                    // Replaced with a new object, as on the debit side, so an earlier credit's
                    // auxiliary data does not carry over.
                    this.CreditAccount = new GeneralLedgerVoucherAccount()
                    {
                        AccountId = chartDetail.AccountId,
                        AccountType = chartDetail.ChartType,
                        CurrencyType = chartDetail.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(chartDetail.ChartCurrencyType.Value) : null,
                        AccountDescription = chartDetail.ChartDescription,
                        Auxiliary = new AuxiliaryDetail(),
                    };

                    // Same Remarks rule as the debit side: whichever side is picked first while
                    // Remarks is empty supplies its description.
                    if (!base.IsFromImport)
                    { base.Remarks = !string.IsNullOrEmpty(base.Remarks) ? base.Remarks : chartDetail.ChartDescription; }

                    if (base.Entity != null)
                    {
                        base.Entity.CreditAccount = base.CreditAccount;
                    }
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, EvraTo.Framework.Ledger.Model.Messages.UnAllowedAccountSelected);
                    chartDetail = null;
                    this.CreditAccountLookup.SelectedItemChanged(null); //Reset.
                }
            }
            else
            {
                // Same clearing as the debit side: the id and both flags reset, and the existing
                // account objects keep only a blank id.
                CreditAccountId = null;
                IsDrAccountSelected = false;
                IsCrAccountSelected = false;

                if (this.CreditAccount is not null)
                {
                    this.CreditAccount.AccountId = null;
                    this.Entity.CreditAccount.AccountId = null;
                }
            }
        }

        /// <summary>
        /// The interco account is checked only against the owner's currency rule, not against
        /// SetCurrencyForTransaction. Its currency is kept for ValidateInterCoAccount.
        /// </summary>
        private void AccountListControlInterCo_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            if (this._onAccountCodeChangedCheckCurrency != null && chartDetail != null && !string.IsNullOrEmpty(chartDetail.ChartCurrencyId))
            {
                if (this._onAccountCodeChangedCheckCurrency(chartDetail.ChartCurrencyId) == false)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(EvraTo.Framework.Ledger.Model.Messages.InvalidAccountCurrencySelectedMessage, this.InterCoAccountLookup.SelectedItem.ChartCurrencyId));
                    chartDetail = null;
                    this.InterCoAccountLookup.SelectedItemChanged(null); //Reset.
                }
            }

            if (chartDetail != null && !string.IsNullOrWhiteSpace(chartDetail.AccountId))
            {
                InterCoAccountId = chartDetail is not null && !string.IsNullOrWhiteSpace(chartDetail.AccountId) ? chartDetail.AccountId : String.Empty;

                // Unlike the other two handlers, this one fills no Remarks and forces no currency
                // onto the line.
                if (!string.Equals(chartDetail.AccountId, "ZP"))
                {
                    this.InterCoAccount = new GeneralLedgerVoucherAccount()
                    {
                        AccountId = chartDetail.AccountId,
                        AccountType = chartDetail.ChartType,
                        CurrencyType = chartDetail.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(chartDetail.ChartCurrencyType.Value) : null,
                        AccountDescription = chartDetail.ChartDescription,
                        Auxiliary = new AuxiliaryDetail(),
                    };

                    if (base.Entity != null)
                    {
                        base.Entity.InterCoAccount = base.InterCoAccount;
                    }

                    this.InterCoAccountCurrency = chartDetail.ChartCurrencyId;
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, EvraTo.Framework.Ledger.Model.Messages.UnAllowedAccountSelected);
                    chartDetail = null;
                    this.InterCoAccountLookup.SelectedItemChanged(null); //Reset.
                }
            }
            else
            {
                // Clearing also drops the stored currency, so ValidateInterCoAccount no longer
                // compares against the old account.
                InterCoAccountId = null;
                this.InterCoAccountCurrency = null;

                if (this.InterCoAccount is not null)
                {
                    this.InterCoAccount.AccountId = null;
                    this.Entity.InterCoAccount.AccountId = null;
                }
            }
        }

        /// <summary>
        /// Needs at least one of debit or credit, and the two cannot be the same account.
        /// </summary>
        private string ValidateAccount()
        {
            // Presence is read from the account objects, which the handlers blank when a pick is
            // cleared.
            bool hasDrAccount = this.DebitAccount is not null && !string.IsNullOrWhiteSpace(this.DebitAccount.AccountId);

            bool hasCrAccount = this.CreditAccount is not null && !string.IsNullOrWhiteSpace(this.CreditAccount.AccountId);

            if (!hasCrAccount && !hasDrAccount)
            {
                return EvraTo.Framework.Ledger.Model.Messages.ImproperAccountDetails;
            }

            // Sameness is read from the lookup selections instead. Example: debit and credit both
            // on 4000 return DrAndCrSameSelectionMessage, while a single side on 4000 passes.
            if ( //  Both Accounts has some value
                (this.CreditAccountLookup is not null && this.CreditAccountLookup.SelectedItem is not null && this.CreditAccountLookup.SelectedItem.AccountId is not null)
                && (this.DebitAccountLookup is not null && this.DebitAccountLookup.SelectedItem is not null && this.DebitAccountLookup.SelectedItem.AccountId is not null)
               )
            {
                if (this.CreditAccountLookup.SelectedItem.AccountId == this.DebitAccountLookup.SelectedItem.AccountId)
                {
                    return EvraTo.Framework.Ledger.Model.Messages.DrAndCrSameSelectionMessage;
                }
            }

            return null;
        }

        /// <summary>
        /// The counterpart must be a different company from the ledger's own. A pick of the same
        /// company is rejected and all balancing data is reset.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null)
            {
                // Compares the ledger company's CoyId with the picked company. Without company
                // details the condition fails, so the pick is rejected through the else branch.
                if (this.LedgerViewModel != null && this.LedgerViewModel.Entity != null && this.LedgerViewModel.Entity.AccoutingCompanyDetails != null &&
                    this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyId != (selectedVessel?.Entity?.AccountingCompanyId ?? null))
                {

                    // A blank company id on the wrapper is stored as null.
                    base.InterCoCoyId = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId) ? selectedVessel.Entity.AccountingCompanyId : null;

                    // The name is taken from the part after the first '-' in Display, so Display
                    // is expected to hold at least one '-'.
                    base.IntercoCoyName = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.Display) ? selectedVessel.Entity.Display.Split('-')[1] : null;

                    // DisplayCoy keeps the whole Display text. Example: Display A-B-C gives
                    // IntercoCoyName B, because Split('-')[1] takes only the piece between the
                    // first and second hyphen, while DisplayCoy stays A-B-C.
                    DisplayCoy = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.Display) ? selectedVessel.Entity.Display : null;

                    // Raised explicitly after the base fields are written, so views bound to these
                    // properties refresh.
                    this.RaisePropertyChanged(() => InterCoCoyId);
                    this.RaisePropertyChanged(() => DisplayCoy);

                    // Imported lines already carry a balancing account and chart id. Only the
                    // lookup is rebuilt for them, with no fetch.
                    if (IsFromImport)
                    {
                        this.RaisePropertyChanged(() => BalancingInterCo);
                        this.RaisePropertyChanged(() => BalancingInterCoDesc);
                        // Rebuilding with the stored InterCoChhId clears any interco pick made
                        // against another chart.
                        SetInterCoAccountLookup(InterCoChhId);
                    }
                    else
                    {
                        // A non-imported line that already has a balancing account and description
                        // keeps them. No fetch runs and the interco lookup is not rebuilt.
                        if (!string.IsNullOrEmpty(BalancingInterCo) && !string.IsNullOrEmpty(BalancingInterCoDesc))
                        {
                            this.RaisePropertyChanged(() => BalancingInterCo);
                            this.RaisePropertyChanged(() => BalancingInterCoDesc);
                        }
                        else
                        {
                            //Get balancing interco ac for company if not found for vessel
                            ReleaseCurrentCancelationToken();
                            // A fresh token is created for this pair of fetches after the previous
                            // one is released.
                            var token = CreateCurrentCancelationToken();

                            // Not awaited. Both fetches run in the background and update the
                            // properties when they complete.
                            Task.WhenAll(new Task[]
                            {
                                GetAutoAccount(selectedVessel.Entity.AccountingCompanyId, token),
                                GetAccountingCompanyDetail(selectedVessel.Entity.AccountingCompanyId, token)
                            });
                        }
                    }
                }
                else
                {
                    // InterCoCoyId, IntercoCoyName and DisplayCoy keep their earlier values here.
                    // Only the picker and the balancing data are reset.
                    base.VMService.DialogService.Alert("Parent And Child Coy id must be different.");
                    this.VesselLookup.SelectedItem = null;
                    BalancingInterCo = null;
                    BalancingInterCoDesc = null;
                    InterCoChhId = null;
                    // The import flag is reset, so the next accepted pick fetches a balancing
                    // account instead of reusing imported data.
                    IsFromImport = false;
                }
            }
            else
            {
                // Clearing the picker resets the balancing data and the import flag, but leaves
                // InterCoCoyId, IntercoCoyName and DisplayCoy as they were.
                BalancingInterCo = null;
                BalancingInterCoDesc = null;
                InterCoChhId = null;
                IsFromImport = false;
            }
        }

        /// <summary>
        /// Fetches the company's auto account and stores its inter-company account as the balancing
        /// account. A blank company id does nothing and leaves the balancing values untouched.
        /// </summary>
        private async Task GetAutoAccount(string coyId, System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AccCompanyAutoAccountResponse result = null;

                // Busy is added before the call and removed in finally, so the busy count stays
                // balanced whether the call succeeds, fails or is cancelled.
                this.AddIsBusy();
                // Any failure, including cancellation, leaves result null, which clears the
                // balancing account.
                try
                {
                    result = await base.VMService.DataService.SSFinanceAPI.GetAccCompanyAutoAccountDetail(coyId, token).ConfigureAwait(true);
                }
                catch
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (result is not null)
                {
                    // Raised explicitly after the values are set, as the vessel handler does for
                    // imported lines.
                    BalancingInterCo = result.InterCompanyAccount;
                    BalancingInterCoDesc = result.InterCompanyAccountDesc;
                    this.RaisePropertyChanged(() => BalancingInterCo);
                    this.RaisePropertyChanged(() => BalancingInterCoDesc);
                }
                else
                {
                    BalancingInterCo = null;
                    BalancingInterCoDesc = null;
                }
            }
        }

        /// <summary>
        /// Loads the counterpart company to learn its chart id. Only cancellation is caught here,
        /// unlike GetAutoAccount; any other exception ends the returned task as faulted after busy
        /// is removed.
        /// </summary>
        private async Task GetAccountingCompanyDetail(string accountingCompanyId, System.Threading.CancellationToken token)
        {
            AccCompanyDetail accountingCompany = null;

            this.AddIsBusy();
            try
            {
                accountingCompany = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The interco lookup is switched to the counterpart's chart only when its chart id is
            // known.
            if (accountingCompany is not null && !string.IsNullOrWhiteSpace(accountingCompany.ChhId))
            {
                // Written to InterCoChhId first, because SetInterCoAccountLookup is then called
                // with that property's value.
                base.InterCoChhId = accountingCompany.ChhId;
                SetInterCoAccountLookup(InterCoChhId);
            }
        }

        /// <summary>
        /// Drops the old interco lookup and its selection, then builds a new one filtered on chhId.
        /// An account from the previous chart cannot survive.
        /// </summary>
        private void SetInterCoAccountLookup(string chhId)
        {
            // Lookups built in this file are always given a filter, so any existing one of those
            // is torn down here.
            if (InterCoAccountLookup is not null && InterCoAccountLookup.Filter is not null)
            {
                InterCoAccountLookup.Cleanup();
                InterCoAccountLookup = null;
                InterCoAccountId = null;
                InterCoAccountCurrency = null;
                if (InterCoAccount is not null)
                {
                    InterCoAccount.AccountId = null;
                    InterCoAccount.AccountDescription = null;
                    Entity.InterCoAccount.AccountId = null;
                }
            }

            // The new lookup uses the same handler and filter rules as BindLookControls. Only
            // ChartHeaderId differs: it takes the counterpart's chart id.
            InterCoAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControlInterCo_SelectedChanged, source: "CREDIT");
            
            if ((LedgerViewModel != null && LedgerViewModel.Entity is not null && LedgerViewModel.Entity.AccoutingCompanyDetails is not null)
                && (LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity))
            {
                InterCoAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chhId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission),
                };
            }
            else 
            {
                InterCoAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = chhId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = (base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") is not null &&
                                               !base.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission),
                };
            }
        }

        /// <summary>
        /// Public, so the owner can start it as well. It swallows cancellation, and a null result
        /// keeps the current list.
        /// </summary>
        public async Task GetCurrencies(System.Threading.CancellationToken token)
        {
            try
            {
                var result = await base.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token).ConfigureAwait(true);
                // Example: identifier USD with description US Dollar is shown as USD - US Dollar,
                // while Identifier stays USD for selection.
                if (result is not null)
                {
                    // The description shown is "ID - Description".
                    CurrencyList = result.Select(l => new Lookup { Identifier = l.Identifier, Description = l.Identifier + " - " + l.Description }).ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Converts Amount in CurrencyId into USD, EUR, functional (company) and local values from
        /// _currencyRates. Nothing runs unless the amount is positive, the company currency is
        /// known and a date and currency are set. _onAmountChanged fires only when that guard
        /// passes.
        /// </summary>
        public void UpdateFunctionalAmount()
        {
            // Example: an Amount of -5 leaves amount at -5, so the guard below fails and nothing
            // runs, not even _onAmountChanged.
            decimal amount = 0;

            if (Amount is not null && Amount != 0)
            {
                amount = Amount.Value;
            }

            if (amount > 0 //  Should have amount to make any calc.
                && !string.IsNullOrWhiteSpace(_coyCurrency)
                && (TransactionDate.HasValue && !string.IsNullOrWhiteSpace(CurrencyId)
                && Amount is not null && Amount != 0))
            {
                // With no rate rows the guard has still passed, so nothing is recomputed but
                // _onAmountChanged is still called at the end.
                if (_currencyRates != null && _currencyRates.Any())
                {
                    // The group currency comes from global settings and falls back to the USD key
                    // when the settings or the value are missing.
                    var groupCurrency = (
                        base.VMService.ModuleService.GlobalSettings is null || string.IsNullOrWhiteSpace(base.VMService.ModuleService.GlobalSettings.GroupCurrency)
                        ? EnumsHelper.GetKeyValue(CurrencyConstants.USD)
                        : base.VMService.ModuleService.GlobalSettings.GroupCurrency
                        );

                    // When the group currency is USD (also the default when no group currency is
                    // configured), rates are read as units of a currency per one USD. An amount is
                    // first divided into USD and then multiplied out to the other currencies.
                    if (groupCurrency.ToUpper() == EnumsHelper.GetKeyValue(CurrencyConstants.USD).ToUpper())
                    {
                        decimal? transactionRate = null;

                        // The first row whose CurId equals the line currency supplies the rate.
                        if (this._currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault() != null)
                        {
                            // This rate is converted with Convert.ToDecimal, while the other rates
                            // below are parsed from their string form.
                            transactionRate = Convert.ToDecimal(this._currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault().CrhRate);
                        }

                        if (transactionRate.HasValue && transactionRate.HasValue)
                        {
                            // Example: 500 at a CrhRate of 1.25 gives 500 / 1.25 = 400 USD. A EUR
                            // rate of 0.9 then gives 400 * 0.9 = 360 EUR.
                            base.AmountUsd = amount / transactionRate.Value;

                            // With no EUR row, AmountEuro keeps its previous value.
                            var euroAmount = this._currencyRates.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR)).FirstOrDefault();

                            if (euroAmount != null)
                            {
                                // The float rate goes through its string form before parsing, so
                                // the decimal holds the printed digits of the float, not its
                                // binary expansion.
                                base.AmountEuro = base.AmountUsd * decimal.Parse(euroAmount.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                                // EUR is rounded to 2 places right away, unlike USD.
                                base.AmountEuro = Decimal.Round(base.AmountEuro, 2);
                            }

                            // These USD shortcuts are set before the loop. The loop can still
                            // overwrite them when a rate row matches the company or local
                            // currency.
                            if (this._coyCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                this.FuncAmount = base.AmountUsd;
                            }

                            if (this._coyLocalCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                this.AmountLocal = base.AmountUsd;
                            }

                            // Each row with a rate is checked against the company and local
                            // currencies. Rows for any other currency change nothing.
                            foreach (var item in _currencyRates)
                            {
                                if (item is not null && item.CrhRate.HasValue)
                                {
                                    // A row for the company currency converts from the unrounded
                                    // USD value. Example: 400 USD at 3.67 gives a functional
                                    // amount of 1468.00. When the line is already in the company
                                    // currency, the entered amount is kept as it is.
                                    if (item.CurId == _coyCurrency && _coyCurrency != CurrencyId)
                                    {
                                        this.FuncAmount = Decimal.Round(base.AmountUsd * decimal.Parse(item.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float), 2);
                                    }
                                    else if (item.CurId == CurrencyId && _coyCurrency == CurrencyId)
                                    {
                                        // Example: a line in the company currency with amount
                                        // 100.456 gives a FuncAmount of 100.46, with no rate
                                        // applied.
                                        this.FuncAmount = Decimal.Round(amount, 2);
                                    }

                                    if (item.CurId == _coyLocalCurrency && _coyLocalCurrency != CurrencyId)
                                    {
                                        // The local amount is rebuilt from amount /
                                        // transactionRate rather than from AmountUsd. It is then
                                        // rounded to 2 places on its own.
                                        this.AmountLocal = amount / transactionRate.Value * decimal.Parse(item.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                                        // Example: 500 at a line rate of 1.25 and a local rate of
                                        // 3.75 gives 500 / 1.25 * 3.75 = 1500.00.
                                        this.AmountLocal = Decimal.Round(this.AmountLocal.GetValueOrDefault(), 2);
                                    }
                                    else if (item.CurId == CurrencyId && _coyLocalCurrency == CurrencyId)
                                    {
                                        this.AmountLocal = Decimal.Round(amount, 2);
                                    }
                                }
                            }

                            // USD is rounded only after the loop, so the EUR, functional and local
                            // values above were worked from the unrounded USD figure.
                            base.AmountUsd = Decimal.Round(base.AmountUsd, 2);

                        }
                        else
                        {
                            // No rate row exists for the line currency on this date. The currency
                            // is cleared and all derived amounts are reset, so the line cannot
                            // keep values from the old currency.
                            base.VMService.DialogService.Alert(string.Format(Model.Messages.NoValidHistoricalDateFoundForCurrencyMessage, CurrencyId, base.TransactionDate.Value.ToString(Constants.ApplicationDateFormat)));
                            // Clearing CurrencyId means a new currency must be chosen before any
                            // amounts can be derived again.
                            CurrencyId = null;
                            this.FuncAmount = null;
                            AmountLocal   = DataConstants.GeneralDecimalPlaceValue;
                            AmountUsd     = DataConstants.GeneralDecimalPlaceValue;
                            AmountEuro    = DataConstants.GeneralDecimalPlaceValue;
                        }
                    }
                    else
                    {
                        // For any other group currency, each rate is relative to the same base. A
                        // cross conversion is amount * targetRate / transactionRate. Example: 100
                        // at a line rate of 2 and a USD rate of 1.1 gives 100 * 1.1 / 2 = 55 USD.
                        float? transactionRate = null;

                        // The first matching row's CrhRate is used. A matching row with no rate
                        // leaves transactionRate null, so the code lands in the alert branch.
                        if (_currencyRates.Where(x => x.CurId == CurrencyId).Any())
                        {
                            transactionRate = _currencyRates.FirstOrDefault(x => x.CurId == CurrencyId).CrhRate;
                        }

                        if (transactionRate.HasValue)
                        {
                            //  Conver the Amount to USD
                            if (CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                // A USD line keeps its amount, unrounded, as the USD value. When
                                // the line is not in USD and there is no USD row, AmountUsd keeps
                                // its previous value.
                                AmountUsd = amount;
                            }
                            else if (this._currencyRates.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).Any())
                            {
                                var UsdRate = this._currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).CrhRate;
                                // USD and EUR are left unrounded on this path. FuncAmount and
                                // AmountLocal take them as they are when the company currency is
                                // USD or EUR.
                                AmountUsd = amount * (decimal.Parse(UsdRate.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(transactionRate.ToString(), System.Globalization.NumberStyles.Float));
                            }

                            //  Convert the Amount to EUR
                            if (CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR))
                            {
                                // Same rule for EUR: a EUR line keeps its amount; otherwise a EUR
                                // row is needed.
                                AmountEuro = amount;
                            }
                            else if (this._currencyRates.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR)).Any())
                            {
                                var AmountEUR = this._currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR)).CrhRate;
                                AmountEuro = amount * (decimal.Parse(AmountEUR.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(transactionRate.ToString(), System.Globalization.NumberStyles.Float)); ;
                            }

                            //  Convert the amount todays coy's currency
                            if (this._coyCurrency == CurrencyId)
                            {
                                // The functional amount comes from the first case that matches:
                                // line already in the company currency, company currency USD,
                                // company currency EUR, then a company currency rate row. Example:
                                // 100 at a line rate of 2 with a company rate of 3.67 gives 100 *
                                // 3.67 / 2 = 183.50.
                                FuncAmount = Decimal.Round(amount, 2);
                            }
                            else if (this._coyCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                this.FuncAmount = AmountUsd;
                            }
                            else if (this._coyCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.EUR))
                            {
                                this.FuncAmount = AmountEuro;
                            }
                            else if (this._currencyRates.Where(x => x.CurId == this._coyCurrency).Any())
                            {
                                var coyCurrencyRate = this._currencyRates.FirstOrDefault(x => x.CurId == this._coyCurrency).CrhRate;
                                this.FuncAmount = Decimal.Round(amount * (decimal.Parse(coyCurrencyRate.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(transactionRate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                            }

                            //  Convert the amount todays to coy's local currency
                            if (!string.IsNullOrWhiteSpace(this._coyLocalCurrency))
                            {
                                if (this._coyLocalCurrency == CurrencyId)
                                {
                                    // Local follows the same order as the functional amount, with
                                    // an extra case that copies FuncAmount when the local and
                                    // company currencies match.
                                    AmountLocal = Decimal.Round(amount, 2);
                                }
                                else if (this._coyLocalCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                                {
                                    this.AmountLocal = AmountUsd;
                                }
                                else if (this._coyLocalCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.EUR))
                                {
                                    this.AmountLocal = AmountEuro;
                                }
                                else if (this._coyLocalCurrency == this._coyCurrency)
                                {
                                    // FuncAmount.Value assumes one of the cases above set a
                                    // functional amount.
                                    this.AmountLocal = this.FuncAmount.Value;
                                }
                                else if (this._currencyRates.Where(x => x.CurId == this._coyLocalCurrency).Any())
                                {
                                    var coyLocalCurrencyRate = this._currencyRates.FirstOrDefault(x => x.CurId == this._coyLocalCurrency).CrhRate;
                                    this.AmountLocal = Decimal.Round(amount * (decimal.Parse(coyLocalCurrencyRate.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(transactionRate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                                }
                            }
                        }
                        else
                        {
                            // Same alert and reset as on the USD path, except the derived amounts
                            // are set to a plain zero rather than
                            // DataConstants.GeneralDecimalPlaceValue.
                            base.VMService.DialogService.Alert(string.Format(Model.Messages.NoValidHistoricalDateFoundForCurrencyMessage, CurrencyId, base.TransactionDate.Value.ToString(Constants.ApplicationDateFormat)));
                            CurrencyId = null;
                            this.FuncAmount = null;
                            AmountLocal = new decimal(0.0);
                            AmountUsd = new decimal(0.0);
                            AmountEuro = new decimal(0.0);
                        }
                    }
                }

                // Called after every pass through the guard, including the no-rate alert and the
                // empty-rates case.
                this._onAmountChanged?.Invoke();
            }
        }

        /// <summary>
        /// Fixes the line currency from the currency types of the chosen debit and credit accounts.
        /// Returns false only when both accounts fix different currencies, and the caller then
        /// clears the account just picked.
        /// </summary>
        private bool SetCurrencyForTransaction()
        {
            // Is in Journal Grid
            // Is Debit Lookup has coy currency or local currency
            // if true do calc by that currency
            // Is Credit Lookup has coy currnecy or local currency
            // if true do calc by that currency
            // if this is similar then no need of currency selection

            string debitCurrency = null;

            string creditCurrency = null;

            // The debit side is read whenever a selection exists, while the credit side also
            // requires the selection's Entity.
            if (this.DebitAccountLookup is not null && this.DebitAccountLookup.SelectedItem is not null)
            {
                // Only the SelectedCurrency and CoyLocalCurrency types fix a currency. Any other
                // type leaves that side open and does not change IsEditableCurrency.
                if (this.DebitAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.SelectedCurrency)
                {
                    debitCurrency = this.DebitAccountLookup.SelectedItem.ChartCurrencyId;

                    this.IsEditableCurrency = false;
                }
                else if (this.DebitAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.CoyLocalCurrency)
                {
                    // A CoyLocalCurrency account maps to _coyCurrency here, not to
                    // _coyLocalCurrency.
                    debitCurrency = (_coyCurrency);

                    this.IsEditableCurrency = false;
                }
            }

            if (this.CreditAccountLookup is not null && this.CreditAccountLookup.SelectedItem is not null && this.CreditAccountLookup.SelectedItem.Entity is not null)
            {
                if (this.CreditAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.SelectedCurrency)
                {
                    creditCurrency = this.CreditAccountLookup.SelectedItem.ChartCurrencyId;

                    this.IsEditableCurrency = false;
                }
                else if (this.CreditAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.CoyLocalCurrency)
                {
                    creditCurrency = (_coyCurrency);

                    this.IsEditableCurrency = false;
                }
            }

            // When neither account fixes a currency, the user may pick any currency again.
            if (debitCurrency == null && creditCurrency == null)
            {
                this.IsEditableCurrency = true;
                return true;
            }

            // Example: both accounts fixed to EUR set CurrencyId to EUR and keep the currency
            // locked.
            if (debitCurrency == creditCurrency)
            {
                this.CurrencyId = debitCurrency;
                this.IsEditableCurrency = false;
            }

            // When only one side fixes a currency, that currency wins and the other side is
            // treated as open.
            if (debitCurrency != creditCurrency)
            {
                // Example: a debit fixed to GBP with an open credit sets CurrencyId to GBP.
                // IsEditableCurrency is already false from the debit branch.
                if (string.IsNullOrEmpty(debitCurrency))
                {
                    this.CurrencyId = creditCurrency;
                }
                else if (string.IsNullOrEmpty(creditCurrency))
                {
                    this.CurrencyId = debitCurrency;
                }
                else
                {
                    // On a clash, CurrencyId is left as it was and IsEditableCurrency stays false
                    // from the branches above. The caller then clears the new pick.
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(Messages.CurrencyShouldBeSameMessage, debitCurrency, creditCurrency));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks are applied in order: a date is required, then the financial year start, then the
        /// ledger open period, then the end-of-month rule. The first one that fails is returned.
        /// </summary>
        public string ValidateDate()
        {
            if (!this.TransactionDate.HasValue)
            {
                return "Date is mandatory.";
            }
            else if (_coyFinYearStartDate.HasValue && _coyFinYearStartDate.HasValue && this.TransactionDate < _coyFinYearStartDate.Value)
            {
                return "Transaction date is not in current financial year.";
            }
            else
            {
                // Without company details, the open-period checks are skipped and only the
                // end-of-month rule can still fail. Example: a cut-off of 31 Mar and an allowed
                // date of 30 May accept 1 Apr through 30 May, while 31 Mar and 31 May fail.
                if (this.LedgerViewModel != null && this.LedgerViewModel.Entity != null && this.LedgerViewModel.Entity.AccoutingCompanyDetails != null)
                {
                    // With an explicit cut-off date, the open window is (cutoff, _allowedDate].
                    // This relies on SetLedgerCutOff having set both dates, which happens when the
                    // cut-off is present and a threshold exists.
                    if (this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue &&
                        (this.TransactionDate.Value.Date <= _ledgerCutOffDate.Value.Date || this.TransactionDate.Value.Date > _allowedDate.Value.Date))
                    { return Messages.TransactionNotInOpenPeriodMessage; }

                    // Without an explicit cut-off, only the lower bound from the management start
                    // applies. "< cutoff + 1 day" is the same as "<= cutoff".
                    if (!this.LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue &&
                        this._ledgerCutOffDate.HasValue && this.TransactionDate.Value.Date < _ledgerCutOffDate.Value.Date.AddDays(1))
                    { return Messages.TransactionNotInOpenPeriodMessage; }
                }

                // Example: with the restriction on, 30 April passes and 29 April fails, because
                // April has 30 days.
                if (this._isEndOfMonthDateRestriction && this.TransactionDate.GetValueOrDefault().Date.Day != DateTime.DaysInMonth(this.TransactionDate.GetValueOrDefault().Year, this.TransactionDate.GetValueOrDefault().Month))
                {
                    return Messages.EndOfMonthDateMessage;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Requires an interco account. When that account's stored currency type is the
        /// SelectedCurrency key, its currency must equal the line currency. Example: a EUR-only
        /// interco account on a GBP line fails, while an account of any other currency type passes.
        /// </summary>
        private string ValidateInterCoAccount()
        {
            if (string.IsNullOrWhiteSpace(InterCoAccountId))
            {
                return "Inter company account code cannot be blank.";
            }

            if (this.InterCoAccount is not null && this.InterCoAccount.CurrencyType is not null)
            {
                if (this.InterCoAccount.CurrencyType == EnumsHelper.GetKeyValue(ChartDetailCurrencyType.SelectedCurrency))
                {
                    if (this.InterCoAccountCurrency != this.CurrencyId)
                        return "Inter company account currency should match the Transaction line currency if it's a single currency account.";
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the source line into this one. Only a source with a date and remarks is copied.
        /// Posting ids and attached-document flags are cleared so the copy saves as a new line.
        /// </summary>
        public void CopyTransaction(GeneralLedgerInterCoAddEditViewModel transactionToCopy)
        {
            if (transactionToCopy != null)
            {
                if (transactionToCopy != null && transactionToCopy.TransactionDate.HasValue && transactionToCopy.Remarks != null)
                {
                    // ShallowCopy runs on this row, not on transactionToCopy. The source
                    // contributes through the lookup selections, _onChecked and the converted
                    // amounts set below.
                    this.Entity = ShallowCopy();

                    // Each source selection is wrapped in a new response view model over the same
                    // source entity, so the two rows do not share a lookup item.
                    if (transactionToCopy.CreditAccountLookup != null && transactionToCopy.CreditAccountLookup.SelectedItem != null && transactionToCopy.CreditAccountLookup.SelectedItem.AccountId != null)
                    {
                        CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(transactionToCopy.CreditAccountLookup.SelectedItem.Entity, base.NavigationContext);
                        transactionToCopy.CreditAccount.Clone().IsDocumentAttached = false;
                    }
                    if (transactionToCopy.DebitAccountLookup != null && transactionToCopy.DebitAccountLookup.SelectedItem != null && transactionToCopy.DebitAccountLookup.SelectedItem.AccountId != null)
                    {
                        DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(transactionToCopy.DebitAccountLookup.SelectedItem.Entity, base.NavigationContext);
                        transactionToCopy.DebitAccount.Clone().IsDocumentAttached = false;
                    }
                    if (transactionToCopy.InterCoAccountLookup != null && transactionToCopy.InterCoAccountLookup.SelectedItem != null && transactionToCopy.InterCoAccountLookup.SelectedItem.AccountId != null)
                    {
                        InterCoAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(transactionToCopy.InterCoAccountLookup.SelectedItem.Entity, base.NavigationContext);
                        transactionToCopy.InterCoAccount.Clone().IsDocumentAttached = false;
                    }
                    // For each account present, Auxiliary is copied from the view model account to
                    // the entity account, and the posting id and attached-document flag are
                    // cleared on both.
                    if (base.DebitAccount != null)
                    {
                        if (transactionToCopy.DebitAccount != null)
                        {
                            base.Entity.DebitAccount.Auxiliary = base.DebitAccount.Auxiliary;
                        }
                        base.DebitAccount.GLTId = null;
                        base.DebitAccount.IsDocumentAttached = false;
                        base.Entity.DebitAccount.GLTId = null;
                        base.Entity.DebitAccount.IsDocumentAttached = false;
                    }
                    if (base.CreditAccount != null)
                    {
                        if (transactionToCopy.CreditAccount != null)
                        {
                            base.Entity.CreditAccount.Auxiliary = base.CreditAccount.Auxiliary;
                        }
                        base.CreditAccount.GLTId = null;
                        base.CreditAccount.IsDocumentAttached = false;
                        base.Entity.CreditAccount.GLTId = null;
                        base.Entity.CreditAccount.IsDocumentAttached = false;
                    }
                    if (base.InterCoAccount != null)
                    {
                        if (transactionToCopy.InterCoAccount != null)
                        {
                            base.Entity.InterCoAccount.Auxiliary = base.InterCoAccount.Auxiliary;
                        }
                        base.InterCoAccount.GLTId = null;
                        base.InterCoAccount.IsDocumentAttached = false;
                        base.Entity.InterCoAccount.GLTId = null;
                        base.Entity.InterCoAccount.IsDocumentAttached = false;
                    }
                    // These notifications make bindings re-read the values now held by the copied
                    // entity.
                    this.RaisePropertyChanged(() => CurrencyId);
                    this.RaisePropertyChanged(() => Amount);
                    this.RaisePropertyChanged(() => FuncAmount);
                    this.RaisePropertyChanged(() => TransactionDate);
                    this.RaisePropertyChanged(() => Reference);
                    this.RaisePropertyChanged(() => Remarks);
                    // The converted amounts are copied last, after the property notifications
                    // above, so they keep the source values.
                    base.AmountUsd = transactionToCopy.AmountUsd;
                    base.AmountLocal = transactionToCopy.AmountLocal;
                    base.AmountEuro = transactionToCopy.AmountEuro;
                }

                // Taken from the source even when its date or remarks are missing and nothing else
                // was copied.
                this._onChecked = transactionToCopy._onChecked;

                // Fetched only when the list is an empty instance; a null list stays null.
                if (CurrencyList != null && !CurrencyList.Any())
                {
                    GetCurrencies(CreateCurrentCancelationToken());
                }
            }
        }

        /// <summary>
        /// Clones the view model memberwise and swaps in cloned accounts, so the copy does not
        /// share account objects with this line.
        /// </summary>
        private InterCompanyVoucherTransactionDetails ShallowCopy()
        {
            GeneralLedgerInterCoAddEditViewModel material = new GeneralLedgerInterCoAddEditViewModel();
            material = (GeneralLedgerInterCoAddEditViewModel)MemberwiseClone();

            if (material.CreditAccount != null)
            {
                material.CreditAccount = base.CreditAccount.Clone();
            }

            if (material.DebitAccount != null)
            {
                material.DebitAccount = base.DebitAccount.Clone();
            }

            if (material.InterCoAccount != null)
            {
                material.InterCoAccount = base.InterCoAccount.Clone();
            }

            // Only the clone's Entity is returned, and the cloned view model itself is not kept.
            return material.Entity;
        }

        /// <summary>
        /// Releases the lookups, lists and owner callbacks so the owner and this row do not keep
        /// each other alive.
        /// </summary>
        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the properties, so no change
            // notifications are raised during teardown.
            if (this._creditAccountLookup != null)
            {
                this._creditAccountLookup.Cleanup();
                this._creditAccountLookup = null;
            }
            if (this._debitAccountLookup != null)
            {
                this._debitAccountLookup.Cleanup();
                this._debitAccountLookup = null;
            }
            if (this._interCoAccountLookup != null)
            {
                this._interCoAccountLookup.Cleanup();
                this._interCoAccountLookup = null;
            }
            if (this._currencyList != null)
            {
                _currencyList = null;
            }
            if (this._ledgerViewModel != null)
            { _ledgerViewModel = null; }
            if (this._currencyRates != null)
            {
                // Clear empties the list object itself, so any other holder of the same instance
                // sees it empty too.
                this._currencyRates.Clear();
                this._currencyRates = null;
            }
            this._onChecked = null;
            this._onAmountChanged = null;
            this._onCurrencyHistoryChanged = null;
            this._onAccountCodeChangedCheckCurrency = null;
            // base.Cleanup runs last, after this row's own references are gone.
            base.Cleanup();
        }
    }
}
