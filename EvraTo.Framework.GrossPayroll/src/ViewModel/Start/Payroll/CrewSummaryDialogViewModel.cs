/*
 * Loads one crew member's payroll summary for a pay period into a dialog, with service records and
 * transactions split into earnings, letter-requested earnings, deductions, expenses and
 * contributions. Refresh reads the period, crew and client items from a parameter dictionary,
 * builds a request from their identifiers and starts GetData. GetData runs the service and
 * transaction loaders at the same time under one new cancellation token while the busy indicator
 * is raised. Each loader replaces its bound collections only when rows come back, so an empty
 * result leaves earlier lists in place. Cleanup calls Cleanup on the lists and the three input
 * items, then drops them and the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class CrewSummaryDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        /// <summary>
        /// Built fresh by each Refresh and read by both loaders; null before the first Refresh and
        /// after Cleanup, which makes GetData skip loading.
        /// </summary>
        private PayrollCrewDetailRequest _request;
        /// <summary>
        /// The six lists are replaced with new collections instead of being edited in place, except
        /// the deductions list, which is created empty and then filled group by group.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> _serviceDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _earningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contractualEarningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _deductionsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _expenseDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionDetailsList;
        private PayrollCrewSummaryResponseViewModel _crewDetail;
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        private ClientSetUpResponseViewModel _clientDetail;
        /// <summary>
        /// Set to true as soon as any transaction row arrives; nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool _showFooter;

        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceDetailsList
        {
            get { return _serviceDetailsList; }
            set { Set(() => ServiceDetailsList, ref _serviceDetailsList, value); }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList
        {
            get { return _earningsDetailsList; }
            set { Set(() => EarningDetailsList, ref _earningsDetailsList, value); }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContractualEarningsDetailsList
        {
            get { return _contractualEarningsDetailsList; }
            set { Set(() => ContractualEarningsDetailsList, ref _contractualEarningsDetailsList, value); }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList
        {
            get { return _deductionsDetailsList; }
            set { Set(() => DeductionsDetailsList, ref _deductionsDetailsList, value); }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList
        {
            get { return _expenseDetailsList; }
            set { Set(() => ExpenseDetailsList, ref _expenseDetailsList, value); }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList
        {
            get { return _contributionDetailsList; }
            set { Set(() => ContributionDetailsList, ref _contributionDetailsList, value); }
        }

        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get { return _crewDetail; }
            set { Set(() => CrewDetail, ref _crewDetail, value); }
        }

        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get { return _payRollPeriodItem; }
            set { Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value); }
        }

        public ClientSetUpResponseViewModel ClientDetail
        {
            get { return _clientDetail; }
            set { Set(() => ClientDetail, ref _clientDetail, value); }
        }

        public bool ShowFooter
        {
            get { return _showFooter; }
            set { Set(() => ShowFooter, ref _showFooter, value); }
        }

        /// <summary>
        /// At design time a sample crew member fills the header so the designer has something to
        /// show; at run time nothing loads until Refresh supplies the parameter dictionary.
        /// </summary>
        public CrewSummaryDialogViewModel() : base("Crew Summary", null, null)
        {
            if (IsInDesignMode)
                CrewDetail = new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse()
                {
                    FirstName = "Sample Crew",
                    LastName = "Member",
                    RankDescription = "Master",
                    DepartmentName = "Deck"
                }, NavigationContext.DesignContext());
        }

        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary skips loading entirely but still reaches
            // base.Refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> paramData = parameter as Dictionary<string, object>;
                // The dictionary indexer throws KeyNotFoundException if any of the three keys is
                // missing, while an entry of the wrong type only becomes null through the as cast.
                PayRollPeriodItem = paramData["PayRollPeriodDate"] as PayrollPeriodHeaderViewModel;
                CrewDetail = paramData["CrewDetail"] as PayrollCrewSummaryResponseViewModel;
                ClientDetail = paramData["ClientDetail"] as ClientSetUpResponseViewModel;
                // A new request on every refresh means identifiers from a previous call never
                // linger; if any input item is null the ids stay unset and GetData's guard stops
                // the load.
                _request = new PayrollCrewDetailRequest();

                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null)
                {
                    _request.CrewId = CrewDetail.CrewId;
                    _request.PayPeriodId = PayRollPeriodItem.PayId;
                    _request.VesselId = ClientDetail.VesselIdentifier;
                }
                // GetData is async void, so Refresh does not wait for it and base.Refresh runs
                // while the load is still in flight.
                GetData();
            }

            base.Refresh(parameter);
        }

        private async void GetData()
        {
            // All three identifiers must be non-blank; whitespace-only ids count as missing.
            if (_request != null && !string.IsNullOrWhiteSpace(_request.CrewId) && !string.IsNullOrWhiteSpace(_request.PayPeriodId) && !string.IsNullOrWhiteSpace(_request.VesselId))
            {
                // The current token is released before a new one is taken, and both loaders below
                // receive that same token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // The busy counter is raised once here and lowered once in the finally block, so
                // it comes back down whether the load finishes, is cancelled or throws.
                AddIsBusy();

                try
                {
                    // Task.WhenAll starts both loaders together; if either faults, the exception
                    // surfaces only after both have finished.
                    await Task.WhenAll(GetPayrollCrewService(token), GetPayrollCrewTransaction(token));
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetPayrollCrewService(System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById(_request, token);
            // A null or empty result keeps whatever ServiceDetailsList already holds.
            if (result != null && result.Any())
            {
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(this.NavigationContext, result.Select(x => new PayrollCrewServiceDetailViewModel(x, this.NavigationContext)));
            }
        }

        private async Task GetPayrollCrewTransaction(System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById(_request, token);
            if (result != null && result.Any())
            {
                ShowFooter = true;
                // Earning and Contractual rows are split by RequestedForLetter: false goes here
                // sorted by TransactionName, true goes to the contractual list sorted by ColID.
                // For example, row A (Earning, false) and row B (Contractual, true) end up with A
                // here and B there. The guard only checks the category, so if every such row is
                // letter-requested this list is set to an empty collection.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contractual))))
                    EarningDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(this.NavigationContext, result.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contractual))) && x.RequestedForLetter == false)
                    .OrderBy(y => y.TransactionName).Select(z => new PayrollCrewTransactionDetailViewModel(z, this.NavigationContext)));
                // Same guard as above, so this list also becomes empty when no earning row is
                // letter-requested.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contractual))))
                    ContractualEarningsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(this.NavigationContext, result.Where(x => (x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Earning)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contractual))) && x.RequestedForLetter == true)
                    .OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, this.NavigationContext)));
                // Deductions are ordered in two parts: first the rows whose PayscaleId matches a
                // DeductionColumnSortOrder key, grouped by enum value, then the rest sorted by
                // TransactionName.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))))
                {
                    DeductionsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();
                    // Enum.GetValues yields members in ascending order of their underlying values,
                    // which fixes the order of the groups. Within a group, rows keep the order the
                    // service returned.
                    foreach (DeductionColumnSortOrder dedc in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        // The Any check skips groups that have no rows, so AddRange is only called
                        // with data.
                        if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))
                                && x.PayscaleId == EnumsHelper.GetKeyValue(dedc)))
                            DeductionsDetailsList.AddRange(result
                                .Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue(dedc)).Select(y => new PayrollCrewTransactionDetailViewModel(y, this.NavigationContext)));
                    }

                    // Rows whose PayscaleId gives a null lookup, meaning no
                    // DeductionColumnSortOrder member matches it, are appended after all matched
                    // groups.
                    DeductionsDetailsList.AddRange(result.Where(x => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null && x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)))
                    .OrderBy(y => y.TransactionName).Select(x => new PayrollCrewTransactionDetailViewModel(x, this.NavigationContext)));
                }
                // Expense and contribution rows keep the service's order, with no sorting applied.
                // int.Parse on each key value throws FormatException if a key is not numeric.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expense))))
                    ExpenseDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(this.NavigationContext, result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expense)))
                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, this.NavigationContext)));
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution))))
                    ContributionDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(this.NavigationContext, result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution)))
                    .Select(y => new PayrollCrewTransactionDetailViewModel(y, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Fields are cleared directly rather than through the properties, so no change
        /// notifications are raised while tearing down. Each child is cleaned up before its
        /// reference is dropped, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _request = null;
            if (_serviceDetailsList != null)
            {
                _serviceDetailsList.Cleanup();
                _serviceDetailsList = null;
            }
            if (_earningsDetailsList != null)
            {
                _earningsDetailsList.Cleanup();
                _earningsDetailsList = null;
            }
            if (_contractualEarningsDetailsList != null)
            {
                _contractualEarningsDetailsList.Cleanup();
                _contractualEarningsDetailsList = null;
            }
            if (_deductionsDetailsList != null)
            {
                _deductionsDetailsList.Cleanup();
                _deductionsDetailsList = null;
            }
            if (_expenseDetailsList != null)
            {
                _expenseDetailsList.Cleanup();
                _expenseDetailsList = null;
            }
            if (_contributionDetailsList != null)
            {
                _contributionDetailsList.Cleanup();
                _contributionDetailsList = null;
            }
            if (_crewDetail != null)
            {
                _crewDetail.Cleanup();
                _crewDetail = null;
            }
            if (_payRollPeriodItem != null)
            {
                _payRollPeriodItem.Cleanup();
                _payRollPeriodItem = null;
            }
            if (_clientDetail != null)
            {
                _clientDetail.Cleanup();
                _clientDetail = null;
            }
            base.Cleanup();
        }
    }
}
