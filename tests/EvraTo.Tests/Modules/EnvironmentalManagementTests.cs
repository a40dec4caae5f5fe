using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 048: the environmental management landing page shows the discharge statistics of the user's vessels.
    /// </summary>
    public class EnvironmentalManagementTests
    {
        [Fact]
        public async Task TheLandingPageShowsEachVesselsDischargeStatisticsForTheFilteredPeriod()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselDischargeStatistics", "[{\"VesselId\":\"V1\",\"VesselName\":\"Alpha\",\"GarbageDischargeCount\":3,\"LogbookDetail\":[{\"IsAttachmentRequired\":true}]},"
                    + "{\"VesselId\":\"V2\",\"VesselName\":\"Beta\",\"LogbookDetail\":null}]");
                var landing = ViewModelLocator.LandingPage;
                ViewModelBinder.Attach(landing, new NavigationContext("EnvironmentalManagement", "LandingPageView"), null);
                await ModuleHost.Until(() => landing.VesselEnviromentManagementDischargeDetails?.Count == 2 || host.Dialogs.Alerts.Any());

                var rows = landing.VesselEnviromentManagementDischargeDetails;
                Assert.Equal(new[] { "Alpha", "Beta" }, rows.Select(r => r.VesselName));
                Assert.Equal(new[] { true, false }, rows.Select(r => r.IsAttachmentOutstanding));
                Assert.Equal("Responsibilities", landing.SelectedVessel.DisplayText);
                var sent = JObject.Parse(host.BodyOf("GetVesselDischargeStatistics"));
                Assert.Equal(3, sent["VesselRatings"].Count());
                Assert.True((System.DateTime)sent["StartDate"] <= (System.DateTime)sent["EndDate"]);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }
    }
}
