/*
 * Drives two crew status screens against canned server answers from ModuleHost and checks what
 * they show. The first test refreshes the released crew view model for one cell and reads the
 * status visibility of its rows. The second opens the crew pool vessel configuration start and
 * waits for its vessel tab to fill. It then checks the vessel filter sent to the server and
 * switches tabs to check the users tab's request. Each test builds its own host in a using block,
 * so its answers and recorded requests last only for that test.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Crew statuses read as numbers: 030's released crew with a partially assigned service, and 029's crew
    /// cell maintainer with a RES cell's vessels and users.
    /// </summary>
    public class CrewStatusKeyTests
    {
        [Fact]
        public async Task TheReleasedCrewListShowsAPartiallyAssignedServiceByItsPlanningStatus()
        {
            using (var host = new ModuleHost())
            {
                // Two planning rows: A with status id 16 and code PA, and B with id 4 and code OB.
                // The asserts expect A's status to be hidden and B's to be shown with its code.
                host.Answer("GetMOPlanningDetailByPoolId", "[{\"ServiceId\":\"S1\",\"CrewId\":\"A\",\"ServiceActiveStatusId\":16,\"StatusShortCode\":\"PA\"},"
                    + "{\"ServiceId\":\"S2\",\"CrewId\":\"B\",\"ServiceActiveStatusId\":4,\"StatusShortCode\":\"OB\"}]");
                // This view model takes its navigation context in its constructor, unlike the
                // start view models, which are hooked after they are built.
                var released = new CrewReleasedDetailsViewModel(new NavigationContext("MobilisationOverviewDashboard", "CrewReleasedDetailsView"));

                released.Refresh(new MobilisationTabRefreshParameter { MobilisationCell = new Lookup { Identifier = "R9", Description = "Released" } });
                // Refresh loads asynchronously, so the test polls until the list is assigned
                // before reading it.
                await ModuleHost.Until(() => released.CrewReleasedCrewDetailsList != null);

                var crew = released.CrewReleasedCrewDetailsList;
                Assert.Equal(new[] { "A", "B" }, crew.Select(c => c.CrewId));
                Assert.False(crew[0].IsStatusVisible);
                Assert.True(crew[1].IsStatusVisible);
                Assert.Equal("OB", crew[1].PlanningDetailsStatus);
            }
        }

        [Fact]
        public async Task ARestCellListsItsVesselsWithTheirCoordinatorsAndItsSitesMobilisationVesselsAndItsUsersTabLoadsTheRoles()
        {
            using (var host = new ModuleHost())
            {
                // The pool's SiteId S7 and its vessel V1 feed the asserts below; V1's coordinator
                // pot T2 is Bob's team.
                host.Answer("SearchCrewPool", "[{\"CrewPoolId\":\"P1\",\"CrewPoolDescription\":\"Manila rest\",\"CrewPoolType\":24,\"SiteId\":\"S7\"}]")
                    .Answer("GetCrewPoolDetail", "{\"CrewPoolId\":\"P1\",\"CrewPoolType\":24,\"SiteId\":\"S7\",\"CrewPoolVessels\":[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"CrewCoordinatorPotId\":\"T2\"}],"
                        + "\"CrewPoolUsers\":[{\"UserDisplayName\":\"Ann\",\"CrewPoolTeamId\":\"T1\",\"MemberRole\":2},{\"UserDisplayName\":\"Bob\",\"CrewPoolTeamId\":\"T2\",\"MemberRole\":1}]}")
                    .Answer("GetCrewPoolUserDetailsByCplId", "[{\"UserDisplayName\":\"Ann\",\"CrewPoolTeamId\":\"T1\",\"MemberRole\":2},{\"UserDisplayName\":\"Bob\",\"CrewPoolTeamId\":\"T2\",\"MemberRole\":1}]")
                    .Answer("GetCrewVesselDetails", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"CrewPoolDescription\":\"Manila rest\"},{\"VesselId\":\"V2\",\"VesselName\":\"Borealis\"}]");
                var start = new CrewPoolVesselConfigurationStartViewModel();
                start.HookContext(new NavigationContext("CrewMaintenance", "CrewPoolVesselConfigurationStartView"));

                await start.OnNavigatedTo(null);
                var cell = (CrewPoolVesselConfigurationStartItemViewModel)start.Detail;
                CrewPoolVesselConfigurationVesselTabViewModel vessels = null;
                // The tabs and the vessel list fill asynchronously and Items may still be null at
                // first. The wait captures the vessel tab inside its condition and holds until the
                // tab's list has exactly one vessel.
                await ModuleHost.Until(() => (vessels = cell.Items?.OfType<CrewPoolVesselConfigurationVesselTabViewModel>().FirstOrDefault()) != null
                    && vessels.VesselList != null && vessels.VesselList.Count == 1);

                // Bob is expected because his CrewPoolTeamId T2 matches V1's CrewCoordinatorPotId;
                // Ann's T1 matches no vessel.
                Assert.Equal("Bob", Assert.Single(vessels.UserCrewPoolVessel).SelectedCrewPoolUser.UserDisplayName);
                // Of the two vessels the server offers, V1 already sits in the cell's own vessels
                // and carries the pool's description, so only V2 is expected to remain.
                Assert.Equal("V2", Assert.Single(vessels.VesselList).VesselId);
                var filter = JObject.Parse(host.BodyOf("GetCrewVesselDetails"));
                Assert.True((bool)filter["IsMobilisationCell"]);
                Assert.Equal("S7", (string)filter["MobilisationCellSiteId"]);

                // Selecting the one tab that is not the vessel tab makes the users tab load, which
                // the test detects by its GetTableAttributesByName request.
                cell.Items.OfType<TabItemViewModel>().Single(t => t != vessels).IsSelected = true;
                await ModuleHost.Until(() => host.BodyOf("GetTableAttributesByName") != null);
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("/GetTableAttributesByName?invoiceHeader=LicenceManagement"));
                start.Cleanup();
            }
        }
    }
}
