/*
 * Loads consolidated account balances page by page into a scrolling list and keeps two running
 * totals over the user's selection: the functional balance and a prorated budget. Search clears
 * the list, builds the request that GetItems reuses for every page, and triggers Refresh. GetItems
 * fetches each page through GetAccountDetailsAsync and wraps every row in an item view model.
 * CalculateBudget writes a TotalBudget onto each loaded row that has budget data, and
 * SetBudgetTotal sums those values over the selected rows. SearchRequest is shared state that
 * Search sets and Cleanup clears, so paging only works between those two calls.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    #region Usings
    //*----------------------USINGS REGION-----------------------------*

    using System.Collections.ObjectModel;
    using GalaSoft.MvvmLight;

    //*----------------------USINGS REGION ENDS-------------------------*
    #endregion

    /// <summary>
    /// A ViewModel Class for AccountBalanceMaster Entity.
    /// This viewmodel is for scroll list.
    /// </summary>
    public class AccountBalanceCollectionViewModel : BaseScrollCollection<AccountBalanceConsDetailResponseViewModel>
    {
        private bool _isSortByChartSeqChecked;
        public bool IsSortByChartSeqChecked
        {
            get => _isSortByChartSeqChecked;
            set => Set(() => IsSortByChartSeqChecked, ref _isSortByChartSeqChecked, value);
        }

        #region Constructors

        public AccountBalanceCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;
        }
        #endregion

        /// <summary>
        /// Built by Search and reused for every page request. GetItems and CalculateBudget
        /// dereference it without a null check, and Cleanup sets it back to null.
        /// </summary>
        public AccountBalanceConsDetailRequest SearchRequest { get; private set; }


        private bool _isBudgetChecked;
        public bool IsBudgetChecked
        {
            get => _isBudgetChecked;
            set
            {
                // Set returns true only when the stored value actually changes, so assigning the
                // same value again recomputes nothing.
                if (Set(() => IsBudgetChecked, ref _isBudgetChecked, value))
                {
                    if (value)
                    {
                        // Turning the flag on prorates budgets for the rows already loaded. With
                        // no rows nothing is computed and the selected total keeps its old value.
                        if (Items != null && Items.Any())
                        {
                            CalculateBudget(Items.ToList());
                        }
                    }
                    else
                    {
                        // Turning the flag off zeroes SelectedBudgetTotal, because
                        // SetBudgetTotal(false) always yields 0. The per-row TotalBudget values
                        // are left as they are.
                        SetBudgetTotal(IsBudgetChecked);
                    }
                }
            }
        }

        #region Methods to support scrolling

        /// <summary>
        /// Used by the ActiveViewModel class to retrieve items for the scrolling list.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<AccountBalanceConsDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Every page is fetched with the same search criteria and only the paging part is
            // replaced. The page size is forced to 1000 whatever the caller asked for.
            SearchRequest.PagedRequest = request;
            SearchRequest.PagedRequest.PageSize = 1000;
            var details = await GetAccountDetailsAsync();
            // A null response, as after a cancelled fetch, or an empty page both give the empty
            // result rather than an error.
            if (details != null && details.Result != null && details.Result.Any())
            {
                return new ScrollResult<List<AccountBalanceConsDetailResponseViewModel>>(
                    details.Result.Select(x => GetAccountBalanceConsDetailResponseVM(x)).ToList(),
                    details.TotalPages, details.TotalRecords, details.PageSize, details.PageSize);
            }
            return ScrollResult<List<AccountBalanceConsDetailResponseViewModel>>.EmptyResult();
        }

        private decimal _selectedFunctionalBalance;
        public decimal SelectedFunctionalBalance
        {
            get => _selectedFunctionalBalance;
            set => Set(() => SelectedFunctionalBalance, ref _selectedFunctionalBalance, value);
        }


        private decimal _selectedBudgetTotal;
        public decimal SelectedBudgetTotal
        {
            get => _selectedBudgetTotal;
            set => Set(() => SelectedBudgetTotal, ref _selectedBudgetTotal, value);
        }


        public override void SelectedItemsChanged(ObservableCollection<AccountBalanceConsDetailResponseViewModel> selectedItems)
        {
            if (Items != null && SelectedItems != null)
            {
                // Sums BaseBalance over the SelectedItems property, not the parameter, and counts
                // a null balance as 0; balances 100, null and 250.50 give 350.50.
                SelectedFunctionalBalance = SelectedItems.Any() ? SelectedItems.Sum(x => x.BaseBalance.GetValueOrDefault()) : 0;
                // Recomputes the budget total in the same pass so both totals follow the
                // selection. It stays 0 while the budget flag is off.
                SetBudgetTotal(IsBudgetChecked);
            }
            base.SelectedItemsChanged(selectedItems);
        }
        #endregion

        #region Get account details

        private async Task<PagedResponse<List<AccountBalanceConsDetailResponse>>>
                    GetAccountDetailsAsync()
        {
            PagedResponse<List<AccountBalanceConsDetailResponse>> details = null;
            // The busy counter is raised before the call and lowered in finally, so it is released
            // on success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {
                // Sends the shared SearchRequest with the PagedRequest that GetItems has just set.
                details = await VMService.DataService.SSFinanceAPI
                    .GetConsolidatedAccountBalance(SearchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //ignore cancelled search requests.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Null when the request was cancelled. Any other exception reaches the caller after
            // the busy state has been cleared.
            return details;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Send a request to search the database.
        /// </summary>
        public void Search(string coyId, 
            DateTime fromDate, DateTime financialYearStartDate,
            DateTime toDate,
            bool isFetchSingleCoy)
        {
            // Old rows are cleared before the new request replaces the old one, so no page from an
            // earlier search is mixed into the results.
            CleanupItems();
            // The request is built from financialYearStartDate, while FromDate stores the fromDate
            // argument separately.
            SearchRequest = new AccountBalanceConsDetailRequest(coyId, financialYearStartDate, toDate, isFetchSingleCoy);
            FromDate = fromDate;
            ToDate = toDate;

            if (SearchRequest != null)
                Refresh();

            // Budgets are computed over whatever Items holds once Refresh returns.
            if (IsBudgetChecked)
                CalculateBudget(Items.ToList());
        }

        #endregion

        #region Private methods

        private AccountBalanceConsDetailResponseViewModel GetAccountBalanceConsDetailResponseVM(AccountBalanceConsDetailResponse entity)
        {
            return new AccountBalanceConsDetailResponseViewModel(entity, NavigationContext);
        }

        #endregion


        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        /// <summary>
        /// Calculate TotalBudget for Account.
        /// </summary>
        /// <param name="list"></param>
        public void CalculateBudget(List<AccountBalanceConsDetailResponseViewModel> list)
        {
            // If no row carries budget data there is nothing to prorate, so the user gets an alert
            // instead.
            if (list.Any(x => x.Entity.BudgetData != null))
            {
                DateTime vFromDate = SearchRequest.TransactionFromDate;
                // Only the first row with budget data is checked: the period from
                // TransactionFromDate to ToDate must lie inside that row's budget start and end,
                // or no TotalBudget changes. ToDate.Value requires a date, which Search sets.
                if (vFromDate >= list.Where(x => x.Entity.BudgetData != null).FirstOrDefault().Entity.BudgetData.BudgetStart && ToDate.Value <= list.Where(x => x.Entity.BudgetData != null).FirstOrDefault().Entity.BudgetData.BudgetEnd)
                {
                    foreach (var item in list.Where(x => x.Entity.BudgetData != null))
                    {
                        decimal total = 0.00m;
                        // A search period that matches the row's budget period exactly takes the
                        // full budget, with no proration.
                        if (SearchRequest.TransactionFromDate == item.BudgetData.BudgetStart && ToDate.Value == item.BudgetData.BudgetEnd)
                        {
                            total = item.Entity.BudgetData.Budget.HasValue ? item.Entity.BudgetData.Budget.Value : 0.0m;
                        }
                        else
                        {
                            if (SearchRequest.TransactionFromDate.Year == ToDate.Value.Year)
                            {
                                // Both end days are counted. 1 Jan to 31 Mar 2023 gives 89 + 1 =
                                // 90 days, so a budget of 36500 becomes 36500 / 365 * 90 = 9000.
                                int days = ToDate.Value.Subtract(SearchRequest.TransactionFromDate).Days + 1;
                                var budgetAmount = item.Entity.BudgetData.Budget.HasValue ? item.Entity.BudgetData.Budget.Value : 0.0m;
                                total = budgetAmount / (DateTime.IsLeapYear(SearchRequest.TransactionFromDate.Year) ? 366 : 365) * days;
                            }
                            else if (SearchRequest.TransactionFromDate.Year != ToDate.Value.Year)
                            {
                                // Counts the days from the start date through 31 Dec, plus the
                                // days from 1 Jan through ToDate, both inclusive. 1 Jul 2023 to 30
                                // Jun 2024 gives 184 + 182 = 366.
                                int daysinFirstYear = new DateTime(SearchRequest.TransactionFromDate.Year, 12, 31).Subtract(SearchRequest.TransactionFromDate.AddDays(-1)).Days;
                                int daysinSecondYear = ToDate.Value.AddDays(1).Subtract(new DateTime(ToDate.Value.Year, 1, 1)).Days;
                                // The divisor grows by one for a leap start year when the start
                                // month is Jan or Feb, and for a leap end year when the end month
                                // is Feb or later. In the example above 2024 adds 1, so 366 / 366
                                // takes the whole budget.
                                int leapFirstYear = DateTime.IsLeapYear(SearchRequest.TransactionFromDate.Year) && SearchRequest.TransactionFromDate.Month <= 2 ? 1 : 0;
                                int leapSecondYear = DateTime.IsLeapYear(ToDate.Value.Year) && ToDate.Value.Month >= 2 ? 1 : 0;
                                int daysComputed = daysinFirstYear + daysinSecondYear;
                                total = (item.Entity.BudgetData.Budget.HasValue ? item.Entity.BudgetData.Budget.Value : 0.0m) / (365 + leapFirstYear + leapSecondYear) * daysComputed;
                            }
                        }

                        // decimal.Round with two places rounds midpoints to even by default.
                        item.TotalBudget = decimal.Round(total, 2);
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Budget figures cannot be displayed.");
            }
            // Runs even after the alert or a failed window check, so the selected total always
            // reflects the current row values.
            SetBudgetTotal(true);
        }

        #region Total

        /// <summary>
        /// Set total budget.
        /// </summary>
        /// <param name="setBudget"></param>
        public void SetBudgetTotal(bool setBudget)
        {
            // Sums TotalBudget over the selected rows when setBudget is true and at least one row
            // is selected. Every other case, including a null selection, gives 0.
            SelectedBudgetTotal = SelectedItems != null && SelectedItems.Any() && setBudget ? SelectedItems.Sum(x => x.TotalBudget) : 0;
        }
        #endregion

        public override void Cleanup()
        {
            // Discards the last search's criteria, so Search must run again before any further
            // paging.
            SearchRequest = null;
            base.Cleanup();
        }
    }
}
