/*
 * Details panel for one crew row of a payroll summary, loading that crew's service records and
 * transactions for a given vessel and pay period. The constructor fixes the vessel id and currency
 * and creates one request object that every refresh reuses. PayPeriodId must be set by the owner
 * before a refresh, because Refresh does nothing while it is blank. Refresh fills the shared
 * request and runs the service and transaction loads together with Task.WhenAll, and each load
 * brackets its own API call with the busy indicator. Reset empties the five detail lists in place,
 * and Cleanup tears them down and drops them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AdditionalCrewDetailsViewModel : BaseDetailsViewModel<PayrollCrewSummaryResponseViewModel>
    {
        #region Declarations
        private string _vesselId;
        /// <summary>
        /// One instance reused for every refresh; its fields are set before both loads start, and
        /// both read it concurrently.
        /// </summary>
        private PayrollCrewDetailRequest _request;
        private string _vesselCurrency;
        private string _payPeriodId;
        private SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> _serviceDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _earningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _deductionsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _expenseDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionDetailsList;
        private bool _showFooter;
        #endregion

        #region Properties
        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }  
            set
            {
                Set(ref _vesselCurrency, value);
            }
        }
        public string PayPeriodId
        {
            get
            {
                return _payPeriodId;
            }
            set
            {
                Set(ref _payPeriodId, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceDetailsList
        {
            get
            {
                return _serviceDetailsList;
            }
            set
            {
                Set(ref _serviceDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList
        {
            get
            {
                return _earningsDetailsList;
            }
            set
            {
                Set(ref _earningsDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList
        {
            get
            {
                return _deductionsDetailsList;
            }
            set
            {
                Set(ref _deductionsDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList
        {
            get
            {
                return _expenseDetailsList;
            }
            set
            {
                Set(ref _expenseDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList
        {
            get
            {
                return _contributionDetailsList;
            }
            set
            {
                Set(ref _contributionDetailsList, value);
            }
        }

        /// <summary>
        /// Set to true by GetPayrollCrewTransaction when any transaction is returned.
        /// </summary>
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


        #region Constructors

        /// <summary>
        /// The runtime constructor; vesselId and vesselCurrency stay fixed for this instance.
        /// </summary>
        public AdditionalCrewDetailsViewModel(INavigationContext context, string vesselId, string vesselCurrency) : base(context)
        {
            _vesselId = vesselId;
            VesselCurrency = vesselCurrency;
            _request = new PayrollCrewDetailRequest();
        }

        /// <summary>
        /// Design-time constructor: sample data is added only inside the designer. At runtime it
        /// leaves _vesselId and _request null, and because Refresh skips on a blank vessel id,
        /// _request is never dereferenced.
        /// </summary>
        public AdditionalCrewDetailsViewModel() : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                VesselCurrency = "USD";
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(NavigationContext);
                ServiceDetailsList.Add(new PayrollCrewServiceDetailViewModel(new PayrollCrewServiceDetail
                {
                    IsActiveStatus = true,
                    EndDate = System.DateTime.Today,
                    StartDate = System.DateTime.Today,
                    OnboardDays = 121,
                    RankShortCode = "A/B",
                    StatusId = "OB"
                }, NavigationContext));
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Loads only when the entity and its CrewId, the vessel id and the pay period id are all
        /// non-blank. The guard reads _payPeriodId while the request takes PayPeriodId, which hold
        /// the same value.
        /// </summary>
        protected override async Task Refresh(PayrollCrewSummaryResponseViewModel entity, System.Threading.CancellationToken token)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.CrewId) && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_payPeriodId))
            {
                _request.CrewId = entity.CrewId;
                _request.PayPeriodId = PayPeriodId;
                _request.VesselId = _vesselId;
                // Both loads run at once on the same token, and each counts itself busy
                // separately.
                await Task.WhenAll(GetPayrollCrewService(token), GetPayrollCrewTransaction(token));
            }
        }

        /// <summary>
        /// Clear keeps the same collection instances, so bindings stay attached; ShowFooter is not
        /// touched here.
        /// </summary>
        protected override void Reset()
        {
            if (EarningDetailsList != null)
            {
                EarningDetailsList.Clear();
            }
            if (DeductionsDetailsList != null)
            {
                DeductionsDetailsList.Clear();
            }
            if (ExpenseDetailsList != null)
            {
                ExpenseDetailsList.Clear();
            }
            if (ContributionDetailsList != null)
            {
                ContributionDetailsList.Clear();
            }
            if (ServiceDetailsList != null)
            {
                ServiceDetailsList.Clear();
            }
        }

        #endregion


        #region Private Methods
        /// <summary>
        /// Cancellation is swallowed, leaving result null; a null or empty result leaves
        /// ServiceDetailsList as it was.
        /// </summary>
        private async Task GetPayrollCrewService(System.Threading.CancellationToken token)
        {
            var result = null as List<PayrollCrewServiceDetail>;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById(_request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Builds a new collection, wrapping each PayrollCrewServiceDetail in its own view
                // model with this navigation context.
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>(NavigationContext, result.Select(x => new PayrollCrewServiceDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// The transaction result only decides ShowFooter; cancellation or an empty list leaves it
        /// unchanged.
        /// </summary>
        private async Task GetPayrollCrewTransaction(System.Threading.CancellationToken token)
        {
            var result = null as List<PayrollCrewTransactionDetail>;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById(_request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                ShowFooter = true;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Each list is cleaned up and then nulled through its property, so bound views are
        /// notified before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ServiceDetailsList != null)
            {
                ServiceDetailsList.Cleanup();
                ServiceDetailsList = null;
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
            base.Cleanup();
        }

        #endregion
    }
}
