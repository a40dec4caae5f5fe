/*
 * Tests for the Security role list and role editor and for the replication vessel profile list.
 * Each test sets up ModuleHost answers by request name and drives a view model through HookContext
 * and OnNavigatedTo. It then checks what the host recorded: the dialog shown, the parameters
 * handed to it, the requests sent and the alerts raised. The edit tests check the dictionary keys
 * each editor reads and the Action callback that reloads the list. The refusal test checks that a
 * save answered with false leaves the editor open and dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile;
using EvraTo.Framework.Security.ViewModel.Role;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Parts 034 and 042: a list's Edit menu opens the list's registered editor with the keys its view model reads, and
    /// the role editor keeps a save the server refuses.
    /// </summary>
    public class SecurityEditTests
    {
        [Fact]
        public async Task EditingARoleOpensTheRoleEditorWithItsIdAndASaveThereReloadsTheRoles()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetRoleList", "[{\"RoleIdentifier\":\"R7\",\"RoleName\":\"Buyer\"}]");
                var roles = new RoleListViewModel();
                roles.HookContext(new NavigationContext("Security", "RoleListView"));
                await roles.OnNavigatedTo(null);
                // The search sends the first GetRoleList request; the count of two awaited below
                // includes it.
                roles.SearchRolesCommand.Execute(null);
                await ModuleHost.Until(() => roles.RoleList.Count == 1);

                roles.RoleList.SelectedItem = roles.RoleList.Single();
                // Single requires exactly one menu entry labelled Edit; the SelectedItem set just
                // above is the row being edited.
                roles.RoleList.ContextMenu.Single(m => m.Label == "Edit").Command.Execute(null);

                Assert.Equal("Security/AddEditRoleView", host.Dialogs.Shown.Single());
                var parameter = (Dictionary<string, object>)host.Dialogs.ShownParameters.Single();
                // SelectedId carries the identifier of the row chosen in the list.
                Assert.Equal("R7", parameter["SelectedId"]);
                ((Action)parameter["Action"])();
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("/GetRoleList")) == 2);
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("/GetRoleList")));
            }
        }

        [Fact]
        public async Task ARoleTheServerRefusesToSaveStaysOpenWithItsChanges()
        {
            using (var host = new ModuleHost())
            {
                // SaveRole answers false, which is the server refusing the save.
                host.Answer("GetRoleByIdentifier", "{\"RoleIdentifier\":\"R7\",\"RoleName\":\"Buyer\"}").Answer("SaveRole", "false");
                var refreshed = false;
                var closed = false;
                var role = new AddEditRoleViewModel();
                role.HookContext(new NavigationContext("Security", "AddEditRoleView"));
                // Subscribed before navigation, so a close during loading or saving is also
                // recorded.
                role.Closed += (s, e) => closed = true;
                // The Action records whether the editor calls back to the list.
                await role.OnNavigatedTo(new Dictionary<string, object> { { "SelectedId", "R7" }, { "Action", (Action)(() => refreshed = true) } });
                await ModuleHost.Until(() => role.RoleDetail?.RoleName == "Buyer");

                role.RoleDetail.RoleName = "Buyers";
                role.SaveCommand.Execute(null);
                // Waits for whichever outcome comes first: the refresh callback on success or an
                // alert on failure.
                await ModuleHost.Until(() => refreshed || host.Dialogs.Alerts.Any());

                // The body still carries the edited name, which shows the save was sent before it
                // was refused.
                Assert.Equal("Buyers", (string)JObject.Parse(host.BodyOf("SaveRole"))["RoleName"]);
                Assert.Contains("Warning: Role could not be saved.", host.Dialogs.Alerts);
                Assert.False(refreshed);
                Assert.False(closed);
                // IsDirty stays true, so the user's edit is kept after the refusal.
                Assert.True(role.RoleDetail.IsDirty);
            }
        }

        [Fact]
        public async Task EditingAVesselProfileOpensTheProfileEditorWithItsId()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselProfilerDetail", "[{\"VesselProfileId\":4,\"VesselProfileName\":\"Tankers\"}]");
                var profiles = new VesselProfileListViewModel();
                profiles.HookContext(new NavigationContext("DatabaseReplication", "VesselProfileListView"));
                await profiles.OnNavigatedTo(null);
                await ModuleHost.Until(() => profiles.VesselProfileList.Count == 1);

                profiles.VesselProfileList.SelectedItem = profiles.VesselProfileList.Single();
                profiles.VesselProfileList.ContextMenu.Single(m => m.Label == "Edit").Command.Execute(null);

                Assert.Equal("DatabaseReplication/AddEditVesselProfileDialogView", host.Dialogs.Shown.Single());
                // The value is compared as a boxed int, so the int 4 passes and a string "4" would
                // not be equal.
                Assert.Equal(4, ((Dictionary<string, object>)host.Dialogs.ShownParameters.Single())["ProfilerId"]);
            }
        }
    }
}
