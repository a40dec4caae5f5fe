/*
 * Covers two flows. The orders log tab prints an audit log by asking for the report's parameters,
 * queuing a request and then asking for the queued request's file path. The first test makes the
 * file-path call block until a queue message carrying AdditionalInformation appears on the default
 * messenger, so a path can only come back after the screen has announced its request. The position
 * list's side-filter vessel lookup reloads the list; the second test counts vessel loads before
 * and after picking a vessel to show that the pick caused a new request.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.PositionList;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder;
using EvraTo.Framework.PositionList.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// A queued report coming back to the screen that waits for it, and the position list's side filter.
    /// </summary>
    public class QueuedReportAndSlipTests
    {
        [Fact]
        public async Task AQueuedAuditLogReportIsFollowedToItsFileAndTheOrdersLogTabIsTold()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@accountingCompanyId\"},{\"ParameterName\":\"@orderNumber\"}]}");
                host.Answer("InitiateReportRequest", "\"R7\"");
                // The server answers when the report is ready, which is after the screen announced its request.
                var announced = new ManualResetEventSlim();
                // Only a message with AdditionalInformation set releases the wait; any other
                // passes without effect.
                Messenger.Default.Register<EntityChangedMessage<CustomQueueRequest>>(announced, m => { if (m.Entity.AdditionalInformation != null) announced.Set(); });
                // Waits up to 5 seconds for the announcement and answers a path only if it came,
                // otherwise null.
                host.Answer("GetReportFilePath", body => announced.Wait(5000) ? "\"C:\\\\Reports\\\\R7.pdf\"" : "null");
                var logs = new ViewOrderLogsTabViewModel(new NavigationContext("PlannedMaintenance", "ViewOrderView"), false);
                // Company C1 and order PO7 are the values the success alert below reports.
                logs.Refresh(new ViewOrderParamters { AccountingCompanyId = "C1", OrderNumber = "PO7" });

                await logs.PrintAuditLogAsync();
                // Both an alert and an idle tab are awaited, since the alert may come before the
                // busy flag clears.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any() && !logs.IsBusy);

                // The request id R7 answered by InitiateReportRequest is the one followed to its
                // file.
                Assert.Equal("R7", (string)JObject.Parse(host.BodyOf("GetReportFilePath"))["request"]["RequestId"]);
                // The path is asked for once, not polled again after the answer.
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetReportFilePath"));
                Assert.Equal("Success: The audit log for OrderNo: PO7,CoyId: C1 has been downloaded successfully.", host.Dialogs.Alerts.Single());
                Assert.False(logs.IsBusy);
                // The ManualResetEventSlim is also the recipient key, so this removes the handler
                // registered above.
                Messenger.Default.Unregister(announced);
            }
        }

        [Fact]
        public async Task AVesselChosenInThePositionListsSideFilterReloadsTheListForThatVessel()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselPreviewsPaged", "{\"Result\":[{\"Id\":\"V1\",\"Name\":\"Aurora\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("PositionList", "PositionListStartView"));
                await start.OnNavigatedTo(new PositionListParameter { Filter = new VesselPreviewFilter { OfficeId = "O1" } });
                var vessels = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => vessels.SelectedItem != null);
                // Loads made while opening the list are counted first, so the wait below is for
                // the reload caused by the lookup alone.
                var loads = host.Requests.Count(r => r.PathAndQuery.Contains("GetVesselPreviewsPaged"));

                // Only the lookup's selected item is set, with no command executed, so setting it
                // must be what starts the reload.
                vessels.SideListFilter.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V9", VesselName = "Zephyr" }));
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetVesselPreviewsPaged")) > loads);

                Assert.Equal("V9", (string)JObject.Parse(host.BodyOf("GetVesselPreviewsPaged"))["RequestEntity"]["VesselId"]);
            }
        }
    }
}
