/*
 * Holds the view model for one line of a vessel sales invoice, keeping the line's amounts,
 * discount, tax and converted currency values consistent as the user edits it. The constructor
 * copies header context such as the dates, the currencies, the chart and the company from a
 * parameter object, flips signs for reverse invoices, builds the account and vessel lookups and
 * registers validation rules. The base class's After…Changed hooks drive the arithmetic. A change
 * in quantity or rate, line total or currency fetches any missing exchange rates for the header
 * date and then runs CalculateAmounts. That method converts the total into USD, EUR, header, base
 * and local amounts and then recomputes discount and tax. Tax changes are reported to the owner
 * through the _onTaxUpdated callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    /// <summary>
    /// Wraps one invoice detail line entity for editing, adding lookups, currency conversion,
    /// discount and tax recalculation, and validation on top of the consolidated detail response
    /// view model.
    /// </summary>
    public class VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel : ConsolidatedVessInvoiceDetailResponseViewModel
    {
        /// <summary>
        /// Set to true at the start of the constructor and back to false once lookups and
        /// validations are registered.
        /// </summary>
        private bool _isLoaded;


        #region Public Properties

        /// <summary>
        /// Exposes the base class's dirty flag under a read-only name.
        /// </summary>
        public bool IsMarkDirtySet { get { return IsMarkDirty; } }

        /// <summary>
        /// Local currency id supplied by the constructor parameter; it is one of the currencies
        /// whose rate is fetched and converted into.
        /// </summary>
        public string LocalCurrency;

        /// <summary>
        /// Exchange rates fetched so far, keyed by CurId. GetCurrencyRate appends to it, so each
        /// currency is requested at most once unless the list is cleared.
        /// </summary>
        public List<CurrencyHistoryDetail> RateEntityList;

        #endregion
        #region Private & Internal Data Members

        /// <summary>
        /// Chart the account lookup is filtered by and stamped onto a preselected account.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Company of the invoice. A vessel belonging to this company is accepted without an
        /// inter-company account check, and tax lines default their vessel to it.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Mirrors AccountId whenever the account lookup selection changes.
        /// </summary>
        private GeneralLedgerVoucherAccount _accountEntity;
        public List<TableAttribute> InvoiceDetailAttributesList = null;
        private string _customerId;
        private string _customerAccountingCompanyId;
        /// <summary>
        /// Callback invoked after a tax amount change produces a recalculated percentage, so the
        /// owner can refresh totals. It can be replaced through AddTaxAction.
        /// </summary>
        private Action _onTaxUpdated;
        /// <summary>
        /// Currencies whose rates are needed for conversion: USD, EUR, and any non-blank local,
        /// header, base and line currency. It may contain duplicates, which GetCurrencyRate removes
        /// with Distinct.
        /// </summary>
        private List<string> _currencyIds;
        /// <summary>
        /// Quantity times rate less discount, rounded to two places after a percentage change. It
        /// becomes the line total.
        /// </summary>
        private decimal? _subTotal;
        private string _baseCurrency;
        private bool _isCurrencyReadOnly;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        private string _headerCurrency;
        private UnitOfMeasureMain _selectedUnitOfMeasure;
        private TaxCodeAndRateViewModel _selectedTaxCode;
        private AccCompanyHierarchyResponse _selectedCoy;

        private VesselLookupControlViewModel _vesselLookupControl;
        private DateTime _headerDate;

        #endregion

        #region Properties

        public decimal? SubTotal
        {
            get
            {
                return _subTotal;
            }
            set
            {
                Set(() => SubTotal, ref _subTotal, value);
            }
        }

        public string BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                Set(() => BaseCurrency, ref _baseCurrency, value);
            }
        }

        public bool IsCurrencyReadOnly
        {
            get
            {
                return _isCurrencyReadOnly;
            }
            set
            {
                Set(() => IsCurrencyReadOnly, ref _isCurrencyReadOnly, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get
            {
                return _accountLookup;
            }
            set
            {
                Set(() => AccountLookup, ref _accountLookup, value);
            }
        }

        public string HeaderCurrency
        {
            get
            {
                return _headerCurrency;
            }
            set
            {
                Set(() => HeaderCurrency, ref _headerCurrency, value);
            }
        }

        public UnitOfMeasureMain SelectedUnitOfMeasure
        {
            get
            {
                return _selectedUnitOfMeasure;
            }
            set
            {
                // Set returns true only when the value actually changed, so the unit description
                // is copied into LineItemUom only on a real change.
                if (Set(() => SelectedUnitOfMeasure, ref _selectedUnitOfMeasure, value))
                {
                    LineItemUom = SelectedUnitOfMeasure != null ? SelectedUnitOfMeasure.UnitOfMeasureDesciption : null;
                }
            }
        }

        public TaxCodeAndRateViewModel SelectedTaxCode
        {
            get
            {
                return _selectedTaxCode;
            }
            set
            {
                Set(() => SelectedTaxCode, ref _selectedTaxCode, value);
                // The tax rate is held as a fraction and shown as a percentage, so a rate of 0.2
                // gives 20. Tax lines keep their own percentage, and only the code is copied.
                if (SelectedTaxCode != null)
                {
                    if (!IsTaxLine)
                    {
                        TaxPercentage = SelectedTaxCode.TaxRate.Value * 100;
                    }
                    TaxCode = SelectedTaxCode.TaxCodeId;
                }
                else
                {
                    TaxCode = null;
                }
            }
        }

        public AccCompanyHierarchyResponse SelectedCoy
        {
            get
            {
                return _selectedCoy;
            }
            set
            {
                Set(() => SelectedCoy, ref _selectedCoy, value);
            }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }

        public DateTime HeaderDate
        {
            get
            {
                return _headerDate;
            }
            set
            {
                Set(() => HeaderDate, ref _headerDate, value);
            }
        }

        #endregion

        #region Constructors

        public VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters parameter)
                    : base(parameter.Entity, parameter.Context, parameter.IsStartMarkDirty)
        {
            _isLoaded = true;
            LocalCurrency = parameter.LocalCurrency;
            // Keeps an existing line date. Otherwise it takes the invoice date, and failing that
            // today's date with the time stripped to midnight.
            Entity.LineItemDate = !Entity.LineItemDate.HasValue ? (parameter.InvoiceDate.HasValue ? parameter.InvoiceDate.Value : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)) : Entity.LineItemDate.Value;
            // The header date is the date whose effective exchange rates GetCurrencyRate requests.
            // Without an invoice date it falls back to the current date and time.
            HeaderDate = parameter.InvoiceDate.HasValue ? parameter.InvoiceDate.Value : DateTime.Now;
            _customerId = parameter.CustomerCompanyId;
            _customerAccountingCompanyId = parameter.CustomerCoyId;
            _accountEntity = new GeneralLedgerVoucherAccount();
            if (parameter.Entity != null)
            {
                // For reverse invoices every stored money amount is negated while nulls stay null,
                // so an amount of 150 becomes -150 and the line offsets the original.
                _accountEntity.AccountId = parameter.Entity.AccountId;
                if (parameter.IsReverseInvoice)
                {
                    Entity.LineItemRate = Entity.LineItemRate == null ? null : -Entity.LineItemRate;
                    Entity.LineItemBase = Entity.LineItemBase == null ? null : -Entity.LineItemBase;
                    Entity.LineItemEur = Entity.LineItemEur == null ? null : -Entity.LineItemEur;
                    Entity.LineItemHcur = Entity.LineItemHcur == null ? null : -Entity.LineItemHcur;
                    Entity.LineItemLocal = Entity.LineItemLocal == null ? null : -Entity.LineItemLocal;
                    Entity.LineItemTotal = Entity.LineItemTotal == null ? null : -Entity.LineItemTotal;
                    Entity.LineItemUsd = Entity.LineItemUsd == null ? null : -Entity.LineItemUsd;
                    Entity.DiscountAmount = Entity.DiscountAmount == null ? null : -Entity.DiscountAmount;
                    Entity.TaxAmount = Entity.TaxAmount == null ? null : -Entity.TaxAmount;
                }
            }
            InvoiceDetailAttributesList = parameter.InvoiceDetailAttributesList;
            IsTaxLine = parameter.IsTaxLine;
            _baseCurrency = parameter.BaseCurrency;
            _headerCurrency = parameter.HeaderCurrency;
            _chartHeaderId = parameter.ChartHeaderId;
            _coyId = parameter.CoyId;
            // Called without await because BindLookControls is async void. Its server lookup for
            // tax lines can finish after the constructor returns.
            BindLookControls();
            AddValidations();
            _isLoaded = false;
            // Tax lines always have a locked currency, whatever the account selection decided.
            IsCurrencyReadOnly = IsCurrencyReadOnly || IsTaxLine;
            _onTaxUpdated = parameter.OntaxUpdated;
            // The maximum discount is the gross amount before discount, quantity times rate.
            // Convert.ToDecimal turns a null quantity into 0.
            MaxDiscountAmount = Convert.ToDecimal(LineItemQty) * LineItemRate;
            // Flags a negative total, as happens on reversed lines.
            IsLineTotalNeg = LineItemTotal < 0;

            // USD and EUR are always converted, so their rates are always needed. The other
            // currencies are added only when they are set.
            _currencyIds = new List<string>();
            _currencyIds.Add(CurrencyConstants.USD.GetKeyValue());
            _currencyIds.Add(CurrencyConstants.EUR.GetKeyValue());
            if (!string.IsNullOrWhiteSpace(LocalCurrency))
            {
                _currencyIds.Add(LocalCurrency);
            }
            if (!string.IsNullOrWhiteSpace(_headerCurrency))
            {
                _currencyIds.Add(_headerCurrency);
            }
            if (!string.IsNullOrWhiteSpace(_baseCurrency))
            {
                _currencyIds.Add(_baseCurrency);
            }
            // Derives the tax percentage from the loaded tax amount and the header-currency
            // amount, and notifies the owner through the callback.
            AfterTaxAmountChanged();
        }

        public VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel() { }

        #endregion

        /// <summary>
        /// Replaces the customer ids taken from the constructor parameter.
        /// </summary>
        public void SetCustomerDetails(string customerId, string customerAccountingCompanyId)
        {
            _customerId = customerId;
            _customerAccountingCompanyId = customerAccountingCompanyId;
        }

        /// <summary>
        /// Recalculates the converted amounts from the line total. A null or empty rate list leaves
        /// every amount untouched. Each target amount is total × targetRate / lineCurrencyRate, so
        /// a total of 100 in a currency with rate 2 and a USD rate of 1 gives 50 USD. A target
        /// equal to the line currency takes the total unchanged.
        /// </summary>
        public void CalculateAmounts(List<CurrencyHistoryDetail> rateEntityList)
        {
            if (rateEntityList != null && rateEntityList.Any())
            {
                RateEntityList = rateEntityList;
                CurrencyHistoryDetail UsdRate = RateEntityList.Where(x => x.CurId == CurrencyConstants.USD.GetKeyValue()).FirstOrDefault();
                CurrencyHistoryDetail EurRate = RateEntityList.Where(x => x.CurId == CurrencyConstants.EUR.GetKeyValue()).FirstOrDefault();
                // Matches by CurId, so the first entry wins if a currency appears twice in the
                // list.
                CurrencyHistoryDetail CurRate = RateEntityList.Where(x => x.CurId == CurrencyId).FirstOrDefault();
                CurrencyHistoryDetail HcurRate = RateEntityList.Where(x => x.CurId == _headerCurrency).FirstOrDefault();
                CurrencyHistoryDetail BcurRate = RateEntityList.Where(x => x.CurId == _baseCurrency).FirstOrDefault();
                CurrencyHistoryDetail LcurRate = RateEntityList.Where(x => x.CurId == LocalCurrency).FirstOrDefault();
                // Rounds the stored total to two decimals before it is used as the base for every
                // conversion.
                Entity.LineItemTotal = LineItemTotal == null ? null : Math.Round(LineItemTotal.Value, 2);
                if (CurrencyId == CurrencyConstants.USD.GetKeyValue())
                {
                    Entity.LineItemUsd = LineItemTotal;
                }
                else if (UsdRate != null && UsdRate.CrhRate.HasValue && CurRate != null && CurRate.CrhRate.HasValue)
                {
                    Entity.LineItemUsd = (LineItemTotal * decimal.Parse(UsdRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(CurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                }

                if (CurrencyId == CurrencyConstants.EUR.GetKeyValue())
                {
                    Entity.LineItemEur = LineItemTotal;
                }
                else if (EurRate != null && EurRate.CrhRate.HasValue && CurRate != null && CurRate.CrhRate.HasValue)
                {
                    Entity.LineItemEur = (LineItemTotal * decimal.Parse(EurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(CurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                }

                if (CurrencyId == HeaderCurrency)
                {
                    Entity.LineItemHcur = LineItemTotal;
                }
                else if (HcurRate != null && HcurRate.CrhRate.HasValue && CurRate != null && CurRate.CrhRate.HasValue)
                {
                    Entity.LineItemHcur = (LineItemTotal * decimal.Parse(HcurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(CurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                }

                if (CurrencyId == BaseCurrency)
                {
                    Entity.LineItemBase = LineItemTotal;
                }
                else if (BcurRate != null && BcurRate.CrhRate.HasValue && CurRate != null && CurRate.CrhRate.HasValue)
                {
                    Entity.LineItemBase = (LineItemTotal * decimal.Parse(BcurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(CurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                }

                if (CurrencyId == LocalCurrency)
                {
                    Entity.LineItemLocal = LineItemTotal;
                }
                else if (LcurRate != null && LcurRate.CrhRate.HasValue && CurRate != null && CurRate.CrhRate.HasValue)
                {
                    Entity.LineItemLocal = (LineItemTotal * decimal.Parse(LcurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(CurRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                }
                // Missing converted amounts become zero, and the others are rounded to two places.
                // This runs after all five conversions, so a value not recomputed above is still
                // rounded here.
                Entity.LineItemHcur = LineItemHcur == null ? decimal.Zero : Math.Round(LineItemHcur.Value, 2);
                Entity.LineItemUsd = LineItemUsd == null ? decimal.Zero : Math.Round(LineItemUsd.Value, 2);
                Entity.LineItemEur = LineItemEur == null ? decimal.Zero : Math.Round(LineItemEur.Value, 2);
                Entity.LineItemLocal = LineItemLocal == null ? decimal.Zero : Math.Round(LineItemLocal.Value, 2);
                Entity.LineItemBase = LineItemBase == null ? decimal.Zero : Math.Round(LineItemBase.Value, 2);
                // Only LineItemHcur gets an explicit notification here. The tax calculations use
                // it as their base.
                RaisePropertyChanged(() => LineItemHcur);
                // Discount is recomputed first, then tax, so the tax follows the header-currency
                // amount just calculated.
                AfterDiscountPercentageChanged();
                AfterTaxPercentageChanged();
            }
        }

        /// <summary>
        /// Fetches rates for any needed currency not yet in RateEntityList, using the header date,
        /// and then always runs CalculateAmounts with whatever rates are available. A cancelled
        /// request is ignored and the busy counter is released in the finally block.
        /// </summary>
        public async Task GetCurrencyRate()
        {
            if (RateEntityList == null)
            {
                RateEntityList = new List<CurrencyHistoryDetail>();
            }

            // Adds the current line currency to the needed currencies the first time it is seen.
            if (!string.IsNullOrWhiteSpace(CurrencyId) && !_currencyIds.Contains(CurrencyId))
            {
                _currencyIds.Add(CurrencyId);
            }

            //Check if any document currency is left. If left, need to get rate
            var currencyIds = _currencyIds.Where(x => !RateEntityList.Any(y => y.CurId == x)).Distinct().ToList();
            if (currencyIds.Any())
            {
                try
                {
                    AddIsBusy();
                    // Releases any earlier token before creating a new one, so each fetch uses a
                    // fresh cancellation token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, HeaderDate, token);
                    if (result != null)
                    {
                        // New rates are appended, never replaced. A currency fetched earlier keeps
                        // its earlier rate.
                        RateEntityList.AddRange(result.ToList());
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            CalculateAmounts(RateEntityList);
        }

        /// <summary>
        /// Builds the account lookup and the vessel lookup and preselects entries from the current
        /// line. It is async void, so callers cannot await it.
        /// </summary>
        public async void BindLookControls()
        {
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "Vessel Sales Invoicing");
            // Only active posting accounts of the invoice's chart are offered. Tax lines need
            // tax-out accounts and the other lines need debtor accounts. Control accounts are
            // restricted unless the user's security key grants permission, and they are not
            // restricted when the key is absent.
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                FetchOnlyActiveAccounts = true,
                ChdPosting = AccountType.Posting.GetKeyValue(),
                IsZPDiscarded = true,
                IsDebtorAccountRequired = !IsTaxLine,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false,
                IsAccountTaxOutRequired = IsTaxLine
            };

            // An existing account id is preselected with a minimal response carrying only the id
            // and the chart.
            if (!string.IsNullOrWhiteSpace(AccountId))
            {
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = AccountId,
                    ChartHeaderId = _chartHeaderId,
                }, NavigationContext);
            }
            else
            {
                if (IsTaxLine)
                {
                    // For a new tax line, asks for at most two matching accounts. Two is enough to
                    // tell "exactly one" from "several", and only a single match is auto-selected.
                    var request = new EvraTo.DataServices.Shared.Contracts.PagedRequest();
                    PagingSortsFieldCore sortRequest = new PagingSortsFieldCore
                    {
                        ColumnName = "AccId",
                        EntityName = "AccId",
                        SortDirection = EvraTo.DataServices.Shared.Enumerations.Common.SortDirection.Ascending
                    };
                    request.PageNumber = 1;
                    request.PageSize = 2;

                    // The wildcard search string matches every account allowed by the filter.
                    AccountLookup.Filter.SearchParameter = "%%";
                    AccountLookup.Filter.SortDetail = sortRequest;

                    PagedResponse<List<ChartAccountDetailResponse>> accounts = null;
                    var token = CreateCurrentCancelationToken();
                    try
                    {
                        accounts = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(new CorePagedRequest<ChartAccountDetailRequest>(request, AccountLookup.Filter), token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // A failed or cancelled request leaves accounts null, and then nothing is
                    // preselected.
                    if (accounts != null && accounts.Result != null && accounts.Result.Count == 1)
                    {
                        AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(accounts.Result.FirstOrDefault(), NavigationContext);
                    }
                }
            }

            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged,false,false, false,true);

            // A line already tied to a company preselects that vessel company. A tax line with no
            // IndId defaults to the invoice's own company.
            if (!string.IsNullOrWhiteSpace(IndCoyId))
            {
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail() { AccountingCompanyId = IndCoyId }) };
            }
            else if (string.IsNullOrWhiteSpace(IndId) && IsTaxLine)
            {
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail() { AccountingCompanyId = _coyId }) };
            }

        }

        /// <summary>
        /// Runs when the user picks an account. An account with a fixed currency forces the line
        /// currency and locks it when it matches the header currency or no header currency exists.
        /// A single base-currency account forces and locks the base currency only when the base and
        /// header currencies agree or either is missing.
        /// </summary>
        private void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            IsCurrencyReadOnly = false;
            if (selectedItem != null)
            {
                if (!string.IsNullOrEmpty(selectedItem.ChartCurrencyId))
                {
                    CurrencyId = selectedItem.ChartCurrencyId;
                    if (string.IsNullOrEmpty(HeaderCurrency) || selectedItem.ChartCurrencyId == HeaderCurrency)
                    {
                        IsCurrencyReadOnly = true;
                    }
                }
                else
                {
                    if (selectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleBaseCurrency)
                    {
                        if (string.IsNullOrEmpty(BaseCurrency) || string.IsNullOrEmpty(HeaderCurrency) || BaseCurrency == HeaderCurrency)
                        {
                            IsCurrencyReadOnly = true;
                            CurrencyId = BaseCurrency;
                        }
                    }
                }

                // The new account is taken only while the lookup still holds a selection.
                // Otherwise both the entity copy and AccountId are cleared.
                if (AccountLookup.SelectedItem != null)
                {
                    _accountEntity.AccountId = selectedItem.AccountId;
                    AccountId = selectedItem.AccountId;
                }
                else
                {
                    _accountEntity.AccountId = null;
                    AccountId = null;
                }
            }
            else
            {
                AccountId = null;
            }
            // Reapplies the tax-line lock, because the first step of this method unlocked the
            // currency.
            IsCurrencyReadOnly = IsCurrencyReadOnly || IsTaxLine;
        }


        /// <summary>
        /// Runs when a vessel is chosen, and only while the line is marked dirty. A vessel of the
        /// invoice's own company is accepted at once. Any other company is accepted only if the
        /// server reports an inter-company account for it. Otherwise the user is alerted and the
        /// selection is cleared.
        /// </summary>
        private async void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (!IsMarkDirty) return;
            if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId))
            {
                if (_coyId == selectedVessel.Entity.AccountingCompanyId)
                {
                    IndCoyId = selectedVessel.Entity.AccountingCompanyId;
                }
                else
                {
                    AccCompanyAutoAccountResponse result = null;
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        // Any exception here leaves result null, which is handled below the same
                        // way as a missing inter-company account.
                        result = await VMService.DataService.SSFinanceAPI.GetAccCompanyAutoAccountDetail(selectedVessel.Entity.AccountingCompanyId, token);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (result != null && !string.IsNullOrWhiteSpace(result.InterCompanyAccount))
                    {
                        IndCoyId = selectedVessel.Entity.AccountingCompanyId;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Inter company account code does not exists.");
                        IndCoyId = null;
                        VesselLookupControl.SelectedItem = null;
                    }
                }
            }
            else
            {
                IndCoyId = null;
            }
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns an error message, or null when the
        /// value is valid.
        /// </summary>
        private void AddValidations()
        {
            // The account is required. When its currency is fixed, it must match a non-empty
            // header currency. When it is a single base-currency account, base and header
            // currencies must match whenever both are set.
            AddPropertyValidation(() => AccountId, () =>
            {
                if (!string.IsNullOrWhiteSpace(AccountId))
                {
                    if (AccountLookup != null && AccountLookup.SelectedItem != null)
                    {
                        if (!string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId))
                        {
                            if (!string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId)
                                && !string.IsNullOrEmpty(HeaderCurrency)
                                && AccountLookup.SelectedItem.ChartCurrencyId != HeaderCurrency)
                            {
                                return "Invoice detail line currency should be same as header currency for single & base currency account type";
                            }
                        }
                        else
                        {
                            if (AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleBaseCurrency)
                            {
                                if (!string.IsNullOrEmpty(BaseCurrency) && !string.IsNullOrEmpty(HeaderCurrency)
                                    && BaseCurrency != HeaderCurrency
                                    )
                                {
                                    return "Invoice detail line currency should be same as header currency for single & base currency account type";
                                }
                            }
                        }
                    }
                }
                else
                {
                    return "Account Code is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => CurrencyId, () =>
            {
                if (String.IsNullOrWhiteSpace(CurrencyId))
                {
                    return "Currency is Missing.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => LineItemDate, () =>
            {
                if (!LineItemDate.HasValue)
                {
                    return "Date is missing.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => LineItemDesc, () =>
            {
                if (string.IsNullOrWhiteSpace(LineItemDesc))
                {
                    return "Description is missing.";
                }
                else
                    return null;
            });

            // Quantity must be present and strictly positive, so 0 and negative values both fail.
            AddPropertyValidation(() => LineItemQty, () =>
            {
                if (!LineItemQty.HasValue)
                {
                    return "Quantity is Missing.";
                }
                else if (LineItemQty.HasValue && LineItemQty.Value <= 0)
                {
                    return "Quantity should be greater than 0.";
                }
                else
                {
                    return null;
                }
            });

            AddPropertyValidation(() => LineItemRate, () =>
            {
                if (!LineItemRate.HasValue)
                {
                    return "Rate is Missing.";
                }
                else
                {
                    return null;
                }
            });

            // Only the upper bound is checked. A null or negative percentage passes.
            AddPropertyValidation(() => DiscountPercentage, () =>
            {
                if (DiscountPercentage > 100)
                {
                    return "Discount percentage cannot be greater than 100.";
                }
                else
                    return null;
            });
        }

        /// <summary>
        /// The line total is simply the discounted subtotal.
        /// </summary>
        private void CalculateLineItemTotal()
        {
            LineItemTotal = SubTotal;
        }

        /// <summary>
        /// Replaces the callback that runs after the tax percentage is recalculated from a tax
        /// amount.
        /// </summary>
        public void AddTaxAction(Action onTaxUpdated)
        {
            _onTaxUpdated = onTaxUpdated;
        }

        /// <summary>
        /// Fetches any missing rates and converts the new total, then refreshes the negative flag.
        /// </summary>
        protected override async void AfterLineItemTotalChanged()
        {
            await GetCurrencyRate();
            IsLineTotalNeg = LineItemTotal < 0;
        }



        /// <summary>
        /// Recomputes the discount amount from the percentage. For example, quantity 3 at rate 10
        /// with 10% gives a subtotal of 30, a discount of 3 and a new subtotal of 27.00, which
        /// becomes the line total.
        /// </summary>
        protected override void AfterDiscountPercentageChanged()
        {
            decimal discAmt = 0;
            SubTotal = Convert.ToDecimal(LineItemQty) * LineItemRate;
            if (DiscountPercentage != null && SubTotal != null)
            {
                discAmt = DiscountPercentage.Value * SubTotal.Value / 100;
                if (discAmt != DiscountAmount)
                {
                    // Writes the entity field and raises the notification itself, not through the
                    // DiscountAmount property.
                    Entity.DiscountAmount = discAmt;
                    RaisePropertyChanged(() => DiscountAmount);
                }
            }
            // A null subtotal stays null, because null minus a number is null.
            SubTotal = SubTotal == null ? SubTotal - discAmt : Math.Round(SubTotal.Value - discAmt, 2);
            CalculateLineItemTotal();
        }

        /// <summary>
        /// Recomputes the discount percentage from the amount. For example, a discount of 6 on a
        /// subtotal of 30 gives 20%. A zero or null subtotal leaves the percentage unchanged, and
        /// clearing the amount clears the percentage.
        /// </summary>
        protected override void AfterDiscountAmountChanged()
        {
            decimal discPercentage = 0;
            SubTotal = Convert.ToDecimal(LineItemQty) * LineItemRate;
            if (DiscountAmount != null && SubTotal != null && SubTotal.Value != decimal.Zero)
            {
                discPercentage = (DiscountAmount.Value * 100) / SubTotal.Value;
                if (discPercentage != DiscountPercentage)
                {
                    Entity.DiscountPercentage = discPercentage;
                    RaisePropertyChanged(() => DiscountPercentage);
                }
            }
            if (DiscountAmount == null)
            {
                DiscountPercentage = null;
            }
            // Unlike the percentage path, the subtotal is not rounded here.
            SubTotal = (decimal)(SubTotal - (DiscountAmount == null ? decimal.Zero : DiscountAmount.Value));
            CalculateLineItemTotal();
        }

        /// <summary>
        /// A new line currency needs its own rate, so rates are fetched again and the amounts are
        /// converted.
        /// </summary>
        protected override async void AfterCurrencyIdChanged()
        {
            await GetCurrencyRate();
        }

        /// <summary>
        /// Does nothing unless there is a tax amount and a non-zero header-currency amount. The
        /// percentage comes from the selected tax code when there is one. Otherwise it is derived
        /// from the amount, so a tax of 5 on 100 gives 5%.
        /// </summary>
        protected override void AfterTaxAmountChanged()
        {
            decimal taxPercentage = 0;
            if (TaxAmount != null && LineItemHcur != null && LineItemHcur.Value != decimal.Zero)
            {
                if (SelectedTaxCode != null)
                {
                    taxPercentage = (SelectedTaxCode.TaxRate * 100).Value;
                }
                else
                {
                    taxPercentage = TaxAmount.Value * 100 / LineItemHcur.Value; ;
                }
                if (taxPercentage != TaxPercentage)
                {
                    TaxPercentage = taxPercentage;
                }
                // The owner is notified only when the guard above passed.
                if (_onTaxUpdated != null)
                {
                    _onTaxUpdated();
                }
            }
        }

        /// <summary>
        /// Tax is charged on the header-currency amount and rounded to two places, so 5% of 200
        /// gives 10.00. It then calls AfterTaxAmountChanged directly, so the percentage and the
        /// callback stay in step.
        /// </summary>
        protected override void AfterTaxPercentageChanged()
        {
            decimal taxAmount = 0;
            if (TaxPercentage != null && LineItemHcur != null)
            {
                taxAmount = Decimal.Round(TaxPercentage.Value * LineItemHcur.Value / 100, 2);
                if (taxAmount != TaxAmount)
                {
                    TaxAmount = taxAmount;
                    AfterTaxAmountChanged();
                }
            }
        }

        protected override void AfterTaxCodeChanged()
        {
            // Tax lines keep their own percentage when the code changes.
            if (IsTaxLine)
            {
                return;
            }
            if (SelectedTaxCode != null)
            {
                // Converts the fraction to a percentage. With no code the percentage resets to 0.
                TaxPercentage = SelectedTaxCode.TaxRate * 100;
            }
            else
            {
                TaxPercentage = 0;
            }
        }

        /// <summary>
        /// Converts the new gross amount first, then caps the discount at quantity times rate.
        /// </summary>
        protected override async void AfterQtyOrRateChanged()
        {
            await GetCurrencyRate();
            MaxDiscountAmount = (Convert.ToDecimal(LineItemQty) * LineItemRate);
        }

        /// <summary>
        /// Releases the lookups, the callback, the tax code and the cached rates before the base
        /// cleanup. The rate list is cleared before it is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }
            if (_selectedUnitOfMeasure != null)
            {
                _selectedUnitOfMeasure = null;
            }
            if (_accountEntity != null)
            {
                _accountEntity = null;
            }
            if (InvoiceDetailAttributesList != null)
            {
                InvoiceDetailAttributesList = null;
            }

            _onTaxUpdated = null;
            if (SelectedTaxCode != null)
            {
                SelectedTaxCode = null;
            }

            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }

            if (RateEntityList != null)  {
                RateEntityList.Clear(); RateEntityList = null;
            }

            SelectedCoy = null;

            // Base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }

    }

    
}
