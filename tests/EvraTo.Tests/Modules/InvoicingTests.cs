/*
 * Exercises the invoicing view models by driving them the way the screens do and checking both the
 * service calls they make and the alerts they raise. Each test opens a ModuleHost, registers
 * canned replies by route name with Answer, attaches a view model with HookContext, starts it with
 * OnNavigatedTo and then runs its commands. Results are read back with BodyOf, which gives the
 * body last sent to a route, with Requests, which lists every path and query, and with
 * Dialogs.Alerts, which holds the user-facing messages in order. Commands finish asynchronously,
 * so ModuleHost.Until waits for a visible effect, such as a callback flag or a new alert, before
 * anything is asserted. Helper methods build a dialog in a set state so that paired tests share
 * their setup and differ only in the replies they register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Lookups;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 039: invoicing: the entity invoice comparator and its authorise and dispute dialogs, and the
    /// disputes of non-PO invoices.
    /// </summary>
    public class InvoicingTests
    {
        /// <summary>
        /// Two rows from the same accounting company, so a refresh can land on the second row (E2)
        /// or fall back to the first (E1), and the selection tests can tell the two cases apart.
        /// </summary>
        private const string ComparatorRows = "[{\"EicId\":\"E1\",\"AccountingCompanyId\":\"C01\",\"OrderNumber\":\"O1\",\"InvoiceNumber\":\"INV1\"},"
            + "{\"EicId\":\"E2\",\"AccountingCompanyId\":\"C01\",\"OrderNumber\":\"O2\",\"InvoiceNumber\":\"INV2\"}]";

        /// <summary>
        /// Builds a comparator list loaded with ComparatorRows and with E2 selected. The caller's
        /// filter runs before the first refresh, so the list request sent to the service already
        /// carries those filter values.
        /// </summary>
        private static async Task<EntityInvoiceComparatorCollectionViewModel> Comparator(ModuleHost host, Action<EntityInvoiceComparatorCollectionViewModel> filter)
        {
            // The reply must be registered before RefreshWithSelection runs, because that call
            // fetches the rows straight away.
            host.Answer("GetEntityInvoiceComparatorList", ComparatorRows);
            var list = new EntityInvoiceComparatorCollectionViewModel(new NavigationContext("Invoicing", "EntityInvoiceComparatorNavigationView"));
            // Applying the filter after the refresh would leave the first request without it, and
            // the first test reads the filters back from that request body.
            filter(list);
            list.RefreshWithSelection("E2");
            // RefreshWithSelection returns before the rows arrive, so returning without this wait
            // would hand back a list whose SelectedItem is still null.
            await ModuleHost.Until(() => list.SelectedItem != null);
            return list;
        }

        [Fact]
        public async Task TheComparatorListsACompanysInvoicesUnderItsFiltersWithTheAskedForInvoiceSelected()
        {
            using (var host = new ModuleHost())
            {
                // Sets one company, a single status and the aged-only flag, and the request
                // assertions below check each of the three.
                var list = await Comparator(host, l =>
                {
                    l.AccountingCompanyId = "C01";
                    l.InvoiceStatus = EntityInvoiceComparatorStatus.PendingForAuthorisation;
                    l.ShowAgedInvoiceOnly = true;
                });

                // BodyOf returns the latest body sent to the route, so this reads the request made
                // by the initial refresh inside the Comparator helper.
                var request = JsonConvert.DeserializeObject<EntityComparatorInvoiceListRequest>(host.BodyOf("GetEntityInvoiceComparatorList"));
                Assert.Equal("C01", request.AccountingCompanyId);
                // Statuses are compared by enum name, so the chosen status is expected to be sent
                // as a one-entry list.
                Assert.Equal(new[] { "PendingForAuthorisation" }, request.SelectedComparatorStatus.Select(c => c.ToString()));
                Assert.True(request.IsFetchAgedInvoices);
                Assert.Equal("E2", list.SelectedItem.EicId);

                // Turning on disputed-only replaces the status list: the next request carries
                // Acknowledged, Disputed and Authorised instead of the PendingForAuthorisation
                // picked earlier.
                list.ShowDisputedInvoiceOnly = true;
                // RefreshAsync is awaited directly, so no Until is needed here, unlike the first
                // load.
                await list.RefreshAsync();

                request = JsonConvert.DeserializeObject<EntityComparatorInvoiceListRequest>(host.BodyOf("GetEntityInvoiceComparatorList"));
                Assert.Equal(new[] { "Acknowledged", "Disputed", "Authorised" }, request.SelectedComparatorStatus.Select(c => c.ToString()));
                Assert.Equal(new[] { "E1", "E2" }, list.Select(i => i.EicId));
                // A plain refresh asks for no particular row, so the selection falls back to the
                // first row, E1, even though E2 was selected before.
                Assert.Equal("E1", list.SelectedItem.EicId);
            }
        }

        [Fact]
        public async Task AnInvoiceNumberAlreadyHeldForTheOrderStopsProcessingAndIsNotCheckedWithoutOne()
        {
            using (var host = new ModuleHost())
            {
                // An empty filter is enough here; only the selected row E2 matters for the
                // existence check.
                var list = await Comparator(host, l => { });
                host.Answer("CheckEntityInvoiceExistsForPO", "true");

                // The call gets the order number, the invoice number, the company and a fourth
                // value. With the service saying the number exists, it returns true and raises an
                // alert naming the invoice.
                Assert.True(await list.CheckIfInvoiceExists("O2", "INV2", "C01", "S1"));
                var check = JObject.Parse(host.BodyOf("CheckEntityInvoiceExistsForPO"));
                // The check body carries the id of the selected row, E2, rather than the order
                // number that was passed in.
                Assert.Equal("E2", (string)check["InvoiceComparatorId"]);
                Assert.Equal("INV2", (string)check["ReferenceNumber"]);
                Assert.Equal("Invoice number: INV2 already exists.", host.Dialogs.Alerts.Single());

                // With no order number the method returns false at once. The single-request
                // assertion below proves that this second call never reached the service.
                Assert.False(await list.CheckIfInvoiceExists(null, "INV2", "C01", "S1"));
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("CheckEntityInvoiceExistsForPO"));
            }
        }

        /// <summary>
        /// Opens the entity authorise-or-dispute dialog for invoice E2. The authorise flag picks
        /// the mode and the title, and the saved callback receives the invoice id that the caller's
        /// list should refresh to.
        /// </summary>
        private static async Task<AuthoriseDisputeEntityInvoiceViewModel> AuthoriseOrDispute(bool authorise, Action<string> saved)
        {
            var dialog = new AuthoriseDisputeEntityInvoiceViewModel();
            // The context must be hooked before OnNavigatedTo, because the tests expect that call
            // to reach the service through it.
            dialog.HookContext(new NavigationContext("Invoicing", "AuthoriseDisputeEntityInvoiceView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { "SelectedInvoice", new EntityInvoiceComparatorDetail { EicId = "E2", InvoiceNumber = "INV2" } },
                { "IsAuthorised", authorise },
                { "SaveAction", saved }
            });
            return dialog;
        }

        [Fact]
        public async Task AuthorisingAComparatorInvoiceSendsTheCommentAndRefreshesTheListAtThatInvoice()
        {
            using (var host = new ModuleHost())
            {
                // The authorise route answers true, which the dialog treats as success and follows
                // with the information alert and the callback.
                host.Answer("AuthoriseEntityComparatorInvoice", "true");
                string refreshedAt = null;
                // The callback stores the id it is given, so the test can both wait on it and
                // check that the list would refresh at E2.
                var dialog = await AuthoriseOrDispute(true, id => refreshedAt = id);

                dialog.Comment = "Prices agreed";
                // Execute starts the save and returns at once; the Until below waits for the
                // callback that ends it.
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                Assert.Equal("Authorise", dialog.Title);
                var request = JObject.Parse(host.BodyOf("AuthoriseEntityComparatorInvoice"));
                Assert.Equal("E2", (string)request["InvoiceComparatorId"]);
                // The free-text comment is sent as Reason, next to the invoice's EicId sent as
                // InvoiceComparatorId.
                Assert.Equal("Prices agreed", (string)request["Reason"]);
                Assert.Equal("E2", refreshedAt);
                Assert.Contains("Information: Invoice authorised successfully.", host.Dialogs.Alerts);
                // In authorise mode the dialog never loads dispute reasons, so that route gets no
                // body at all.
                Assert.Null(host.BodyOf("GetEntityInvoiceDisputeReasons"));
            }
        }

        [Fact]
        public async Task ADisputeNeedsAReasonFromTheListAndSendsIt()
        {
            using (var host = new ModuleHost())
            {
                // One dispute reason is offered, and its DirId and SciId are the values the
                // dispute request must echo back.
                host.Answer("GetEntityInvoiceDisputeReasons", "[{\"DirId\":\"R1\",\"SciId\":3,\"Description\":\"Wrong price\"}]")
                    .Answer("DisputeEntityComparatorInvoice", "{\"Result\":true,\"OperationSuccess\":true}");
                string refreshedAt = null;
                var dialog = await AuthoriseOrDispute(false, id => refreshedAt = id);

                dialog.Comment = "Overcharged";
                // This first save has a comment but no reason picked, so it must send nothing; the
                // assertion on the dispute route below shows that.
                dialog.SaveCommand.Execute(null);

                Assert.Equal("Dispute", dialog.Title);
                Assert.Null(host.BodyOf("DisputeEntityComparatorInvoice"));

                // Picks the only reason loaded during navigation, which is what lets the second
                // save go through.
                dialog.SelectedDisputeInvoiceReason = dialog.DisputeInvoiceReasons.Single();
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                var request = JObject.Parse(host.BodyOf("DisputeEntityComparatorInvoice"));
                // Both identifiers come from the chosen reason, while the typed comment travels as
                // Reason.
                Assert.Equal("R1", (string)request["DirId"]);
                Assert.Equal(3, (int)request["SciId"]);
                Assert.Equal("Overcharged", (string)request["Reason"]);
                Assert.Contains("Information: Invoice disputed successfully.", host.Dialogs.Alerts);
            }
        }

        /// <summary>
        /// Opens a non-PO dispute dialog for header H7 and fills in its comment. The resolve flag
        /// switches between raising a dispute and resolving one, and refresh is the action the
        /// dialog runs after a successful save.
        /// </summary>
        private static async Task<DisputeNonPOInvoiceViewModel> DisputeNonPO(bool resolve, Action refresh)
        {
            var dialog = new DisputeNonPOInvoiceViewModel();
            dialog.HookContext(new NavigationContext("Invoicing", "DisputeNonPOInvoice"));
            // Arguments are read by position: invoice, resolve flag, vessel name, title, a false
            // flag, then the refresh action. Changing the order changes what each one means.
            await dialog.OnNavigatedTo(new object[] { new InvoiceForApproval { InvoiceHeaderId = "H7" }, resolve, "Aurora", "Dispute Invoice - INV7 (C01)", false, refresh });
            // The comment is set after navigation so that it is not overwritten by whatever the
            // navigation sets up.
            dialog.Comments = "Goods short";
            return dialog;
        }

        [Fact]
        public async Task ResolvingANonPODisputeSavesTheReasonAndRefreshesTheInvoices()
        {
            using (var host = new ModuleHost())
            {
                // The combined dispute-or-resolve route answers true, which counts as success.
                host.Answer("DisputeOrResolveDisputeInv", "true");
                var refreshed = false;
                var dialog = await DisputeNonPO(true, () => refreshed = true);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                var request = JObject.Parse(host.BodyOf("DisputeOrResolveDisputeInv"));
                Assert.Equal("H7", (string)request["InvoiceHeaderId"]);
                Assert.Equal("Aurora", (string)request["VesselName"]);
                Assert.Equal("Goods short", (string)request["Reason"]);
                // The resolve flag passed in at position two comes back as IsDisputeResolved in
                // the request.
                Assert.True((bool)request["IsDisputeResolved"]);
                // The title is used exactly as passed in; the dialog does not build it from the
                // invoice.
                Assert.Equal("Dispute Invoice - INV7 (C01)", dialog.Title);
                Assert.Contains("INFORMATION: Invoice dispute resolved successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task ANonPODisputeTheServiceRefusesIsReportedAndTheInvoicesAreLeft()
        {
            using (var host = new ModuleHost())
            {
                // No reply is registered for the dispute route, and the dialog treats that as a
                // refusal.
                var refreshed = false;
                var dialog = await DisputeNonPO(false, () => refreshed = true);

                dialog.SaveCommand.Execute(null);
                // The wait is on an alert rather than on the refresh flag, because on refusal the
                // refresh never runs.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("ERROR: Could not dispute invoice.", host.Dialogs.Alerts.Single());
                // A refused save must leave the caller's invoices as they were, so the refresh
                // action is not run.
                Assert.False(refreshed);
            }
        }

        /// <summary>
        /// Opens the process dialog for comparator invoice I5 at purchase-order stage, using
        /// details as the reply to the detail fetch. Registering the reply inside the helper lets
        /// several dialogs on one host each get their own details.
        /// </summary>
        private static async Task<ProcessInvoiceViewModel> Process(ModuleHost host, string details, Action refresh)
        {
            host.Answer("GetComparatorDetailForProcess", details);
            var dialog = new ProcessInvoiceViewModel();
            dialog.HookContext(new NavigationContext("Invoicing", "ProcessInvoiceView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object> { { "InvoiceId", "I5" }, { "OrderStage", PurchaseOrderStage.PurchaseOrder }, { "Action", refresh } });
            return dialog;
        }

        [Fact]
        public async Task ProcessingAPartInvoiceShowsWhatIsLeftOnTheOrderAndSendsWhetherItIsCleared()
        {
            using (var host = new ModuleHost())
            {
                // The company rate flag is true here; it is later sent back as
                // IsApplicableForAccCompanyRate.
                host.Answer("IsAccountingCompanyRateApplicable", "[{\"CoyId\":\"C01\",\"IsAccCompanyRateApplicable\":true}]")
                    .Answer("ProcessInvoiceFromComparator", "true");
                var refreshed = false;
                var dialog = await Process(host, "{\"AccountingCompanyId\":\"C01\",\"InvoiceDate\":\"2026-03-02T00:00:00\",\"OrderGoodsAmount\":300,\"OrderFreightAmount\":120,"
                    + "\"InvoiceGoodsAmount\":100,\"InvoiceFreightAmount\":80}", () => refreshed = true);

                // The invoice id is passed as a query parameter of the detail fetch, not in a
                // body.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetComparatorDetailForProcess?invoiceId=I5"));
                // Outstanding amounts are order minus invoice: goods 300 - 100 = 200 and freight
                // 120 - 80 = 40.
                Assert.Equal(new[] { 200m, 40m }, new[] { dialog.GoodsAmount, dialog.FreightAmount });
                // A part invoice that is not final lets the user choose to clear the order, but
                // that choice starts off unticked.
                Assert.True(dialog.IsAllowClearOutstanding);
                Assert.False(dialog.IsClearOutstanding);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                var request = JObject.Parse(host.BodyOf("ProcessInvoiceFromComparator"));
                Assert.Equal("I5", (string)request["ComparatorInvoiceId"]);
                // IsPaymentCompleted follows the clear-outstanding choice, which was left false,
                // so the order stays open.
                Assert.False((bool)request["IsPaymentCompleted"]);
                Assert.True((bool)request["IsApplicableForAccCompanyRate"]);
                // The invoice date from the details is sent back unchanged.
                Assert.Equal(new DateTime(2026, 3, 2), (DateTime)request["InvoiceDate"]);
                Assert.Contains("Info: Invoice processed successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AnInvoiceIsNotProcessedWhenItsCompanysRateSettingCannotBeRead()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("ProcessInvoiceFromComparator", "true");
                // No reply is registered for the rate check, so the company's rate setting cannot
                // be read.
                var dialog = await Process(host, "{\"AccountingCompanyId\":\"C01\",\"InvoiceDate\":\"2026-03-02T00:00:00\",\"OrderGoodsAmount\":300,\"InvoiceGoodsAmount\":100}", null);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // The process call is never made when the rate setting is missing, and the single
                // alert explains why.
                Assert.DoesNotContain(host.Requests, r => r.PathAndQuery.Contains("ProcessInvoiceFromComparator"));
                Assert.Contains("could not be read", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task AFinalInvoiceClearsTheOrderAndACreditNoteOrAnInvoiceOverTheLimitNeverDoes()
        {
            using (var host = new ModuleHost())
            {
                // Each call re-registers the detail reply before opening its dialog, so the three
                // dialogs load different details from one host.
                var final = await Process(host, "{\"OrderGoodsAmount\":300,\"InvoiceGoodsAmount\":100,\"IsFinalInvoice\":true}", null);
                // The journal type in this row makes the dialog treat the invoice as a purchase
                // credit note, even though it is also marked final.
                var creditNote = await Process(host, "{\"OrderGoodsAmount\":300,\"JournalType\":277,\"IsFinalInvoice\":true}", null);
                var overLimit = await Process(host, "{\"OrderGoodsAmount\":300,\"IsComparatorLimitExceed\":true}", null);

                // A final invoice clears the order, and the user cannot untick that.
                Assert.True(final.IsClearOutstanding);
                Assert.False(final.IsAllowClearOutstanding);
                // Once cleared, no goods amount is left outstanding on the order, whatever the
                // invoice itself covered.
                Assert.Equal(0m, final.GoodsAmount);
                Assert.True(creditNote.IsPurchaseCreditNotePOSystem);
                // Being a credit note overrides the final flag, so the order is not cleared.
                Assert.False(creditNote.IsClearOutstanding);
                Assert.False(overLimit.IsClearOutstanding);
                // An invoice over the comparator limit neither clears the order nor lets the user
                // choose to.
                Assert.False(overLimit.IsAllowClearOutstanding);
            }
        }

        [Fact]
        public async Task ReroutingSendsOnlyTheInvoicesNotAlreadyInTheChosenDepartment()
        {
            using (var host = new ModuleHost())
            {
                // Two departments are offered; D2 (Engine) is the one the test will pick.
                host.Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]")
                    .Answer("ChangeInvoiceRouting", "true");
                var dialog = new ChangeRoutingDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "ChangeRoutingDialogView"));
                // H1 sits in Deck and H2 already sits in Engine, which is what the filtering below
                // depends on.
                await dialog.OnNavigatedTo(new List<InvoiceForApproval>
                {
                    new InvoiceForApproval { InvoiceHeaderId = "H1", DepartmentName = "Deck" },
                    new InvoiceForApproval { InvoiceHeaderId = "H2", DepartmentName = "Engine" }
                });
                // The department list loads asynchronously after navigation.
                await ModuleHost.Until(() => dialog.DepartmentList != null);

                // With more than one invoice passed in, the title ends in Multi.
                Assert.Equal("Change Routing - Multi", dialog.Title);
                // No department is picked by default, so the user has to choose one.
                Assert.Null(dialog.SelectedDepartmentItem);

                // Index 1 is D2, Engine.
                dialog.SelectedDepartmentItem = dialog.DepartmentList[1];
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var request = JObject.Parse(host.BodyOf("ChangeInvoiceRouting"));
                // H2 is already in Engine, so only H1 is rerouted: 2 invoices in, 1 sent.
                Assert.Equal(new[] { "H1" }, request["InvoiceHeaderIds"].Select(i => (string)i));
                Assert.Equal("D2", (string)request["DepartmentId"]);
                Assert.Equal("INFO: Changed routing successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task DeletingAComparatorInvoiceNotesTheReasonOnTheOrderAndRefreshesTheList()
        {
            using (var host = new ModuleHost())
            {
                // The delete route answers with a Result wrapper set to true, which counts as
                // success.
                host.Answer("DeleteEntityComparatorInvoice", "{\"Result\":true}");
                string refreshedAt = null;
                var dialog = new DeleteEntityComparatorInvoiceViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "DeleteEntityComparatorInvoiceView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedInvoice", new EntityInvoiceComparatorDetail { EicId = "E2", AccountingCompanyId = "C01", OrderNumber = "O2" } },
                    { "SaveAction", new Action<string>(id => refreshedAt = id) }
                });

                dialog.Comment = "Sent twice";
                // The delete runs through DeleteCommand rather than a SaveCommand, and completion
                // is seen through the id callback.
                dialog.DeleteCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                var request = JObject.Parse(host.BodyOf("DeleteEntityComparatorInvoice"));
                Assert.Equal("E2", (string)request["ComparatorInvoiceId"]);
                Assert.Equal("Sent twice", (string)request["Comment"]);
                // Besides the delete, the reason is saved as a memo on the order. The memo body
                // wraps its fields in Item, with the order number from the selected invoice.
                var memo = JObject.Parse(host.BodyOf("SaveEntityMemoOrderNote"))["Item"];
                Assert.Equal("O2", (string)memo["OrderNo"]);
                Assert.Equal("Sent twice", (string)memo["Message"]);
                // The callback gets the deleted invoice's id, so the caller's list can refresh at
                // that position.
                Assert.Equal("E2", refreshedAt);
                Assert.Contains("Info: Invoice deleted successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AnApprovedCashAccountsLogShowsItsAmountsToTwoPlacesAndItsTextAsItIs()
        {
            using (var host = new ModuleHost())
            {
                // One row holds numbers and the other text, so both formatting paths are covered.
                host.Answer("GetOBAuditLogById", "[{\"OldValue\":\"1234.5\",\"NewValue\":\"2000\"},{\"OldValue\":\"Draft\",\"NewValue\":\"Approved\"}]");
                var logs = new CashAccountApprovedLogDetailsViewModel();
                logs.HookContext(new NavigationContext("Invoicing", "CashAccountApprovedLogDetailsView"));
                // The account id, vessel and title come in as named navigation parameters; the
                // title is shown unchanged.
                await logs.OnNavigatedTo(new Dictionary<string, object> { { "SelectedAccountDetails", "OAH1" }, { "VesselId", "V1" }, { "Title", "Cash Account Logs - March" } });
                await ModuleHost.Until(() => logs.CashAccountApprovedLogList != null);

                var request = JObject.Parse(host.BodyOf("GetOBAuditLogById"));
                // The account id is sent wrapped in a one-element OahId array.
                Assert.Equal("OAH1", (string)request["OahId"][0]);
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal("Cash Account Logs - March", logs.Title);
                // Values that parse as numbers are shown with group separators and two decimals,
                // so 1234.5 becomes 1,234.50 and 2000 becomes 2,000.00. Text values such as Draft
                // pass through unchanged.
                Assert.Equal(new[] { "1,234.50", "Draft" }, logs.CashAccountApprovedLogList.Select(l => l.OldValue));
                Assert.Equal(new[] { "2,000.00", "Approved" }, logs.CashAccountApprovedLogList.Select(l => l.NewValue));
            }
        }

        /// <summary>
        /// Opens the PCN edit dialog for recovery R1, picks seafarer X2 with PCN P2 in place of X1
        /// and P1, and starts the save. Callers only have to wait for the outcome.
        /// </summary>
        private static async Task<SeafarerRecoveryEditPcnDialogViewModel> ChangePcn(Action refresh)
        {
            var dialog = new SeafarerRecoveryEditPcnDialogViewModel();
            dialog.HookContext(new NavigationContext("Invoicing", "SeafarerRecoveryEditPcnDialogView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { "SeafarerRecovery", new EntSeafarerRecoveriesDetailsResponse { SeafarerRecoveryId = "R1", CrewId = "X1", CrewPCN = "P1", Account = "A1" } },
                { "RefreshAction", refresh }
            });
            // The lookup's selection is the only source of the new crew id and PCN that the save
            // sends.
            dialog.CrewSeafarerLookup.SelectedItem = new BaseScrollItem<CrewSearchResultViewModel>(
                new CrewSearchResultViewModel(new CrewSearchResult { CrewId = "X2", PersonalCompanyNumber = "P2" }, dialog.NavigationContext, false));
            dialog.SaveCommand.Execute(null);
            return dialog;
        }

        [Fact]
        public async Task ChangingARecoverysPcnReprocessesItForTheChosenSeafarer()
        {
            using (var host = new ModuleHost())
            {
                var refreshed = false;
                // No reply is registered for the save here, and the test still expects the
                // refresh, so a save without a reply is treated as success.
                await ChangePcn(() => refreshed = true);
                await ModuleHost.Until(() => refreshed);

                // The save body is an array; this change sends exactly one entry.
                var request = JArray.Parse(host.BodyOf("SaveOCRSeafarerRecoveryDetails")).Single();
                Assert.Equal("R1", (string)request["SeafarerRecoveryId"]);
                Assert.Equal("X2", (string)request["CrewId"]);
                Assert.Equal("P2", (string)request["CrewPcn"]);
                // Action is sent as the ChangePCN enum's key value rather than its name.
                Assert.Equal(OCRSeafarerRecoveryAction.ChangePCN.GetKeyValue(), (string)request["Action"]);
                Assert.Contains("Info: Pcn changed successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task APcnChangeTheServiceRefusesShowsItsReasonAndLeavesTheList()
        {
            using (var host = new ModuleHost())
            {
                // The reply maps a recovery id to a reason. An entry in it means the save was
                // refused for that recovery, and the reason is shown as a warning.
                host.Answer("SaveOCRSeafarerRecoveryDetails", "{\"R1\":\"Seafarer not on board.\"}");
                var refreshed = false;
                await ChangePcn(() => refreshed = true);
                // The wait looks for a Warning alert specifically, because other alerts may
                // already be present.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any(a => a.StartsWith("Warning")));

                Assert.Contains("Warning: Seafarer not on board.", host.Dialogs.Alerts);
                // A refused change leaves the list unrefreshed.
                Assert.False(refreshed);
            }
        }

        [Fact]
        public async Task AuthorisingAVesselComparatorInvoiceSendsTheCompanysCurrencyWhereItsRateApplies()
        {
            using (var host = new ModuleHost())
            {
                // The company rate applies, so the dialog also fetches the company's basic info to
                // read its currency.
                host.Answer("IsAccountingCompanyRateApplicable", "[{\"CoyId\":\"C01\",\"IsAccCompanyRateApplicable\":true}]")
                    .Answer("GetAccCompanyBasicInfoById", "{\"CoyCurr\":\"EUR\"}")
                    .Answer("AuthoriseComparatorInvoice", "true");
                var refreshed = false;
                var dialog = new AuthoriseDisputeInvoiceViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "AuthoriseDisputeInvoiceView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedInvoiceDetail", new InvoiceComparatorDetail { InvoiceId = "I5", AccountingCompanyId = "C01", InvoiceNumber = "INV5" } },
                    { "IsAuthorised", true },
                    { "Action", new Action(() => refreshed = true) }
                });

                dialog.Comment = "Received in full";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                // The currency lookup is made by accounting company id, which comes from the
                // invoice detail passed in.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetAccCompanyBasicInfoById?accountingCompanyId=C01"));
                var request = JObject.Parse(host.BodyOf("AuthoriseComparatorInvoice"));
                Assert.Equal("I5", (string)request["InvoiceComparatorId"]);
                Assert.Equal("Received in full", (string)request["Reason"]);
                Assert.True((bool)request["IsApplicableForAccCompanyRate"]);
                // The company currency read from basic info travels with the authorisation because
                // the rate applies.
                Assert.Equal("EUR", (string)request["CoyCurrency"]);
                Assert.Contains("Information: Invoice authorised successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task ApprovingInvoicesKeepsOnlyTheRefusedOnesOnTheSummaryWithTheirErrorsAndCounts()
        {
            using (var host = new ModuleHost())
            {
                // Two of the three invoices are approved; H2 is refused with a single validation
                // error.
                host.Answer("ApproveInvoices", "[{\"InvoiceHeaderId\":\"H1\",\"IsInvoiceApproved\":true},"
                    + "{\"InvoiceHeaderId\":\"H2\",\"IsInvoiceApproved\":false,\"ValidationErrors\":[\"Budget exceeded\"]},{\"InvoiceHeaderId\":\"H3\",\"IsInvoiceApproved\":true}]");
                var context = new NavigationContext("Invoicing", "ApproveInvoiceDialogView");
                var dialog = new ApproveInvoiceDialogViewModel();
                dialog.HookContext(context);
                // Each header is wrapped as a non-PO approval row that is awaiting approval, the
                // state the approve dialog works on.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "Status", InvoiceStatus.Requested },
                    { "Invoices", new[] { "H1", "H2", "H3" }.Select(h => new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval { InvoiceHeaderId = h, AccountingCompanyId = "C01", ApprovalStatus = InvoiceApprovalStatus.AwaitingApproval }, context, null)).ToList() },
                    { "AwaitingApprovalInvoiceTypeEnum", AwaitingApprovalInvoiceTypeEnum.Invoice }
                });
                // The approval collection is built asynchronously during navigation.
                await ModuleHost.Until(() => dialog.ApproveInvoicesCollection != null);

                // A Requested status with invoice type Invoice makes the button read Approve.
                Assert.Equal("Approve", dialog.SaveButtonText);
                dialog.SaveCommand.Execute(null);
                // The wait is on the total count, which is set only once the service reply has
                // been applied.
                await ModuleHost.Until(() => dialog.TotalInvoicesCount == 3);

                var request = JObject.Parse(host.BodyOf("ApproveInvoices"));
                // All three headers are sent in one request, in the order they were given.
                Assert.Equal(new[] { "H1", "H2", "H3" }, request["InvoiceRequests"].Select(i => (string)i["InvoiceHeaderId"]));
                Assert.False((bool)request["IsPreCodingRequired"]);
                Assert.Equal("Budget exceeded", dialog.ApproveInvoicesCollection.Single(i => i.InvoiceHeaderId == "H2").Errors.Single());
                // Approved invoices are removed from the summary, so only the refused H2 stays,
                // carrying its error.
                Assert.Single(dialog.ApproveInvoicesCollection);
                // Counts are 2 posted, 1 failed, 3 in total.
                Assert.Equal(new[] { 2, 1, 3 }, new[] { dialog.SuccessfullyPostedInvoicesCount, dialog.FaildPostingInvoicesCount, dialog.TotalInvoicesCount });
            }
        }

        [Fact]
        public async Task SelectedCashAccountsAreCopiedOnlyToAVesselOnTheSourcesChart()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("CopyVesselCashMappedAccountCodes", "true");
                var dialog = new CopyVesselCashAccountsDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "CopyVesselCashAccountsDialogView"));
                // Parameter keys contain spaces and must match exactly.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "Source Company", new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C01", ChartHeaderId = "CH1" }, dialog.NavigationContext) },
                    { "Selected Vessel Cash Accounts", new List<string> { "OTA1", "OTA2" } }
                });
                // Picks a vessel of company coyId whose chart is chart, then runs the copy and
                // waits for the alert it raises. The alert count is taken first, so an alert left
                // from an earlier call does not end the wait early.
                Func<string, string, Task> copyTo = async (coyId, chart) =>
                {
                    // The company reply is re-registered per call so that the chosen vessel's
                    // company reports the given chart.
                    host.Answer("GetAccountingCompanyByCoyId", "{\"AccountingCompanyId\":\"" + coyId + "\",\"ChartHeaderId\":\"" + chart + "\"}");
                    var alerts = host.Dialogs.Alerts.Count;
                    dialog.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { AccountingCompanyId = coyId }));
                    // The body check makes sure the latest company fetch is for this vessel, and
                    // the busy check makes sure its chart has been applied, before copying starts.
                    await ModuleHost.Until(() => host.BodyOf("GetAccountingCompanyByCoyId")?.Contains(coyId) == true && !dialog.IsBusy);
                    dialog.CopyCommand.Execute(null);
                    await ModuleHost.Until(() => host.Dialogs.Alerts.Count > alerts);
                };

                // Chart CH2 differs from the source chart CH1, so the copy is refused.
                await copyTo("C03", "CH2");
                Assert.StartsWith("Error: Selected vessel's chart does not match", host.Dialogs.Alerts.Last());
                // The refusal happens before any copy request is sent.
                Assert.Null(host.BodyOf("CopyVesselCashMappedAccountCodes"));

                // CH1 matches the source chart, so the copy goes through.
                await copyTo("C02", "CH1");
                var request = JObject.Parse(host.BodyOf("CopyVesselCashMappedAccountCodes"));
                Assert.Equal("C01", (string)request["SourceCoyId"]);
                // Only the chosen vessel's company is a destination, and the selected account ids
                // are sent with the copy-selected flag on.
                Assert.Equal(new[] { "C02" }, request["DestinationCoyIds"].Select(c => (string)c));
                Assert.Equal(new[] { "OTA1", "OTA2" }, request["SelectedOtaIds"].Select(c => (string)c));
                Assert.True((bool)request["IsCopySelected"]);
                Assert.Equal("Copy Selected Vessel Cash Mapped Accounts", dialog.Title);
            }
        }

        [Fact]
        public async Task ClosingTheFailedRecoverySaveSummaryRunsTheCallersAction()
        {
            using (new ModuleHost())
            {
                var closedWith = false;
                var summary = new SaveSeafarerRecoverySummaryDialogViewModel();
                // No context is hooked here; the summary needs only its error map and its close
                // action.
                await summary.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SaveRecoveryErrors", new Dictionary<string, string> { { "R1", "Account closed." } } },
                    { "OnSaveSummaryDialogCloseAction", new Action(() => closedWith = true) }
                });

                // Closing the summary runs the action that was passed in under
                // OnSaveSummaryDialogCloseAction.
                summary.Close();

                // Errors stay keyed by recovery id after the dialog closes.
                Assert.Equal("Account closed.", summary.SaveRecoveryErrors["R1"]);
                Assert.True(closedWith);
            }
        }

        [Fact]
        public async Task TheComparatorReportIsQueuedForTheChosenCompanyInTheChosenFormat()
        {
            using (var host = new ModuleHost())
            {
                // The report has two parameters, a company and a from value; only the company is
                // filled.
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@coyId\"},{\"ParameterName\":\"@from\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var report = new EntityInvoiceComparatorReportViewModel();
                report.HookContext(new NavigationContext("Invoicing", "EntityInvoiceComparatorReportView"));
                // The report view takes no navigation parameters.
                await report.OnNavigatedTo(null);

                report.PrintCommand.Execute(null);
                // Printing with no company chosen sends nothing beyond the current-user lookup, so
                // no report is fetched or queued.
                Assert.Equal(new[] { "/api/v1/SSSharedAPI/GetCurrentUser" }, host.Requests.Select(r => r.PathAndQuery));

                report.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C01" }, report.NavigationContext);
                report.IsExcel = false;
                // The report name is picked from the format, so choosing PDF requests the report
                // file whose name ends in _PDF.
                report.IsPDF = true;
                report.PrintCommand.Execute(null);
                // Queuing is asynchronous; the confirming alert marks its end.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("reportName=EntityInvoiceComparator_PDF"));
                var request = JObject.Parse(host.BodyOf("InitiateReportRequest"));
                // ReportFormat may be sent as a string or as a number; a number is turned into its
                // ReportExportTypes description so that either form is compared as PDF.
                Assert.Equal("PDF", request["ReportFormat"].Type == JTokenType.String ? (string)request["ReportFormat"] : ((ReportExportTypes)(int)request["ReportFormat"]).GetDescription());
                // The chosen company fills the first parameter's first value.
                Assert.Equal("C01", (string)request["ReportParameters"][0]["ValueToSet"][0]);
                // The from parameter is sent without values, whether ValueToSet is missing or
                // empty.
                Assert.False(request["ReportParameters"][1]["ValueToSet"]?.HasValues ?? false);
                Assert.Equal("Information: Report print request has been queued for processing.", host.Dialogs.Alerts.First());
            }
        }

        [Fact]
        public async Task RecoveriesAreLinkedToAnInvoiceDetailLineNoneOfThemAlreadyPointsTo()
        {
            using (var host = new ModuleHost())
            {
                // The header reply gives the company and voucher, and the paged reply gives two
                // detail lines, D1 and D2.
                host.Answer("GetEntityInvoiceHeader", "{\"AccountingCompanyID\":\"C01\",\"VoucherNumber\":\"V9\"}")
                    .Answer("GetEntityInvoiceDetailsPaged", "{\"Result\":[{\"IndId\":\"D1\"},{\"IndId\":\"D2\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("LinkSeafarerRecoveriesToInvDetails", "true");
                var dialog = new SeafarerRecoveryInvoiceLinkDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "SeafarerRecoveryInvoiceLinkDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "CoyId", "C01" },
                    { "VoucherNumber", "V9" },
                    { "RecoveryList", new List<Tuple<string, string>> { Tuple.Create("R1", "D2"), Tuple.Create("R2", (string)null) } }
                });
                // Detail lines load asynchronously; both must be present before selecting.
                await ModuleHost.Until(() => dialog.InvoiceDetails != null && dialog.InvoiceDetails.Count() == 2);

                dialog.InvoiceDetails.SelectedItem = dialog.InvoiceDetails.Single(d => d.IndId == "D2");
                dialog.LinkCommand.Execute(null);

                // Choosing D2 finds 1 recovery already linked there, so linking is refused with
                // that count.
                Assert.Equal("Warning: 1 seafarer recoverie(s) already linked to the selected Invoice Detail. Please select another detail.", host.Dialogs.Alerts.Single());
                // The refusal sends no link request.
                Assert.Null(host.BodyOf("LinkSeafarerRecoveriesToInvDetails"));

                dialog.InvoiceDetails.SelectedItem = dialog.InvoiceDetails.Single(d => d.IndId == "D1");
                dialog.LinkCommand.Execute(null);
                // The second alert marks the end of the link, the first being the earlier warning.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                var request = JObject.Parse(host.BodyOf("LinkSeafarerRecoveriesToInvDetails"));
                Assert.Equal("D1", (string)request["InvoiceDetailLineId"]);
                // All recoveries are sent, including R1, which moves off D2 onto D1.
                Assert.Equal(new[] { "R1", "R2" }, request["SeafarerRecoveryIds"].Select(r => (string)r));
                Assert.Equal("Info: Recovery line(s) successfully linked to Invoice Detail Line.", host.Dialogs.Alerts.Last());
                // The title ends with the company id passed in under CoyId.
                Assert.EndsWith(" - C01", dialog.Title);
            }
        }

        [Fact]
        public async Task ResolvingAnEntityDisputeWritesToItsRecipientAndSaysTheMemoWasNotMailedWithoutAnAddress()
        {
            using (var host = new ModuleHost())
            {
                // The recipient has no email, which is what produces the not-mailed notice.
                host.Answer("GetEntityDisputeInvRecipient", "{\"UserId\":\"U1\",\"ExternalUserId\":\"X1\",\"UserName\":\"Ann Lee\",\"UserEmail\":\"\"}")
                    .Answer("EntityDisputeOrResolveDisputeInv", "true");
                var refreshed = false;
                var dialog = new EntityDisputeNonPOInvoiceDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "EntityDisputeNonPOInvoiceDialogView"));
                // The invoice is passed already in dispute state, and resolving is asked for
                // through IsDisputeResolved.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedInvoiceDetail", new EntityCostApprovalDetailsResult { AccountingCompanyId = "C01", InvoiceHeaderId = "H7", InvoiceHeaderStatus = InvoiceStatus.DISPUTE } },
                    { "EntityCompanyName", "North" },
                    { "IsDisputeResolved", true },
                    { "Action", new Action(() => refreshed = true) },
                    { "InvoiceTitle", "Resolve Dispute - INV7" }
                });

                // The recipient is fetched during navigation, by invoice header id as a query
                // parameter.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetEntityDisputeInvRecipient?invoiceHeaderId=H7"));
                dialog.Comments = "Credit note received";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                var request = JObject.Parse(host.BodyOf("EntityDisputeOrResolveDisputeInv"));
                Assert.Equal("H7", (string)request["InvoiceHeaderId"]);
                Assert.Equal("Credit note received", (string)request["Reason"]);
                // The recipient's UserId from the earlier lookup is sent with the resolution, and
                // the company name is passed through as given.
                Assert.Equal("U1", (string)request["RecipientUserId"]);
                Assert.Equal("North", (string)request["CompanyName"]);
                Assert.True((bool)request["IsDisputeResolved"]);
                // Both alerts appear in this order: the notice that the memo was not mailed comes
                // before the success message.
                Assert.Equal(new[] { "The memo has been recorded but not sent by mail.", "INFORMATION: Invoice dispute resolved successfully." }, host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task OnlyAnOpenAdvanceInTheInvoicesCurrencyIsLinkedAndOnlyUpToTheLimit()
        {
            using (var host = new ModuleHost())
            {
                // The global setting caps linked advances at 2.
                host.Answer("GetGlobalSetting", "{\"GblSettings\":{\"GBL_FN_AdvancesLinkedLimit\":\"2\"}}")
                    .Answer("GetAgentAdvanceInvoices", "{\"Result\":[{\"VoucherNumber\":\"A1\",\"Currency\":\"USD\",\"StatusNo\":30,\"SupplierId\":\"S1\"},"
                        + "{\"VoucherNumber\":\"A2\",\"Currency\":\"EUR\",\"StatusNo\":30,\"SupplierId\":\"S1\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                InvoiceHeaderViewModel linked = null;
                // The lookup receives this very list, and the test later adds to it; the limit
                // check in the last step sees that addition.
                var linkedAlready = new List<string> { "A0" };
                var lookup = new AgentAdvancesLookupViewModel();
                lookup.HookContext(new NavigationContext("Invoicing", "AgentAdvancesLookupView"));
                await lookup.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ActionForAddingAgents", new Action<InvoiceHeaderViewModel>(a => linked = a) },
                    { "CurrencyId", "USD" },
                    { "InvoiceLookupRequest", new InvoiceLookupRequest { AccountingCompanyId = "C01", SupplierId = "S1" } },
                    { "SelectedAdvances", linkedAlready }
                });
                // The limit arrives asynchronously from the global setting, so it is awaited
                // before searching.
                await ModuleHost.Until(() => lookup.AdvancesLinkedLimit == 2);
                lookup.SearchCommand.Execute(null);
                await ModuleHost.Until(() => lookup.AgentAdvancesList.Count() == 2);
                // Selects the advance with the given voucher and runs Select, which either hands
                // it to the caller's action or raises an alert.
                Action<string> select = voucher =>
                {
                    lookup.AgentAdvancesList.SelectedItem = lookup.AgentAdvancesList.Single(a => a.VoucherNumber == voucher);
                    lookup.SelectCommand.Execute(null);
                };

                select("A2");
                // The advance currency must equal the invoice currency passed in, so EUR against
                // USD is refused and nothing is handed over.
                Assert.Contains("Advance currency 'EUR' is different from invoice currency 'USD'.", host.Dialogs.Alerts.Single());
                Assert.Null(linked);

                select("A1");
                // A1 is in USD and is handed to the caller's action.
                Assert.Equal("A1", linked?.VoucherNumber);

                linked = null;
                // With A0 and A9 now held, linking A1 as well would go past the limit of 2, so it
                // is refused.
                linkedAlready.Add("A9");
                select("A1");
                Assert.Equal("Cannot link more than 2 advances.", host.Dialogs.Alerts.Last());
                Assert.Null(linked);
            }
        }

        [Fact]
        public async Task TheExceptionReportIsQueuedForTheChosenOfficeAndAMissingReportIsSaidSo()
        {
            using (var host = new ModuleHost())
            {
                // One office is offered; the list the user sees also gains an All Office entry.
                host.Answer("GetOfficeListByType", "[{\"Identifier\":\"O1\",\"Description\":\"London\"}]")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var report = new ExceptionInvoiceReportViewModel();
                report.HookContext(new NavigationContext("Invoicing", "ExceptionInvoiceReportView"));
                await report.OnNavigatedTo(null);
                await ModuleHost.Until(() => report.OfficeList != null);

                // All Office is placed before the offices from the service.
                Assert.Equal(new[] { "All Office", "London" }, report.OfficeList.Select(o => o.Description));
                report.PrintCommand.Execute(null);
                // With no office picked, printing sends nothing.
                Assert.Null(host.BodyOf("InitiateReportRequest"));

                // Index 1 is London, after the All Office entry.
                report.SelectedOffice = report.OfficeList[1];
                report.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                // Excel is the default format, and its report name differs from the PDF one used
                // later.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("reportName=EXCEPTION_INVOICE_EXCEL_REPORT"));
                Assert.Null(host.BodyOf("InitiateReportRequest"));
                // No report details are registered, so the print reports the missing details and
                // then a general error, and queues nothing.
                Assert.Equal(new[] { "ERROR: Report details not found.", "ERROR: Error occurred while generating report, please try again later." }, host.Dialogs.Alerts);

                // Registering the details now lets the next print go through.
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@officeId\"},{\"ParameterName\":\"@OfficeName\"}]}");
                report.IsExcel = false;
                report.IsPDF = true;
                report.PrintCommand.Execute(null);
                // The third alert is the success after the two earlier errors.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 3);
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("reportName=EXCEPTION_INVOICE_REPORT"));
                var request = JObject.Parse(host.BodyOf("InitiateReportRequest"));
                // The office id and its name fill the two report parameters in order.
                Assert.Equal(new[] { "O1", "London" }, request["ReportParameters"].Select(p => (string)p["ValueToSet"][0]));
                Assert.Equal("Success: Report print request has been queued for processing.", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task RecoveriesAreConsumedOnAnInvoiceLineOnlyWhenTheyAddUpToIt()
        {
            using (var host = new ModuleHost())
            {
                // R1 is 100 and R2 is 40, both in USD on the same account, for a total of 140.
                host.Answer("GetSeafarerRecoveryDetailsForConsume", "[{\"SeafarerRecoveryId\":\"R1\",\"Amount\":100,\"Currency\":\"USD\",\"SeafarerAction\":\"A\",\"SeafarerAccount\":\"6000\",\"ProcessingStatus\":0,\"Text\":\"Crew\"},"
                    + "{\"SeafarerRecoveryId\":\"R2\",\"Amount\":40,\"Currency\":\"USD\",\"SeafarerAction\":\"A\",\"SeafarerAccount\":\"6000\",\"ProcessingStatus\":1,\"Text\":\"Crew\"}]");
                List<SeafarerRecoveryDetailsForConsumeResponse> consumed = null;
                // The invoice line is 150 USD, which does not match the 140 the recoveries add up
                // to.
                var line = new InvoiceDetailEditEntityResponse { IndId = "D1", IndAmountCurr = 150, CurId = "USD", IndText1 = "Crew" };
                var dialog = new SeafarerRecoveriesDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "SeafarerRecoveriesDialogViews"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "LineDetails", line }, { "SeafarerRecoveryConsumeLines", new List<SeafarerRecoveryDetailsForConsumeResponse>() },
                    { "Action", new Action<List<SeafarerRecoveryDetailsForConsumeResponse>>(l => consumed = l) }, { "IsSeafarerRecoverySelected", false }
                });

                // The consume button shows because no recovery is yet selected for this line.
                Assert.True(dialog.IsConsumeButtonVisible);
                dialog.ConsumeSeafarerDetailsCommand.Execute(null);
                await ModuleHost.Until(() => dialog.SeafarerRecoveriesDetail.Count() == 2);
                // Recoveries are fetched by the line's IndId.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetSeafarerRecoveryDetailsForConsume?indId=D1"));

                dialog.SaveCommand.Execute(null);
                // 150 against 140 does not match, so the save is refused and nothing is handed
                // over.
                Assert.Equal("Warning: Total invoice line and sum of seafearer ocr lines for this line is not matching.", host.Dialogs.Alerts.Single());
                Assert.Null(consumed);

                // The dialog reads the same line object at save time, so changing its amount to
                // 140 makes the totals match.
                line.IndAmountCurr = 140;
                dialog.SaveCommand.Execute(null);
                // Both recoveries are handed to the caller's action in the order they were
                // fetched.
                Assert.Equal(new[] { "R1", "R2" }, consumed.Select(r => r.SeafarerRecoveryId));
            }
        }

        [Fact]
        public async Task ThePendingInvoicesReportOfACompanyNeedsItsVesselAndIsQueuedForTheTickedStatuses()
        {
            using (var host = new ModuleHost())
            {
                // The report has three parameters: company, status and vessel name.
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@CoyId\"},{\"ParameterName\":\"@Status\"},{\"ParameterName\":\"@VesselName\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var report = new PendingInvoicesReportNavigationViewModel();
                report.HookContext(new NavigationContext("Invoicing", "PendingInvoicesReportNavigationView"));
                await report.OnNavigatedTo(null);
                // Validation fails at first, with no status ticked and no vessel chosen.
                await ModuleHost.Until(() => !report.Validate());

                // Export is blocked while invalid, so the report is not even fetched.
                report.Export();
                Assert.Null(host.BodyOf("GetReportLightByFilename"));

                report.StatusList.Last().IsStatusSelected = true;
                // The status command applies the tick change to the report's selection state.
                report.StatusSelectedCommand.Execute(null);
                // The vessel supplies both the company id and the vessel name parameters.
                report.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { AccountingCompanyId = "C01", VesselName = "Aurora" }));
                report.Export();
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("reportName=PendingPOInvoicesList"));
                var request = JObject.Parse(host.BodyOf("InitiateReportRequest"));
                // The status parameter is expected to be the comma-joined keys of every entry in
                // StatusList once the last one is ticked.
                Assert.Equal(new[] { "C01", string.Join(",", report.StatusList.Select(st => st.TypeValue.GetKeyValue())), "Aurora" }, request["ReportParameters"].Select(p => (string)p["ValueToSet"][0]));
                Assert.Equal("Information: Report print request has been queued for processing.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task AComparatorInvoicesFirstLineWithoutANumberIsNumberedOne()
        {
            using (var host = new ModuleHost())
            {
                // The service returns a line with number 0.
                host.Answer("GetInvoiceDetailsByEicId", "[{\"IedId\":\"D1\",\"LineNumber\":0,\"POAccType\":\"M\",\"InvoiceText\":\"Paint\"}]");
                // The line collection is built for comparator invoice E1 with no other source.
                var lines = new EditEntityPOInvoiceOrderLineDetailCollection(new NavigationContext("Invoicing", "EditEntityComparatorInvoiceView"), "E1", null);

                await lines.RefreshItems(System.Threading.CancellationToken.None);

                // A line number of 0 is shown as 1.
                Assert.Equal(1, lines.Single().LineNumber);
                Assert.Equal("Paint", lines.Single().InvoiceText);
            }
        }

        [Fact]
        public void AnInvoiceLinesAmountIsAlsoGivenInTheGroupCurrencyWhenThatIsUsd()
        {
            using (var host = new ModuleHost())
            {
                // Rates are per USD: GBP 0.8, EUR 0.9, USD 1. The line is in GBP.
                var line = new Framework.Invoicing.ViewModel.Data.EditInvoiceDetailViewModel(new InvoiceDetailEntityDetail { CurId = "GBP" }, new NavigationContext("Invoicing", "EditNonPOInvoiceDialogView"), null, "CH1", "GBP", "GBP",
                    AccountingCompanyType.VGL, false, null, new Dictionary<string, float?> { { "GBP", 0.8f }, { "EUR", 0.9f }, { "USD", 1f } }, null);

                // Setting the currency amount triggers the conversions checked below.
                line.IndAmountCurr = 100m;

                // 100 GBP / 0.8 = 125 USD, and the group-currency amount is expected to be the
                // same 125.
                Assert.Equal(125m, line.IndAmountUsd);
                Assert.Equal(125m, line.IndAmountGrpCurr);
            }
        }

        [Fact]
        public void AVesselBuiltTenYearsAndEightMonthsAgoShowsTenYearsOfAgeInTheSubmittedCashAccountSummary()
        {
            using (new ModuleHost())
            {
                // As the submitted vessel cash account review wraps the vessel it loads.
                var vessel = new OBCrewVesselSummaryViewModel(
                    new EvraTo.Framework.Common.Model.OBCrewVesselSummary { VesselBuildYear = DateTime.Now.AddYears(-10).AddMonths(-8) },
                    new NavigationContext("Invoicing", "ReviewSubmittedVcaDialogView"));

                // Age counts whole years: 10 years and 8 months gives 10, not 11.
                Assert.Equal(10, vessel.VesselAge);
            }
        }

        [Fact]
        public void AnOnboardVesselSummaryFilledAfterItIsMadeShowsTheVesselsAgeAndAccountColours()
        {
            using (new ModuleHost())
            {
                // Build year and account status are set after construction, so the derived values
                // must follow those property changes.
                var vessel = new EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing.OBCrewVesselSummaryViewModel(
                    new NavigationContext("Invoicing", "ReviewSubmittedVcaDialogView"), false)
                { VesselBuildYear = DateTime.Now.AddYears(-10).AddMonths(-8), AccountStatusId = "Locked" };

                Assert.Equal(10, vessel.VesselAge);
                // A Locked account status is shown in the purple KPI colour.
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Purple, vessel.AccountStatusColour);

                // Replacing Entity after construction updates the earning-deduction colour; an
                // Open status is shown green.
                vessel.Entity = new EvraTo.Framework.Common.Model.OBCrewVesselSummary { EarningDeductionStatusId = "Open" };
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Green, vessel.EarningDeductionAccountStatusColour);
            }
        }
    }
}
