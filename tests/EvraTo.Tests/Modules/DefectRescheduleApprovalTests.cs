/*
 * Drives the reschedule approval screen through navigation and its Save command, then checks what
 * reaches the server. The first test answers GetDefectWORescheduleForEdit with request R1 and
 * waits for the approve/reject tab to finish loading. It then approves, saves and reads the
 * UpdateRescheduleDefectWO body. The second test leaves the edit call unanswered and expects Save
 * to send no update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 006's approval of a defect work order's reschedule request (DefectApproveRescheduleWorkOrderNavigationView
    /// with its approve/reject tab): approving and saving sends the approved request to the server. It stopped
    /// on Save while the tab set an added enumeration member (APROVE) in place of the APPROVED the save tests.
    /// Save on a request that did not load does nothing.
    /// </summary>
    public class DefectRescheduleApprovalTests
    {
        [Fact]
        public async Task AnApprovedRescheduleRequestIsSentToTheServerOnSave()
        {
            using (var host = new ModuleHost())
            {
                // RequestedDueDate is the value the saved body must carry as NewDueDate.
                // PreviousDueDate must not be sent in its place.
                host.Answer("GetDefectWORescheduleForEdit", "{\"DorId\":\"R1\",\"DwoId\":\"D1\",\"PwrId\":\"P1\","
                    + "\"RequestedDueDate\":\"2030-01-10T00:00:00\",\"PreviousDueDate\":\"2029-12-01T00:00:00\"}");
                var approval = new DefectApproveRescheduleWorkOrderNavigationViewModel();
                approval.HookContext(new NavigationContext("DefectManager", "DefectApproveRescheduleWorkOrderNavigationView"));
                await approval.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" }, { "VesselName", "Vessel" }, { "DefectWorkOrderId", "D1" },
                    { "RescheduleCount", null }, { "ParentId", "P" }, { "CanCheckDefectRescheduleRules", false },
                });
                var tab = approval.TabItems.OfType<DefectApproveRescheduleRequestTabViewModel>().Single();
                // The test waits both for the reasons request and for the tab's IsBusy to clear,
                // so IsApprove is not set while the tab is still loading.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("/GetWorkOrderReasons")) && !tab.IsBusy);

                tab.IsApprove = true;
                approval.SaveCommand.Execute(null);
                // Save completes asynchronously, so the test waits until an update body has been
                // recorded.
                await ModuleHost.Until(() => host.BodyOf("UpdateRescheduleDefectWO") != null);

                // The ?? "{}" fallback makes a missing body fail on the asserts rather than throw
                // inside JObject.Parse.
                var request = JObject.Parse(host.BodyOf("UpdateRescheduleDefectWO") ?? "{}");
                Assert.Equal("R1", (string)request["DorId"]);
                // Only the date part is compared, so any time or kind picked up while parsing the
                // JSON does not matter.
                Assert.Equal("2030-01-10", ((System.DateTime)request["NewDueDate"]).ToString("yyyy-MM-dd"));
            }
        }

        [Fact]
        public async Task SaveOnARescheduleRequestThatDidNotLoadDoesNothing()
        {
            using (var host = new ModuleHost())
            {
                var approval = new DefectApproveRescheduleWorkOrderNavigationViewModel();
                approval.HookContext(new NavigationContext("DefectManager", "DefectApproveRescheduleWorkOrderNavigationView"));
                await approval.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" }, { "VesselName", "Vessel" }, { "DefectWorkOrderId", "D1" },
                    { "RescheduleCount", null }, { "ParentId", "P" }, { "CanCheckDefectRescheduleRules", false },
                });
                // Nothing answers the edit call here. The test waits until that call has been made
                // and the screen is no longer busy, so Save runs against a request that never
                // loaded.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("/GetDefectWORescheduleForEdit")) && !approval.IsBusy);

                approval.SaveCommand.Execute(null);

                // BodyOf returns null when no update was sent.
                Assert.Null(host.BodyOf("UpdateRescheduleDefectWO"));
            }
        }
    }
}
