/*
 * Drives three port-planning view models against a ModuleHost that answers their service calls
 * with fixed JSON and records the bodies they send. The add-ports dialog is opened with a parent
 * id, searched in its one country and made to hand its ticked ports to the messenger under that
 * id. The activity list is loaded, one item is deleted and the broadcasts are counted. The crew
 * lineup dialog is opened for a same-day port call and its request dates are checked.
 * Messenger.Default is shared across tests, so each handler registered here is removed before
 * asserting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Overview;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 020: the add-ports dialog searches ports by country and hands the chosen ones to the view that opened it.
    /// </summary>
    public class PortPlanningTests
    {
        [Fact]
        public async Task PortsFoundInTheChosenCountryAreHandedToTheOpeningView()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCountries", "[{\"CntId\":\"GR\",\"CntDesc\":\"Greece\",\"CntActive\":true}]");
                host.Answer("SearchPortsPaged", "{\"Result\":[{\"PortIdentifier\":\"P1\",\"PortName\":\"Piraeus\"},{\"PortIdentifier\":\"P2\",\"PortName\":\"Patras\"}],\"PageNumber\":1,\"TotalPages\":1,\"PageSize\":2,\"TotalRecords\":2}");
                List<PortDetail> handed = null;
                var owner = new object();
                // The token matches the ParentId given to the dialog below, so only lists sent for
                // that opener land in handed.
                Messenger.Default.Register<List<PortDetail>>(owner, "overview-1", ports => handed = ports);
                var dialog = new AddPortsDialogViewModel();
                dialog.HookContext(new NavigationContext("PortPlanning", "Add Ports"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ParentId", "overview-1" } });

                // GetCountries answers a single country, so Single picks Greece and the search
                // must carry its id GR.
                dialog.SelectedCountry = dialog.Countries.Single();
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.PortList.Count == 2);
                // Only Patras is ticked, so the list handed over must hold P2 alone and not
                // Piraeus.
                dialog.PortList.Single(p => p.Entity.PortName == "Patras").IsSelected = true;
                dialog.SelectCommand.Execute(null);

                // Unregistering before the asserts keeps this handler from catching lists sent by
                // later tests through the shared default messenger.
                Messenger.Default.Unregister(owner);
                Assert.Contains("\"CountryId\":\"GR\"", host.BodyOf("SearchPortsPaged"));
                Assert.Equal("P2", handed.Single().PortIdentifier);
            }
        }

        [Fact]
        public async Task DeletingALoadedPortActivityTellsTheOtherViewsOnce()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPortActivities", "[{\"PpaId\":\"A1\",\"VesselId\":\"V1\",\"PosId\":\"POS1\",\"Title\":\"Bunkering\"}]");
                host.Answer("DeletePortPlanningActivity", "true");
                var activities = new PortActivityCollectionViewModel(new NavigationContext("PortPlanning", "PortTasksView"));
                // Vessel V1 and position POS1 match the one answered activity.
                activities.SetParameters(new PortPlanningActivityRequest { VesselId = "V1", PosId = "POS1" });
                await activities.RefreshAsync();
                // The delete acts on the selected item, so the single loaded activity is chosen
                // first.
                activities.SelectedItem = activities.Single();
                var sent = 0;
                var owner = new object();
                // Registered after the load so that only messages raised by the delete are
                // counted, and exactly one is expected.
                Messenger.Default.Register<PortPlanningMessenger>(owner, message => sent++);

                await activities.DeleteTaskAsync();
                await ModuleHost.Until(() => activities.Count == 1);

                Messenger.Default.Unregister(owner);
                Assert.Equal(1, sent);
            }
        }

        [Fact]
        public async Task CrewLineupOfAPortCallWithinOneDayIsAskedForThroughTheEndOfThatDay()
        {
            using (var host = new ModuleHost())
            {
                var dialog = new CrewLineupDialogViewModel();
                dialog.HookContext(new NavigationContext("PortPlanning", "CrewLineupDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ParentId", "overview-1" }, { "PortId", "P1" }, { "PosId", "POS1" }, { "VesselId", "V1" },
                    { "IsOverdue", false }, { "IsSignOff", false },
                    { "StartDate", new System.DateTime(2024, 3, 5, 8, 0, 0) }, { "EndDate", new System.DateTime(2024, 3, 5, 20, 0, 0) },
                    { "HasPortAgent", false }, { "CountryId", "GR" }, { "CountryName", "Greece" },
                    { "ActivityId", "ACT1" }, { "ActivityName", "Loading" }, { "PortName", "Piraeus" }
                });
                // The lineup request is made after navigation returns, so the test waits until the
                // host holds a body for it.
                await ModuleHost.Until(() => host.BodyOf("GetPortLineupCrews") != null);

                // Start 08:00 and end 20:00 on 5 March fall within one day, so the request widens
                // them to midnight of the 5th through midnight of the 6th.
                Assert.Contains("\"StartDate\":\"2024-03-05T00:00:00\"", host.BodyOf("GetPortLineupCrews"));
                Assert.Contains("\"EndDate\":\"2024-03-06T00:00:00\"", host.BodyOf("GetPortLineupCrews"));
            }
        }
    }
}
