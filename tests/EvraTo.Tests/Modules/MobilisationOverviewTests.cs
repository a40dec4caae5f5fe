using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 030: the mobilisation overview dashboard opens on the user's default cell and shows its summary.
    /// </summary>
    public class MobilisationOverviewTests
    {
        [Fact]
        public async Task TheDashboardListsTheCellsOpensTheLatestDefaultOneAndShowsItsSummary()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCellMaintainerDetailsByType", "[{\"CrewPoolId\":\"C1\",\"CrewPoolDescription\":\"North\",\"IsDefaultCell\":true,\"UpdatedOn\":\"2026-01-03\"},"
                        + "{\"CrewPoolId\":\"C2\",\"CrewPoolDescription\":\"South\",\"IsDefaultCell\":true,\"UpdatedOn\":\"2026-01-09\"},"
                        + "{\"CrewPoolId\":\"C3\",\"CrewPoolDescription\":null}]")
                    .Answer("GetMobilisationSummaryByCplId", "{\"CrewOnShoreCount\":4,\"VesselCount\":7}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView"));

                await start.OnNavigatedTo(null);
                var overview = start.MobilisationOverviewDetails;
                await ModuleHost.Until(() => overview.MobilisationSummary != null);

                Assert.Equal(new[] { "North", "South" }, overview.MobilisationCellList.Select(c => c.Description));
                Assert.Equal("C2", overview.SelectedMobilisationCell.Identifier);
                var sent = JObject.Parse(host.BodyOf("GetCellMaintainerDetailsByType"));
                Assert.True((bool)sent["IsUserHasGlobalCellAccess"]);
                Assert.Single(sent["RequestedPoolTypes"]);
                Assert.Contains("identifier=C2", host.Requests.Last(r => r.PathAndQuery.Contains("GetMobilisationSummaryByCplId")).PathAndQuery);
                Assert.Equal(7, overview.MobilisationSummary.VesselCount);
                Assert.True(overview.ShowOnshoreSummaryCommand.CanExecute(null));
            }
        }
    }
}
