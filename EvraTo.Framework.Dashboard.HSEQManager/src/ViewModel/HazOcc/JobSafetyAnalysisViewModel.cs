/*
 * Dashboard tile that loads job safety analysis rows for a fleet, ship or location and shows them
 * with a total of the two top risk bands. Refresh picks the identifier from the parameter and
 * reloads only when it changed or on auto-refresh, then hands the parameter to the base tile.
 * GetJSA empties Result and zeroes Total before the call, so a failed load leaves the tile empty.
 * The busy indicator is raised across the service call. Cleanup empties and drops Result.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class JobSafetyAnalysisViewModel : TileViewModel
    {
        private string _selectedFleetId;
        private int _year;
        private SpecialisedObservableCollection<JobSafetyAnalysis> _result;
        private int? _total;

        #region Properties

        public int Year
        {
            get => _year;
            set => Set(() => Year, ref _year, value);
        }
        public SpecialisedObservableCollection<JobSafetyAnalysis> Result
        {
            get => _result;
            set => Set(() => Result, ref _result, value);
        }
        public int? Total
        {
            get => _total;
            set => Set(() => Total, ref _total, value);
        }

        #endregion

        #region Initialization
        public JobSafetyAnalysisViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "JobSafetyAnalysisView", true)
        {
            Year = System.DateTime.Today.Year;
        }
        #endregion

        private async Task GetJSA()
        {
            var response = new System.Collections.Generic.List<JobSafetyAnalysis>();

            // Cleanup sets Result to null, so a refresh after cleanup needs a fresh collection
            // here.
            if (Result == null)
            {
                Result = new SpecialisedObservableCollection<JobSafetyAnalysis>();
            }

            Result.Reset();
            Total = 0;

            AddIsBusy();
            try
            {

                // If the call throws, response keeps the empty list created above, so no rows are
                // added and Total stays 0.
                response = await VMService.DataService.HSEQManagerDashboardService.GetJobSafetAnalysis(_selectedFleetId, GetCurrentCancellationToken());

            }
            catch (System.Exception) { }
            finally { RemoveIsBusy(); }

            // Example: a High Risk row with RiskNumber 3 and no Very High row gives Total 3; 3 and
            // 2 give 5; neither row gives null, replacing the 0 set earlier.
            if (response != null && response.Any())
            {
                Result.AddRange(response);

                // Only the first entry with each exact description is read; if either is missing
                // its number is null and Total is the other one alone.
                int? low = response.Find(x => x.RiskFactorDescription == "5.High Risk")?.RiskNumber;
                int? high = response.Find(x => x.RiskFactorDescription == "6.Very High Risk")?.RiskNumber;

                // Sum when both exist, otherwise whichever exists; null only when neither does.
                Total = low + high ?? low ?? high;
            }
        }

        /// <summary>
        /// async void, so callers cannot await it; base.Refresh runs only after any reload
        /// finishes.
        /// </summary>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            // Other parameter types skip loading and go straight to the base refresh.
            if (parameter != null && (parameter.ParameterType == QueryParameterType.Fleet || parameter.ParameterType == QueryParameterType.Ship || parameter.ParameterType == QueryParameterType.Location))
            {
                // Fleet parameters carry the id in FltId; ship and location parameters carry it in
                // SelectedIdenetifier.
                string fleetId = parameter.ParameterType == QueryParameterType.Fleet ? parameter.FltId : parameter.SelectedIdenetifier;

                // && binds tighter than ||, so an auto-refresh reloads even when the id is blank
                // or unchanged; otherwise the id must be non-blank and differ from the last one
                // used.
                if (!string.IsNullOrWhiteSpace(fleetId) && !fleetId.Equals(_selectedFleetId) || parameter.IsAutoRefresh)
                {
                    _selectedFleetId = fleetId;
                    await GetJSA();
                }
            }
            base.Refresh(parameter);
        }


        public override void Cleanup()
        {
            if (Result != null)
            {
                Result.Clear();
                Result = null;
            }

            base.Cleanup();
        }
    }
}
