/*
 * Checks the HSEQ dashboard tiles against canned server answers. The two HazOcc tests take their
 * tiles from each part's ViewModelLocator by reflection, run the start view model's first action
 * and wait for the tile's totals. The other tests build a tile directly with its own
 * EventAggregator, call Refresh with dashboard parameters and check the loaded lists or the chart
 * axis limits. The work and rest test reaches the manager's internal class through reflection and
 * reads its axis by property lookup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using Xunit;
using HSEQManager = EvraTo.Framework.Dashboard.HSEQManager.ViewModel;
using HSEQManagerParameters = EvraTo.Framework.Dashboard.HSEQManager.Model.DashboardContentParameters;
using HSEQSuperintendent = EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The tiles of the HSEQ superintendent (045) and HSEQ manager (014) dashboards: the view model each tile's
    /// view takes from its part's locator loads the figures the dashboard's refresh brings from the server.
    /// </summary>
    public class DashboardTilesHseqTests
    {
        /// <summary>
        /// The figures are 2 open incidents, 1 closed incident and 4 open near misses. The tiles
        /// are expected to total 6, which equals the two open figures rather than all three (7).
        /// </summary>
        private const string HazOcs = "{\"IncidentOpen\":2,\"IncidentClosed\":1,\"NearMissOpen\":4}";

        /// <summary>
        /// What a tile view's markup binds: its part's locator member (the locators are internal to their parts).
        /// </summary>
        private static object Locator(Type startViewModel, string member)
        {
            // Finds the locator by its full name in the start view model's assembly and reads a
            // static property from it. A missing type or member yields null here and makes the
            // chain throw, which fails the test.
            return startViewModel.Assembly.GetType(startViewModel.Namespace + ".ViewModelLocator").GetProperty(member).GetValue(null);
        }

        [Fact]
        public async Task TheHSEQSuperintendentsHazOccTileShowsTheFiguresTheDashboardsRefreshLoads()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOcsSummaryForMinViewNew", HazOcs);
                // The overview tile loads the figures; the event aggregator holds its subscribers weakly.
                var overview = Locator(typeof(HSEQSuperintendent.StartViewModel), "Overview");
                var tile = (HSEQSuperintendent.HazOcc.HazardousOccurrencesViewModel)Locator(typeof(HSEQSuperintendent.StartViewModel), "HazardousOccurrences");

                // Running the first action on the start view model's action list triggers the
                // dashboard refresh whose figures reach the tile.
                ServiceLocator.Current.GetInstance<HSEQSuperintendent.StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                // Both the list and the total load asynchronously, so the wait holds until both
                // have arrived.
                await ModuleHost.Until(() => tile.HazOcsVesselData != null && tile.Total != 0);

                Assert.Equal(6, tile.Total);
                Assert.Equal(2, tile.HazOcsVesselData.Single(d => d.Label == "Incident").IncidentOpen);
                // Keeps the overview reachable up to this point, so its weakly held subscription
                // stays alive while the refresh runs.
                GC.KeepAlive(overview);
            }
        }

        [Fact]
        public async Task TheHSEQManagersHazOccTileShowsTheFiguresTheDashboardsRefreshLoads()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOcsSummaryForMinViewNew", HazOcs);
                var overview = Locator(typeof(HSEQManager.StartViewModel), "Overview");
                var tile = (HSEQManager.HazOcc.HazardousOccurrencesViewModel)Locator(typeof(HSEQManager.StartViewModel), "HazardousOccurrences");

                ServiceLocator.Current.GetInstance<HSEQManager.StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                await ModuleHost.Until(() => tile.HazOcsVesselData != null && tile.Total != 0);

                Assert.Equal(6, tile.Total);
                Assert.Equal(2, tile.HazOcsVesselData.Single(d => d.Label == "Incident").IncidentOpen);
                GC.KeepAlive(overview);
            }
        }

        [Fact]
        public async Task TheHSEQManagersOilMajorVettingAxesReachAboveAFleetWithFewInspections()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOilMajorVetting", "[{\"TotalInspections\":3,\"AverageFindingsPerInspection\":0.3}]");
                var tile = new HSEQManager.OMV.OilMajorVettingViewModel(new EventAggregator());

                tile.Refresh(new HSEQManagerParameters { ParameterType = QueryParameterType.Fleet, SelectedIdenetifier = "F1" });
                // The wait treats an axis limit of 0 as not yet loaded.
                await ModuleHost.Until(() => tile.YAxis1Max != 0);

                // With 3 inspections and 0.3 findings per inspection, each axis is expected to
                // reach at least its series' value.
                Assert.True(tile.YAxis1Max >= 3);
                Assert.True(tile.YAxis2Max >= 0.3);
            }
        }

        [Fact]
        public async Task TheHSEQManagersOfficeSafetyListShowsAnAnalysisWithoutAStatus()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOfficeSafetyDashboardDetails", "[{\"JobDetailsId\":\"J1\",\"MaxRiskCount\":5}]");
                var tile = new HSEQManager.OfficeSafetyAnalysis.OfficeSafetyAnalysisMaxViewModel(new EventAggregator());

                tile.Refresh(new HSEQManagerParameters { ViewKey = "OfficeSafetyAnalysisMaxView", SelectedIdenetifier = "F1" });
                // The job list is null until the load finishes.
                await ModuleHost.Until(() => tile.TorvalixJobDetails != null);

                Assert.Equal("J1", tile.TorvalixJobDetails.Single().JobDetailsId);
            }
        }

        [Fact]
        public async Task TheHSEQManagersReplicationListEmptiesForAFleetWithoutOverdueShips()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselReplicationDetailsHSEQManager", "[{\"VesName\":\"Aurora\",\"OverdueReplicationDays\":6}]");
                var tile = new HSEQManager.HazOcc.VesselReplicationMaxViewModel(new EventAggregator());
                tile.Refresh(new HSEQManagerParameters { ViewKey = "VesselReplicationMaxView", SelectedIdenetifier = "F1" });
                await ModuleHost.Until(() => tile.Details != null && tile.Details.Any());

                // The same call is answered again with an empty array, so the second refresh, for
                // fleet F2, returns no rows. The earlier Aurora row must then be cleared rather
                // than kept.
                host.Answer("GetVesselReplicationDetailsHSEQManager", "[]");
                tile.Refresh(new HSEQManagerParameters { ViewKey = "VesselReplicationMaxView", SelectedIdenetifier = "F2" });
                await ModuleHost.Until(() => !tile.Details.Any());

                Assert.Empty(tile.Details);
            }
        }

        [Fact]
        public async Task TheWorkAndRestHoursAxesOfBothHSEQDashboardsReachAboveTheHighestBar()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetWorkAndRestVoilations", "[{\"HoursWorked\":31,\"BadHoursPercentage\":2}]");
                // The manager's tile class is internal to its part.
                var managerTile = typeof(HSEQManager.StartViewModel).Assembly.GetType("EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRestHours.WorkAndRestHoursViewModel");
                // The constructor takes the event aggregator, which is passed through Activator;
                // the instance is then used through its public TileViewModel base.
                var manager = (EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels.TileViewModel)Activator.CreateInstance(managerTile, new EventAggregator());
                // YAxis1Max is read through reflection and cast to int.
                var managerAxis = managerTile.GetProperty("YAxis1Max");
                var superintendent = new HSEQSuperintendent.WorkAndRest.HSEQWorkAndRestHoursViewModel(new EventAggregator());

                manager.Refresh(new HSEQManagerParameters { ParameterType = QueryParameterType.Vessel, SelectedIdenetifier = "V1" });
                // The superintendent's tile takes its own parameter type, with the vessel in
                // SelectedFilterId and IsAlwaysRefresh set.
                superintendent.Refresh(new EvraTo.Framework.Dashboard.HSEQSuperintendent.Model.DashboardContentParameters { ParameterType = QueryParameterType.Single, SelectedFilterId = "V1", IsAlwaysRefresh = true });
                await ModuleHost.Until(() => (int)managerAxis.GetValue(manager) != 0 && superintendent.YAxis1Max != 0);

                // 31 hours worked is the only and highest bar, so both axes are expected at 31 or
                // above.
                Assert.True((int)managerAxis.GetValue(manager) >= 31);
                Assert.True(superintendent.YAxis1Max >= 31);
            }
        }
    }
}
