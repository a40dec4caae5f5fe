/*
 * Drives payroll, insurance and ledger view models against a ModuleHost that returns canned JSON
 * for named service calls and records what is sent and which alerts appear. Each test registers
 * its answers first. It then builds the view model with a NavigationContext for its module and
 * view and starts the load. It waits with ModuleHost.Until because the results arrive
 * asynchronously. Assertions read the view model's lists, colours or menu entries, and in one test
 * the recorded request body parsed with JObject. Every host lives in a using block, so its answers
 * and records end with the test.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.Insurance.ViewModel.Start.Links;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Payroll and ledger screens: a crew's pay summary sorts its transactions into its lists by
    /// their pay attribute, a claim's linked invoices show their status colours, a consolidated listing of
    /// closed transactions offers to open them, and a vessel sales ledger's receipts search offers the
    /// settled status. Each stopped at a key read as a number, or compared a key that was the
    /// member's name. (The general ledger's upload lookups go through the document service, whose client
    /// names a PresentationCore type, so they run only where WPF does.)
    /// </summary>
    public class PayrollLedgerKeyTests
    {
        [Fact]
        public async Task ACrewsPaySummaryListsItsEarningsDeductionsExpensesAndContributions()
        {
            using (var host = new ModuleHost())
            {
                // The four transactions carry pay attribute values 6, 0, 4 and 3; the assertions
                // below expect one in each of additional earnings, deductions, expenses and
                // contributions, so a value routed to the wrong list fails the test.
                host.Answer("GetPayrollCrewTransactionById", "["
                    + "{\"PayScaleItemPayAttribute\":6,\"TransactionName\":\"Bonus\",\"PayscaleId\":\"B1\",\"Cost\":50},"
                    + "{\"PayScaleItemPayAttribute\":0,\"TransactionName\":\"Allotment\",\"PayscaleId\":\"D1\",\"Cost\":20},"
                    + "{\"PayScaleItemPayAttribute\":4,\"TransactionName\":\"Taxi\",\"PayscaleId\":\"E1\",\"Cost\":7},"
                    + "{\"PayScaleItemPayAttribute\":3,\"TransactionName\":\"Pension\",\"PayscaleId\":\"C1\",\"Cost\":12}]");
                var summary = new CrewSummaryStartViewModel();
                // The context is hooked before OnNavigatedTo, the same order every navigated view
                // model in these tests follows.
                summary.HookContext(new NavigationContext("GrossPayroll", "CrewSummaryStartView"));
                // The navigation keys carry the period, the crew and the client; the crew id given
                // here is the one the request body is checked for at the end.
                await summary.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "PayRollPeriodDate", new PayrollPeriodHeader { PayId = "P1" } },
                    { "CrewDetail", new PayrollCrewSummaryResponse { CrewId = "CR1", PpcId = "PPC1" } },
                    { "ClientDetail", new ClientSetUpResponse { ClientIdentifier = "CL1", VesselIdentifier = "V1" } },
                });
                // Only ContributionList is awaited; the other three lists are read straight after,
                // so they are expected to be filled no later than it.
                await ModuleHost.Until(() => summary.ContributionList != null);

                Assert.Equal(new[] { "Bonus" }, summary.AdditionalEarningList.Select(t => t.PayScaleItemName));
                Assert.Equal(new[] { "Allotment" }, summary.DeductionList.Select(t => t.PayScaleItemName));
                Assert.Equal(new[] { "Taxi" }, summary.ExpenseList.Select(t => t.PayScaleItemName));
                // Contribution rows are checked by TransactionName, not by PayScaleItemName as the
                // other three lists are.
                Assert.Equal(new[] { "Pension" }, summary.ContributionList.Select(t => t.TransactionName));
                Assert.Equal("CR1", (string)JObject.Parse(host.BodyOf("GetPayrollCrewTransactionById"))["CrewId"]);
            }
        }

        [Fact]
        public async Task AClaimsLinkedInvoicesShowGreenWhenAvailableForPostingAndRedWhenDisputed()
        {
            using (var host = new ModuleHost())
            {
                // Invoice status 10 is expected to show green and status 6 red; both rows share
                // category 0.
                host.Answer("GetInvoiceListByAuxAndCoy", "["
                    + "{\"Category\":0,\"VoucherNo\":\"IV1\",\"InvoiceStatus\":10},"
                    + "{\"Category\":0,\"VoucherNo\":\"IV2\",\"InvoiceStatus\":6}]");
                var context = new NavigationContext("Insurance", "InsuranceStartView");
                var links = new LinkTabItemViewModel(context, null);
                // Refreshing the links tab with a claim view model is what starts the invoice
                // lookup.
                links.NavigateRefresh(new InsuranceClaimViewModel(new InsuranceClaim { Id = "CL1", VesId = "V1", CoyId = "C1", NumberAux = "AUX1" }, context));
                // The null-conditional chain covers the moments before the expander and its
                // invoice list exist.
                await ModuleHost.Until(() => links.ProcessedInvoiceExpander?.Invoices?.Count == 2);

                var invoices = links.ProcessedInvoiceExpander.Invoices;
                Assert.Equal(new[] { "IV1", "IV2" }, invoices.Select(i => i.VoucherNo));
                Assert.Equal(KPI.Green, invoices[0].InvoiceStatusColor);
                Assert.Equal(KPI.Red, invoices[1].InvoiceStatusColor);
            }
        }

        [Fact]
        public async Task AConsolidatedListingOfClosedTransactionsOffersToOpenTheSelectedOne()
        {
            using (var host = new ModuleHost())
            {
                // A single-row page with one record in total, so the list is expected to hold
                // exactly one item.
                host.Answer("GetTransactionConsDetails", "{\"Result\":[{\"GltId\":\"T1\",\"CoyId\":\"C1\",\"CurId\":\"USD\",\"GltAmountBase\":40}],"
                    + "\"PageNumber\":1,\"PageSize\":1,\"RequestedPageSize\":20,\"TotalPages\":1,\"TotalRecords\":1}");
                // The consolidated transaction tab's search with its state filter on Closed, as the tab sends it.
                var request = new TransactionConsDetailRequest { AccountCode = "1000", CoyId = "C1", TransactionState = 0 };
                var list = new TransactionConsListCollectionViewModel(new NavigationContext("Ledger", "TransactionConsolidatedTabView"), request);
                // Refresh starts the paged load against the answer above; the count is awaited
                // because the rows arrive asynchronously.
                list.Refresh();
                await ModuleHost.Until(() => list.Count() == 1);

                // Handing the selection in as a collection is what builds the transaction context
                // menu, which is expected to offer only Open for a closed transaction.
                list.SelectedItemsChanged(new ObservableCollection<TransactionConsWrapperViewModel> { list.First() });

                Assert.Equal(new[] { "Open" }, list.TransactionContextMenu.Select(m => m.Label));
            }
        }

        [Fact]
        public async Task AVesselSalesLedgersReceiptsSearchOffersTheSettledStatusOnly()
        {
            using (var host = new ModuleHost())
            {
                // Two status codes, 30 and 68, come back; with the receipts category chosen, only
                // the one described as Settled is expected to remain.
                host.Answer("GetInvoiceLedgerStatusCode", "[{\"StatusCode\":30,\"StatusDescription\":\"Paid\"},{\"StatusCode\":68,\"StatusDescription\":\"Settled\"}]");
                var search = new VesselSalesLedgerSearchRequestViewModel(new NavigationContext("Ledger", "VesselSalesLedgerStartView"), "C1", "CH1");
                // The category is chosen before the command runs, so the loaded statuses are
                // filtered for receipts.
                search.SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.InvoiceReceipts;

                search.ShowClientInvoiceStatusDetailsCommand.Execute(null);
                await ModuleHost.Until(() => search.SelectedclientInvoiceStatusCategoryList != null);

                Assert.Equal(new[] { "Settled" }, search.SelectedclientInvoiceStatusCategoryList.Select(s => s.StatusDescription));
            }
        }
    }
}
