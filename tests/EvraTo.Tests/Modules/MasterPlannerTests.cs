using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 011: the solved-berth dialog loads the optimiser's answer for one vessel and crew pool of a run.
    /// </summary>
    public class MasterPlannerTests
    {
        [Fact]
        public async Task TheSolvedBerthsOfARunsVesselAndPoolAreListedUnderTheirNames()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOptResponseByRequestId", "[{\"VesselName\":\"Aurora\",\"PlanningCellDescription\":\"Deck pool\",\"RankDescription\":\"Master\"},{\"VesselName\":\"Aurora\",\"PlanningCellDescription\":\"Deck pool\",\"RankDescription\":\"Chief Officer\"}]");
                var dialog = new SolvedBerthDetailDialogViewModel();
                dialog.HookContext(new NavigationContext("MasterPlannerDashboard", "Solved Berth"));

                await dialog.OnNavigatedTo(new Dictionary<string, string> { { "RequestId", "R9" }, { "VesselId", "V1" }, { "PlanningCellId", "PC3" } });

                var body = host.BodyOf("GetOptResponseByRequestId");
                Assert.Contains("\"RequestId\":\"R9\"", body);
                Assert.Contains("\"PlanningCellId\":\"PC3\"", body);
                Assert.Equal(new[] { "Master", "Chief Officer" }, dialog.SolvedBerthDetailsList.Select(b => b.RankDescription));
                Assert.Equal("Aurora", dialog.VesselDescription);
                Assert.Equal("Deck pool", dialog.CrewPoolDescription);
            }
        }
    }
}
