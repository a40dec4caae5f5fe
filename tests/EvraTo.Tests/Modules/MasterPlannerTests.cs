/*
 * Checks two optimiser-result view models of the master planner against answers queued on the
 * loopback host. The solved-berth dialog is navigated with a run, vessel and crew pool. The test
 * then checks the body it sent and how it splits the answer into rank rows plus a vessel and pool
 * heading. The unplanned-berth tree is initialised, and expanding its child node must send a
 * second hierarchy request for that node within the same run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult;
using Newtonsoft.Json.Linq;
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
                // Both rows share one vessel and one pool, so the heading can come from them while
                // the two ranks are listed in answer order.
                host.Answer("GetOptResponseByRequestId", "[{\"VesselName\":\"Aurora\",\"PlanningCellDescription\":\"Deck pool\",\"RankDescription\":\"Master\"},{\"VesselName\":\"Aurora\",\"PlanningCellDescription\":\"Deck pool\",\"RankDescription\":\"Chief Officer\"}]");
                var dialog = new SolvedBerthDetailDialogViewModel();
                dialog.HookContext(new NavigationContext("MasterPlannerDashboard", "Solved Berth"));

                await dialog.OnNavigatedTo(new Dictionary<string, string> { { "RequestId", "R9" }, { "VesselId", "V1" }, { "PlanningCellId", "PC3" } });

                // Only the run and pool ids are checked in the sent body; the vessel id is passed
                // but not asserted.
                var body = host.BodyOf("GetOptResponseByRequestId");
                Assert.Contains("\"RequestId\":\"R9\"", body);
                Assert.Contains("\"PlanningCellId\":\"PC3\"", body);
                Assert.Equal(new[] { "Master", "Chief Officer" }, dialog.SolvedBerthDetailsList.Select(b => b.RankDescription));
                Assert.Equal("Aurora", dialog.VesselDescription);
                Assert.Equal("Deck pool", dialog.CrewPoolDescription);
            }
        }

        [Fact]
        public async Task ABerthNodeOfARerunsTreeLoadsItsChildrenForThatRun()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOptUnplannedBerthsHierarchy", "{\"DisplayText\":\"All\",\"HasChildren\":true,\"Children\":[{\"DisplayText\":\"Deck pool\",\"Identifier\":\"PC3\",\"HasChildren\":true}]}");
                var filters = new UnplannedTreeSelectedFiltersViewModel
                {
                    CrwOptimiserRequestId = "R9",
                    SelectedRankList = new List<string>(),
                    SelectedVesselTypeList = new List<string>(),
                    SelectedRankCategoryList = new List<string>(),
                    SelectedDepartmentList = new List<string>()
                };
                var tree = new UnplannedBerthTreeFiltersGroupViewModel(new NavigationContext("MasterPlannerDashboard", "MasterPlannerRunOptimiserView"), filters);
                await tree.Initialise();

                // Initialise loads the root, and expanding its single child, the pool PC3, starts
                // an unawaited load. The wait therefore counts hierarchy requests until there are
                // two, the root's and the child's.
                tree.Single().Items.Single().IsExpanded = true;
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetOptUnplannedBerthsHierarchy")) == 2);

                // BodyOf returns the last request to the method, which is the child load: it names
                // the expanded node and still carries the run id taken from the filters.
                var sent = JObject.Parse(host.BodyOf("GetOptUnplannedBerthsHierarchy"));
                Assert.Equal("PC3", (string)sent["Item"]["Identifier"]);
                Assert.Equal("R9", (string)sent["CrwOptimiserRequestId"]);
            }
        }
    }
}
