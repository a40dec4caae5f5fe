using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 018: the hazardous occurrences reported on a vessel, opened for a period.
    /// </summary>
    public class HazOcsTests
    {
        [Fact]
        public async Task TheListShowsTheVesselsReportsOfThePeriodWithTheFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOccPreviewPaged", "{\"Result\":[{\"Identifier\":\"H1\",\"ReportTitle\":\"Slip on deck\"},{\"Identifier\":\"H2\",\"ReportTitle\":\"Fuel spill\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("HazOcs", "HazOcsStartView"));
                var period = new IncidentFilter { VesselIds = new List<string> { "V1" }, StartDateTime = new DateTime(2026, 1, 1), EndDateTime = new DateTime(2026, 6, 30) };
                await start.OnNavigatedTo(new HazOcsParameter { IncidentFilter = period });
                var reports = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => reports.Count() == 2);

                var request = JObject.Parse(host.BodyOf("GetHazOccPreviewPaged"))["requestParameter"];
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(new DateTime(2026, 1, 1), (DateTime)request["StartDate"]);
                Assert.Equal(new DateTime(2026, 1, 1), start.FromDate);
                Assert.Equal(new[] { "Slip on deck", "Fuel spill" }, reports.Select(r => r.Entity.ReportTitle));
                Assert.Equal("H1", reports.SelectedItem.Entity.Identifier);
            }
        }
    }
}
