/*
 * Checks the shape of the requests view models send, read back from the requests the host
 * recorded. The control room answer names each row after the page it was asked for, so the list's
 * contents show which pages were fetched. The other tests wait for the view model to show data,
 * then parse the recorded JSON body or query string. Together they cover a page size, a date
 * range, a status code and a query parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.EntityP2P.Data.Enumerations;
using EvraTo.Framework.Dashboard.EntityP2P.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;
using EvraTo.Framework.Security.ViewModel.AddEditUser;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// What the parts' requests carry to the server: the page of a paged list, the day range of a travel
    /// summary, a status's code, and a client method's argument under the name its caller means.
    /// </summary>
    public class ServerRequestTests
    {
        [Fact]
        public async Task AReplicationListPostsThePageItAsksForAndSoLoadsItsSecondPage()
        {
            using (var host = new ModuleHost())
            {
                // The answer is computed from each request body, and a missing PageNumber counts
                // as page 1. A body with PageNumber 2 returns one row with SiteId 2 and VesselId
                // "V2". TotalPages 2 tells the list there is one more page after the first.
                host.Answer("GetControlRoomDetail", body =>
                {
                    var page = (int?)JObject.Parse(body).SelectToken("PagedRequest.PageNumber") ?? 1;
                    return "{\"Result\":[{\"SiteId\":" + page + ",\"VesselId\":\"V" + page + "\"}],\"PageNumber\":" + page + ",\"PageSize\":50,\"TotalPages\":2,\"TotalRecords\":2}";
                });
                var room = new ControlRoomViewModel();
                room.HookContext(new NavigationContext("DatabaseReplication", "ControlRoomView"));

                await room.OnNavigatedTo(new Dictionary<string, object> { { "SiteId", 7 }, { "VesselName", "Aurora" }, { "VesselId", "V7" }, { "SectionName", "MissingDataPKGVessels" } });
                // Two rows means both pages were loaded and combined.
                await ModuleHost.Until(() => room.ControlRoomDetailList != null && room.ControlRoomDetailList.Count == 2);

                var pages = host.Requests.Where(r => r.PathAndQuery.Contains("GetControlRoomDetail")).Select(r => JObject.Parse(r.Body)["PagedRequest"]).ToList();
                // Exactly two requests, in the order 1 then 2.
                Assert.Equal(new[] { 1, 2 }, pages.Select(p => (int)p["PageNumber"]));
                Assert.All(pages, p => Assert.Equal(50, (int)p["PageSize"]));
                Assert.Equal(new[] { "V1", "V2" }, room.ControlRoomDetailList.Select(r => r.VesselId));
            }
        }

        [Fact]
        public async Task AMobilisationCellsUpcomingTravelIsAskedForUpToItsChosenRange()
        {
            using (var host = new ModuleHost())
            {
                // Built directly from a navigation context; no OnNavigatedTo is needed before
                // Refresh.
                var operations = new MobilisationOverviewOperationsViewModel(new NavigationContext("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView"));

                operations.Refresh(new MobilisationTabRefreshParameter { MobilisationCell = new Lookup { Identifier = "C1", Description = "North" } });
                // Snapshots the recorded requests with ToArray, then takes the first
                // travel-details body whose TravelStatusType is the upcoming-travel total.
                Func<JObject> upcoming = () => host.Requests.ToArray().Where(r => r.PathAndQuery.Contains("GetMOCrewTravelDetailsByCplId")).Select(r => JObject.Parse(r.Body))
                    .FirstOrDefault(b => (int)b["TravelStatusType"] == (int)TravelSummaryCountType.UpcomingTravelTotal);
                await ModuleHost.Until(() => upcoming() != null);

                Assert.True(operations.IsTravel30DaysSelected);
                Assert.Equal("C1", (string)upcoming()["MobCellId"]);
                // With the 30-day range selected by default, TravelUpToDate must be today plus 30
                // days; comparing only .Date ignores the time of day.
                Assert.Equal(DateTime.Today.AddDays(30), ((DateTime)upcoming()["TravelUpToDate"]).Date);
            }
        }

        [Fact]
        public async Task TheAvailableForPostingCountAsksForItsStatusCode()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEntityInvoiceOverviewCount", "[{\"CoyID\":\"C02\",\"CoyName\":\"South\",\"PendingInvoiceCount\":5}]")
                    .Answer("GetEntityInvoiceDetailsByStatus", "[{\"CoyId\":\"C02\",\"InvoiceVoucherNumber\":\"V1\",\"InhStatus\":10}]");
                var start = new EntityP2PDashboardStartViewModel();
                start.HookContext(new NavigationContext("EntityP2PDashboard", "EntityP2PDashboardStartView"));
                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => start.VesselInvoiceSummaryCount != null && start.VesselInvoiceSummaryCount.Any());

                // The command takes a two-item list: the landing page chosen, then the summary
                // row.
                start.GetInvoiceDetailsCommand.Execute(new List<object> { OverviewLandingPageEnum.AvailableForPosting, start.VesselInvoiceSummaryCount.Single() });
                await ModuleHost.Until(() => start.ListTotalCount == 1);

                // The status code is sent as the string "10".
                Assert.Equal("10", (string)JObject.Parse(host.BodyOf("GetEntityInvoiceDetailsByStatus"))["InvoiceStatus"]);
            }
        }

        [Fact]
        public async Task AUsersRoleTabAsksForTheRolesTheUserCanStillBeGiven()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAvailableRoles", "[{\"Name\":\"Master\"},{\"Name\":\"Chief Engineer\"}]");
                var context = new NavigationContext("Security", "AddEditUserView");

                // Built directly for a user with no roles; the wait below relies on the tab
                // requesting its roles without any further call.
                var roles = new AddEditUserMapRoleTabViewModel(context, new UserDetailMainViewModel(new UserDetailMain { UserId = "U5", Roles = new List<UserRoleDetail>() }, context));
                await ModuleHost.Until(() => roles.AvailableRoleRights != null && roles.AvailableRoleRights.Count == 2);

                // Both the user id and isVesselView=false must be in the query string.
                Assert.Contains("GetAvailableRoles?userId=U5&isVesselView=false", host.Requests.Single(r => r.PathAndQuery.Contains("GetAvailableRoles")).PathAndQuery);
                Assert.Equal(new[] { "Master", "Chief Engineer" }, roles.AvailableRoleRights.Select(r => r.Entity.Name));
            }
        }
    }
}
