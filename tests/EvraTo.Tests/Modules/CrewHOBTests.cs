/*
 * Tests HOB screens built directly against a ModuleHost: the add-group dialog's office check, its
 * save request and its closing, a report's vessel rows refreshed one row at a time, and a report's
 * start and end date check. Validation messages are read through the view models' string indexers,
 * with the property name as the key. Where a save is expected, the test waits for the dialog's
 * Closed event and then inspects the body the host recorded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 041: adding a HOB group, and refreshing one vessel's row of a HOB report.
    /// </summary>
    public class CrewHOBTests
    {
        [Fact]
        public async Task ANewGroupNeedsAnOfficeAndIsSavedActiveUnderIt()
        {
            using (var host = new ModuleHost())
            {
                // Two offices are offered, and a successful save reply carries the new pool id P1.
                host.Answer("GetGlobalSiteOffices", "[{\"CompanyId\":\"O1\",\"CompanyName\":\"London\"},{\"CompanyId\":\"O2\",\"CompanyName\":\"Oslo\"}]")
                    .Answer("SaveHobGroupDetails", "{\"OperationSuccess\":true,\"Result\":{\"CrewPoolId\":\"P1\"}}");
                var group = new AddEditHOBGroupDialogViewModel();
                var closed = false;
                group.Closed += (s, e) => closed = true;
                // The context's module and view names are given as display strings.
                group.HookContext(new NavigationContext("HOB System Maintainer", "HOB Groups"));
                // Opening with no parameter puts the dialog into add mode, as the title assertion
                // shows.
                await group.OnNavigatedTo(null);
                Assert.Equal("Add HOB Group", group.Title);
                Assert.Equal(2, group.Offices.Count);

                group.HOBGroupDetail.CrewPoolDescription = "North Sea pool";
                // Saving without an office should fail validation and send nothing.
                group.SaveCommand.Execute(null);
                // The indexer returns the validation message for the named property.
                Assert.Equal("Office cannot be blank.", group["SelectedOffice"]);
                Assert.Null(host.BodyOf("SaveHobGroupDetails"));

                // Offices[1] is O2, Oslo, so the save should send that id and name.
                group.SelectedOffice = group.Offices[1];
                group.SaveCommand.Execute(null);
                // The dialog closes only after a successful save.
                await ModuleHost.Until(() => closed);

                var sent = JObject.Parse(host.BodyOf("SaveHobGroupDetails"));
                Assert.Equal("North Sea pool", (string)sent["CrewPoolDescription"]);
                Assert.Equal("O2", (string)sent["SiteId"]);
                Assert.Equal("Oslo", (string)sent["SiteName"]);
                // A new group is sent as active.
                Assert.True((bool)sent["IsCrewPoolActive"]);
                Assert.Contains("Success: HOB group details added successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task ARefreshedVesselRowOfAReportReplacesThatVesselsRowAndNotAnotherVesselsOfTheSameReport()
        {
            using (var host = new ModuleHost())
            {
                // The helper wraps the given rows in a single page, with PageSize and TotalRecords
                // equal to the row count, e.g. two rows give PageSize 2 and TotalRecords 2.
                string Rows(params string[] rows) => "{\"Result\":[" + string.Join(",", rows) + "],\"PageNumber\":1,\"PageSize\":" + rows.Length + ",\"TotalPages\":1,\"TotalRecords\":" + rows.Length + "}";
                // The reply depends on the request. A body with HvsId S2 gets only S2's row, now
                // Confirmed, and any other request gets both rows as Open.
                host.Answer("GetAllHobReportsVesselDetails", body => (string)JObject.Parse(body)["HvsId"] == "S2"
                    ? Rows("{\"HrpId\":\"R1\",\"HvsId\":\"S2\",\"VesselName\":\"Beta\",\"HobReportStatus\":\"Confirmed\"}")
                    : Rows("{\"HrpId\":\"R1\",\"HvsId\":\"S1\",\"VesselName\":\"Alpha\",\"HobReportStatus\":\"Open\"}",
                        "{\"HrpId\":\"R1\",\"HvsId\":\"S2\",\"VesselName\":\"Beta\",\"HobReportStatus\":\"Open\"}"));
                var reports = new HobReportsVesselDetailsCollectionViewModel(new NavigationContext("HOB Report Manager", "HOB Reports"));
                reports.Request.HobGroupId = "G1";
                // The first load has no HvsId in its request, so it gets both open rows.
                await reports.RefreshItems();
                Assert.Equal(2, reports.Count);
                // The second row, S2, is selected so that its refresh asks for S2 alone.
                reports.SelectedItem = reports[1];

                reports.RefreshSelectedItem();
                // The wait holds until the selected row shows the refreshed status.
                await ModuleHost.Until(() => reports.SelectedItem.HobReportStatus == "Confirmed");

                // Both vessels keep their places in the list.
                Assert.Equal(new[] { "S1", "S2" }, reports.Select(r => r.HvsId));
                // S2's status has changed, while S1, which shares report R1, keeps Open.
                Assert.Equal(new[] { "Open", "Confirmed" }, reports.Select(r => r.HobReportStatus));
            }
        }

        [Fact]
        public async Task AGroupWhosePoolEmailHasAFourLetterDomainEndingIsSavedWithIt()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetGlobalSiteOffices", "[{\"CompanyId\":\"O1\",\"CompanyName\":\"London\"}]")
                    .Answer("SaveHobGroupDetails", "{\"OperationSuccess\":true,\"Result\":{\"CrewPoolId\":\"P1\"}}");
                var group = new AddEditHOBGroupDialogViewModel();
                var closed = false;
                group.Closed += (s, e) => closed = true;
                group.HookContext(new NavigationContext("HOB System Maintainer", "HOB Groups"));
                await group.OnNavigatedTo(null);

                group.HOBGroupDetail.CrewPoolDescription = "North Sea pool";
                // A domain ending of four letters, .info, should pass the email check.
                group.HOBGroupDetail.PoolEmailAddress = "hob.team@fleet.info";
                group.SelectedOffice = group.Offices[0];
                group.SaveCommand.Execute(null);
                // No validation message is left on the email address after the save.
                Assert.Null(group.HOBGroupDetail["PoolEmailAddress"]);
                await ModuleHost.Until(() => closed);

                // The address is sent exactly as it was typed.
                Assert.Equal("hob.team@fleet.info", (string)JObject.Parse(host.BodyOf("SaveHobGroupDetails"))["PoolEmailAddress"]);
            }
        }

        [Fact]
        public void AReportThatStartsInTheMorningOfTheDayItEndsIsValid()
        {
            using (new ModuleHost())
            {
                // The report view model is constructed directly and validated without any server
                // call.
                var report = new HobReportDetailsViewModel(new NavigationContext("HOB Report Manager", "HOB Reports"));
                // Start and end fall on the same day, with the start earlier in the day, so
                // neither date should report an error.
                report.HobReportStartDate = new DateTime(2026, 3, 10, 9, 0, 0);
                report.HobReportEndDate = new DateTime(2026, 3, 10, 17, 0, 0);
                report.Validate();

                Assert.True(string.IsNullOrEmpty(report["HobReportStartDate"]));
                Assert.True(string.IsNullOrEmpty(report["HobReportEndDate"]));
                // Moving the start a day past the end should put the message on the start date.
                report.HobReportStartDate = new DateTime(2026, 3, 11, 9, 0, 0);
                Assert.Equal("Start Date cannot be greater than the End Date", report["HobReportStartDate"]);
            }
        }
    }
}
