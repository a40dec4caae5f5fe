/*
 * Exercises the entity senior management dashboard through a ModuleHost that signs in a user,
 * answers named service calls with canned JSON and records what was sent. Open signs in U9,
 * answers the sales quote count, navigates the start view model and waits for the quote-based
 * order count as the sign that loading has finished. The counts combine the server's count summary
 * with figures recomputed from the comparator invoice lists. A clicked count loads its rows once
 * and closes them on a second click. Choosing an accounting company reloads the counts scoped to
 * that company.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Dashboard.EntitySeniorManager.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 013: the entity senior management dashboard's awaiting-approval and disputed counts, the
    /// rows behind a clicked count, and the narrowing to one accounting company.
    /// </summary>
    public class EntitySeniorManagerTests
    {
        private static async Task<EntitySeniorMgmtStartViewModel> Open(ModuleHost host)
        {
            // The quote count answer supplies the order count and its amount text "12.50", which
            // the dashboard keeps as a string.
            host.SignIn("{\"UserId\":\"U9\"}").Answer("GetDashboardSalesQuoteCount", "{\"Count\":2,\"AmountUSD\":\"12.50\"}");
            var dashboard = new EntitySeniorMgmtStartViewModel();
            dashboard.HookContext(new NavigationContext("EntitySeniorManagementDashboard", "EntitySeniorMgmtStartView"));
            await dashboard.OnNavigatedTo(null);
            // Open waits on the order count rather than relying on OnNavigatedTo, because the
            // counts are filled in after navigation returns.
            await ModuleHost.Until(() => dashboard.CountDetail?.AwaitingApprovalSalesOrderCount != null);
            return dashboard;
        }

        [Fact]
        public async Task TheEntityWideCountsAreLoadedWithThePurchaseInvoicesCountedByComparatorStatus()
        {
            using (var host = new ModuleHost())
            {
                // The summary claims 9 disputed invoices, but the dashboard is expected to show 2.
                // The purchase invoice figures therefore come from the comparator list, not from
                // the summary.
                host.Answer("GetSrMgmtEntityCountSummary", "{\"PurchaseInvoiceDisputedCnt\":9}")
                    .Answer("GetEntityInvoiceComparatorListForDashboard", "[{\"ComparatorStatusEnum\":\"Accepted\",\"InvoiceTotalAmountUSD\":100},"
                        + "{\"ComparatorStatusEnum\":\"Accepted\",\"InvoiceTotalAmountUSD\":50.5},{\"ComparatorStatusEnum\":\"Disputed\",\"InvoiceTotalAmountUSD\":20},"
                        + "{\"ComparatorStatusEnum\":\"RejectVoid\",\"InvoiceTotalAmountUSD\":5}]")
                    .Answer("GetEntityInvoiceCreditNoteComparatorListForDashboard", "[{\"ComparatorStatusEnum\":\"Accepted\",\"InvoiceTotalAmountUSD\":30}]")
                    .Answer("GetAwaitingApprovalSalesInvoiceCount", "{\"AwaitingApprovalSalesInvoicesCnt\":4,\"AwaitingApprovalSalesAllAmountUSD\":null}");
                var dashboard = await Open(host);

                var sent = JObject.Parse(host.BodyOf("GetSrMgmtEntityCountSummary"));
                Assert.Equal("U9", (string)sent["UserIdentifier"]);
                // With no accounting company chosen, no CoyId is sent, and the signed-in user's id
                // goes as UserIdentifier.
                Assert.Null((string)sent["CoyId"]);
                var counts = dashboard.CountDetail;
                Assert.Equal(2, counts.PurchaseInvoiceAwaitingApprovalCnt);
                // Accepted rows give the awaiting-approval figures: 2 invoices and 100 + 50.5 =
                // 150.5 USD.
                Assert.Equal(150.5m, counts.PurchaseInvoiceAwaitingApprovalAmtUSD);
                Assert.Equal(2, counts.PurchaseInvoiceDisputedCnt);
                // Disputed and RejectVoid both count as disputed, giving 2 invoices and 20 + 5 =
                // 25 USD.
                Assert.Equal(25m, counts.PurchaseInvoiceDisputedAmtUSD);
                // The credit note list's single Accepted row gives a count of 1.
                Assert.Equal(1, counts.PurchaseCreditNoteAwaitingApprovalCnt);
                Assert.Equal(4m, counts.AwaitingApprovalSalesInvoicesCnt);
                // A null sales amount from the server becomes 0.
                Assert.Equal(0m, counts.AwaitingApprovalSalesAllAmountUSD);
                Assert.Equal("12.50", counts.AwaitingApprovalSalesOrderTotalAmountUSD);
            }
        }

        [Fact]
        public async Task AClickedCreditNoteCountListsItsNotesAsNegativeAmountsAndASecondClickClosesIt()
        {
            using (var host = new ModuleHost())
            {
                // The list and summary calls are answered empty, so only the clicked credit-note
                // rows matter.
                host.Answer("GetSrMgmtEntitySalesInvoiceDetail", "[{\"InvoiceId\":\"I1\",\"Amount\":250},{\"InvoiceId\":\"I2\",\"Amount\":-10}]")
                    .Answer("GetEntityInvoiceComparatorListForDashboard", "[]").Answer("GetEntityInvoiceCreditNoteComparatorListForDashboard", "[]")
                    .Answer("GetAwaitingApprovalSalesInvoiceCount", "{}").Answer("GetSrMgmtEntityCountSummary", "{}");
                var dashboard = await Open(host);
                // The click list holds only the landing enum; this dashboard's command needs no
                // company row.
                var click = new List<object> { OverviewLandingPageEnum.SalesCreditNoteAwaitingApproval };

                dashboard.GetInvoiceDetailsCommand.Execute(click);
                await ModuleHost.Until(() => dashboard.SalesInvoices?.Count() == 2);

                var sent = JObject.Parse(host.BodyOf("GetSrMgmtEntitySalesInvoiceDetail"));
                Assert.True((bool)sent["IsCreditNote"]);
                // A credit-note click sets IsCreditNote and leaves IsForDisputedInvoice false.
                Assert.False((bool)sent["IsForDisputedInvoice"]);
                Assert.True(dashboard.IsSalesCreditNoteAwaitingApprovalSelected);
                // Credit-note amounts are negated for display: 250 becomes -250 and -10 becomes
                // 10.
                Assert.Equal(new decimal?[] { -250m, 10m }, dashboard.SalesInvoices.Select(i => i.Amount));
                Assert.All(dashboard.SalesInvoices, i => Assert.True(i.IsCreditNote));
                // The header appends the number of rows loaded, here 2.
                Assert.Equal("Sales Credit Note - Awaiting Approval (2)", dashboard.SelectedItemHeader);

                // A second identical click closes the list straight away. The single recorded
                // detail request shows that it does not reload.
                dashboard.GetInvoiceDetailsCommand.Execute(click);
                Assert.False(dashboard.IsSalesCreditNoteAwaitingApprovalSelected);
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetSrMgmtEntitySalesInvoiceDetail"));
            }
        }

        [Fact]
        public async Task ADisputedPurchaseInvoiceCountListsOnlyTheCompanysDisputedInvoices()
        {
            using (var host = new ModuleHost())
            {
                // N1 is Disputed, N2 Accepted and N3 Rejected. The disputed list is expected to
                // keep N1 and N3, so Rejected counts as disputed here while Accepted does not.
                host.Answer("GetEntityInvoiceComparatorListForDashboard", "[{\"InvoiceNumber\":\"N1\",\"AccountingCompanyId\":\"C2\",\"OrderNumber\":\"O1\",\"ComparatorStatusEnum\":\"Disputed\"},"
                    + "{\"InvoiceNumber\":\"N2\",\"ComparatorStatusEnum\":\"Accepted\"},{\"InvoiceNumber\":\"N3\",\"ComparatorStatusEnum\":\"Rejected\"}]")
                    .Answer("GetEntityInvoiceCreditNoteComparatorListForDashboard", "[]").Answer("GetAwaitingApprovalSalesInvoiceCount", "{}").Answer("GetSrMgmtEntityCountSummary", "{}");
                var dashboard = await Open(host);
                // Setting the lookup's selected item makes the dashboard reload its counts for C2.
                dashboard.SideListFilter.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C2", AccountingCompanyName = "Two" }, null);
                // The wait parses "{}" when no summary request has been recorded yet. It requires
                // both a C2-scoped summary request and finished counts, so the later checks see
                // the scoped load.
                await ModuleHost.Until(() => (string)JObject.Parse(host.BodyOf("GetSrMgmtEntityCountSummary") ?? "{}")["CoyId"] == "C2" && dashboard.CountDetail?.AwaitingApprovalSalesOrderCount != null);
                // The selected company is shown as name, a dash, then id.
                Assert.Equal("Two - C2", dashboard.SelectedItemDisplayText);

                dashboard.GetInvoiceDetailsCommand.Execute(new List<object> { OverviewLandingPageEnum.PODisputed });
                await ModuleHost.Until(() => dashboard.POInvoices?.Any() == true);

                // The disputed list request is scoped by AccountingCompanyId.
                Assert.Equal("C2", (string)JObject.Parse(host.BodyOf("GetEntityInvoiceComparatorListForDashboard"))["AccountingCompanyId"]);
                Assert.True(dashboard.IsPODisputedSelected);
                Assert.Equal(new[] { "N1", "N3" }, dashboard.POInvoices.Select(i => i.InvoiceNumber));
                // The PO number joins the accounting company id and the order number with a dash,
                // so C2 and O1 give C2-O1.
                Assert.Equal("C2-O1", dashboard.POInvoices.First().PONumber);
                // The header count of 2 matches the filtered rows.
                Assert.Equal("PO - Disputed (2)", dashboard.SelectedItemHeader);
            }
        }

        [Fact]
        public async Task ACountSummaryTheServerDoesNotGiveStillLetsTheLoadFinish()
        {
            using (var host = new ModuleHost())
            {
                // Unlike in Open, no answer is registered for GetSrMgmtEntityCountSummary.
                host.SignIn("{\"UserId\":\"U9\"}").Answer("GetDashboardSalesQuoteCount", "{\"Count\":2}")
                    .Answer("GetEntityInvoiceComparatorListForDashboard", "[]").Answer("GetEntityInvoiceCreditNoteComparatorListForDashboard", "[]")
                    .Answer("GetAwaitingApprovalSalesInvoiceCount", "{}");
                // Registering the sales invoicing module is what lets the view model report sales
                // invoice access.
                ServiceLocator.Current.GetInstance<IModuleService>().RegisterModule(new ModuleInfo("SalesInvoicing", null));
                var dashboard = new EntitySeniorMgmtStartViewModel();
                dashboard.HookContext(new NavigationContext("EntitySeniorManagementDashboard", "EntitySeniorMgmtStartView"));

                await dashboard.OnNavigatedTo(null);
                // The test waits on the access flag instead of the counts, since the counts never
                // arrive.
                await ModuleHost.Until(() => dashboard.IsSalesInvoiceModuleAccess);

                // The count detail stays null while module access is still set, so the missing
                // summary does not stop the rest of the load.
                Assert.Null(dashboard.CountDetail);
                Assert.True(dashboard.IsSalesInvoiceModuleAccess);
            }
        }
    }
}
