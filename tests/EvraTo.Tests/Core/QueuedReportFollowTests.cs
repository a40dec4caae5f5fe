/*
 * Drives report screens against a ModuleHost that answers named service calls with fixed JSON and
 * records the requests and alerts. Each test hooks a navigation context to a report view model,
 * runs OnNavigatedTo so it loads its report definition or lists, sets a lookup or dates, and then
 * prints. The id answered by the initiate call is what the file-path call is made with. Because
 * that follow-up finishes after the print call returns, the tests wait with ModuleHost.Until for
 * the alerts before checking the recorded request bodies.
 */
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
                // The report definition asks for an accounting company parameter; the vessel
                // chosen below carries AccountingCompanyId C01.
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@accountingCompanyId\"}]}")
                    .Answer("InitiateReportRequest", "\"R1\"")
                    .Answer("GetReportFilePath", "\"C:\\\\Reports\\\\R1.xlsx\"");
                var report = new OpenPOReportViewModel();
                // The context is hooked before navigation, as opening the view would do.
                report.HookContext(new NavigationContext("Common", "OpenPOReportView"));
                await report.OnNavigatedTo(null);
                // Selecting a vessel supplies the parameter values the print needs.
                report.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", AccountingCompanyId = "C01" }));

                await report.PrintAsync();
                // Two alerts are awaited; the last one is the download success message, so the
                // file has been fetched.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                // The file-path request carries "R1", the id the initiate call answered, which
                // shows the request was followed without the screen announcing it.
                Assert.Equal("R1", (string)JObject.Parse(host.BodyOf("GetReportFilePath"))["request"]["RequestId"]);
                Assert.Equal("Success: The open po report has been downloaded successfully", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task TheIhmVendorExtractListsEachProviderOnceWhenOpenedAgain()
        {
            using (var host = new ModuleHost())
            {
                // The same two providers are answered each time the screen loads.
                host.Answer("GetIHMProviders", "[{\"Identifier\":\"P1\",\"Description\":\"One\"},{\"Identifier\":\"P2\",\"Description\":\"Two\"}]");
                var report = new IHMVendorExtractReportViewModel();
                report.HookContext(new NavigationContext("Common", "IHMVendorExtractReportView"));

                // Navigating twice loads the providers twice; the list must still hold P1 and P2
                // once each rather than four entries.
                await report.OnNavigatedTo(null);
                await report.OnNavigatedTo(null);

                Assert.Equal(new[] { "P1", "P2" }, report.Providers.Select(p => p.Identifier));
            }
        }

        [Fact]
        public async Task TheVesselDefectListSendsTheChosenDateRange()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@VesselId\"},{\"ParameterName\":\"@FromDate\"},{\"ParameterName\":\"@ToDate\"}]}")
                    .Answer("InitiateReportRequest", "\"R1\"");
                var report = new VesselDefectListReportViewModel();
                report.HookContext(new NavigationContext("Common", "VesselDefectListReportView"));
                await report.OnNavigatedTo(null);
                report.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1" }));
                // The chosen range is 1 to 31 March, and both dates must reach the request
                // unchanged.
                report.FromDate = new System.DateTime(2026, 3, 1);
                report.ToDate = new System.DateTime(2026, 3, 31);

                // Executing the command doesn't return a task to await, so the test waits for any
                // alert to know the request has gone out.
                report.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // The $.. path finds ReportParameters at any depth in the request body, whatever
                // wrapper object it sits in.
                var parameters = JObject.Parse(host.BodyOf("InitiateReportRequest")).SelectTokens("$..ReportParameters[*]").ToList();
                // Each parameter's first ValueToSet entry holds its date.
                Assert.Equal(new System.DateTime(2026, 3, 1), (System.DateTime)parameters.Single(x => (string)x["ParameterName"] == "@FromDate")["ValueToSet"][0]);
                Assert.Equal(new System.DateTime(2026, 3, 31), (System.DateTime)parameters.Single(x => (string)x["ParameterName"] == "@ToDate")["ValueToSet"][0]);
            }
        }
    }
}
