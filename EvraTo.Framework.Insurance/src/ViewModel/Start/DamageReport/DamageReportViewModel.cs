/*
 * Hosts an insurance claim's damage report as a tab that contains four sub-tabs: damage details,
 * nature of incident, effects on vessel and repairs required. Initialise builds the sub-tabs,
 * passing the claim's vessel id to the three that take one. Refresh requests the claim's damage
 * report, wraps the response together with the claim's date and location, and pushes the result
 * into the tab collection. The tab collection must exist before Refresh runs, because the load
 * marks it busy and refreshes it.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    /// <summary>
    /// Damage report view model
    /// </summary>
    public class DamageReportViewModel : TabItemViewModel<InsuranceClaimViewModel>
    {
        /// <summary>
        /// Sub-tab collection built in InitialiseTabs; it receives the loaded details through its
        /// Refresh.
        /// </summary>
        private TabCollectionViewModel _DamageReportTabs;
        private InsuranceClaimDamageDetailsResponseViewModel _damageDetails;

        #region Properties

        #region Public

        public TabCollectionViewModel DamageReportTabs
        {
            get => _DamageReportTabs;
            set => Set(() => DamageReportTabs, ref _DamageReportTabs, value);
        }

        /// <summary>
        /// Replaced only after a non-null response; it keeps its previous value when the request is
        /// cancelled or returns nothing.
        /// </summary>
        public InsuranceClaimDamageDetailsResponseViewModel DamageDetails { get => _damageDetails; set => Set(() => DamageDetails, ref _damageDetails, value); }


        #endregion

        #endregion
        /// <summary>
        /// Constructor to call other base constructors and set defaults
        /// </summary>
        public DamageReportViewModel(INavigationContext context)
            : base(context, "DAMAGE REPORT", true)
        {

        }

        #region Initialization

        public override void Initialise()
        {
            InitialiseTabs();
        }

        /// <summary>
        /// The argument is not read here; the load uses the inherited Parameter property instead.
        /// </summary>
        public override void Refresh(InsuranceClaimViewModel parameter)
        {
            this.GetDamageDetails();

        }

        private void GetDamageDetails()
        {
            // Fire-and-forget, so Refresh returns before the request completes.
            var t1 = GetDamageDetailsAsync();
        }

        private async Task GetDamageDetailsAsync()
        {
            InsuranceClaimDamageDetailsResponse damageDetailsResponse = null;
            

            // Without a claim parameter no request is made and nothing is updated.
            if (Parameter != null)
            {
                InsuranceClaimDamageReportRequest request = new InsuranceClaimDamageReportRequest() { ClaimId = Parameter.Id, VesselId = Parameter.VesId };

                AddIsBusy();
                // The tab collection's busy flag is cleared once the request completes, whatever
                // its outcome.
                DamageReportTabs.AddIsBusy();

                var token = GetCurrentCancellationToken();

                try
                {
                    damageDetailsResponse = await VMService.DataService.SSInsuranceClaimAPI.GetInsuranceClaimDamageReport(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                    // The null-conditional call means a tab collection nulled by Cleanup during
                    // the request does not throw here.
                    DamageReportTabs?.RemoveIsBusy();
                }
            }

            if (damageDetailsResponse != null)
            {
                // Date and location come from the claim parameter, not from the response.
                DamageDetails = new InsuranceClaimDamageDetailsResponseViewModel(damageDetailsResponse, NavigationContext, false) { Date = Parameter.Date.Value, Where = Parameter.Where };
                // This is how the details reach the sub-tabs; DamageDetailsTabViewModel.Refresh
                // accepts exactly this type and then starts its crew load.
                DamageReportTabs.Refresh(DamageDetails);
            }
        }

      
        private void InitialiseTabs()
        {
            // A null claim parameter gives the sub-tabs a null vessel id.
            string vesid = Parameter != null ? Parameter.VesId : null;
            DamageReportTabs = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {
                new DamageDetailsTabViewModel(NavigationContext),
                new NatureOfIncidentTabViewModel(NavigationContext,vesid),
                new EffectsOnVesselTabViewModel(NavigationContext,vesid),
                new RepairsRequiredTabViewModel(NavigationContext,vesid),                
            });
        }

        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The details are cleaned before the tabs that also refer to them.
            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }

            if (DamageReportTabs != null)
            {
                DamageReportTabs.Cleanup();
                DamageReportTabs = null;
            }

            base.Cleanup();
        }
    }
}
