/*
 * Drives a work order's reschedule log and a component counter's reset meter against the loopback
 * host, checking which dialog each reschedule command records and what text the counter's interval
 * type becomes. OpenLog is the shared setup for both reschedule tests. It queues the log answer,
 * registers the two views the log can open, navigates to the log of work order W1 and selects its
 * only row. Each reschedule test therefore supplies only the row's JSON, then acts on the selected
 * log.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 047's reschedule log of a work order: a reschedule request waiting for approval is acknowledged
    /// (its type id is the key of the state the log tests), and a running-hours request opens the reschedule
    /// form for editing; and 047's reset meter of a running-hours counter. Each stopped where an added
    /// enumeration member named a state under another spelling than the one the other side set or sent.
    /// </summary>
    public class MaintenanceTwinNameTests
    {
        private static async Task<RescheduleWorkNavigationViewModel> OpenLog(ModuleHost host, string log)
        {
            // The log answer is a one-element JSON array built from the row the test passes, and
            // the later wait for exactly one entry depends on that.
            host.Answer("GetWorkOrderRescheduleLog", "[" + log + "]");
            // The views the log opens, as 047's ModuleInit registers them (the view types need WPF).
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            views.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
            views.RegisterView<object>("PlannedMaintenance", "ApproveRescheduleWorkOrderView");
            views.RegisterView<object>("PlannedMaintenance", "RescheduleWorkOrderNavigationView");
            var reschedule = new RescheduleWorkNavigationViewModel();
            reschedule.HookContext(new NavigationContext("PlannedMaintenance", "RescheduleWorkNavigationView"));
            // Every key the log's navigation reads is given: work order W1, a null history id,
            // GetActiveLogs true and IsRunningHoursKey false.
            await reschedule.OnNavigatedTo(new Dictionary<string, object> { { "WorkOrderId", "W1" }, { "WorkOrderHistoryId", null }, { "GetActiveLogs", true }, { "IsRunningHoursKey", false } });
            // OnNavigatedTo can return before the list is filled, so the test polls until the
            // single answered row arrives. Until gives up silently after twenty seconds, which
            // leaves the indexing below to fail instead.
            await ModuleHost.Until(() => reschedule.LogsList != null && reschedule.LogsList.Count == 1);
            // The commands tested below are called only after this row is selected.
            reschedule.SelectedLog = reschedule.LogsList[0];
            return reschedule;
        }

        [Fact]
        public async Task ARescheduleRequestWaitingForApprovalIsAcknowledgedInItsApprovalDialog()
        {
            using (var host = new ModuleHost())
            {
                // The row waits for office approval and carries a request type id, so the
                // acknowledge command is expected to be enabled.
                var reschedule = await OpenLog(host, "{\"PwoId\":\"W1\",\"RescheduleStatusId\":\"WAITING_FOR_OFFICE_APPROVAL\",\"RescheduleRequestTypeId\":\"SYST00000153\"}");

                Assert.True(reschedule.AcknowledgeCommand.CanExecute(null));
                reschedule.AcknowledgeCommand.Execute(null);

                // Acknowledging is judged only by the recorded dialog: exactly one view, the
                // approval view, opened with work order id W1 in its parameter dictionary.
                Assert.Equal(new[] { "PlannedMaintenance/ApproveRescheduleWorkOrderView" }, host.Dialogs.Shown);
                Assert.Equal("W1", ((Dictionary<string, object>)host.Dialogs.ShownParameters[0])["WorkOrderId"]);
            }
        }

        [Fact]
        public async Task ARunningHoursRescheduleRequestOpensTheRescheduleFormForEditing()
        {
            using (var host = new ModuleHost())
            {
                // The rules answer gives a PercentValue of 10, which the edit form is expected to
                // receive as PercentageValue.
                host.Answer("GetRescheduleWorkOrderRules", "{\"PercentValue\":10,\"MonthsValue\":0}");
                var reschedule = await OpenLog(host, "{\"PwoId\":\"W1\",\"PstId\":\"T1\",\"RescheduleStatusId\":\"WAITING_FOR_OFFICE_APPROVAL\",\"FrequencyTypeId\":\"RunningHours\",\"FrequencyValue\":500}");

                Assert.True(reschedule.EditCommand.CanExecute(null));
                reschedule.EditCommand.Execute(null);
                // Editing finishes unawaited and may end in either a dialog or an alert, so the
                // wait stops on whichever is recorded first. The empty-alerts check then tells a
                // failed edit apart from a successful one.
                await ModuleHost.Until(() => host.Dialogs.Shown.Count + host.Dialogs.Alerts.Count > 0);

                Assert.Empty(host.Dialogs.Alerts);
                Assert.Equal(new[] { "PlannedMaintenance/RescheduleWorkOrderNavigationView" }, host.Dialogs.Shown);
                Assert.Equal(10, ((Dictionary<string, object>)host.Dialogs.ShownParameters[0])["PercentageValue"]);
            }
        }

        [Fact]
        public async Task ARunningHoursCountersResetMeterReadsItsCounterAsRunningHours()
        {
            using (var host = new ModuleHost())
            {
                // Only the interval type id is answered, and the reset meter must turn
                // RunningHours into the display text Running Hours.
                host.Answer("GetComponentCounterDetailById", "{\"IntervalTypeId\":\"RunningHours\"}");
                var reset = new ComponentCounterResetMeterViewModel();
                reset.HookContext(new NavigationContext("PlannedMaintenance", "ComponentCounterResetMeterView"));

                await reset.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", ComponentId = "C1", ComponentRuntimeId = "R1" });

                Assert.Equal("Running Hours", reset.IntervalType);
            }
        }
    }
}
