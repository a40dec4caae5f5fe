/*
 * Backs an earnings and deductions summary page for one vessel and pay period. RefreshAsync reads
 * a GrossPayrollNavParameter, keeps the vessel id, currency and pay period, then runs two service
 * calls at once under one cancellation token. One call splits crew transaction rows into earnings,
 * expense, deduction and contribution collections by pay attribute, and the other builds the
 * vessel header. Both calls raise and lower the inherited busy state around their awaits. In
 * design mode the constructor fills the same properties with fixed sample rows instead, and
 * Cleanup releases the header and every collection before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Relies on inherited members shown in use here, such as NavigationContext, VMService,
    /// IsInDesignMode, AddIsBusy/RemoveIsBusy and CreateCurrentCancelationToken.
    /// </summary>
    public class VesselEarnDeductSummaryNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by a RefreshAsync call whose parameter carries both ids, so it stays null until
        /// then and NavigateVessel does nothing.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Each of these four lists is replaced as a whole on refresh, and only when the new result
        /// holds at least one row of its kind, so a kind with no rows keeps the collection it had
        /// before.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _earningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _deductionsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _expenseDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionDetailsList;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private string _vesselCurrency;
        private string _payPeriod;
        #endregion

        #region Properties
        /// <summary>
        /// List of Earnings
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList { get { return _earningsDetailsList; } set { Set(() => EarningDetailsList, ref _earningsDetailsList, value); } }
        /// <summary>
        /// List of Deductions
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList { get { return _deductionsDetailsList; } set { Set(() => DeductionsDetailsList, ref _deductionsDetailsList, value); } }
        /// <summary>
        /// List of Expense
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList { get { return _expenseDetailsList; } set { Set(() => ExpenseDetailsList, ref _expenseDetailsList, value); } }
        /// <summary>
        /// List of contributions
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList { get { return _contributionDetailsList; } set { Set(() => ContributionDetailsList, ref _contributionDetailsList, value); } }

        /// <summary>
        /// The main vessel detail that shows the ship name on top
        /// </summary>
        public VesselPreviewViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        /// <summary>
        /// User vessel currency
        /// </summary>
        public string VesselCurrency { get { return _vesselCurrency; } set { Set(() => VesselCurrency, ref _vesselCurrency, value); } }

        /// <summary>
        /// Pay Period string to display
        /// </summary>
        public string PayPeriod { get { return _payPeriod; } set { Set(() => PayPeriod, ref _payPeriod, value); } }

        #endregion

        #region Commands

        /// <summary>
        /// Backing field for the lazily built command.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// Navigate command, this is the icon button that will showns the ship and navigate with the ship id
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Built on the first get and the same instance is returned afterwards.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public VesselEarnDeductSummaryNavigationViewModel() : base("Earn/Deduct Summary", "Earn/Deduct Summary", null)
        {
            // Outside the designer this block is skipped and every property stays null until
            // RefreshAsync fills it.
            if (IsInDesignMode)
            {
                // The design context is hooked first because the sample view models below are
                // built with NavigationContext.
                HookContext(NavigationContext.DesignContext());
                VesselHeaderDetail = new VesselPreviewViewModel(new VesselPreview() { Name = "Champion Prince" }, NavigationContext);
                VesselCurrency = "GBP";
                PayPeriod = "01 May 2019 - 31 May 2019";
                // Each Get...List method returns a new collection of fixed rows, so these values
                // never come from the service.
                EarningDetailsList = GetEarningDetailsList();
                DeductionsDetailsList = GetDeductionsDetailsList();
                ExpenseDetailsList = GetExpenseDetailsList();
                ContributionDetailsList = GetContributionsDetailsList();
            }
        }


        /// <summary>
        /// Overrides base RefreshAsync
        /// </summary>
        /// <returns>
        /// Task which fetches data from service and loads data into the collections
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of any other type, or null, becomes null here and the refresh is
            // skipped.
            GrossPayrollNavParameter refreshParameter = parameter as GrossPayrollNavParameter;
            // Both the pay period id and the vessel id must hold text; if not, nothing is loaded
            // and the current values stay on screen.
            if (refreshParameter != null && 
                !string.IsNullOrWhiteSpace(refreshParameter.PayPeriodId) &&
                !string.IsNullOrWhiteSpace(refreshParameter.VesselId))
            {
                _vesselId = refreshParameter.VesselId;
                // Currency and pay period text are taken from the parameter as they are, and may
                // be null.
                VesselCurrency = refreshParameter.Currency;
                PayPeriod = refreshParameter.PayPeriod;

                // One token is shared by both loads below.
                CancellationToken token = CreateCurrentCancelationToken();
                // The two loads run at the same time, and this await ends only when both have
                // finished; between them the busy count is raised twice.
                await Task.WhenAll(GetEarningDeductionSummary(refreshParameter, token), GetVesselHeaderDetail(refreshParameter.VesselId, token));
            }
        }

        /// <summary>
        /// Navigate to vessel with the current vessel id
        /// </summary>
        private void NavigateVessel()
        {
            // Skips navigation when no valid refresh has stored a vessel id yet.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Get list of Earning deduction ammount
        /// </summary>
        private async Task GetEarningDeductionSummary(GrossPayrollNavParameter refreshParameter, CancellationToken token)
        {
            // Stays null when the call is cancelled, which leaves every list as it was.
            List<PayrollCrewTransactionDetail> result = null;
            // Paired with RemoveIsBusy in the finally block so the busy count drops even on cancel
            // or error; errors other than cancellation still reach the Task.WhenAll in
            // RefreshAsync.
            AddIsBusy();

            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetVesEarningDeductionSummary(refreshParameter.PayPeriodId, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                // Runs whether the call succeeded, was cancelled or threw.
                RemoveIsBusy();
            }

            // A null or empty result changes none of the four lists.
            if (result != null && result.Any())
            {
                // Both Allowance and Earning rows go into the earnings list. The enum key is
                // parsed to an int and compared with PayScaleItemPayAttribute for every row. For
                // example, rows of Earning, Allowance and Deduction give two earnings and one
                // deduction, while expense and contributions keep their earlier lists.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Allowance)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning))))
                {
                    // Each matching row is wrapped in its own view model, and the collection is
                    // built with NavigationContext.
                    EarningDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext,
                                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Allowance)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning)))
                                                                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // Expense rows are picked out the same way, in the order they came from the
                // service.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expense))))
                {
                    ExpenseDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext,
                                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expense)))
                                                                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // Deduction rows fill DeductionsDetailsList.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))))
                {
                    DeductionsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext,
                                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)))
                                                                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // Contribution rows fill ContributionDetailsList.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution))))
                {
                    ContributionDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext,
                                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution)))
                                                                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Get vessel header detai for specified vessel id
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken token)
        {
            // Stays null if the call is cancelled or returns nothing.
            VesselPreview vesselDetail = null;
            // Same busy pairing as in GetEarningDeductionSummary.
            AddIsBusy();
            try
            {
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // When no detail came back an empty header view model is set, so the header is not
            // null once this method ends normally.
            if (vesselDetail != null)
            {
                // Wraps the returned vessel detail for display.
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                // Empty header built from the context alone.
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        #region Methods
        /// <summary>
        /// Static list of Earnings
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetEarningDetailsList()
        {
            // Design-time sample: eight earnings rows whose costs add up to
            // 1300+500+500+1000+500+500+200+1500 = 6000. Unlike the refresh path, this collection
            // is built without NavigationContext.
            SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningsDetailList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();

            // Each row wraps an empty PayrollCrewTransactionDetail, and the object initializer
            // then sets its name and cost.
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Basic Pay", Cost = 1300 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Admin Laundry", Cost = 500 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Hold Cleaning", Cost = 500 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Trade Allowance", Cost = 1000 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Travel Pay", Cost = 500 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Hold Cancel", Cost = 500 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Overtime Rate", Cost = 200 });
            EarningsDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Additional Bonus", Cost = 1500 });

            return EarningsDetailList;
        }

        /// <summary>
        /// Static list of Deductions
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetDeductionsDetailsList()
        {
            // This local shares its name with the property but is a new collection; the property
            // changes only when the caller assigns the result.
            SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();

            // Six sample deduction rows, costs adding up to 4350.
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "SlopChest", Cost = 1200 });
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Mail/Comms", Cost = 600 });
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Cash Advance", Cost = 550 });
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Canteen", Cost = 1000 });
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Office Advance", Cost = 500 });
            DeductionsDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Bank Change", Cost = 500 });

            return DeductionsDetailsList;
        }

        /// <summary>
        /// Static list of Expense
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetExpenseDetailsList()
        {
            SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();

            // A single sample expense row.
            ExpenseDetailsList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Hotel Booking", Cost = 18000 });

            return ExpenseDetailsList;
        }

        /// <summary>
        /// Static list of contributions
        /// </summary>
        /// <returns></returns>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetContributionsDetailsList()
        {
            SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> contributionDetailList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();

            // A single sample contribution row.
            contributionDetailList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext) { TransactionName = "Provident Fund", Cost = 11100 });

            return contributionDetailList;
        }

        #endregion

        /// <summary>
        /// Each child is cleaned up and then set to null through its property setter, so bindings
        /// are notified. A property that is already null is skipped, so a second call does no child
        /// work.
        /// </summary>
        public override void Cleanup()
        {
            // The header is released first, then the four lists.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (EarningDetailsList != null)
            {
                EarningDetailsList.Cleanup();
                EarningDetailsList = null;
            }

            if (DeductionsDetailsList != null)
            {
                DeductionsDetailsList.Cleanup();
                DeductionsDetailsList = null;
            }

            if (ExpenseDetailsList != null)
            {
                ExpenseDetailsList.Cleanup();
                ExpenseDetailsList = null;
            }

            if (ContributionDetailsList != null)
            {
                ContributionDetailsList.Cleanup();
                ContributionDetailsList = null;
            }

            // Base cleanup runs last, after this class has let go of its own children.
            base.Cleanup();
        }

    }

}
