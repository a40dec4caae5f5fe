/*
 * Opens the order-to-cash dashboard with a signed-in user and canned replies. It then checks how
 * the count summary and the sales quote count combine, when both are reloaded, and what a click on
 * a count lists. The show-all flag drives both count requests, and the click command opens or
 * closes a count's list of rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.EntityO2C.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Dashboard.EntityO2C.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 037: the entity order-to-cash dashboard's sales counts and the rows behind a clicked count.
    /// </summary>
    public class EntityO2CTests
    {
        /// <summary>
        /// Signs in as U9 and answers the quote count with 3 quotes worth 40.00 USD. It waits until
        /// the order count, which is filled from that reply, is set.
        /// </summary>
        private static async Task<EntityO2CDashboardStartViewModel> Open(ModuleHost host)
        {
            host.SignIn("{\"UserId\":\"U9\"}").Answer("GetDashboardSalesQuoteCount", "{\"Count\":3,\"AmountUSD\":\"40.00\"}");
            var dashboard = new EntityO2CDashboardStartViewModel();
            dashboard.HookContext(new NavigationContext("EntityO2CDashboard", "EntityO2CDashboardStartView"));
            await dashboard.OnNavigatedTo(null);
            await ModuleHost.Until(() => dashboard.CountDetail?.AwaitingApprovalSalesOrderCount != null);
            return dashboard;
        }

        [Fact]
        public async Task TheCountsCarryTheSalesQuoteCountAndReloadAtAllLevelsOnlyWhenThatChanges()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEntityO2CCountSummary", "{\"AwaitingApprovalSalesInvoicesCnt\":5}");
                var dashboard = await Open(host);

                // The summary request carries the user id and show-all set to false.
                var sent = JObject.Parse(host.BodyOf("GetEntityO2CCountSummary"));
                Assert.Equal("U9", (string)sent["UserIdentifier"]);
                Assert.False((bool)sent["IsShowAllAwaitingApproval"]);
                // The invoice count comes from the summary, while the order count and amount come
                // from the quote count reply.
                Assert.Equal(5m, dashboard.CountDetail.AwaitingApprovalSalesInvoicesCnt);
                Assert.Equal(3, dashboard.CountDetail.AwaitingApprovalSalesOrderCount);
                Assert.Equal("40.00", dashboard.CountDetail.AwaitingApprovalSalesOrderTotalAmountUSD);

                // Switching to all levels resends both requests, each now with show-all set to
                // true.
                dashboard.IsShowAllLevel = true;
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetEntityO2CCountSummary")) == 2
                    && host.Requests.Count(r => r.PathAndQuery.Contains("GetDashboardSalesQuoteCount")) == 2);
                Assert.True((bool)JObject.Parse(host.BodyOf("GetEntityO2CCountSummary"))["IsShowAllAwaitingApproval"]);
                Assert.True((bool)JObject.Parse(host.BodyOf("GetDashboardSalesQuoteCount"))["IsShowAll"]);
                // Sets the same value again. The 200 ms pause gives any reload time to show, and
                // the summary count must stay at 2.
                dashboard.IsShowAllLevel = true;
                await Task.Delay(200);
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetEntityO2CCountSummary")));
            }
        }

        [Fact]
        public async Task AClickedApprovedCreditNoteCountListsTheNotesReadyToOpenAndASecondClickClosesIt()
        {
            using (var host = new ModuleHost())
            {
                // Two approved rows, of which only the first is flagged as a credit note.
                host.Answer("GetEntityO2CCountSummary", "{}").Answer("GetO2CEntitySalesInvoiceCreditNoteApprovedDetail", "[{\"CoyId\":\"C1\",\"InvId\":\"I1\",\"Amount\":-80,\"IsCreditNote\":true},{\"CoyId\":\"C1\",\"InvId\":\"I2\",\"Amount\":-5}]");
                var dashboard = await Open(host);
                var click = new List<object> { OverviewLandingPageEnum.SalesCreditNoteApproved };

                dashboard.GetInvoiceDetailsCommand.Execute(click);
                await ModuleHost.Until(() => dashboard.SalesInvoices?.Count() == 2);

                // The request asks for credit notes, each row keeps its own flag, and the header
                // counts the rows.
                Assert.True((bool)JObject.Parse(host.BodyOf("GetO2CEntitySalesInvoiceCreditNoteApprovedDetail"))["IsCreditNote"]);
                Assert.True(dashboard.IsSalesCreditNoteApprovedSelected);
                Assert.Equal(new[] { "I1", "I2" }, dashboard.SalesInvoices.Select(i => i.InvoiceId));
                Assert.Equal(new[] { true, false }, dashboard.SalesInvoices.Select(i => i.IsCreditNote));
                Assert.Equal("Sales Credit Note - Approved (2)", dashboard.SelectedItemHeader);

                // A second click on the same count deselects it without sending a new request.
                dashboard.GetInvoiceDetailsCommand.Execute(click);
                Assert.False(dashboard.IsSalesCreditNoteApprovedSelected);
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetO2CEntitySalesInvoiceCreditNoteApprovedDetail"));
            }
        }
    }
}
