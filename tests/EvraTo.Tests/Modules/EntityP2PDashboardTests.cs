/*
 * Drives the entity purchase-to-pay dashboard view models against a ModuleHost that answers named
 * service calls with canned JSON and records each request body. The tests can therefore check both
 * what is sent and what the view models expose. Open answers the three start-up calls, navigates
 * the start view model and waits for its company rows. Later tests re-answer an endpoint before a
 * command or selection, so the next load sees new data. Loads can finish after OnNavigatedTo or a
 * command returns, so each check first waits with ModuleHost.Until for the state it asserts. The
 * last three tests build row and detail view models directly to check overdue and ageing rules,
 * template visibility and supplier details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.EntityP2P.Data;
using EvraTo.Framework.Dashboard.EntityP2P.Data.Enumerations;
using EvraTo.Framework.Dashboard.EntityP2P.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 027: the entity purchase-to-pay dashboard: each company's invoice and voucher counts under the
    /// chosen priority, and the invoices or vouchers behind a count.
    /// </summary>
    public class EntityP2PDashboardTests
    {
        /// <summary>
        /// Two company rows: C01 has 2 pending and 1 disputed invoice, and C02 has 5 pending and 3
        /// to finalise. The totals test sums these, for example pending 2 + 5 = 7.
        /// </summary>
        private const string Counts = "[{\"CoyID\":\"C01\",\"CoyName\":\"North\",\"PendingInvoiceCount\":2,\"DisputeInvoiceCount\":1},"
            + "{\"CoyID\":\"C02\",\"CoyName\":\"South\",\"PendingInvoiceCount\":5,\"FinalizeInvoiceCount\":3}]";

        /// <summary>
        /// The answers are registered before navigating because the start view model makes its
        /// calls during OnNavigatedTo. The voucher list also names C09, which has no count row, so
        /// the merge has to leave it out.
        /// </summary>
        private static async Task<EntityP2PDashboardStartViewModel> Open(ModuleHost host)
        {
            host.Answer("GetEntityInvoiceOverviewCount", Counts)
                .Answer("GetEntityGeneralLedgerAwaitingApprovalVoucherList", "[{\"CoyId\":\"C02\",\"VoucherCount\":4},{\"CoyId\":\"C09\",\"VoucherCount\":7}]")
                .Answer("GetEntityInvoiceComparatorSummary", "{\"ComparatorAgedLimit\":45}");
            var start = new EntityP2PDashboardStartViewModel();
            start.HookContext(new NavigationContext("EntityP2PDashboard", "EntityP2PDashboardStartView"));
            await start.OnNavigatedTo(null);
            // The company rows can arrive after OnNavigatedTo returns, so Open hands back the view
            // model only once at least one row is present.
            await ModuleHost.Until(() => start.VesselInvoiceSummaryCount != null && start.VesselInvoiceSummaryCount.Any());
            return start;
        }

        [Fact]
        public async Task TheDashboardListsEachCompanysCountsWithItsAwaitingVouchersAndTheirTotalsForUrgentTasks()
        {
            using (var host = new ModuleHost())
            {
                var start = await Open(host);
                // The totals are summed once the merged rows are in.
                await ModuleHost.Until(() => start.AllInvoicesSummaryCount?.VesselInvoicePieChartCountSummary != null);

                var request = JObject.Parse(host.BodyOf("GetEntityInvoiceOverviewCount"));
                // With no company type chosen yet, the overview request carries priority type 1.
                Assert.Equal(1, (int?)request["CompanyPriorityType"]);
                // The comparator summary request goes without an Identifier, and its aged limit of
                // 45 is kept as returned.
                Assert.Null((string)JObject.Parse(host.BodyOf("GetEntityInvoiceComparatorSummary"))["Identifier"]);
                Assert.Equal(45, start.ComparatorInvoiceSummary.ComparatorAgedLimit);
                // Rows keep the order the server gave: C01, then C02.
                Assert.Equal(new[] { "C01", "C02" }, start.VesselInvoiceSummaryCount.Select(c => c.CoyID));
                // Awaiting vouchers are matched by company id. C02 takes its count of 4, C01 has
                // no voucher row and shows 0, and C09's 7 is dropped because no company row
                // carries it.
                Assert.Equal(new[] { 0, 4 }, start.VesselInvoiceSummaryCount.Select(c => c.JournalAwaitingApproval));
                // Totals are summed over the rows: pending 2 + 5 = 7, and finalise 0 + 3 = 3
                // because C01 has none.
                Assert.Equal(7, start.AllInvoicesSummaryCount.PendingInvoiceCount);
                Assert.Equal(3, start.AllInvoicesSummaryCount.FinalizeInvoiceCount);
                // The pie chart's Pending slice carries the same total of 7.
                Assert.Equal(7, start.AllInvoicesSummaryCount.VesselInvoicePieChartCountSummary.Single(p => p.Description == "Pending").ValueData);
            }
        }

        [Fact]
        public async Task ChoosingAllReloadsWithoutAPriorityAndNoCountsClearTheTotals()
        {
            using (var host = new ModuleHost())
            {
                var start = await Open(host);
                // Re-answering with an empty array before the selection makes the reload return no
                // companies.
                host.Answer("GetEntityInvoiceOverviewCount", "[]");

                start.SelectedCompanyType = start.CompanyTypes.Single(c => c.Description == "All");
                // An empty answer leaves the row collection null rather than empty, and that null
                // is what the wait watches for.
                await ModuleHost.Until(() => start.VesselInvoiceSummaryCount == null);

                // Choosing All sends no priority type at all.
                Assert.Null((int?)JObject.Parse(host.BodyOf("GetEntityInvoiceOverviewCount"))["CompanyPriorityType"]);
                // With no rows, the totals object is cleared rather than zeroed.
                Assert.Null(start.AllInvoicesSummaryCount);
            }
        }

        [Fact]
        public async Task ACountOpensThatCompanysInvoicesOfItsStatusesAndASecondClickClosesThem()
        {
            using (var host = new ModuleHost())
            {
                var start = await Open(host);
                // Index 1 is C02, "South", in the order the counts were answered.
                var south = start.VesselInvoiceSummaryCount[1];
                host.Answer("GetEntityInvoiceDetailsByStatus", "[{\"CoyId\":\"C02\",\"InvoiceVoucherNumber\":\"V1\"},{\"CoyId\":\"C02\",\"InvoiceVoucherNumber\":\"V2\"}]");

                // The command takes a two-item list: first the clicked landing enum, then the
                // company row it belongs to.
                start.GetInvoiceDetailsCommand.Execute(new List<object> { OverviewLandingPageEnum.FinalisePayment, south });
                await ModuleHost.Until(() => start.ListTotalCount == 2);

                var request = JObject.Parse(host.BodyOf("GetEntityInvoiceDetailsByStatus"));
                Assert.Equal("C02", (string)request["CoyId"]);
                // FinalisePayment asks for two statuses, FinalisePayment and DiscountedInvoice,
                // sent as their key values joined by a comma. The request is scoped to the clicked
                // company's id.
                Assert.Equal(InvoiceStatus.FinalisePayment.GetKeyValue() + "," + InvoiceStatus.DiscountedInvoice.GetKeyValue(), (string)request["InvoiceStatus"]);
                Assert.Equal("Finalise Payment", start.SelectedItemHeader);
                // The answered rows hold no CoyName, so the name shown comes from the clicked
                // company row.
                Assert.All(start.InvoiceDetails.InvoiceCollection, i => Assert.Equal("South", i.CoyName));

                // The same click a second time toggles the selection off. The checks that follow
                // run with no wait, so closing takes effect at once.
                start.GetInvoiceDetailsCommand.Execute(new List<object> { OverviewLandingPageEnum.FinalisePayment, south });

                Assert.Null(start.SelectedVessel);
                Assert.False(start.IsInvoiceOrGLVoucherCountSelected);
                // Closing resets the list count to 0.
                Assert.Equal(0, start.ListTotalCount);
            }
        }

        [Fact]
        public async Task AnAwaitingVoucherCountListsTheCompanysVouchers()
        {
            using (var host = new ModuleHost())
            {
                var start = await Open(host);
                host.Answer("GetGeneralLedgerAwaitingApprovalVoucherDetails", "[{\"CoyId\":\"C02\",\"GltVoucher\":\"J1\"},{\"CoyId\":\"C02\",\"GltVoucher\":\"J2\"},{\"CoyId\":\"C02\",\"GltVoucher\":\"J3\"}]");

                // The voucher command takes the same two-item list as the invoice command: landing
                // enum, then company row.
                start.GetAwaitingJournalVoucherDetailsCommand.Execute(new List<object> { OverviewLandingPageEnum.AwaitingApproval, start.VesselInvoiceSummaryCount[1] });
                await ModuleHost.Until(() => start.ListTotalCount == 3);

                // Voucher details are fetched with the company id in the query string rather than
                // in a JSON body.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetGeneralLedgerAwaitingApprovalVoucherDetails?coyId=C02"));
                Assert.Equal("Awaiting Approval", start.SelectedItemHeader);
                Assert.Equal(new[] { "J1", "J2", "J3" }, start.GLVoucherDetails.VoucherCollection.Select(v => v.GltVoucher));
            }
        }

        /// <summary>
        /// Builds invoice rows directly, with an overdue threshold of 5 days and today's date as
        /// the base.
        /// </summary>
        [Fact]
        public void AnInvoiceIsOverdueAfterItsDueDateOrElseItsSupplyDateAndAgesByItsSupplyDate()
        {
            using (new ModuleHost())
            {
                // The threshold is read from the module service's global settings, so it must be
                // set before any row is built.
                ServiceLocator.Current.GetInstance<IModuleService>().GlobalSettings.AccountPayableOverdueThreshold = 5;
                var today = DateTime.Today;
                Func<DateTime?, DateTime?, InvoiceDetailsCollectionViewModel> invoice = (supplied, due) =>
                    new InvoiceDetailsCollectionViewModel(new InvoiceDetailsOverviewModel { InvoiceSupplyDate = supplied, InvoiceDueDate = due });

                // With no due date the supply date decides, and an invoice supplied yesterday
                // counts as overdue.
                Assert.Equal(KPI.OverDue, invoice(today.AddDays(-1), null).OverDueStatus);
                // A due date wins over the supply date. Due in 5 days falls within the 5-day
                // threshold and gives Warning. Due in 6 days gives Normal, even though the invoice
                // was supplied 40 days ago.
                Assert.Equal(KPI.Warning, invoice(today.AddDays(-40), today.AddDays(5)).OverDueStatus);
                Assert.Equal(KPI.Normal, invoice(today.AddDays(-40), today.AddDays(6)).OverDueStatus);
                // With neither date the row is Normal.
                Assert.Equal(KPI.Normal, invoice(null, null).OverDueStatus);

                // Aged-days bands by days since supply: up to 29 is LowRisk, 30 to 60 NormalRisk,
                // 61 to 90 Warning, and 91 or more OverDue. Each boundary is checked on both
                // sides.
                Assert.Equal(new[] { "LowRisk", "NormalRisk", "NormalRisk", "Warning", "Warning", "OverDue" },
                    new[] { 29, 30, 60, 61, 90, 91 }.Select(d => invoice(today.AddDays(-d), null).AgedDaysStatus.ToString()));
                // A supply date in the future gives 0 aged days, not a negative count.
                Assert.Equal(0, invoice(today.AddDays(3), null).InvoiceAgedDays);
                Assert.Equal("Aged days > 90 days.", invoice(today.AddDays(-91), null).AgedDaysDescription);
            }
        }

        [Fact]
        public void OnlyUnapprovedAndQueriedInvoicesOpenInCostApprovalAndTheOthersInAccountsPayable()
        {
            using (new ModuleHost())
            {
                // Only the status argument differs between the two rows, and each is expected to
                // show exactly one of the two navigation templates.
                var queried = new EntityInvoiceOverviewDetailViewModel("C02", "South", null, "x", null, InvoiceStatus.Query, "EntityP2PDashboard");
                var posting = new EntityInvoiceOverviewDetailViewModel("C02", "South", null, "x", null, InvoiceStatus.AvailableForPosting, "EntityP2PDashboard");

                Assert.True(queried.IsNavigateToCostApprovalTemplateVisible);
                Assert.False(queried.IsNavigateToAccountsPayableTemplateVisible);
                Assert.True(posting.IsNavigateToAccountsPayableTemplateVisible);
                Assert.False(posting.IsNavigateToCostApprovalTemplateVisible);
            }
        }

        [Fact]
        public async Task ASuppliersDetailsAreShownOnlyWhenTheyHoldAnAddressOrContact()
        {
            using (var host = new ModuleHost())
            {
                // Each call re-answers GetCompanyEntityDetails before running the supplier
                // command. The first wait must therefore finish before the second call replaces
                // that answer.
                Func<string, string, EntityInvoiceOverviewDetailViewModel> supplier = (id, details) =>
                {
                    host.Answer("GetCompanyEntityDetails", details);
                    var invoices = new EntityInvoiceOverviewDetailViewModel("C02", "South", null, "x", null, InvoiceStatus.Query, "EntityP2PDashboard");
                    // The supplier id is passed as the command parameter and sent as the
                    // selectedSupplierId query value.
                    invoices.GetSupplierCommand.Execute(id);
                    return invoices;
                };

                var withAddress = supplier("S1", "{\"CmpName\":\"Acme\",\"CmpTown\":\"Leith\"}");
                await ModuleHost.Until(() => withAddress.SupplierDetail?.CmpTown != null);
                // S2's details hold a name but no town or contact, so the view model keeps no
                // supplier detail at all.
                var withoutAddress = supplier("S2", "{\"CmpName\":\"Acme\"}");
                await ModuleHost.Until(() => withoutAddress.SupplierDetail == null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetCompanyEntityDetails?selectedSupplierId=S1"));
                Assert.Equal("Leith", withAddress.SupplierDetail.CmpTown);
                Assert.Null(withoutAddress.SupplierDetail);
            }
        }
    }
}
