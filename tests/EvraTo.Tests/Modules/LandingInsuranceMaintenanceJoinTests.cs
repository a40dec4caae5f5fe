/*
 * Checks three links between screens of different modules, each driven by canned replies and
 * observed through the requests the host records. The landing form list reloads when a message is
 * sent on the token built from its key "LandingJoin", the insurance start screen takes its vessel
 * from the navigation dictionary, and the component list reloads when the editor it opened reports
 * a save on the token passed to that editor. Calls counts matching requests, so two tests wait for
 * a first load and then for exactly one more fetch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Insurance.ViewModel.Start;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;
using Xunit;
using InsuranceStartViewModel = EvraTo.Framework.Insurance.ViewModel.Start.StartViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Parts' own joins: 043's landing form list hears its screen's edits, 050's claims open for the vessel they are opened with,
    /// 047's component list hears the component editor it opened.
    /// </summary>
    public class LandingInsuranceMaintenanceJoinTests
    {
        /// <summary>
        /// The query string is split off so a GET such as ".../GetComponentsSearch?vesselId=V1"
        /// still matches, and the leading slash keeps "/XGetComponentsSearch" from counting as
        /// "GetComponentsSearch".
        /// </summary>
        private static int Calls(ModuleHost host, string method) => host.Requests.Count(r => r.PathAndQuery.Split('?')[0].EndsWith("/" + method));

        [Fact]
        public async Task AnEditedOrConfirmedLandingFormReloadsTheListOfTheScreenThatOpenedIt()
        {
            using (var host = new ModuleHost())
            {
                // The second argument prefixes the list's messenger token: the message sent below
                // goes to "LandingJoin" + "RefreshLandingForm".
                var forms = new InventoryLandingFormStartItemsViewModel(new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView"), "LandingJoin");
                forms.Refresh("{\"VesselId\":\"V1\"}");
                // Waiting for the first fetch separates the initial load from the reload the
                // message causes; otherwise a count of 2 could not be told apart from it.
                await ModuleHost.Until(() => Calls(host, "GetLandingFormPreviewPaged") == 1);

                // The payload is a form id; only the number of fetches is checked, not which form
                // is shown.
                Messenger.Default.Send("LF2", "LandingJoinRefreshLandingForm");
                await ModuleHost.Until(() => Calls(host, "GetLandingFormPreviewPaged") == 2);

                Assert.Equal(2, Calls(host, "GetLandingFormPreviewPaged"));
                forms.Cleanup();
            }
        }

        [Fact]
        public async Task TheInsuranceClaimsOpenForTheVesselTheyAreOpenedWith()
        {
            using (var host = new ModuleHost())
            {
                var start = new InsuranceStartViewModel();
                start.HookContext(new NavigationContext("Insurance", "InsuranceStartView"));

                await start.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "VesselName", "Aurora" } });

                // Detail is cast to StartItemViewModel to read SelectedVessel, whose Identifier
                // must be the V1 passed in.
                Assert.Equal("V1", ((StartItemViewModel)start.Detail).SelectedVessel.Identifier);
            }
        }

        [Fact]
        public async Task AComponentSavedFromTheListsEditorReloadsTheList()
        {
            using (var host = new ModuleHost())
            {
                // The shell records each opened view as a (module/view path, parameter) pair, read
                // back when the editor is opened.
                var shell = host.UseShell();
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                // The module and its editor view are registered so the add command's navigation
                // reaches the recorded shell.
                views.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
                views.RegisterView<object>("PlannedMaintenance", "ComponentAddEditView");
                var components = new ComponentViewModel();
                components.HookContext(new NavigationContext("PlannedMaintenance", "ComponentView"));
                await components.OnNavigatedTo(new PlannedMaintenanceStartParameter { MenuItem = new UserMenuItem { Identifier = "V1", UserMenuItemType = UserMenuItemType.Vessel } });
                await ModuleHost.Until(() => Calls(host, "GetComponentsSearch") == 1);

                components.AddComponentCommand.Execute(null);
                var opened = shell.Single(o => o.Item1 == "PlannedMaintenance/ComponentAddEditView");
                // The editor's parameters carry the token under ParentNavigationIdKey; sending
                // true on that token is how a save is reported back to the list, and it triggers
                // the second search.
                Messenger.Default.Send(true, (string)((Dictionary<string, object>)opened.Item2)["ParentNavigationIdKey"]);
                await ModuleHost.Until(() => Calls(host, "GetComponentsSearch") == 2);

                Assert.Equal(2, Calls(host, "GetComponentsSearch"));
            }
        }
    }
}
