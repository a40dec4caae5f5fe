/*
 * Opens the system admin dashboard signed in as U9 and checks the inter-company totals folded into
 * its period-end counts, then the detail rows that a clicked count loads. Open is the shared first
 * step: it signs in, answers the counts and auxiliary-account calls, navigates, and returns once
 * the inter-company totals have been requested and the dashboard is idle. Each test therefore
 * registers its other answers before calling Open.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.SystemAdmin.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Dashboard.SystemAdmin.Data.Enumerations.Enums;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 024: the system admin dashboard's period-end counts with the group's inter-company totals, and
    /// the rows behind a clicked count.
    /// </summary>
    public class SystemAdminDashboardTests
    {
        /// <summary>
        /// An answer for GetGroupInterCompanyTotals that a test relies on must be registered before
        /// this call, because the wait below ends as soon as that request has been made.
        /// </summary>
        private static async Task<SystemAdminDashboardStartViewModel> Open(ModuleHost host)
        {
            host.SignIn("{\"UserId\":\"U9\"}").Answer("GetSystemAdminActivitiesCount", "{}").Answer("UpdateAuxControlAccount", "0");
            var dashboard = new SystemAdminDashboardStartViewModel();
            dashboard.HookContext(new NavigationContext("SystemAdminDashboard", "SystemAdminDashboardStartView"));
            await dashboard.OnNavigatedTo(null);
            await ModuleHost.Until(() => host.BodyOf("GetGroupInterCompanyTotals") != null && !dashboard.IsBusy);
            return dashboard;
        }

        [Fact]
        public async Task TheCountsCarryTheInterCompanyTotalsOfTheGroupOrOfTheChosenCompanyToTheCent()
        {
            using (var host = new ModuleHost())
            {
                // Two companies are answered: receivables of 1.004 and 2.003, and payables of 2.5
                // and null.
                host.Answer("GetGroupInterCompanyTotals", "[{\"AccountingCompanyId\":\"C1\",\"AccountedCompanyAccRecivablePosted\":1.004,\"UnaccountedCompanyAccPayablePosted\":2.5},"
                    + "{\"AccountingCompanyId\":\"C2\",\"AccountedCompanyAccRecivablePosted\":2.003,\"UnaccountedCompanyAccPayablePosted\":null}]");
                var dashboard = await Open(host);
                // The payable total starts at 0 and changes only when the totals are folded in, so
                // a nonzero value marks their arrival.
                await ModuleHost.Until(() => dashboard.PendingActivitiesCount.UnAccCompAPPosted != 0);

                Assert.Equal("U9", (string)JObject.Parse(host.BodyOf("GetSystemAdminActivitiesCount"))["UserIdentifier"]);
                // Before any company is chosen, the totals request has ShowOnlyAssignCoyData
                // false.
                Assert.False((bool)JObject.Parse(host.BodyOf("GetGroupInterCompanyTotals"))["ShowOnlyAssignCoyData"]);
                // Worked: 1.004 + 2.003 = 3.007, kept to the cent as 3.01; C2's null payable adds
                // nothing, leaving 2.5, and a total no row supplies stays 0.
                Assert.Equal(3.01m, dashboard.PendingActivitiesCount.AccCompARPosted);
                Assert.Equal(2.5m, dashboard.PendingActivitiesCount.UnAccCompAPPosted);
                Assert.Equal(0m, dashboard.PendingActivitiesCount.AccCompAPPosted);

                // Choosing C2 in the side filter reloads the counts with C2 as Identifier, and
                // only C2's row then counts: its receivable of 2.003 becomes 2 and its null
                // payable becomes 0.
                dashboard.SideListFilter.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C2", AccountingCompanyName = "Two" }, null);
                await ModuleHost.Until(() => dashboard.PendingActivitiesCount?.AccCompARPosted == 2m);
                Assert.Equal("C2", (string)JObject.Parse(host.BodyOf("GetSystemAdminActivitiesCount"))["Identifier"]);
                // The display text is the company name, a dash, then the id.
                Assert.Equal("Two - C2", dashboard.SelectedItemDisplayText);
                Assert.Equal(0m, dashboard.PendingActivitiesCount.UnAccCompAPPosted);
            }
        }

        [Fact]
        public async Task AClickedCountLoadsItsRowsByTypeAndPeriodAndASecondClickClosesThem()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEntityPendingActivitiesOverviewDetailsByType", "[{\"CoyId\":\"C1\"},{\"CoyId\":\"C2\"}]")
                    .Answer("GetEntityFixedAssetDetail", "[{\"CoyId\":\"C3\",\"PurchaseOrderCount\":4}]");
                var dashboard = await Open(host);

                // The controller's "No Date Set" count.
                dashboard.PendingActiviesCountClickCommand.Execute(PeriodEndProcessOverviewEnum.UnclearedEntries);
                // ListTotalCount follows the number of rows answered, two here.
                await ModuleHost.Until(() => dashboard.ListTotalCount == 2);
                var sent = JObject.Parse(host.BodyOf("GetEntityPendingActivitiesOverviewDetailsByType"));
                // The uncleared-entries count is requested as type Controller with sub-type
                // NoDateSet.
                Assert.Equal("Controller", (string)sent["PendingActivityType"]);
                Assert.Equal("NoDateSet", (string)sent["PendingActivitySubType"]);
                Assert.True(dashboard.IsControllerSelected);
                Assert.Equal(new[] { "C1", "C2" }, dashboard.PendingActivitiesDetails.Select(d => d.CoyId));

                // A different count switches the selection flags and calls a separate endpoint;
                // its request carries TypeId 3.
                dashboard.PendingActiviesCountClickCommand.Execute(PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder);
                await ModuleHost.Until(() => dashboard.ListTotalCount == 1);
                Assert.Equal(3, (int)JObject.Parse(host.BodyOf("GetEntityFixedAssetDetail"))["TypeId"]);
                Assert.False(dashboard.IsControllerSelected);
                Assert.True(dashboard.IsFixedAssetDepreciationSelected);

                // Clicking the selected count again clears the selection at once, with no request
                // to wait for.
                dashboard.PendingActiviesCountClickCommand.Execute(PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder);
                Assert.Null(dashboard.SelectedPendingActitvityDetailFlag);
                Assert.False(dashboard.IsFixedAssetDepreciationSelected);
            }
        }
    }
}
