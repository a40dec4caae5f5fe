/*
 * Tests that a vessel's spare forecast part list loads the forecast summary page by page and
 * gathers the rows of every page. The host's answer is a function of the request body, so each
 * page number gets its own rows.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: the spare forecast of a vessel: the parts its coming work orders need.
    /// </summary>
    public class PlannedMaintenanceSpareForecastTests
    {
        [Fact]
        public async Task TheForecastPartListAsksForEachPageInTurnAndShowsTheRowsOfAll()
        {
            using (var host = new ModuleHost())
            {
                // The server serves pages 1 and 2; any other page is refused (no answer), which ends the loading.
                host.Answer("GetSpareForecastSummary", body =>
                {
                    // The page number is read from the request, so one answer serves every page.
                    var page = (int)JObject.Parse(body)["PagedRequest"]["PageNumber"];
                    var parts = page == 1 ? "{\"VivId\":\"S1\",\"PartName\":\"Filter\"},{\"VivId\":\"S2\",\"PartName\":\"Gasket\"}" : page == 2 ? "{\"VivId\":\"S3\",\"PartName\":\"Seal\"}" : null;
                    // A page that does not exist gets the JSON literal null. The other pages
                    // report two pages and three records in total, matching the rows served.
                    return parts == null ? "null" : "{\"Result\":[" + parts + "],\"PageNumber\":" + page + ",\"PageSize\":500,\"TotalPages\":2,\"TotalRecords\":3}";
                });
                // The collection is built for vessel V1 and then only loaded through RefreshList.
                var list = new SpareForecastPartEditableCollection(new NavigationContext("PlannedMaintenance", "SpareForecastStartView"), new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" }, true);

                list.RefreshList(new SpareForecastSummaryRequest { VesselId = "V1", ComponentId = "C1", GroupBySpare = true });
                // Three rows are two from page 1 plus one from page 2, so the wait ends only after
                // both pages have arrived.
                await ModuleHost.Until(() => list.Count() == 3);

                var asked = host.Requests.Where(r => r.PathAndQuery.EndsWith("/GetSpareForecastSummary")).Select(r => JObject.Parse(r.Body)).ToList();
                // The pages are asked for in order, each with a page size of 500.
                Assert.Equal(new[] { "1/500", "2/500" }, asked.Select(r => r["PagedRequest"]["PageNumber"] + "/" + r["PagedRequest"]["PageSize"]));
                // Every page request carries the same component filter from the summary request.
                Assert.All(asked, r => Assert.Equal("C1", (string)r["RequestEntity"]["ComponentId"]));
                Assert.Equal(new[] { "Filter", "Gasket", "Seal" }, list.Select(p => p.PartName));
            }
        }
    }
}
