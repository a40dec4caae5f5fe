/*
 * Wraps one crew post-allotment detail row with the editing state a grid needs. That state
 * includes an account lookup filtered to a chart header, row and pay-center group selection flags,
 * a validation error list and a total amount. The constructor stores the entity and chart header
 * id, builds the lookup and preselects the row's current account, sets the start dirty state, and
 * only then keeps the owner callback. The selection setters invoke that callback. The lookup's
 * selection handler writes the chosen account back into the row's fields, or clears them. Cleanup
 * releases the lookup and the error list.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewPostAllotmentWrapperViewModel : CrewPostAllotmentDetailsViewModel
    {
        /// <summary>
        /// May be null, which is why every call uses the null-conditional invoke. Assigned only at
        /// the end of the main constructor.
        /// </summary>
        private Action _raiseCommandChange;
        /// <summary>
        /// Used both as the lookup filter's chart header and on the preselected account item.
        /// </summary>
        private string _chartHeaderId;

        private ChartDetailAccountLookupControlViewModel _chartDetailAccountLookup;
        public ChartDetailAccountLookupControlViewModel ChartDetailAccountLookup
        {
            get => _chartDetailAccountLookup;
            set => Set(() => ChartDetailAccountLookup, ref _chartDetailAccountLookup, value);
        }

        private bool _isRowSelected;
        public bool IsRowSelected
        {
            get => _isRowSelected;
            set
            {
                // Only when Set reports an actual change does it flag the child change and notify
                // the owner. The field is written directly, so no IsChildChanged notification is
                // raised.
                if (Set(() => IsRowSelected, ref _isRowSelected, value))
                {
                    _isChildChanged = true;
                    _raiseCommandChange?.Invoke();
                }
            }
        }

        private bool _isPayCenterGroupSelected;
        public bool IsPayCenterGroupSelected 
        { 
            get => _isPayCenterGroupSelected;
            set 
            { 
                // Unlike IsRowSelected, the callback runs on every assignment, even when the value
                // is unchanged.
                Set(() => IsPayCenterGroupSelected, ref _isPayCenterGroupSelected, value);
                _raiseCommandChange?.Invoke();
            }
        }

        private bool _isChildChanged;
        public bool IsChildChanged
        {
            get => _isChildChanged;
            set => Set(() => IsChildChanged, ref _isChildChanged, value);
        }

        private decimal? _totalPayCenterFundRequestAmount;
        public decimal? TotalPayCenterFundRequestAmount
        {
            get => _totalPayCenterFundRequestAmount;
            set => Set(() => TotalPayCenterFundRequestAmount, ref _totalPayCenterFundRequestAmount, value);
        }

        private bool _hasValidationErrors;
        public bool HasValidationErrors
        {
            get => _hasValidationErrors;
            set => Set(() => HasValidationErrors, ref _hasValidationErrors, value);
        }

        private SpecialisedObservableCollection<string> _validationErrors;
        public SpecialisedObservableCollection<string> ValidationErrors
        {
            get => _validationErrors;
            set => Set(() => ValidationErrors, ref _validationErrors, value);
        }

        private bool _isPushToAPSNoteVisible;
        public bool IsPushToAPSNoteVisible
        {
            get => _isPushToAPSNoteVisible;
            set => Set(() => IsPushToAPSNoteVisible, ref _isPushToAPSNoteVisible, value);
        }

        /// <summary>
        /// Uses a design-time navigation context and builds no lookup, so ChartDetailAccountLookup
        /// stays null.
        /// </summary>
        public CrewPostAllotmentWrapperViewModel() : base(NavigationContext.DesignContext())
        {
        }

        public CrewPostAllotmentWrapperViewModel(CrewPostAllotmentDetails entity, INavigationContext navigationContext, string chartHeaderId, Action raiseCommandChange, bool IsImportAllowedOnAPSVessel = false)
            : base(entity, navigationContext, false)
        {
            // Entity is assigned here before BindLookupControl runs, because BindLookupControl
            // reads it to decide on preselection.
            Entity = entity;
            _chartHeaderId = chartHeaderId;
            BindLookupControl();
            SetStartMarkDirty();
            _raiseCommandChange = raiseCommandChange;
            // The note shows only when the import flag is passed as true and CenterId equals the
            // key value of PayCenterType.ManilaPOMI. The parameter's default of false hides it.
            IsPushToAPSNoteVisible = IsImportAllowedOnAPSVessel && CenterId == EnumsHelper.GetKeyValue(PayCenterType.ManilaPOMI);
        }

        private void BindLookupControl()
        {
            // The filter limits results to this chart header, the posting key of
            // AccountType.Account, non-paying accounts and active accounts only.
            ChartDetailAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, OnChartHeaderSelectionChanged, "CreateInvoiceChartHeaderId")
            {
                Filter = new ChartAccountDetailRequest() { ChartHeaderId = this._chartHeaderId, ChdPosting = EnumsHelper.GetKeyValue(AccountType.Account), IsPayingAccount = false, FetchOnlyActiveAccounts = true }
            };
            // Without an entity, the lookup starts with no selection.
            if (Entity != null)
            {
                // The preselected item is built from the row's own account fields. A blank
                // currency type gives null. Otherwise the stored key is mapped to an enum member
                // name and parsed, and Enum.Parse throws if that name is not a
                // ChartDetailCurrencyType member.
                ChartDetailAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                {
                    ChartHeaderId = _chartHeaderId,
                    AccountId = AccId,
                    ChartDescription = AccountDesc,
                    ChartCurrencyId = AccountCurrency,
                    ChartCurrencyType = string.IsNullOrWhiteSpace(AccountCurrencyType) ? null : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailCurrencyType), AccountCurrencyType))
                }, NavigationContext);
            }
        }

        /// <summary>
        /// A selection copies AccountId into both AccountCode and AccId and converts the currency
        /// type back to its key value. A null selection clears all four fields.
        /// </summary>
        private void OnChartHeaderSelectionChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                AccountCode = selectedItem.AccountId;
                AccId = selectedItem.AccountId;
                AccountCurrency = selectedItem.ChartCurrencyId;
                AccountCurrencyType = selectedItem.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(selectedItem.ChartCurrencyType.Value) : null;
            }
            else
            {
                AccId = null;
                AccountCode = null;
                AccountCurrency = null;
                AccountCurrencyType = null;
            }
        }

        /// <summary>
        /// Writes the field directly and always raises the notification. This bypasses the setter,
        /// so the owner callback is not invoked and IsChildChanged is left untouched.
        /// </summary>
        public void ChangePayCenterGroupSelected(bool value)
        {
            if(value)
            {
                this._isPayCenterGroupSelected = true;
            }
            else
            {
                this._isPayCenterGroupSelected = false;
            }
            RaisePropertyChanged(() => IsPayCenterGroupSelected);
        }
        /// <summary>
        /// Same as above for row selection. It does not set _isChildChanged and does not call the
        /// owner callback.
        /// </summary>
        public void ChangeIsRowSelected(bool value)
        {
            if(value)
            {
                this._isRowSelected = true;
            }
            else
            {
                this._isRowSelected = false;
            }
            RaisePropertyChanged(() => IsRowSelected);
        }

        /// <summary>
        /// The null checks cover the design-time constructor, where no lookup exists, and
        /// ValidationErrors, which nothing here assigns. Each object is cleaned before its
        /// reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (ChartDetailAccountLookup is not null)
            {
                ChartDetailAccountLookup.Cleanup();
                ChartDetailAccountLookup = null;
            }
            if (ValidationErrors is not null)
            {
                ValidationErrors.Cleanup();
                ValidationErrors = null;
            }
            base.Cleanup();
        }
        private bool _isBankChargeLine;
        public bool IsBankChargeLine
        {
            get { return _isBankChargeLine; }
            // Raises the notification on every assignment, even an equal one, because no Set
            // comparison is made.
            set
            {
                _isBankChargeLine = value;
                RaisePropertyChanged(() => IsBankChargeLine);
            }
        }

        private string _payItemId;
        public string PayItemId
        {
            get { return _payItemId; }
            set
            {
                _payItemId = value;
                RaisePropertyChanged(() => PayItemId);
            }
        }
    }
}
