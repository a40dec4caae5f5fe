using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using Xunit;
using HSEQManager = EvraTo.Framework.Dashboard.HSEQManager.ViewModel;
using HSEQSuperintendent = EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The tiles of the HSEQ superintendent (045) and HSEQ manager (014) dashboards: the view model each tile's
    /// view takes from its part's locator loads the figures the dashboard's refresh brings from the server.
    /// </summary>
    public class DashboardTilesHseqTests
    {
        private const string HazOcs = "{\"IncidentOpen\":2,\"IncidentClosed\":1,\"NearMissOpen\":4}";

        /// <summary>
        /// What a tile view's markup binds: its part's locator member (the locators are internal to their parts).
        /// </summary>
        private static object Locator(Type startViewModel, string member)
        {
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

                ServiceLocator.Current.GetInstance<HSEQSuperintendent.StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                await ModuleHost.Until(() => tile.HazOcsVesselData != null && tile.Total != 0);

                Assert.Equal(6, tile.Total);
                Assert.Equal(2, tile.HazOcsVesselData.Single(d => d.Label == "Incident").IncidentOpen);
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
    }
}
