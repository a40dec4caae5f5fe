/*
 * Loads account balances for one accounting company one page at a time, wraps each balance in a
 * row view model, and keeps totals of the rows the user selects. GetItems builds the request from
 * the company, the financial year start and the to-date given to the constructor. It calls the
 * vessel finance API for vessels and the core accounts API for other company types, then sets each
 * row's display currency. For marine operators with budget checking turned on, CalculateBudget
 * prorates each row's annual budget over the requested span. Each selection change recomputes the
 * selected balance and budget totals and then fires RaiseCommandchanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class AccountBalancePreviewViewModel : BaseScrollCollection<AccountBalanceViewModelWrapper>
    {
        /// <summary>
        /// Optional callback, run after each selection change once the totals are updated.
        /// </summary>
        public Action RaiseCommandchanges;
        private EntAccountBalancesPagedRequest _entAccountBalancesPagedRequest;
        private decimal _selectedFunctionalBalance;
        private decimal _selectedBudgetTotal;
        private string _accountingCompanyId;
        /// <summary>
        /// Display text passed to every wrapper built in GetItems, so rows get whatever value it
        /// holds when their page loads.
        /// </summary>
        public string CoyAndCoyNameDisplay;
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _baseCurrency;
        /// <summary>
        /// Chooses the data service, whether rows get a financial start date, and whether budgets
        /// are prorated.
        /// </summary>
        private readonly VesselEntityType _coyType;
        private DateTime _financialCurrentYearStart;
        private bool _isBudgetCheck;
        /// <summary>
        /// Sum of BaseBalance over the selected rows, with null balances counted as zero; zero when
        /// nothing is selected.
        /// </summary>
        public decimal SelectedFunctionalBalance
        {
            get { return _selectedFunctionalBalance; }
            set { Set(() => SelectedFunctionalBalance, ref _selectedFunctionalBalance, value); }
        }
        public decimal SelectedBudgetTotal
        {
            get { return _selectedBudgetTotal; }
            set { Set(() => SelectedBudgetTotal, ref _selectedBudgetTotal, value); }
        }



        /// <summary>
        /// Nullable in type although the constructor always sets it; CalculateBudget reads
        /// ToDate.Value directly.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }
        }
        /// <summary>
        /// Only stores the filter values and turns on AutoPage; no load starts here.
        /// </summary>
        public AccountBalancePreviewViewModel(string accountingCompanyId, DateTime fromDate, DateTime toDate, string baseCurrency, INavigationContext context, VesselEntityType coyType, DateTime financialCurrentYearStart, bool isBudgetCheck) : base(context, false)
        {
            if (_entAccountBalancesPagedRequest == null)
            {
                _entAccountBalancesPagedRequest = new EntAccountBalancesPagedRequest();
            }
            this._baseCurrency = baseCurrency;
            this._accountingCompanyId = accountingCompanyId;
            this._fromDate = fromDate;
            this._toDate = toDate;
            this._financialCurrentYearStart = financialCurrentYearStart;
            AutoPage = true;
            this._coyType = coyType;
            this._isBudgetCheck = isBudgetCheck;
        }

        protected override async System.Threading.Tasks.Task<ScrollResult<List<AccountBalanceViewModelWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_entAccountBalancesPagedRequest != null)
            {
                _entAccountBalancesPagedRequest.PagedRequest = request;
            }
            // Vessel requests always ask for 250 rows and drop any sorts carried by the incoming
            // request.
            _entAccountBalancesPagedRequest.PagedRequest.PageSize = 250;
            _entAccountBalancesPagedRequest.PagedRequest.Sorts = null;
            _entAccountBalancesPagedRequest.AccountingCompanyId = this._accountingCompanyId;
            // The query range starts at the financial year start rather than at fromDate, and both
            // ends are cut to their date part so a time of day cannot narrow the range; fromDate
            // is only passed on to the row wrappers.
            _entAccountBalancesPagedRequest.TransactionFromDate = new DateTime(_financialCurrentYearStart.Year, _financialCurrentYearStart.Month, _financialCurrentYearStart.Day);
            _entAccountBalancesPagedRequest.TransactionToDate = new DateTime(this._toDate.Year, this._toDate.Month, this._toDate.Day);
            PagedResponse<List<AccountBalanceDetail>> data = null;
            try
            {
                if (this._coyType == VesselEntityType.Vessel)
                {
                    data = await VMService.DataService.SSFinanceAPI.GetEntAccountBalanceForAccCompany(_entAccountBalancesPagedRequest, token);
                }
                else
                {
                    // Non-vessel companies go through the core API, which gets the incoming paged
                    // request plus the company type instead of the reused request object.
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountBalanceForAccCompany(new Framework.Common.Model.Common.CorePagedRequest<GetAccountBalanceForAccCompanyRequest>(request, new GetAccountBalanceForAccCompanyRequest()
                    {
                        AccountingCompanyId = this._accountingCompanyId,
                        TransactionFromDate = this._financialCurrentYearStart,
                        TransactionToDate = this._toDate,
                        CoyType = this._coyType
                    }), token);
                }
                
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled call leaves data null, so the method returns an empty result instead of
            // throwing.
            if (data != null && data.Result != null)
            {
                var vms = data.Result.Select(x => new AccountBalanceViewModelWrapper(x, NavigationContext, null, this._coyType, this.CoyAndCoyNameDisplay, this._accountingCompanyId, this._fromDate, this._toDate, this._baseCurrency)).ToList();
                foreach (var item in vms)
                {
                    // Rows with no currency type or the functional type show the base currency,
                    // and other rows show their own currency ID; type "2" then overrides either
                    // case with "Multi".
                    if (item.CurrencyType == null || item.CurrencyType.Equals(ChartDetailCurrencyType.FunctionalCurrency.GetKeyValue()))
                    {
                        item.Currency = this._baseCurrency;
                    }
                    else
                    {
                        item.Currency = item.CurrencyID;
                    }
                    if (item.CurrencyType == "2")
                    {
                        item.Currency = "Multi";
                    }
                    // Only vessel rows are given the financial year start date.
                    if (_coyType == VesselEntityType.Vessel)
                    {
                        item.FinancialStartDate = this._financialCurrentYearStart;
                    }
                }
                // Budgets are prorated only for marine operators when the check was requested;
                // other rows keep whatever TotalBudget their wrapper holds.
                if (this._coyType == VesselEntityType.MarineOperator && this._isBudgetCheck)
                {
                    CalculateBudget(vms);
                }
                return new ScrollResult<List<AccountBalanceViewModelWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<AccountBalanceViewModelWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Two sort choices, account ID ascending and chart sequence; IsSortByChartChanged finds
        /// them by these display names.
        /// </summary>
        protected override SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection(new[] {
            new SortDefinition("Acc_Id", GeneralLedgerTransactionFieldIndex.AccId, ListSortDirection.Ascending),
             new SortDefinition("Chd_Seq", ChartDetailFieldIndex.ChdSeq)});
        }

        /// <summary>
        /// Finds the definition named for the chosen option and sets it ascending; if no definition
        /// has that name, nothing changes.
        /// </summary>
        public void IsSortByChartChanged(bool isSortByChartSeqChecked)
        {
            var sortName = (isSortByChartSeqChecked) ? "Chd_Seq" : "Acc_Id";

            var sort = SortDefinitions.FirstOrDefault(x => x.DisplayName == sortName);
            if (sort != null)
            {
                sort.ListSortDirection = ListSortDirection.Ascending;
            }
        }

        protected override void OnSelectedItemsChanged(IEnumerable<AccountBalanceViewModelWrapper> items)
        {
            if (Items != null && SelectedItems != null)
            {
                SelectedFunctionalBalance = (SelectedItemCount > 0) ? SelectedItems.Sum(x => x.BaseBalance ?? decimal.Zero) : decimal.Zero;
                // The budget total is recomputed on every selection change as well.
                SetBudgetTotal(true);
            }

            if (RaiseCommandchanges != null)
                RaiseCommandchanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// The budget window comes from the first row that has budget data. The financial year
        /// start must fall on or after that row's start and ToDate on or before its end, or no row
        /// is changed.
        /// </summary>
        public void CalculateBudget(List<AccountBalanceViewModelWrapper> list)
        {
            if (list.Any(x => x.Entity.BudgetData != null))
            {
                var currDate = _financialCurrentYearStart;
                if (currDate >= list.Where(x => x.Entity.BudgetData != null).FirstOrDefault().Entity.BudgetData.BudgetStart && this.ToDate.Value <= list.Where(x => x.Entity.BudgetData != null).FirstOrDefault().Entity.BudgetData.BudgetEnd)
                {
                    foreach (var l in list.Where(x => x.Entity.BudgetData != null))
                    {
                        var totb = new decimal(0.00);
                        // A span equal to the budget period takes the full budget unchanged.
                        if (this._financialCurrentYearStart == l.BudgetData.BudgetStart && this.ToDate.Value == l.BudgetData.BudgetEnd)
                        {
                            totb = l.Entity.BudgetData.Budget ?? new decimal(0.0);
                        }
                        else if (_financialCurrentYearStart.Year == this.ToDate.Value.Year)
                        {
                            // Same-year span: the daily rate times the inclusive day count. For
                            // example, a 365000 budget in a common year over 90 days gives 1000 ×
                            // 90 = 90000.
                            var days = (this.ToDate.Value.Subtract(this._financialCurrentYearStart).Days) + 1;
                            totb = ((l.Entity.BudgetData.Budget ?? new decimal(0.0)) / ((DateTime.IsLeapYear(_financialCurrentYearStart.Year)) ? 366 : 365)) * days;
                        }
                        else if (_financialCurrentYearStart.Year != this.ToDate.Value.Year)
                        {
                            // Cross-year span: the days from the start through year end, plus the
                            // days from the first of the next year through ToDate inclusive. The
                            // divisor is 365 plus one for each leap year counted below. With 184
                            // and 91 days, and a leap second year ending after February, a 366000
                            // budget gives 1000 × 275 = 275000.
                            var daystoCalculateFirstyear = (new DateTime(_financialCurrentYearStart.Year, 12, 31).Subtract(this._financialCurrentYearStart.AddDays(-1))).Days;
                            var daystoCalculateSecondyear = (this.ToDate.Value.AddDays(1).Subtract(new DateTime(this.ToDate.Value.Year, 1, 1))).Days;
                            var leapVarFiscalYear = ((DateTime.IsLeapYear(_financialCurrentYearStart.Year) && this._financialCurrentYearStart.Month <= 2) ? 1 : 0);
                            var leapVarPresentYear = ((DateTime.IsLeapYear(this.ToDate.Value.Year) && this.ToDate.Value.Month >= 2) ? 1 : 0);
                            var totaldays = daystoCalculateFirstyear + daystoCalculateSecondyear;
                            var leapal = leapVarFiscalYear + leapVarPresentYear;
                            totb = ((l.Entity.BudgetData.Budget ?? new decimal(0.0)) / (365 + leapal)) * totaldays;
                        }

                        // Each row's figure is rounded to two decimal places.
                        l.TotalBudget = Math.Round(totb, 2);
                    }
                }
            }
            else
            {
                // When no row has budget data, the user is alerted and no TotalBudget changes, but
                // the selected total is still recalculated below.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Budget figures cannot be displayed.");
            }
            SetBudgetTotal(true);
        }

        public void SetBudgetTotal(bool setBudget)
        {
            // Zero when setBudget is false or nothing is selected; otherwise the sum of the
            // selected rows' TotalBudget.
            SelectedBudgetTotal = ((SelectedItems != null && SelectedItems.Any()) & setBudget) ? SelectedItems.Sum(x => x.TotalBudget) : decimal.Zero;
        }

        /// <summary>
        /// Drops the request object and stops auto paging before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_entAccountBalancesPagedRequest != null)
            {
                _entAccountBalancesPagedRequest = null;
            }
            this.AutoPage = false;
            base.Cleanup();
        }
    }
}
