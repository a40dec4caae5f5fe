using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Tests.Modules;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// A report request that its screen doesn't announce is followed by the notification service from
    /// the id its initiate call answers.
    /// </summary>
    public class QueuedReportFollowTests
    {
        [Fact]
        public async Task AReportScreenThatDoesNotAnnounceItsRequestGetsItsFileAfterTheInitiateCall()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@accountingCompanyId\"}]}")
                    .Answer("InitiateReportRequest", "\"R1\"")
                    .Answer("GetReportFilePath", "\"C:\\\\Reports\\\\R1.xlsx\"");
                var report = new OpenPOReportViewModel();
                report.HookContext(new NavigationContext("Common", "OpenPOReportView"));
                await report.OnNavigatedTo(null);
                report.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", AccountingCompanyId = "C01" }));

                await report.PrintAsync();
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                Assert.Equal("R1", (string)JObject.Parse(host.BodyOf("GetReportFilePath"))["request"]["RequestId"]);
                Assert.Equal("Success: The open po report has been downloaded successfully", host.Dialogs.Alerts.Last());
            }
        }
    }
}
