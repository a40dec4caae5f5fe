using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 005: the job safety analysis landing page's vessel counts, and the work orders behind a clicked count.
    /// </summary>
    public class JobSafetyAnalysisTests
    {
        private static async Task<JobSafetyAnalysisLandingViewModel> Open(ModuleHost host)
        {
            host.Answer("GetJSADashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"OpenCount\":3,\"PendingWorkOrderWithRequiredJSACount\":2},{\"VesselId\":\"V2\",\"VesselName\":\"Borealis\"}]")
                .Answer("GetVesselSentinelScore", "[{\"VesselId\":\"V2\",\"SentinelTotalValue\":81.5}]");
            var landing = new JobSafetyAnalysisLandingViewModel();
            landing.HookContext(new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisLandingView"));
            await landing.OnNavigatedTo(null);
            return landing;
        }

        [Fact]
        public async Task TheLandingPageListsTheVesselsOfTheUsersResponsibilitiesWithTheirSentinelScores()
        {
            using (var host = new ModuleHost())
            {
                var landing = await Open(host);

                var sent = JObject.Parse(host.BodyOf("GetJSADashboardDetail"));
                Assert.Equal("R", (string)sent["MenuType"]);
                Assert.Equal(3, sent["VesselRatings"].Count());
                Assert.Equal(new[] { "V1", "V2" }, JArray.Parse(host.BodyOf("GetVesselSentinelScore")).Select(v => (string)v));
                Assert.Equal(2, landing.VesselCount);
                Assert.True(landing.VesselJobSafetyAnalysis[0].IsChecked);
                Assert.Equal(3, landing.VesselJobSafetyAnalysis[0].Open.ValueData);
                Assert.Null(landing.VesselJobSafetyAnalysis[0].VesselSentinelValue);
                Assert.Equal(81.5m, landing.VesselJobSafetyAnalysis[1].VesselSentinelValue.Entity.SentinelTotalValue);
            }
        }

        [Fact]
        public async Task AClickedPendingWorkOrderCountOpensThatVesselsPendingWorkOrdersAndASecondClickClosesThem()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetJsaLinkedWoDetail", "[{\"WorkOrderId\":\"W1\"},{\"WorkOrderId\":\"W2\"}]");
                var landing = await Open(host);
                var pending = landing.VesselJobSafetyAnalysis[0].PendingWO;

                pending.CommandData(pending);
                var details = Assert.IsType<JsaPendingAndLinkedWoDetailsCollectionViewModel>(landing.DashboradDetails);
                await ModuleHost.Until(() => details.Count == 2);
                var sent = JObject.Parse(host.BodyOf("GetJsaLinkedWoDetail"));
                Assert.Equal("V1", (string)sent["VesselId"]);
                Assert.True((bool)sent["IsPendingWo"]);
                Assert.Equal(2, landing.SelectedValueCount);
                Assert.True(landing.VesselJobSafetyAnalysis[0].IsSelected);

                pending.CommandData(pending);
                Assert.False(pending.ArrowFlag);
                Assert.False(landing.VesselJobSafetyAnalysis[0].IsSelected);
            }
        }
    }
}
