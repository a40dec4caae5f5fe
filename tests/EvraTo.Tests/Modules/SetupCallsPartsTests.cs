/*
 * Tests for screens whose set-up lives in their own classes: the hotel defect job menu, the
 * planned maintenance postpone via MOC, and the port services dialog's two kinds of alerts tab.
 * Each test hooks a context, navigates with parameters and waits for loaded state. It then checks
 * menus, validation messages, alerts or request bodies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Port;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleViaMOC;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The parts outside 001's ViewModelBase: set-up that a screen's own classes declare and nothing ran.
    /// 019's job list built its View/Edit/Delete menu and never offered it; 047's postpone via MOC handed on the change
    /// request with neither a next due date nor a reason (its detail's rules were never made); 001's port services
    /// dialog showed an alerts tab that never loaded its alerts, and a vessel's alerts tab never kept the user's
    /// acknowledge permission it fetched.
    /// </summary>
    public class SetupCallsPartsTests
    {
        [Fact]
        public async Task AHotelDefectJobRowOffersItsViewEditAndDeleteMenu()
        {
            using (var host = new ModuleHost())
            {
                // A paged answer holding a single job.
                host.Answer("GetHotelDefectJobDetail", "{\"Result\":[{\"JobId\":\"J1\",\"JobName\":\"Check doors\",\"SystemAreaId\":\"A1\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":50,\"PageNumber\":1}");
                var jobs = new HdmJobsViewModel();
                jobs.HookContext(new NavigationContext("HotelDefectManager", "HdmJobsView"));
                await jobs.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Aurora", UserMenuItemType = UserMenuItemType.Vessel } } });
                var list = jobs.JobDescriptionList;
                // Refresh starts the load; the wait treats a selected first row as loaded.
                list.Refresh();
                await ModuleHost.Until(() => list.SelectedItem != null);

                var menu = list.ContextMenu;
                // Exactly four entries, with these labels, in this order.
                Assert.Equal(new[] { "View Job", "Edit", "Delete", "Change System Area" }, menu.Select(m => m.Label));
                // The Delete entry must use the list's own DeleteJobCommand instance.
                Assert.Same(list.DeleteJobCommand, menu.Single(m => m.Label == "Delete").Command);
                menu.Single(m => m.Label == "Delete").Command.Execute(null);
                // Delete asks for confirmation first; Last reads the most recent alert.
                Assert.Equal("Are you sure you want to delete selected job?", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task APostponeViaMocHandsOnItsChangeRequestOnlyWithAReason()
        {
            using (var host = new ModuleHost())
            {
                var postpone = new RescheduleViaMocViewModel();
                postpone.HookContext(new NavigationContext("PlannedMaintenance", "RescheduleViaMocView"));
                // This screen takes a typed navigation parameter rather than a dictionary.
                await postpone.OnNavigatedTo(new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter { VesselId = "V1", ComponentId = "C1", WorkOrderId = "W1" });

                postpone.SharedData.NextDueDate = DateTime.Today.AddDays(10);
                // First attempt with a due date but no reason: nothing may be handed on, and the
                // reason's validation message is read through the indexer.
                postpone.CreateMocCommand.Execute(null);
                Assert.DoesNotContain(host.Dialogs.Alerts, a => a.Contains("ManagementOfChangeNavigationMOCView"));
                Assert.Equal("Please select Reason for change.", postpone.SharedData["ReasonForChange"]);

                // The change request screen is another module's, which this tree lacks: handing it on is reported.
                postpone.SharedData.ReasonForChange = "Spares late";
                postpone.CreateMocCommand.Execute(null);
                // An alert naming the target view shows the handoff was attempted once a reason
                // was given.
                Assert.Contains(host.Dialogs.Alerts, a => a.Contains("ManagementOfChangeNavigationMOCView"));
            }
        }

        [Fact]
        public async Task ThePortServicesAlertsTabLoadsThePortsAlerts()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPortAlertsByPortId", "[{\"Title\":\"Berth closed\",\"Description\":\"North berth\",\"IsActive\":true}]");
                var dialog = new PortServicesDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "PortServicesDialogView"));
                // Without a VesselId the dialog is expected to hold a
                // PortServiceAlertsTabViewModel. With one, it holds a
                // PortServicesAcknowledgeAlertTabViewModel instead. Single requires exactly one
                // tab of that type.
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "PortId", "P1" }, { "ParentId", "X" }, { "HasAlertTab", true } });
                var alerts = dialog.Items.OfType<PortServiceAlertsTabViewModel>().Single();
                await ModuleHost.Until(() => alerts.AlertsList != null && alerts.AlertsList.Any());

                // The ?? "{}" means a request never sent gives a null PortId and a failed
                // assertion, not a parse exception.
                Assert.Equal("P1", (string)JObject.Parse(host.BodyOf("GetPortAlertsByPortId") ?? "{}")["PortId"]);
                Assert.Equal("Berth closed", alerts.AlertsList.Single().Title);
            }
        }

        [Fact]
        public async Task AVesselsPortAlertsTabKnowsTheUserMayAcknowledgeThem()
        {
            using (var host = new ModuleHost())
            {
                // The permission answer grants a single control, which the acknowledge tab is
                // expected to read.
                host.Answer("GetControlPermissionsByName", "[{\"ControlId\":\"c417e7ad-50e5-4d77-a778-d41bc1ef4f4c\",\"Permission\":true}]");
                var dialog = new PortServicesDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "PortServicesDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "PortId", "P1" }, { "ParentId", "X" }, { "VesselId", "V1" }, { "HasAlertTab", true } });
                var alerts = dialog.Items.OfType<PortServicesAcknowledgeAlertTabViewModel>().Single();
                await ModuleHost.Until(() => alerts.HasAcknowledgePermission);

                Assert.True(alerts.HasAcknowledgePermission);
            }
        }
    }
}
