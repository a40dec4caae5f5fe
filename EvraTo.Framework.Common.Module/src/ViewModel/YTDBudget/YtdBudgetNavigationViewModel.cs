namespace EvraTo.Framework.Common.Module.ViewModel.YTDBudget
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Model.Marine.Account;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    using YtdBudgetDetailResponse = DataServiceContracts.Custom.Purchasing.YtdBudgetDetailResponse;

    using BudgetDistributionDetailResponse = EvraTo.Framework.Common.DataServiceContracts.Custom.Budget.BudgetDistributionDetailResponse;
    using Telerik.Windows.Controls;
    using EvraTo.Contracts.Custom.Budget;

    /// <summary>
    /// YtdBudget Navigation view model extends <see cref="BaseNavigationViewModel"/>.
    /// </summary>
    public class YtdBudgetNavigationViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<BudgetDistributionDetailResponseViewModel> _budgetDistributionDetails;

        /// <summary>
        /// Gets or Sets BudgetDistributionDetails .
        /// </summary>
        public SpecialisedObservableCollection<BudgetDistributionDetailResponseViewModel> BudgetDistributionDetails
        {
            get
            {
                return _budgetDistributionDetails;
            }

            set
            {
                Set(() => BudgetDistributionDetails, ref _budgetDistributionDetails, value);
            }
        }

        private decimal _budgetDailyDistributionMonthlyTotal;

        /// <summary>
        /// Gets or sets the  value of BudgetDailyDistributionMonthlyTotal Gets or sets.
        /// </summary>
        public decimal BudgetDailyDistributionMonthlyTotal
        {
            get
            {
                return _budgetDailyDistributionMonthlyTotal;
            }

            set
            {
                Set(() => BudgetDailyDistributionMonthlyTotal, ref _budgetDailyDistributionMonthlyTotal, value);
            }
        }

        private decimal _budgetDailyDistributionDailyTotal;

        /// <summary>
        /// Gets or sets the  value of BudgetDailyDistributionDailyTotal Gets or sets.
        /// </summary>
        public decimal BudgetDailyDistributionDailyTotal
        {
            get
            {
                return _budgetDailyDistributionDailyTotal;
            }

            set
            {
                Set(() => BudgetDailyDistributionDailyTotal, ref _budgetDailyDistributionDailyTotal, value);
            }
        }

        /// <summary>
        /// This method asynchronously loads the budget distribution details for the account passed in the parameter.
        /// </summary>
        /// <param name="parameter">
        /// Object
        /// </param>
        public override async Task RefreshAsync(object parameter)
        {
            // Anything other than a string-keyed dictionary is ignored, so the view keeps its
            // current title and list and no service call is made.
            Dictionary<String, Object> inputParam = parameter as Dictionary<String, Object>;
            if (inputParam != null)
            {
                string accId = null;
                string budgetoptionId = null;
                string budgetDetailId = null;
                int budgetYear = 0;
                decimal principleAmount = 0;
                // The key is spelled "BudgetDetilId" and must match the caller exactly; a missing
                // key leaves the option id null and the year at 0.
                if (inputParam.ContainsKey("BudgetDetilId"))
                {
                    budgetDetailId = Convert.ToString(inputParam["BudgetDetilId"]);
                }
                if (inputParam.ContainsKey("AccId"))
                {
                    accId = Convert.ToString(inputParam["AccId"]);
                }
                if (inputParam.ContainsKey("Amount"))
                {
                    // Convert.ToDecimal throws on a non-numeric value and returns 0 for null, so a
                    // missing or null amount gives a principal of 0.
                    principleAmount = Convert.ToDecimal(inputParam["Amount"]);
                }
                // The account id is prefixed to whatever Title already holds, so each refresh adds
                // another prefix. A null account id gives " - " plus the old title.
                Title = accId + " - " + Title;
                if (!string.IsNullOrWhiteSpace(budgetDetailId))
                {
                    // The detail id is resolved to the budget option id and year first, because
                    // the distribution request needs that option id.
                    var response = await GetBudgetOptionId(budgetDetailId);
                    if (response != null)
                    {
                        budgetoptionId = response.BudId;
                        budgetYear = response.BudgetYear;
                    }
                }

                // This still runs when the lookup failed or was cancelled, with a null option id
                // and year 0.
                await SetBudgetDistributionDetailsListAsync(budgetoptionId, accId, budgetYear, principleAmount);
            }
        }

        /// <summary>
        /// Returns null when the call is cancelled. Other exceptions propagate after the busy count
        /// is released.
        /// </summary>
        private async Task<YtdBudgetDetailResponse> GetBudgetOptionId(string budgetDetailId)
        {
            // Setup Task Blocking
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            YtdBudgetDetailResponse response = null;

            // Start of busy task
            AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetBudIdFromBgdId(budgetDetailId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy indicator is decremented in finally so it always balances AddIsBusy,
                // even on cancellation or error.
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Sets the list of budget distribution details.
        /// </summary>
        /// <param name="budgetOptionId">
        /// The budget option identifier.
        /// </param>
        /// <param name="accountCodeid">
        /// The account code identifier.
        /// </param>
        /// <param name="budgetYear">
        /// The budget year.
        /// </param>
        /// <param name="principleAmount">
        /// The principal amount.
        /// </param>
        private async Task SetBudgetDistributionDetailsListAsync(string budgetOptionId, string accountCodeid, int budgetYear, decimal principleAmount)
        {
            // Setup Task Blocking
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<BudgetDistributionDetailResponse> budgetDistributionDetails = null;
            BudgetDistributionDetailRequest budgetDistributionDetailRequest = new BudgetDistributionDetailRequest();
            budgetDistributionDetailRequest.BudgetOptionId = budgetOptionId;
            budgetDistributionDetailRequest.AccountCodeId = accountCodeid;
            // Start of busy task
            AddIsBusy();
            try
            {
                budgetDistributionDetails = await VMService.DataService.AccountsServiceCoreAPI.GetBudgetDistributionDetails(budgetDistributionDetailRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created lazily and cleared on later calls, so the rows and the
            // totals below cover only the current load.
            if (BudgetDistributionDetails == null)
            {
                BudgetDistributionDetails = new SpecialisedObservableCollection<BudgetDistributionDetailResponseViewModel>();
            }
            else
            {
                BudgetDistributionDetails.Clear();
                BudgetDailyDistributionMonthlyTotal = 0;
                BudgetDailyDistributionDailyTotal = 0;
            }

            // Converting Response List to ViewModel List
            if (budgetDistributionDetails != null && budgetDistributionDetails.Any())
            {
                BudgetDistributionDetails.AddRange(budgetDistributionDetails.Select(x => new BudgetDistributionDetailResponseViewModel(x, this.NavigationContext, false) { BudgetYear = budgetYear, PrincipalAmount = principleAmount }).ToList());
                // The Sum of nullable decimals skips null amounts and is null only when every
                // amount is null, which is then treated as 0. For example, 1250.555 and 749.444
                // sum to 1999.999, which rounds to 2000.00 using banker's rounding by default.
                BudgetDailyDistributionMonthlyTotal = Math.Round(BudgetDistributionDetails.Sum(x => x.DistributionAmount) ?? 0, 2);
                BudgetDailyDistributionDailyTotal = Math.Round(BudgetDistributionDetails.Sum(x => x.DailyAmount) ?? 0, 2);
            }
        }

        /// <summary>
        /// Cleanup all the resources held by the current context.
        /// </summary>
        public override void Cleanup()
        {
            // The backing field is used here so that disposal raises no property-changed
            // notification.
            if (_budgetDistributionDetails != null)
            {
                _budgetDistributionDetails.Cleanup();
                _budgetDistributionDetails = null;
            }

            // Free base resources
            base.Cleanup();
        }
    }
}
