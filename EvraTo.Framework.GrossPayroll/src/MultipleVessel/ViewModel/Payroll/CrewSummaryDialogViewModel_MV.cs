/*
 * Shows one crew member's payroll summary for a chosen pay period and vessel. Refresh receives the
 * period, crew and client objects in a dictionary and builds a request from their identifiers.
 * GetData then runs two fetches at the same time under one cancellation token and a busy marker.
 * One fetch fills the service list. The other sorts transaction rows into earnings,
 * letter-requested earnings, deductions, expenses and contributions. Cleanup releases each
 * collection and detail object before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using System.Threading;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class CrewSummaryDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Private Member Declaration
        private string _vesselId;
        /// <summary>
        /// Built fresh on every Refresh and read by both fetch methods while they run; Cleanup sets
        /// it to null.
        /// </summary>
        private PayrollCrewDetailRequest _request;

        /// <summary>
        /// Each list is replaced as a whole and only when a fetch returns matching rows, so a list
        /// keeps its earlier contents if a later load finds nothing for it.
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
        /// Set to true as soon as any transaction row comes back; nothing shown here sets it back
        /// to false.
        /// </summary>
        private bool _showFooter;
        #endregion

        #region Public Member Declaration

        /// <summary>
        /// Crew service detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceDetailsList
        {
            get
            {
                return _serviceDetailsList;
            }
            set
            {
                // Every property setter goes through Set with a lambda naming the property, so
                // bindings are told which property changed.
                Set(() => ServiceDetailsList, ref _serviceDetailsList, value);
            }
        }

        /// <summary>
        /// Earnings detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList
        {
            get
            {
                return _earningsDetailsList;
            }
            set
            {
                Set(() => EarningDetailsList, ref _earningsDetailsList, value);
            }
        }

        /// <summary>
        /// Earnings requested for letter detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContractualEarningsDetailsList
        {
            get
            {
                return _contractualEarningsDetailsList;
            }
            set
            {
                Set(() => ContractualEarningsDetailsList, ref _contractualEarningsDetailsList, value);
            }
        }

        /// <summary>
        /// Deductions detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList
        {
            get
            {
                return _deductionsDetailsList;
            }
            set
            {
                Set(() => DeductionsDetailsList, ref _deductionsDetailsList, value);
            }
        }

        /// <summary>
        /// Expense detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList
        {
            get
            {
                return _expenseDetailsList;
            }
            set
            {
                Set(() => ExpenseDetailsList, ref _expenseDetailsList, value);
            }
        }

        /// <summary>
        /// Contribution detail list
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList
        {
            get
            {
                return _contributionDetailsList;
            }
            set
            {
                Set(() => ContributionDetailsList, ref _contributionDetailsList, value);
            }
        }

        /// <summary>
        /// Crew detail
        /// </summary>
        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get
            {
                return _crewDetail;
            }
            set
            {
                Set(() => CrewDetail, ref _crewDetail, value);
            }
        }

        /// <summary>
        /// Payroll period
        /// </summary>
        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get
            {
                return _payRollPeriodItem;
            }
            set
            {
                Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
            }
        }

        /// <summary>
        /// Client detail
        /// </summary>
        public ClientSetUpResponseViewModel ClientDetail
        {
            get
            {
                return _clientDetail;
            }
            set
            {
                Set(() => ClientDetail, ref _clientDetail, value);
            }
        }

        public bool ShowFooter
        {
            get
            {
                return _showFooter;
            }
            set
            {
                Set(() => ShowFooter, ref _showFooter, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance for this class
        /// </summary>
        public CrewSummaryDialogViewModel_MV()
            : base("Crew Summary")
        {
            // In the designer no data is loaded, so a sample crew member is created to give the
            // dialog something to show.
            if (IsInDesignMode)
            {
                #region <<Design Members>>

                CrewDetail = new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse() { FirstName = "Sample First", LastName = "Sample Last", RankDescription = "Master", DepartmentName = "Deck" }, NavigationContext.DesignContext());

                #endregion
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Refresh Data From Other Form
        /// </summary>
        /// <param name="parameter">Dictionary holding the payroll period, crew and client details</param>
        protected override void Refresh(object parameter)
        {
            // The caller must pass a Dictionary of string to object; any other argument skips
            // loading but still reaches base.Refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var _data = parameter as Dictionary<string, object>;

                // The dictionary indexer throws if one of the three keys is missing, while "as"
                // gives null when a value has the wrong type.
                PayRollPeriodItem = _data["PayRollPeriodDate"] as PayrollPeriodHeaderViewModel;
                CrewDetail = _data["CrewDetail"] as PayrollCrewSummaryResponseViewModel;
                ClientDetail = _data["ClientDetail"] as ClientSetUpResponseViewModel;
                // A new request is made each time, and its ids are filled only when crew, period
                // and client are all present; otherwise the blank ids make GetData skip the load.
                _request = new PayrollCrewDetailRequest();
                if (CrewDetail != null && PayRollPeriodItem != null && ClientDetail != null)
                {
                    _request.CrewId = CrewDetail.CrewId;
                    _request.PayPeriodId = PayRollPeriodItem.PayId;
                    _request.VesselId = ClientDetail.VesselIdentifier;
                }
                // GetData is async void, so Refresh does not wait for it and base.Refresh runs
                // while the fetches are still in progress.
                GetData();
            }
            base.Refresh(parameter);
        }

        private async void GetData()
        {
            // All three ids must be non-blank. For example, a crew without a CrewId makes this
            // check fail, so no service call is made and the busy marker is never set.
            if (_request != null && !string.IsNullOrWhiteSpace(_request.CrewId) && !string.IsNullOrWhiteSpace(_request.PayPeriodId) && !string.IsNullOrWhiteSpace(_request.VesselId))
            {
                ReleaseCurrentCancelationToken();
                // Both fetches share the token taken here, and the earlier token is released
                // first, so a new load does not reuse the previous one.
                var token = GetCurrentCancellationToken();

                // The busy marker is removed in the finally block, so it is cleared after success,
                // cancellation or any other exception.
                AddIsBusy();
                try
                {
                    // WhenAll waits for both fetches, which run at the same time and write to
                    // separate properties. Cancellation is swallowed below; other exceptions are
                    // not caught in this method.
                    await Task.WhenAll(GetPayrollCrewService(token), GetPayrollCrewTransaction(token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetPayrollCrewService(CancellationToken token)
        {
            // Sends the shared request with the crew, pay period and vessel ids; a null or empty
            // result leaves ServiceDetailsList unchanged.
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById(_request, token);

            if (result != null && result.Any())
            {
                // Each returned row is wrapped in its own detail view model with this dialog's
                // navigation context.
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(NavigationContext, result.Select(x => new PayrollCrewServiceDetailViewModel(x, NavigationContext)));
            }
        }

        private async Task GetPayrollCrewTransaction(CancellationToken token)
        {
            // The returned rows are grouped by PayScaleItemPayAttribute, which is compared with
            // the integer parsed from the key value of each CrewTransactionType member.
            var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById(_request, token);

            if (result != null && result.Any())
            {
                ShowFooter = true;

                // Earnings include both contractual and non-contractual attributes, and the two
                // earnings lists are built only when at least one such row exists.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningContractual)) ||
                x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningNonContractual))))
                {
                    // Earnings not requested for a letter are sorted by TransactionName.
                    EarningDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, result.Where(x => ((x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningContractual)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningNonContractual))) && (!x.RequestedForLetter))).OrderBy(y => y.TransactionName).Select(z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));

                    // The same earnings filter is split by RequestedForLetter, so each earnings
                    // row lands in exactly one of the two lists. For example, three earnings rows
                    // with one flagged give two rows above and one here, sorted by ColID.
                    ContractualEarningsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, result.Where(x => ((x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningContractual)) || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.EarningNonContractual))) && x.RequestedForLetter)).OrderBy(y => y.ColID).Select(z => new PayrollCrewTransactionDetailViewModel(z, NavigationContext)));
                }

                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))))
                {
                    // Built empty and filled in steps, so the deduction order comes from the
                    // passes below rather than from the service.
                    DeductionsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();

                    // Enum.GetValues returns the members sorted by numeric value, so deduction
                    // rows are grouped by PayscaleId in that order. All rows matching the first
                    // member's key value come before those matching the second.
                    foreach (DeductionColumnSortOrder item in Enum.GetValues(typeof(DeductionColumnSortOrder)))
                    {
                        // Members with no matching deduction row add nothing.
                        if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue(item)))
                        {
                            DeductionsDetailsList.AddRange(result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction)) && x.PayscaleId == EnumsHelper.GetKeyValue(item)).Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                        }
                    }

                    // Deductions whose PayscaleId maps to no DeductionColumnSortOrder member, so
                    // that the lookup returns null, are added after the ordered groups, sorted by
                    // TransactionName.
                    DeductionsDetailsList.AddRange(result.Where(x => EnumsHelper.GetEnumItemFromKeyValue(typeof(DeductionColumnSortOrder), x.PayscaleId) == null && x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction))).OrderBy(x => x.TransactionName).Select(x => new PayrollCrewTransactionDetailViewModel(x, NavigationContext)));
                }

                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expenses))))
                {
                    // Expenses and contributions keep the order in which the service returned
                    // them.
                    ExpenseDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Expenses))).Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution))))
                {
                    ContributionDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(NavigationContext, result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution))).Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Class Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each owned object is cleaned up and then set to null, and the null checks let this
            // run even if nothing was ever loaded. The crew, period and client objects are the
            // same instances the caller passed to Refresh, so they are cleaned up here as well.
            this._request = null;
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
            // The base cleanup runs last, after this class has released everything it holds.
            base.Cleanup();
        }
        #endregion


    }
}
