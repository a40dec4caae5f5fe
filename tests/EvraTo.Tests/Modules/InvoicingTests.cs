using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries;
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
        private const string ComparatorRows = "[{\"EicId\":\"E1\",\"AccountingCompanyId\":\"C01\",\"OrderNumber\":\"O1\",\"InvoiceNumber\":\"INV1\"},"
            + "{\"EicId\":\"E2\",\"AccountingCompanyId\":\"C01\",\"OrderNumber\":\"O2\",\"InvoiceNumber\":\"INV2\"}]";

        private static async Task<EntityInvoiceComparatorCollectionViewModel> Comparator(ModuleHost host, Action<EntityInvoiceComparatorCollectionViewModel> filter)
        {
            host.Answer("GetEntityInvoiceComparatorList", ComparatorRows);
            var list = new EntityInvoiceComparatorCollectionViewModel(new NavigationContext("Invoicing", "EntityInvoiceComparatorNavigationView"));
            filter(list);
            list.RefreshWithSelection("E2");
            await ModuleHost.Until(() => list.SelectedItem != null);
            return list;
        }

        [Fact]
        public async Task TheComparatorListsACompanysInvoicesUnderItsFiltersWithTheAskedForInvoiceSelected()
        {
            using (var host = new ModuleHost())
            {
                var list = await Comparator(host, l =>
                {
                    l.AccountingCompanyId = "C01";
                    l.InvoiceStatus = EntityInvoiceComparatorStatus.PendingForAuthorisation;
                    l.ShowAgedInvoiceOnly = true;
                });

                var request = JsonConvert.DeserializeObject<EntityComparatorInvoiceListRequest>(host.BodyOf("GetEntityInvoiceComparatorList"));
                Assert.Equal("C01", request.AccountingCompanyId);
                Assert.Equal(new[] { "PendingForAuthorisation" }, request.SelectedComparatorStatus.Select(c => c.ToString()));
                Assert.True(request.IsFetchAgedInvoices);
                Assert.Equal("E2", list.SelectedItem.EicId);

                list.ShowDisputedInvoiceOnly = true;
                await list.RefreshAsync();

                request = JsonConvert.DeserializeObject<EntityComparatorInvoiceListRequest>(host.BodyOf("GetEntityInvoiceComparatorList"));
                Assert.Equal(new[] { "Acknowledged", "Disputed", "Authorised" }, request.SelectedComparatorStatus.Select(c => c.ToString()));
                Assert.Equal(new[] { "E1", "E2" }, list.Select(i => i.EicId));
                Assert.Equal("E1", list.SelectedItem.EicId);
            }
        }

        [Fact]
        public async Task AnInvoiceNumberAlreadyHeldForTheOrderStopsProcessingAndIsNotCheckedWithoutOne()
        {
            using (var host = new ModuleHost())
            {
                var list = await Comparator(host, l => { });
                host.Answer("CheckEntityInvoiceExistsForPO", "true");

                Assert.True(await list.CheckIfInvoiceExists("O2", "INV2", "C01", "S1"));
                var check = JObject.Parse(host.BodyOf("CheckEntityInvoiceExistsForPO"));
                Assert.Equal("E2", (string)check["InvoiceComparatorId"]);
                Assert.Equal("INV2", (string)check["ReferenceNumber"]);
                Assert.Equal("Invoice number: INV2 already exists.", host.Dialogs.Alerts.Single());

                Assert.False(await list.CheckIfInvoiceExists(null, "INV2", "C01", "S1"));
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("CheckEntityInvoiceExistsForPO"));
            }
        }

        private static async Task<AuthoriseDisputeEntityInvoiceViewModel> AuthoriseOrDispute(bool authorise, Action<string> saved)
        {
            var dialog = new AuthoriseDisputeEntityInvoiceViewModel();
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
                host.Answer("AuthoriseEntityComparatorInvoice", "true");
                string refreshedAt = null;
                var dialog = await AuthoriseOrDispute(true, id => refreshedAt = id);

                dialog.Comment = "Prices agreed";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                Assert.Equal("Authorise", dialog.Title);
                var request = JObject.Parse(host.BodyOf("AuthoriseEntityComparatorInvoice"));
                Assert.Equal("E2", (string)request["InvoiceComparatorId"]);
                Assert.Equal("Prices agreed", (string)request["Reason"]);
                Assert.Equal("E2", refreshedAt);
                Assert.Contains("Information: Invoice authorised successfully.", host.Dialogs.Alerts);
                Assert.Null(host.BodyOf("GetEntityInvoiceDisputeReasons"));
            }
        }

        [Fact]
        public async Task ADisputeNeedsAReasonFromTheListAndSendsIt()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEntityInvoiceDisputeReasons", "[{\"DirId\":\"R1\",\"SciId\":3,\"Description\":\"Wrong price\"}]")
                    .Answer("DisputeEntityComparatorInvoice", "{\"Result\":true,\"OperationSuccess\":true}");
                string refreshedAt = null;
                var dialog = await AuthoriseOrDispute(false, id => refreshedAt = id);

                dialog.Comment = "Overcharged";
                dialog.SaveCommand.Execute(null);

                Assert.Equal("Dispute", dialog.Title);
                Assert.Null(host.BodyOf("DisputeEntityComparatorInvoice"));

                dialog.SelectedDisputeInvoiceReason = dialog.DisputeInvoiceReasons.Single();
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                var request = JObject.Parse(host.BodyOf("DisputeEntityComparatorInvoice"));
                Assert.Equal("R1", (string)request["DirId"]);
                Assert.Equal(3, (int)request["SciId"]);
                Assert.Equal("Overcharged", (string)request["Reason"]);
                Assert.Contains("Information: Invoice disputed successfully.", host.Dialogs.Alerts);
            }
        }

        private static async Task<DisputeNonPOInvoiceViewModel> DisputeNonPO(bool resolve, Action refresh)
        {
            var dialog = new DisputeNonPOInvoiceViewModel();
            dialog.HookContext(new NavigationContext("Invoicing", "DisputeNonPOInvoice"));
            await dialog.OnNavigatedTo(new object[] { new InvoiceForApproval { InvoiceHeaderId = "H7" }, resolve, "Aurora", "Dispute Invoice - INV7 (C01)", false, refresh });
            dialog.Comments = "Goods short";
            return dialog;
        }

        [Fact]
        public async Task ResolvingANonPODisputeSavesTheReasonAndRefreshesTheInvoices()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("DisputeOrResolveDisputeInv", "true");
                var refreshed = false;
                var dialog = await DisputeNonPO(true, () => refreshed = true);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                var request = JObject.Parse(host.BodyOf("DisputeOrResolveDisputeInv"));
                Assert.Equal("H7", (string)request["InvoiceHeaderId"]);
                Assert.Equal("Aurora", (string)request["VesselName"]);
                Assert.Equal("Goods short", (string)request["Reason"]);
                Assert.True((bool)request["IsDisputeResolved"]);
                Assert.Equal("Dispute Invoice - INV7 (C01)", dialog.Title);
                Assert.Contains("INFORMATION: Invoice dispute resolved successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task ANonPODisputeTheServiceRefusesIsReportedAndTheInvoicesAreLeft()
        {
            using (var host = new ModuleHost())
            {
                var refreshed = false;
                var dialog = await DisputeNonPO(false, () => refreshed = true);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("ERROR: Could not dispute invoice.", host.Dialogs.Alerts.Single());
                Assert.False(refreshed);
            }
        }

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
                host.Answer("IsAccountingCompanyRateApplicable", "[{\"CoyId\":\"C01\",\"IsAccCompanyRateApplicable\":true}]")
                    .Answer("ProcessInvoiceFromComparator", "true");
                var refreshed = false;
                var dialog = await Process(host, "{\"AccountingCompanyId\":\"C01\",\"InvoiceDate\":\"2026-03-02T00:00:00\",\"OrderGoodsAmount\":300,\"OrderFreightAmount\":120,"
                    + "\"InvoiceGoodsAmount\":100,\"InvoiceFreightAmount\":80}", () => refreshed = true);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetComparatorDetailForProcess?invoiceId=I5"));
                Assert.Equal(new[] { 200m, 40m }, new[] { dialog.GoodsAmount, dialog.FreightAmount });
                Assert.True(dialog.IsAllowClearOutstanding);
                Assert.False(dialog.IsClearOutstanding);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => refreshed);

                var request = JObject.Parse(host.BodyOf("ProcessInvoiceFromComparator"));
                Assert.Equal("I5", (string)request["ComparatorInvoiceId"]);
                Assert.False((bool)request["IsPaymentCompleted"]);
                Assert.True((bool)request["IsApplicableForAccCompanyRate"]);
                Assert.Equal(new DateTime(2026, 3, 2), (DateTime)request["InvoiceDate"]);
                Assert.Contains("Info: Invoice processed successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AFinalInvoiceClearsTheOrderAndACreditNoteOrAnInvoiceOverTheLimitNeverDoes()
        {
            using (var host = new ModuleHost())
            {
                var final = await Process(host, "{\"OrderGoodsAmount\":300,\"InvoiceGoodsAmount\":100,\"IsFinalInvoice\":true}", null);
                var creditNote = await Process(host, "{\"OrderGoodsAmount\":300,\"JournalType\":277,\"IsFinalInvoice\":true}", null);
                var overLimit = await Process(host, "{\"OrderGoodsAmount\":300,\"IsComparatorLimitExceed\":true}", null);

                Assert.True(final.IsClearOutstanding);
                Assert.False(final.IsAllowClearOutstanding);
                Assert.Equal(0m, final.GoodsAmount);
                Assert.True(creditNote.IsPurchaseCreditNotePOSystem);
                Assert.False(creditNote.IsClearOutstanding);
                Assert.False(overLimit.IsClearOutstanding);
                Assert.False(overLimit.IsAllowClearOutstanding);
            }
        }

        [Fact]
        public async Task ReroutingSendsOnlyTheInvoicesNotAlreadyInTheChosenDepartment()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]")
                    .Answer("ChangeInvoiceRouting", "true");
                var dialog = new ChangeRoutingDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "ChangeRoutingDialogView"));
                await dialog.OnNavigatedTo(new List<InvoiceForApproval>
                {
                    new InvoiceForApproval { InvoiceHeaderId = "H1", DepartmentName = "Deck" },
                    new InvoiceForApproval { InvoiceHeaderId = "H2", DepartmentName = "Engine" }
                });
                await ModuleHost.Until(() => dialog.DepartmentList != null);

                Assert.Equal("Change Routing - Multi", dialog.Title);
                Assert.Null(dialog.SelectedDepartmentItem);

                dialog.SelectedDepartmentItem = dialog.DepartmentList[1];
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var request = JObject.Parse(host.BodyOf("ChangeInvoiceRouting"));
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
                dialog.DeleteCommand.Execute(null);
                await ModuleHost.Until(() => refreshedAt != null);

                var request = JObject.Parse(host.BodyOf("DeleteEntityComparatorInvoice"));
                Assert.Equal("E2", (string)request["ComparatorInvoiceId"]);
                Assert.Equal("Sent twice", (string)request["Comment"]);
                var memo = JObject.Parse(host.BodyOf("SaveEntityMemoOrderNote"))["Item"];
                Assert.Equal("O2", (string)memo["OrderNo"]);
                Assert.Equal("Sent twice", (string)memo["Message"]);
                Assert.Equal("E2", refreshedAt);
                Assert.Contains("Info: Invoice deleted successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AnApprovedCashAccountsLogShowsItsAmountsToTwoPlacesAndItsTextAsItIs()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOBAuditLogById", "[{\"OldValue\":\"1234.5\",\"NewValue\":\"2000\"},{\"OldValue\":\"Draft\",\"NewValue\":\"Approved\"}]");
                var logs = new CashAccountApprovedLogDetailsViewModel();
                logs.HookContext(new NavigationContext("Invoicing", "CashAccountApprovedLogDetailsView"));
                await logs.OnNavigatedTo(new Dictionary<string, object> { { "SelectedAccountDetails", "OAH1" }, { "VesselId", "V1" }, { "Title", "Cash Account Logs - March" } });
                await ModuleHost.Until(() => logs.CashAccountApprovedLogList != null);

                var request = JObject.Parse(host.BodyOf("GetOBAuditLogById"));
                Assert.Equal("OAH1", (string)request["OahId"][0]);
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal("Cash Account Logs - March", logs.Title);
                Assert.Equal(new[] { "1,234.50", "Draft" }, logs.CashAccountApprovedLogList.Select(l => l.OldValue));
                Assert.Equal(new[] { "2,000.00", "Approved" }, logs.CashAccountApprovedLogList.Select(l => l.NewValue));
            }
        }

        private static async Task<SeafarerRecoveryEditPcnDialogViewModel> ChangePcn(Action refresh)
        {
            var dialog = new SeafarerRecoveryEditPcnDialogViewModel();
            dialog.HookContext(new NavigationContext("Invoicing", "SeafarerRecoveryEditPcnDialogView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { "SeafarerRecovery", new EntSeafarerRecoveriesDetailsResponse { SeafarerRecoveryId = "R1", CrewId = "X1", CrewPCN = "P1", Account = "A1" } },
                { "RefreshAction", refresh }
            });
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
                await ChangePcn(() => refreshed = true);
                await ModuleHost.Until(() => refreshed);

                var request = JArray.Parse(host.BodyOf("SaveOCRSeafarerRecoveryDetails")).Single();
                Assert.Equal("R1", (string)request["SeafarerRecoveryId"]);
                Assert.Equal("X2", (string)request["CrewId"]);
                Assert.Equal("P2", (string)request["CrewPcn"]);
                Assert.Equal(OCRSeafarerRecoveryAction.ChangePCN.GetKeyValue(), (string)request["Action"]);
                Assert.Contains("Info: Pcn changed successfully.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task APcnChangeTheServiceRefusesShowsItsReasonAndLeavesTheList()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveOCRSeafarerRecoveryDetails", "{\"R1\":\"Seafarer not on board.\"}");
                var refreshed = false;
                await ChangePcn(() => refreshed = true);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any(a => a.StartsWith("Warning")));

                Assert.Contains("Warning: Seafarer not on board.", host.Dialogs.Alerts);
                Assert.False(refreshed);
            }
        }
    }
}
