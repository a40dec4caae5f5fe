/*
 * Checks the crew list behind the CMP dashboard inside a ModuleHost, which answers named service
 * calls with canned JSON and records their bodies. A refresh with no DashboardRequest set sends
 * nothing and leaves the list empty. Once a request is set, a refresh posts its filter together
 * with a paged request for page 1. The list is then filled from the reply's Result, and
 * TotalRecords is taken from the reply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.CMP.ViewModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 012: the crew list behind the crew management dashboard, loaded for the search's filter. (The
    /// dashboard view model itself holds a grid-typed command, so it loads only where WPF does.)
    /// </summary>
    public class CMPDashboardTests
    {
        [Fact]
        public async Task TheCrewListIsEmptyUntilASearchAndThenLoadsTheCrewOfItsFilter()
        {
            using (var host = new ModuleHost())
            {
                // Serialized from an anonymous object in the paged shape: Result plus the page
                // counts.
                host.Answer("GetCrewDetailForCMPDashboard", JsonConvert.SerializeObject(new
                {
                    Result = new[] { new { CrewId = "A", VesselId = "V1", StatusId = "OB" }, new { CrewId = "B", VesselId = "V2", StatusId = "LE" } },
                    PageNumber = 1, PageSize = 50, TotalPages = 1, TotalRecords = 2
                }));
                var crew = new CMPDashboardResultCollectionViewModel(new NavigationContext("CMPDashboard", "CMP Dashboard"));

                await crew.RefreshAsync();
                Assert.Empty(crew);
                // A null body means the service was never called.
                Assert.Null(host.BodyOf("GetCrewDetailForCMPDashboard"));

                crew.DashboardRequest = new CMPDashboardRequest { TechnicalOfficeIds = new List<string> { "C2" }, ClientIds = new List<string> { "CL1" } };
                await crew.RefreshAsync();

                Assert.Equal(new[] { "A", "B" }, crew.Select(c => c.CrewId));
                Assert.Equal(2, crew.TotalRecords);
                // The body wraps the filter as RequestEntity and the paging as PagedRequest.
                var sent = JObject.Parse(host.BodyOf("GetCrewDetailForCMPDashboard"));
                Assert.Equal("C2", (string)sent["RequestEntity"]["TechnicalOfficeIds"][0]);
                Assert.Equal("CL1", (string)sent["RequestEntity"]["ClientIds"][0]);
                Assert.Equal(1, (int)sent["PagedRequest"]["PageNumber"]);
            }
        }
    }
}
