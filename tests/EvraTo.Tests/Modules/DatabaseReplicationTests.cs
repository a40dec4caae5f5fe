/*
 * Checks the database replication part's control room, its health report navigation, its table and
 * field mapping and its vessel profile dialog against canned answers. Each view model is hooked to
 * a navigation context before OnNavigatedTo hands it the parameter a calling screen would pass.
 * Request bodies are parsed to check the RequestEntity the server receives. The health report test
 * registers the part's module and views so the navigation service can open them into the host's
 * shell, which records each opened key with its parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DatabaseReplication.Data;
using EvraTo.Framework.DatabaseReplication.ViewModel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 042: the replication control room, opened from a dashboard section on one vessel's site.
    /// </summary>
    public class DatabaseReplicationTests
    {
        /// <summary>
        /// Hooks the context first, the order each test here keeps, then navigates with the given
        /// parameter and returns the room once navigation completes.
        /// </summary>
        private static async Task<ControlRoomViewModel> Open(object parameter)
        {
            var room = new ControlRoomViewModel();
            room.HookContext(new NavigationContext("DatabaseReplication", "ControlRoomView"));
            await room.OnNavigatedTo(parameter);
            return room;
        }

        [Fact]
        public async Task ASectionSearchesItsSiteAndOpensTheFirstRowsMissingDataPackages()
        {
            using (var host = new ModuleHost())
            {
                // One row for site 7 with two missing packages, numbered 11 and 12.
                host.Answer("GetControlRoomDetail", "{\"Result\":[{\"SiteId\":7,\"VesselId\":\"V7\",\"VesselName\":\"Aurora\",\"NoOfDataPackageMissing\":2}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}")
                    .Answer("GetSitePackageDetailList", "{\"Result\":[{\"PackageNumber\":11},{\"PackageNumber\":12}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                // The section parameters as a dashboard section passes them: the site, the vessel
                // and the section name.
                var room = await Open(new Dictionary<string, object> { { "SiteId", 7 }, { "VesselName", "Aurora" }, { "VesselId", "V7" }, { "SectionName", "MissingDataPKGVessels" } });
                // The search and the package load run asynchronously, so the wait holds until the
                // first row's two packages have arrived.
                await ModuleHost.Until(() => room.ControlRoomDetailList.FirstOrDefault()?.CurrentRowPackageList?.Count == 2);

                // Search bodies wrap their filter in RequestEntity.
                var searched = JObject.Parse(host.BodyOf("GetControlRoomDetail"))["RequestEntity"];
                Assert.Equal(7, (int)searched["SiteId"]);
                Assert.True((bool)searched["IsActive"]);
                var row = room.ControlRoomDetailList.Single();
                // The single row is expected to be selected without any user action, and its
                // packages are then requested.
                Assert.Same(row, room.ControlRoomDetailList.SelectedItem);
                var asked = JObject.Parse(host.BodyOf("GetSitePackageDetailList"))["RequestEntity"];
                Assert.Equal(7, (int)asked["SiteId"]);
                Assert.True((bool)asked["IsMissingPackage"]);
                Assert.Equal(1, (int)asked["PackageTypeId"]);
                Assert.Equal(new[] { 11, 12 }, row.CurrentRowPackageList.Select(p => p.PackageNumber));
            }
        }

        [Fact]
        public async Task SiteTextThatNamesNoChosenSiteStopsTheSearch()
        {
            using (var host = new ModuleHost())
            {
                var room = await Open(null);
                // Text is typed into the site lookup without a site being chosen from it.
                room.SiteListLookupControl.CurrentTextSearch = "Aur";
                room.SearchReplicationDetailCommand.Execute(null);

                // The indexer, keyed by property name, returns the validation message for the site
                // text.
                Assert.Equal("Select valid site or clear input", room["SiteListSearchText"]);
                Assert.Null(host.BodyOf("GetControlRoomDetail"));
            }
        }

        [Fact]
        public async Task ARowsHealthReportSearchesItsSiteAndAStoredLinkOpensTheViewItNamesOrItsModule()
        {
            using (var host = new ModuleHost())
            {
                // The part's views as its ModuleInit registers them (the view types need WPF; the lists take their view models from the locator).
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("DatabaseReplication", null));
                views.RegisterView<object>("DatabaseReplication", "DatabaseReplicationStartView");
                views.RegisterView<object>("DatabaseReplication", "HubEventLogListView");
                views.RegisterView<object>("DatabaseReplication", "DBHealthRecordView");
                // UseShell records each opened view's module and view key together with its
                // parameter, in the order they open.
                var opened = host.UseShell();
                var navigation = ServiceLocator.Current.GetInstance<IModuleNavigationService>();

                // Three navigations follow. The first opens the health report for site 7, and the
                // second is a global search link to the event log that carries the vessel as text.
                // The third is a module-only navigation with no view, which the test expects to
                // open the part's start view.
                navigation.DatabaseReplication.NavigateToDatabaseHealthReport(7, "V7", "Aurora");
                // The link's values are JSON text with escaped quotes.
                navigation.Common.NavigateGlobalSearch("DatabaseReplication", "HubEventLogListView", null, true, false, "{\\\"SiteId\\\":7,\\\"VesselId\\\":\\\"V7\\\",\\\"VesselName\\\":\\\"Aurora\\\"}");
                navigation.Common.NavigateToSelectedView(null, "DatabaseReplication", null, false, true, null);

                Assert.Equal(new[] { "DatabaseReplication/DBHealthRecordView", "DatabaseReplication/HubEventLogListView", "DatabaseReplication/DatabaseReplicationStartView" }, opened.Select(o => o.Item1));
                var health = ViewModelLocator.DatabaseHealthRecordsList;
                health.HookContext(new NavigationContext("DatabaseReplication", "DBHealthRecordView"));
                // The health list receives the parameter recorded for the first opened entry, as
                // the shell would pass it.
                await health.OnNavigatedTo(opened[0].Item2);
                // The wait holds until the list request has been sent and IsBusy has dropped, so
                // the load has finished.
                await ModuleHost.Until(() => host.BodyOf("GetDatabaseHealthRecordList") != null && !health.IsBusy);
                Assert.Contains("\"SiteId\":7", host.BodyOf("GetDatabaseHealthRecordList"));
                // The event log list holds menu-typed members, so it loads only where WPF does; the stored link's values
                // reach it as it reads them, its site as an int.
                var link = Assert.IsType<Dictionary<string, object>>(opened[1].Item2);
                Assert.Equal(7, link["SiteId"]);
                Assert.Equal("Aurora", link["VesselName"]);
            }
        }

        [Fact]
        public async Task ANewMappingsPickedTableLoadsItsFieldsAndAClearedSyncTypeLetsTheNextTableLoad()
        {
            using (var host = new ModuleHost())
            {
                // The field answer depends on the body: a request naming Orders gets ORD_ID, and
                // any other request gets LIN_ID.
                host.Answer("GetAvailableTableList", "[{\"TableId\":1,\"TableName\":\"Orders\"},{\"TableId\":2,\"TableName\":\"Lines\"}]")
                    .Answer("GetAllFieldsByStatus", body => body.Contains("\"Orders\"")
                        ? "[{\"FieldId\":11,\"FieldName\":\"ORD_ID\",\"DataTypeName\":\"varchar\"}]"
                        : "[{\"FieldId\":21,\"FieldName\":\"LIN_ID\",\"DataTypeName\":\"varchar\"}]");
                var mapping = new AddEditTableFieldMappingViewModel();
                mapping.HookContext(new NavigationContext("DatabaseReplication", "AddEditTableFieldMappingView"));
                // What the mapping list's Add passes: no id, so a new mapping with no update query.
                await mapping.OnNavigatedTo(new Dictionary<string, object> { { "SelectedId", null }, { "Action", new Action(() => { }) } });

                // Picking the first table, Orders, loads its fields, and PrimaryKeys stays null
                // until they arrive.
                mapping.SelectedUnMappedTable = mapping.UnMappedTableList[0];
                await ModuleHost.Until(() => mapping.PrimaryKeys != null);
                Assert.Equal(new[] { "ORD_ID" }, mapping.PrimaryKeys?.Select(k => k.Entity.FieldName));

                // A sync type picked and cleared again is stored as 0.
                mapping.SelectedTableTypeSync = TablesyncType.CommonTable;
                mapping.SelectedTableTypeSync = null;
                // With the sync type cleared, picking Lines must load its fields again, so
                // PrimaryKeys and UniqueIdentifiers are expected to switch to LIN_ID.
                mapping.SelectedUnMappedTable = mapping.UnMappedTableList[1];
                await ModuleHost.Until(() => mapping.PrimaryKeys?.FirstOrDefault()?.Entity.FieldName == "LIN_ID");

                Assert.Equal(new[] { "LIN_ID" }, mapping.PrimaryKeys?.Select(k => k.Entity.FieldName));
                Assert.Equal(new[] { "LIN_ID" }, mapping.UniqueIdentifiers?.Select(f => f.FieldName));
            }
        }

        [Fact]
        public async Task AProfileSaveThatFailsKeepsTheDialogOpenWithItsEdits()
        {
            using (var host = new ModuleHost())
            {
                // Profile 5 loads for editing, and the save gets the answer the test expects to be
                // reported as a failure.
                host.Answer("GetVesselProfilerDetailById", "{\"VesselProfileId\":5,\"VesselProfileName\":\"Tankers\",\"UpperLimitSizeInKB\":100,\"AutoSyncAttachmentLimitInKB\":50}")
                    .Answer("SaveVesselProfileDetail", "{\"Status\":0}");
                var refreshed = false;
                var context = new NavigationContext("DatabaseReplication", "AddEditVesselProfileDialogView");
                var dialog = new AddEditVesselProfileDialogViewModel();
                dialog.HookContext(context);
                // What the profile list's Edit passes.
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ProfilerId", 5 }, { "Action", new Action(() => refreshed = true) } });
                // This edit must survive the failed save.
                dialog.ProfileDetail.VesselProfileName = "Tankers East";

                dialog.SaveCommand.Execute(null);
                // The failure is reported through the host's alerts, so the wait holds until one
                // appears.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal(new[] { "Warning: Failed to save profile." }, host.Dialogs.Alerts);
                // The context stays dirty and open and the list's refresh action is not called, so
                // the user keeps the edits.
                Assert.True(context.IsDirty);
                Assert.False(context.IsClosed);
                Assert.False(refreshed);
            }
        }
    }
}
