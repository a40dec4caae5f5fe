/*
 * Loads and holds the detail panels for one crew member's payroll on one vessel: service periods,
 * earnings, deductions, expense and contribution lists, and a footer flag. The vessel id and
 * currency come in through the constructor. The pay period comes in through PayPeriodId, which
 * must be set before Refresh, or no request is made. Refresh fills one shared request object, then
 * runs the service and transaction lookups at the same time, and each lookup wraps its call in the
 * busy indicator. Reset empties the lists so they can be reused, while Cleanup releases and nulls
 * them before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AdditionalCrewDetailsViewModel_MV : BaseDetailsViewModel<PayrollCrewSummaryResponseViewModel>
    {

        #region Private Members

        /// <summary>
        /// Only the constructor sets this, and a blank value makes Refresh skip loading entirely.
        /// </summary>
        private String _vesselId;
        /// <summary>
        /// One request instance exists per view model. Each Refresh overwrites its crew, pay period
        /// and vessel fields before both lookups read it.
        /// </summary>
        private PayrollCrewDetailRequest _request ;
        private String _vesselCurrency;
        private String _payPeriodId;
        private SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> _serviceDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _earningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _deductionsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _expenseDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionDetailsList;
        /// <summary>
        /// Only GetPayrollCrewTransaction changes this, setting it to true when at least one
        /// transaction row is returned.
        /// </summary>
        private Boolean _showFooter;

        #endregion

        #region Properties

        public String VesselCurrency
        {
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }

        public String PayPeriodId
        {
            get => _payPeriodId;
            set => Set(() => PayPeriodId, ref _payPeriodId, value);
        }

        public SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel> ServiceDetailsList
        {
            get => _serviceDetailsList;
            set => Set(() => ServiceDetailsList, ref _serviceDetailsList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList
        {
            get => _earningsDetailsList;
            set => Set(() => EarningDetailsList, ref _earningsDetailsList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList
        {
            get => _deductionsDetailsList;
            set => Set(() => DeductionsDetailsList, ref _deductionsDetailsList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList
        {
            get => _expenseDetailsList;
            set => Set(() => ExpenseDetailsList, ref _expenseDetailsList, value);
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList
        {
            get => _contributionDetailsList;
            set => Set(() => ContributionDetailsList, ref _contributionDetailsList, value);
        }

        public Boolean ShowFooter
        {
            get => _showFooter;
            set => Set(() => ShowFooter, ref _showFooter, value);
        }

        #endregion
        #region Constructor

        /// <summary>
        /// The currency goes through the property setter so a change notification is raised, while
        /// the vessel id stays in its field. The service list stays null until the first non-empty
        /// lookup.
        /// </summary>
        public AdditionalCrewDetailsViewModel_MV( INavigationContext context, String vesselId, String vesselCurrency ) : base( context )
        {
            _vesselId= vesselId;
            VesselCurrency = vesselCurrency;
            _request = new PayrollCrewDetailRequest();

        }

        /// <summary>
        /// Designer constructor: the sample USD data with one onboard service row is built only
        /// when IsInDesignMode is true. Otherwise only the design navigation context is set.
        /// </summary>
        public AdditionalCrewDetailsViewModel_MV() : base( EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext() )
        {
            if( IsInDesignMode )
            {
                VesselCurrency = "USD";
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>( NavigationContext );

                ServiceDetailsList.Add( new PayrollCrewServiceDetailViewModel( new PayrollCrewServiceDetail()
                {
                    IsActiveStatus = true,
                    EndDate = DateTime.Today,
                    StartDate = DateTime.Today,
                    OnboardDays = 121,
                    RankShortCode = "A/B",
                    StatusId = "OB",
                }, NavigationContext ) );

            }

        }
        #endregion

        #region Protected Override 

        protected override async Task Refresh(PayrollCrewSummaryResponseViewModel entity, System.Threading.CancellationToken token)
        {
            // All four values must be present. For example, a null entity, a blank CrewId or a
            // PayPeriodId that was never assigned leaves the existing lists untouched and makes no
            // service call.
            if( entity != null  && !String.IsNullOrWhiteSpace( entity.CrewId ) && !String.IsNullOrWhiteSpace( _vesselId ) && !String.IsNullOrWhiteSpace( _payPeriodId )  )
            {
                _request.CrewId = entity.CrewId;
                _request.PayPeriodId = PayPeriodId;
                _request.VesselId = this._vesselId;
               // Both lookups run at the same time against the same _request, which is why its
               // fields are filled first. An exception other than cancellation in either lookup
               // surfaces through WhenAll to the caller.
               await Task.WhenAll( GetPayrollCrewService( token ), GetPayrollCrewTransaction( token ) );
            }
          
        }

        /// <summary>
        /// Each list is checked for null because the lookups create the collections only when they
        /// get data, and Cleanup nulls them. Clearing keeps the same collection instances bound.
        /// </summary>
        protected override void Reset()
        {
            if(EarningDetailsList != null)
            {
                EarningDetailsList.Clear();
            }
            if(DeductionsDetailsList != null)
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

        private async Task GetPayrollCrewService( System.Threading.CancellationToken token )
        {
            // Because the result starts as an empty list, a cancelled call leaves it empty and the
            // current ServiceDetailsList is not replaced.
            var result = new List<PayrollCrewServiceDetail>();
            // The finally block pairs this with RemoveIsBusy, so a failing or cancelled call still
            // releases the busy state.
            AddIsBusy();

            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewServiceById( _request, token );
            }
            catch( OperationCanceledException )
            {
                
            }
            finally { RemoveIsBusy(); }

            // A null or empty response keeps whatever the list already holds. A non-empty one
            // swaps in a new collection that wraps each row in a
            // PayrollCrewServiceDetailViewModel.
            if( result != null && result.Any() )
            {
                ServiceDetailsList = new SpecialisedObservableCollection<PayrollCrewServiceDetailViewModel>( NavigationContext, result.Select( x => new PayrollCrewServiceDetailViewModel( x, NavigationContext ) ) );
            }
        }


        private async Task GetPayrollCrewTransaction( System.Threading.CancellationToken token )
        {
            var result = new List<PayrollCrewTransactionDetail>();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionById( _request, token );
            }
            catch( OperationCanceledException )
            {

            }
            finally { RemoveIsBusy(); }

            // The returned rows are not stored here. A non-empty result only turns the footer on,
            // and an empty or cancelled one leaves ShowFooter as it was.
            if( result != null && result.Any() )
            {
                ShowFooter = true;
            }


        }



        #endregion

        /// <summary>
        /// Each collection gets its own Cleanup before its reference is nulled. base.Cleanup runs
        /// last, after the lists are released.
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
    }
}
