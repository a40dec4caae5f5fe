/*
 * Checks, module by module, that each navigation method shows the view it names and hands it the
 * parameter shape its view model expects. Each view opens either as a dialog, recorded in
 * host.Dialogs, or as a shell tab, recorded in the list UseShell returns. Each test creates a
 * ModuleHost and registers object-typed views through the service locator. It then calls
 * navigation methods and compares the recorded view names and parameters in call order. Where a
 * view model is at hand, the recorded parameter is replayed into it, which proves the keys match
 * on both ends. Each test ends by asserting that no alert was raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BatchProcessing;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The navigation of sales invoicing (028), invoicing (039) and ledger (040) opens the view each
    /// method names, as the part's ModuleInit registers it, with the parameter its view model reads.
    /// </summary>
    public class NavigationSalesInvoicingInvoicingLedgerTests
    {
        /// <summary>
        /// Registers the views as the part's ModuleInit does (the view types need WPF) and returns the start's navigation.
        /// </summary>
        private static IModuleNavigationService Register(string module, params string[] viewNames)
        {
            // Resolves from ServiceLocator.Current, so each test creates its ModuleHost before
            // calling Register.
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            // The module is registered first and its views after it. Every name in viewNames goes
            // under that module with object as the view type.
            views.RegisterModule(new ModuleInfo(module, null));
            foreach (var viewName in viewNames)
            {
                views.RegisterView<object>(module, viewName);
            }

            // Resolved after registration; callers take the module's own facade (SalesInvoicing,
            // Invoicing or Ledger) from the returned service.
            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }

        /// <summary>
        /// Fails the test unless the recorded parameter is exactly a Dictionary&lt;string,
        /// object&gt;; otherwise returns it typed so keys can be indexed directly.
        /// </summary>
        private static Dictionary<string, object> Keyed(object parameter) => Assert.IsType<Dictionary<string, object>>(parameter);

        [Fact]
        public async Task SalesInvoicingOpensItsDialogsAndTabsWithTheValuesTheirViewModelsRead()
        {
            using (var host = new ModuleHost())
            {
                // One batch row is stubbed, with 2 of 3 invoices successful, so BatchList below
                // holds exactly one entry and Single() succeeds.
                host.Answer("GetInvoiceTaskBatchByCoyId", "[{\"BatchId\":\"B1\",\"BatchStatus\":\"Completed\",\"SuccessfulInvoiceCount\":2,\"TotalInvoiceCount\":3}]");
                var navigation = Register("SalesInvoicing", "BatchProcessingDialogView", "BatchProcessingSummaryDialogView", "SalesInvoiceMainDialogView",
                    "EntitySalesInvoiceMainDialogView", "CopyEditInvoiceNavigationView", "CopyEditMasterInvoiceView", "ReasonForReverseAndCreditNoteDialogView",
                    "IssueInvoiceSummaryDialogView", "AddEntitySalesOrderLinesNavigationView", "CreateEntitySalesInvoiceMemoDialogView", "EntitySearchSalesQuotesAndOrderStartView").SalesInvoicing;
                // opened collects each tab navigation as a pair: Item1 is the "Module/View" name
                // and Item2 is the parameter.
                var opened = host.UseShell();
                // The calling view's context, shared by every dialog navigation in this test.
                var context = new NavigationContext("SalesInvoicing", "InvoiceOperationsNavigationView");

                // Issue batch processing: the dialog reads its company, and a batch row opens that batch's summary.
                navigation.BatchProcessingDialog(context, "Alpha Shipping", "C1");
                // Dialogs are recorded as "Module/View" strings in the order they were shown.
                Assert.Equal("SalesInvoicing/BatchProcessingDialogView", host.Dialogs.Shown.Last());
                var batches = new BatchProcessingDialogViewModel();
                batches.HookContext(new NavigationContext("SalesInvoicing", "BatchProcessingDialogView"));
                // The dialog's recorded parameter is replayed into a fresh view model. It must
                // yield the company id and name, and the batch query body must carry the id C1.
                await batches.OnNavigatedTo(host.Dialogs.ShownParameters.Last());
                Assert.Equal("C1", batches.AccountingCompanyID);
                Assert.Equal("Alpha Shipping", batches.AccountingCompanyName);
                Assert.Contains("C1", host.BodyOf("GetInvoiceTaskBatchByCoyId"));
                // Running the command on the single row opens the summary with that very row
                // object, which is why Assert.Same is used instead of Equal.
                batches.ShowIssueSummaryCommand.Execute(batches.BatchList.Single());
                Assert.Equal("SalesInvoicing/BatchProcessingSummaryDialogView", host.Dialogs.Shown.Last());
                Assert.Same(batches.BatchList.Single(), host.Dialogs.ShownParameters.Last());

                // Invoice details, the entity invoice, the reverse and credit note reason and the status change failures.
                var row = new object();
                // The caller's dictionary holds the selected row under SelectedInvoices; the
                // dialog's parameter must carry that same object.
                navigation.SalesInvoiceDetailsDialog(context, new Dictionary<string, object> { { "SelectedInvoices", row } });
                navigation.EntitySalesInvoiceDetailsDialog(context, "I1", "C1", true);
                navigation.CreateReverseAndCreditNoteDialog(context, "I1", "N1", "V1", "Customer", true, false, row);
                var failures = new Dictionary<string, List<string>> { { "I2", new List<string> { "No rate" } } };
                // The overload taking a failure map and an action opens
                // IssueInvoiceSummaryDialogView. The overload taking a dictionary, on the next
                // line, opens AddEntitySalesOrderLinesNavigationView instead.
                navigation.NavigateStatusChangeSummaryDialogView(context, failures, TemporaryInvoiceHeaderAttribute.Requested);
                navigation.NavigateStatusChangeSummaryDialogView(context, new Dictionary<string, object> { { "OrderNumber", "O1" } });
                navigation.CreateEntitySalesMemoDialog(context, "I1", null, true);
                // Skip(2) drops the two batch dialogs. What remains are the six dialogs opened by
                // the six calls above, in the same order.
                Assert.Equal(new[] { "SalesInvoicing/SalesInvoiceMainDialogView", "SalesInvoicing/EntitySalesInvoiceMainDialogView", "SalesInvoicing/ReasonForReverseAndCreditNoteDialogView",
                    "SalesInvoicing/IssueInvoiceSummaryDialogView", "SalesInvoicing/AddEntitySalesOrderLinesNavigationView", "SalesInvoicing/CreateEntitySalesInvoiceMemoDialogView" }, host.Dialogs.Shown.Skip(2));
                // Each of those six parameters must be a keyed dictionary, and shown[i] lines up
                // with the i-th call; for example, shown[3] comes from the failure-map overload.
                var shown = host.Dialogs.ShownParameters.Skip(2).Select(Keyed).ToList();
                Assert.Same(row, shown[0]["SelectedInvoices"]);
                // The three positional arguments come back as InvoiceId, AccountingCompanyId and
                // AllowToCreateOrReplyToMemo, in that order.
                Assert.Equal(new object[] { "I1", "C1", true }, new[] { shown[1]["InvoiceId"], shown[1]["AccountingCompanyId"], shown[1]["AllowToCreateOrReplyToMemo"] });
                // The seven arguments of CreateReverseAndCreditNoteDialog map one to one onto
                // these keys, so the row object ends up under SalesInvoiceCompanyPreview.
                Assert.Equal(new object[] { "I1", "N1", "V1", "Customer", true, false, row }, new[] { "SelectedInvoiceId", "SelectedInvoiceNo", "SelectedVoucherNo", "SelectedCustomerName", "IsMultiPartInvoice", "IsPartialReverse", "SalesInvoiceCompanyPreview" }.Select(k => shown[2][k]));
                // The failure map passes through as the same instance, and the status under
                // ActionToPerform.
                Assert.Same(failures, shown[3]["ResponseList"]);
                Assert.Equal(TemporaryInvoiceHeaderAttribute.Requested, shown[3]["ActionToPerform"]);
                Assert.Equal("O1", shown[4]["OrderNumber"]);
                // The true passed to CreateEntitySalesMemoDialog is read back as IsRejectInvoice.
                Assert.Equal(true, shown[5]["IsRejectInvoice"]);

                // Editing an invoice and copying a master invoice open tabs; searching from the sales orders opens the order search.
                var edit = new Dictionary<string, object> { { "InvoiceId", "I1" }, { "IsCopyInvoice", false } };
                // The edit tab must receive this dictionary itself, as the Assert.Same below
                // checks.
                navigation.NavigateToEditInvoiceTab("I1", "C1", edit);
                navigation.NavigateToCopyMasterInvoiceTab("I3", "C1", "H1", "Alpha Shipping", "S1", "USD", 2);
                navigation.SalesOrderNavigateInvoiceSearch();
                // These three calls open tabs, so they appear only in opened, in call order, and
                // never among the dialogs.
                Assert.Equal(new[] { "SalesInvoicing/CopyEditInvoiceNavigationView", "SalesInvoicing/CopyEditMasterInvoiceView", "SalesInvoicing/EntitySearchSalesQuotesAndOrderStartView" }, opened.Select(o => o.Item1));
                Assert.Same(edit, opened[0].Item2);
                var copy = Keyed(opened[1].Item2);
                // The copy tab builds its own dictionary from the positional arguments.
                // IsCopyInvoice comes out true although no argument names it, and the trailing 2
                // is not among the keys checked.
                Assert.Equal(new object[] { "I3", "C1", "H1", "Alpha Shipping", "S1", "USD", true }, new[] { "InvoiceId", "AccountingCompanyId", "ChartHeaderId", "AccountingCompanyName", "SupplierCompanyId", "BaseCurrency", "IsCopyInvoice" }.Select(k => copy[k]));
                // An alert raised by any step above fails the test.
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task InvoicingOpensTheNonPOEditAndTheVesselCostApprovalWithTheValuesTheirViewModelsRead()
        {
            using (var host = new ModuleHost())
            {
                // Only the four Invoicing views this test navigates to are registered.
                var navigation = Register("Invoicing", "EditNonPOInvoiceDialogView", "VesselInvoiceManagementMainView", "EditEntityComparatorInvoiceView", "EntityAddEditRechargeLinesDialogView").Invoicing;
                var opened = host.UseShell();
                var context = new NavigationContext("Invoicing", "VesselInvoiceManagementMainView");

                // Editing a non-PO invoice from the cost approval tree.
                navigation.InvoicingNavigateEditInvoice(context, "C1", "V1", "N1", InvoiceApprovalStatus.AwaitingApproval, false, false, true, "E1");
                // Single() also proves that the edit call opened exactly one dialog.
                Assert.Equal("Invoicing/EditNonPOInvoiceDialogView", host.Dialogs.Shown.Single());
                var edit = Keyed(host.Dialogs.ShownParameters.Single());
                // The eight positional arguments come back under these eight keys, in order, with
                // the approval status kept as the enum value.
                Assert.Equal(new object[] { "C1", "V1", "N1", InvoiceApprovalStatus.AwaitingApproval, false, false, true, "E1" },
                    new[] { "CoyId", "VoucherNumber", "InvoiceNumber", "InvoiceApprovalStatus", "IsCopyToCreditNote", "IsCalledForEntitynvoiceManagement", "IsInvoiceCreatedInInvoiceApproval", "EttId" }.Select(k => edit[k]));

                // The cost approval of a vessel from the overview, and plainly from the module.
                var vessel = new object();
                var statuses = new List<InvoiceApprovalStatus> { InvoiceApprovalStatus.AwaitingApproval };
                // The overview call passes a vessel object, a status list and the CostApproval
                // type; all of them must arrive unchanged under the keys checked below.
                navigation.InvoicingNavigateInvoiceManagement(vessel, "V1", statuses, true, false, AwaitingApprovalInvoiceTypeEnum.CostApproval);
                // Called without the invoice-type argument, so this tab's parameter has only five
                // keys, as checked further down.
                navigation.InvoicingNavigateInvoiceManagement(null, null, null, false, false);
                // Both calls open the same tab view, and neither is shown as a dialog.
                Assert.Equal(new[] { "Invoicing/VesselInvoiceManagementMainView", "Invoicing/VesselInvoiceManagementMainView" }, opened.Select(o => o.Item1));
                var overview = Keyed(opened[0].Item2);
                Assert.Equal(new object[] { vessel, "V1", statuses, true, false, AwaitingApprovalInvoiceTypeEnum.CostApproval },
                    new[] { "VesselDetails", "Invoice", "InvoiceApprovalStatus", "ShowAgedInvoices", "ShowAllDepartments", "AwaitingInvoiceApprovalType" }.Select(k => overview[k]));
                // Keys are compared as a sequence, so both the set and the order of keys must
                // match; AwaitingInvoiceApprovalType must be absent.
                Assert.Equal(new[] { "VesselDetails", "Invoice", "InvoiceApprovalStatus", "ShowAgedInvoices", "ShowAllDepartments" }, Keyed(opened[1].Item2).Keys);

                // Editing a comparator invoice, and the recharge of an entity invoice line, which its dialog reads.
                Action<string> refresh = id => { };
                // The refresh callback must arrive as the same delegate under Action, beside the
                // invoice and company ids.
                navigation.NavigateToEditEntityComparatorInvoice(context, "E2", "C2", refresh);
                var comparator = Keyed(host.Dialogs.ShownParameters.Last());
                Assert.Equal(new object[] { "E2", "C2", refresh }, new[] { "InvoiceId", "AccountingCompanyId", "Action" }.Select(k => comparator[k]));
                // Called with empty ids and true. The check below only needs the dialog's view
                // model to accept the parameter and report AllowRecharge true.
                navigation.EntityAddEditRechargeLinesDialogView(context, string.Empty, string.Empty, true, "CUST1");
                Assert.Equal("Invoicing/EntityAddEditRechargeLinesDialogView", host.Dialogs.Shown.Last());
                var recharge = new EntityAddEditRechargeLinesDialogViewModel();
                recharge.HookContext(new NavigationContext("Invoicing", "EntityAddEditRechargeLinesDialogView"));
                // Feeds the recorded parameter to a fresh view model hooked to the recharge
                // dialog's context, exactly as the shell would.
                await recharge.OnNavigatedTo(host.Dialogs.ShownParameters.Last());
                Assert.True(recharge.AllowRecharge);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task LedgerOpensTheTransactionEditTheAuxDrillDownAndPostingABankFileWithTheValuesTheirViewModelsRead()
        {
            using (var host = new ModuleHost())
            {
                // Seven Ledger views are registered; this test navigates to each of them.
                var navigation = Register("Ledger", "TransactionEditView", "TransactionListDialogView", "EntityTransactionListDialogView", "PostToLedgerDialogView",
                    "EntityGLTransactionModifyAllAuxView", "EntityLedgerSearchVoucherTransactionNavigationView", "PrepaymentsConsolidatedDialogView").Ledger;
                var opened = host.UseShell();
                var context = new NavigationContext("Ledger", "LedgerStartMainView");

                // Editing a transaction and drilling down from an aux balance.
                var transaction = new object();
                var company = new object();
                Action saved = () => { };
                // The transaction, the callback and the company details are plain objects, so the
                // checks below compare them by identity through the dictionary.
                navigation.TransactionEditDialogueView(context, transaction, saved, true, AccountingCompanyType.Vessel, false, company);
                // A request carrying only CoyId is enough, because the list dialogs pass it
                // through untouched.
                var aux = new AuxDetailRequest { CoyId = "C1" };
                var selectedAux = new object();
                navigation.TransactionListDialogView(context, selectedAux, aux, "Crew wages");
                navigation.EntityTransactionListDialogView(context, selectedAux, aux, "Crew wages", "G");
                // All three calls open dialogs, recorded in call order, and no tab is opened by
                // them.
                Assert.Equal(new[] { "Ledger/TransactionEditView", "Ledger/TransactionListDialogView", "Ledger/EntityTransactionListDialogView" }, host.Dialogs.Shown);
                var edit = Keyed(host.Dialogs.ShownParameters[0]);
                // The six arguments map onto these keys, some of which are lower-case; the view
                // model reads them under exactly these names.
                Assert.Equal(new object[] { transaction, saved, true, AccountingCompanyType.Vessel, false, company },
                    new[] { "transaction", "saveExecutedAction", "canEdit", "coyType", "isJournalType", "AccountingCompanyDetails" }.Select(k => edit[k]));
                var entityList = Keyed(host.Dialogs.ShownParameters[2]);
                // The entity variant adds AccountType from its fifth argument, "G".
                Assert.Equal(new object[] { selectedAux, aux, "Crew wages", "G" }, new[] { "SelectedAux", "AuxDetailRequest", "AccountDescription", "AccountType" }.Select(k => entityList[k]));
                // The plain list dialog carries only three keys, and it has no AccountType.
                Assert.Equal(new[] { "SelectedAux", "AuxDetailRequest", "AccountDescription" }, Keyed(host.Dialogs.ShownParameters[1]).Keys);

                // Modifying every aux of a transaction reads text values; the consolidated prepayments read the company as text.
                navigation.NavigateEntityGLTransactionModifyAllAuxDialog(context, "T1", "A1", "Crew wages", "C1");
                // This dialog's parameter is a string-valued dictionary, so Keyed would fail here
                // and IsType<Dictionary<string, string>> is used instead.
                var modify = Assert.IsType<Dictionary<string, string>>(host.Dialogs.ShownParameters.Last());
                Assert.Equal(new[] { "T1", "A1", "Crew wages", "C1" }, new[] { "transactionId", "accountId", "AccountDescription", "coyId" }.Select(k => modify[k]));
                // The caller passes an object-valued dictionary, yet the dialog receives a
                // string-valued one still holding "C1" under CoyId.
                navigation.PrepamentsConsolidatedDialogView(context, new Dictionary<string, object> { { "CoyId", "C1" } });
                Assert.Equal("C1", Assert.IsType<Dictionary<string, string>>(host.Dialogs.ShownParameters.Last())["CoyId"]);

                // Posting a bank file: the dialog reads the file's reference.
                navigation.NavigatePostToLedgerDialogView(context, "BF1", new Action<string, string>((reference, voucher) => { }));
                Assert.Equal("Ledger/PostToLedgerDialogView", host.Dialogs.Shown.Last());
                var post = new PostToLedgerDialogViewModel();
                post.HookContext(new NavigationContext("Ledger", "PostToLedgerDialogView"));
                // Replaying the recorded parameter, the view model must expose the bank file
                // reference passed in, under its BankFileReferance property.
                await post.OnNavigatedTo(host.Dialogs.ShownParameters.Last());
                Assert.Equal("BF1", post.BankFileReferance);

                // Searching the vouchers of an entity opens its search with the company the side list selects.
                navigation.OpenSearchVoucherTransactionDetail("C1", true);
                // The search opens as the only tab in this test. Its parameter is the bare company
                // id string, not a dictionary.
                Assert.Equal("Ledger/EntityLedgerSearchVoucherTransactionNavigationView", opened.Single().Item1);
                Assert.Equal("C1", opened.Single().Item2);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }
    }
}
