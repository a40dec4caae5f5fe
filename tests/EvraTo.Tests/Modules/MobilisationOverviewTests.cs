/*
 * Checks the mobilisation overview dashboard and its scheduled-contacts view model. The cell
 * answer holds two default cells and one cell with no description. The dashboard is expected to
 * list only the described cells, select the default cell updated later, and fetch the summary for
 * that cell. The contacts view model sends one summary request on navigation, and picking the
 * overdue status then searching must send a second one whose due id is the overdue status key.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;
using Newtonsoft.Json.Linq;
using Xunit;
using MobilisationOverviewEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 030: the mobilisation overview dashboard opens on the user's default cell and shows its summary, and
    /// the scheduled contacts are searched with the status picked.
    /// </summary>
    public class MobilisationOverviewTests
    {
        [Fact]
        public async Task TheDashboardListsTheCellsOpensTheLatestDefaultOneAndShowsItsSummary()
        {
            using (var host = new ModuleHost())
            {
                // C1 and C2 are both default and C2's UpdatedOn is the later one, so C2 should be
                // selected. C3 has a null description and is expected to be left out of the list.
                host.Answer("GetCellMaintainerDetailsByType", "[{\"CrewPoolId\":\"C1\",\"CrewPoolDescription\":\"North\",\"IsDefaultCell\":true,\"UpdatedOn\":\"2026-01-03\"},"
                        + "{\"CrewPoolId\":\"C2\",\"CrewPoolDescription\":\"South\",\"IsDefaultCell\":true,\"UpdatedOn\":\"2026-01-09\"},"
                        + "{\"CrewPoolId\":\"C3\",\"CrewPoolDescription\":null}]")
                    .Answer("GetMobilisationSummaryByCplId", "{\"CrewOnShoreCount\":4,\"VesselCount\":7}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView"));

                await start.OnNavigatedTo(null);
                var overview = start.MobilisationOverviewDetails;
                // The summary is fetched unawaited after the cell is chosen, so its arrival marks
                // the end of the whole chain.
                await ModuleHost.Until(() => overview.MobilisationSummary != null);

                Assert.Equal(new[] { "North", "South" }, overview.MobilisationCellList.Select(c => c.Description));
                Assert.Equal("C2", overview.SelectedMobilisationCell.Identifier);
                var sent = JObject.Parse(host.BodyOf("GetCellMaintainerDetailsByType"));
                // The cell request must ask for global cell access and exactly one requested pool
                // type.
                Assert.True((bool)sent["IsUserHasGlobalCellAccess"]);
                Assert.Single(sent["RequestedPoolTypes"]);
                Assert.Contains("identifier=C2", host.Requests.Last(r => r.PathAndQuery.Contains("GetMobilisationSummaryByCplId")).PathAndQuery);
                Assert.Equal(7, overview.MobilisationSummary.VesselCount);
                Assert.True(overview.ShowOnshoreSummaryCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task TheScheduledContactsAreSearchedWithTheStatusPicked()
        {
            using (var host = new ModuleHost())
            {
                var contacts = new CrewScheduledActivityViewModel();
                contacts.HookContext(new NavigationContext("MobilisationOverviewDashboard", "CrewScheduledActivityView"));
                await contacts.OnNavigatedTo(null);
                await ModuleHost.Until(() => host.BodyOf("GetMOScheduledContactSummaryDetail") != null);

                contacts.SelectedContactStatus = contacts.ContactStatusList.Single(s => s.Key == MobilisationOverviewEnum.ScheduleContactsOverDue);
                contacts.SearchCommand.Execute(null);
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetMOScheduledContactSummaryDetail")) == 2);

                // The expected id is the overdue status's key converted to int, the number the
                // request body is expected to carry.
                var overDue = Convert.ToInt32(MobilisationScheduledContractOverDueStatus.OverDue.GetKeyValue());
                Assert.Equal(overDue, (int)JObject.Parse(host.BodyOf("GetMOScheduledContactSummaryDetail"))["ScheduleContactDueId"]);
                contacts.Cleanup();
            }
        }
    }
}
